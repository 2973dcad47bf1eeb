using System;

namespace RxMS.Loadbank
{
  /// <summary>
  /// Rated voltages of a gateway-driven unit's two operating modes (tap 0 and tap 1).
  /// </summary>
  public class GatewayNamePlates
  {
    /// <summary>Rated volts of the first mode; NaN when unknown.</summary>
    public double FirstModeVolts { get; set; } = double.NaN;

    /// <summary>Rated volts of the second mode; NaN when the unit has none.</summary>
    public double SecondModeVolts { get; set; } = double.NaN;

    /// <summary>
    /// True when the rated voltage lies nearer the second mode's nameplate than the first's.
    /// </summary>
    public bool isSecondMode(double ratedVoltage)
    {
      if (double.IsNaN(ratedVoltage) || double.IsNaN(SecondModeVolts)) return false;
      if (double.IsNaN(FirstModeVolts)) return Math.Abs(ratedVoltage - SecondModeVolts) < 1e-6;
      return Math.Abs(ratedVoltage - SecondModeVolts) < Math.Abs(ratedVoltage - FirstModeVolts);
    }
  }
}
