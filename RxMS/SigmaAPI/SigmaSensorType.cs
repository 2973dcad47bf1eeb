namespace Velterex.SigmaAPI
{
  /// <summary>
  /// What a Sigma gateway's sensor channel measures.
  /// </summary>
  public enum SigmaSensorType
  {
    NotAvailable = 0,
    TankTemperature = 1,
    TankPressure = 2,
    FlowRateStandard = 3,
  }
}
