using System;

namespace RxMS.Loadbank
{
  /// <summary>
  /// Alarm bits that a unit reports in its payload; bit 0 is the general alarm.
  /// </summary>
  [Flags]
  public enum SoftAlarmBitMask : uint
  {
    Alarms = 1u << 0,
    OhmMeterAtOverVoltage = 1u << 1,
  }
}
