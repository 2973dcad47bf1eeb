using System;

namespace LoadBankUI.SubForms
{
  /// <summary>
  /// Why a load switch request was refused; SwitchResultFlagText gives each its text.
  /// </summary>
  [Flags]
  public enum SwitchResultFlags : uint
  {
    Disconnected = 1u << 0,
    NeedRemoteMode = 1u << 1,
    NeedBlowers = 1u << 2,
    GroupMaxViolation = 1u << 3,
    NoTapSetting = 1u << 4,
    TapOverVoltageDetected = 1u << 5,
    GroupTapMismatch = 1u << 6,
  }
}
