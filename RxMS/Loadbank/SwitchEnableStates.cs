namespace RxMS.Loadbank
{
  /// <summary>
  /// Why a load step may not be switched on: disabled by the user, or by the low-flow guard.
  /// </summary>
  public class SwitchEnableStates
  {
    public bool UserDisabled { get; set; }
    public bool LowFlowDisabled { get; set; }
  }
}
