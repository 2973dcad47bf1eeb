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
    /// <summary>The children are driven as one three-phase connection.</summary>
    ThreePhaseMode = 1u << 2,
  }

  /// <summary>
  /// Commands written to the gateway's command register.
  /// </summary>
  public enum SigmaCommand : ushort
  {
    ScanForChildren = 1,
    RefreshChildren = 2,
    ForceThreePhaseMode = 3,
  }
}
