using System.Linq;

namespace Velterex.SigmaAPI
{
  /// <summary>
  /// The gateway's sensor slots: 0-1 flow, 2 inlet, 3 outlet, 4-5 tank 1 pressure and
  /// temperature, 6-7 tank 2 pressure and temperature. An empty slot is NotAvailable.
  /// </summary>
  public class SigmaSensors
  {
    public SigmaSingleSensor[] Sensors = Enumerable.Range(0, 8).Select(i => new SigmaSingleSensor()).ToArray();
  }

  /// <summary>
  /// One sensor reading, in the gateway's units: °F, PSI and GPM.
  /// </summary>
  public class SigmaSingleSensor
  {
    public SigmaSensorType SensorType = SigmaSensorType.NotAvailable;
    public double Value = double.NaN;
    public bool ValueIsOk = false;

    /// <summary>
    /// Converts a value of this sensor's type to SI: °F to °C, PSI to kPa, GPM to L/min.
    /// </summary>
    public double ToSIValue(double value)
    {
      switch (SensorType)
      {
        case SigmaSensorType.TankTemperature: return (value - 32.0) * 5.0 / 9.0;
        case SigmaSensorType.TankPressure: return value * 6.894757;
        case SigmaSensorType.FlowRateStandard: return value * 3.785411784;
        default: return value;
      }
    }

    /// <summary>
    /// Unit text of a sensor type, SI or the gateway's own.
    /// </summary>
    public static string Unit4Type(SigmaSensorType type, bool useSI)
    {
      switch (type)
      {
        case SigmaSensorType.TankTemperature: return useSI ? "°C" : "°F";
        case SigmaSensorType.TankPressure: return useSI ? "kPa" : "PSI";
        case SigmaSensorType.FlowRateStandard: return useSI ? "LPM" : "GPM";
        default: return "";
      }
    }

    /// <summary>
    /// Safe range {low, high} of the sensor's type, in the gateway's units; the given low and
    /// high for no sensor or a type without one.
    /// </summary>
    public static double[] GetAlarmLowHighFromType(SigmaSingleSensor sss, double low, double high)
    {
      switch (sss?.SensorType ?? SigmaSensorType.NotAvailable)
      {
        case SigmaSensorType.TankTemperature: return new double[] { 35.0, 140.0 };
        case SigmaSensorType.TankPressure: return new double[] { 5.0, 80.0 };
        case SigmaSensorType.FlowRateStandard: return new double[] { 30.0, 300.0 };
        default: return new double[] { low, high };
      }
    }
  }
}
