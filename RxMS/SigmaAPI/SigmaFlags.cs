using System;

namespace Velterex.SigmaAPI
{
  /// <summary>
  /// Alarm bits of a Sigma gateway, as its alarm register reports them; 0 is no alarm.
  /// </summary>
  [Flags]
  public enum SigmaAlarmFlags : uint
  {
  }

  /// <summary>
  /// Status bits of a Sigma gateway, as its status register reports them.
  /// </summary>
  [Flags]
  public enum SigmaStatusFlags : uint
  {
    DisableModbusWriteFromNetwork = 1u << 0,
    Faulted = 1u << 1,
  }
}
