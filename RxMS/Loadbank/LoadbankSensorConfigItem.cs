using System;

namespace RxMS.Loadbank
{
  /// <summary>
  /// One sensor slot of a unit: what it measures, its display range and its alarm limits, in the
  /// unit's own units (°F, PSI, GPM).
  /// </summary>
  public class LoadbankSensorConfigItem
  {
    public SupportedSensorType SensorType { get; set; } = SupportedSensorType.NotConfigured;
    /// <summary>Sensor variant (wiring/scaling choice) within its type.</summary>
    public byte subsensortype { get; set; }
    /// <summary>Non-zero when an alarm on this sensor sheds load.</summary>
    public byte safety { get; set; }
    public double RangeLow { get; set; }
    public double RangeHigh { get; set; }
    public double AlarmLow { get; set; }
    public double AlarmHigh { get; set; }

    /// <summary>True when the slot holds a known type with a usable range.</summary>
    public bool isProbablyAValidSensor =>
      SensorType != SupportedSensorType.NotConfigured
      && Enum.IsDefined(typeof(SupportedSensorType), SensorType)
      && !double.IsNaN(RangeLow) && !double.IsNaN(RangeHigh)
      && RangeHigh > RangeLow;

    public LoadbankSensorConfigItem Clone()
    {
      return (LoadbankSensorConfigItem)MemberwiseClone();
    }

    /// <summary>A reading converted to SI units: °F to °C, PSI to kPa, GPM to L/min.</summary>
    public double ToSIValue(double value)
    {
      return abaseSensorStruct.ToSI(SensorType, value);
    }

    /// <summary>
    /// True when a valid sensor reads below alarmLow (the caller passes AlarmLow or a substitute)
    /// or above AlarmHigh. NaN readings are not alarms.
    /// </summary>
    public bool ThisValueIsInAlarm(double value, double alarmLow)
    {
      if (!isProbablyAValidSensor || double.IsNaN(value)) return false;
      return value < alarmLow || value > AlarmHigh;
    }

    public override string ToString()
    {
      if (!isProbablyAValidSensor) return SensorType.ToString();
      string unit = abaseSensorStruct.Unit4Type(SensorType);
      return string.Format("{0} [{1:0.0} - {2:0.0} {5}] A[{3:0.0} - {4:0.0}]", SensorType, RangeLow, RangeHigh, AlarmLow, AlarmHigh, unit);
    }
  }
}
