using System;

namespace RxMS.Loadbank
{
  /// <summary>
  /// A balanced three-phase load: per phase (wye) a resistor R and an inductor L in parallel,
  /// at a line-to-line system voltage and a frequency. R or L of 0 means that element is absent,
  /// so (0, 0) is no load. A negative L (negative VAR) is a capacitive load.
  /// </summary>
  public class PowerTriangle
  {
    /// <summary>Line-to-line volts.</summary>
    public double SystemVolts { get; private set; }
    /// <summary>Hz; 0 is DC, NaN unknown.</summary>
    public double Frequency { get; private set; }
    /// <summary>Total real power, watts.</summary>
    public double W { get; private set; }
    /// <summary>Total reactive power, VAR (negative is capacitive).</summary>
    public double VAR { get; private set; }

    /// <summary>Load from per-phase parallel R (ohm) and L (henry) at volts and Hz.</summary>
    public PowerTriangle(double R, double L, double volts, double hz)
    {
      SystemVolts = volts;
      Frequency = hz;
      W = (R != 0) ? volts * volts / R : 0;
      VAR = (L != 0 && hz > 0) ? volts * volts / (2 * Math.PI * hz * L) : 0;
    }

    private PowerTriangle() { }

    /// <summary>Load that draws W and VAR at volts and Hz.</summary>
    public static PowerTriangle CreateFromWAndVAR(double volts, double hz, double W, double VAR)
    {
      return new PowerTriangle() { SystemVolts = volts, Frequency = hz, W = W, VAR = VAR };
    }

    /// <summary>Resistive load given by its delta-leg resistance.</summary>
    public static PowerTriangle CreateFromDeltaR(double volts, double hz, double rDelta)
    {
      return CreateFromWAndVAR(volts, hz, (rDelta != 0) ? 3 * volts * volts / rDelta : 0, 0);
    }

    /// <summary>Power values only; volts and Hz are unknown (NaN).</summary>
    public static PowerTriangle CreateFakeTriangleFromNaNVolts(double W, double VAR)
    {
      return CreateFromWAndVAR(double.NaN, double.NaN, W, VAR);
    }

    /// <summary>Per-phase (wye) parallel resistance, ohm; 0 when there is no real power.</summary>
    public double R { get { return (W != 0) ? SystemVolts * SystemVolts / W : 0; } }
    /// <summary>Per-phase (wye) parallel inductance, henry; 0 when there is no reactive power.</summary>
    public double L { get { return (VAR != 0 && Frequency > 0) ? SystemVolts * SystemVolts / (2 * Math.PI * Frequency * VAR) : 0; } }

    public double VA { get { return Math.Sqrt(W * W + VAR * VAR); } }
    public double KW { get { return W / 1000.0; } }
    public double KVAR { get { return VAR / 1000.0; } }
    public double KVA { get { return VA / 1000.0; } }

    /// <summary>Line current (DC: VA over volts).</summary>
    public double SystemAmps
    {
      get
      {
        if (!(SystemVolts > 0)) return 0;
        return SeemsLikeDC ? VA / SystemVolts : VA / (Math.Sqrt(3) * SystemVolts);
      }
    }

    /// <summary>Resistance of one wye leg (same as R).</summary>
    public double R_In_WYE { get { return R; } }
    /// <summary>Resistance of one delta leg, three times the wye leg.</summary>
    public double R_In_Delta { get { return 3 * R; } }
    /// <summary>Resistance an ohm meter reads between two lines (two wye legs in series).</summary>
    public double RForPP { get { return 2 * R; } }
    /// <summary>Line-to-line volts over line amps of the real power, ohm.</summary>
    public double R_One_Line_Parallel { get { return (W != 0) ? Math.Sqrt(3) * SystemVolts * SystemVolts / W : 0; } }
    /// <summary>Per-phase impedance magnitude, ohm; 0 when there is no load.</summary>
    public double ImpedanceZ { get { return (VA > 0) ? SystemVolts * SystemVolts / VA : 0; } }

    public bool hasVAR { get { return VAR != 0; } }
    public bool SeemsLikeDC { get { return Frequency == 0; } }

    /// <summary>Watts if this load were fed single-phase, across one line pair, at volts.</summary>
    public double WhatIfIWereSinglePhase(double volts)
    {
      return (RForPP != 0) ? volts * volts / RForPP : 0;
    }

    /// <summary>Single-phase across one line pair at the system volts: half the three-phase power.</summary>
    public double SinglePhaseForKW { get { return KW / 2; } }
    public double SinglePhaseForKVAR { get { return KVAR / 2; } }
    public double SinglePhaseForKVA { get { return KVA / 2; } }
    public double SinglePhaseForAmps { get { return (SystemVolts > 0) ? (VA / 2) / SystemVolts : 0; } }

    /// <summary>The same impedance at other volts (and Hz; NaN keeps the frequency).</summary>
    public PowerTriangle DerateValues(double newVolts, double newHz = double.NaN)
    {
      double hz = double.IsNaN(newHz) ? Frequency : newHz;
      if (double.IsNaN(newVolts)) newVolts = SystemVolts;
      double w = W, var = VAR;
      if (SystemVolts > 0 && !double.IsInfinity(SystemVolts) && !double.IsNaN(newVolts))
      {
        double k = (newVolts / SystemVolts) * (newVolts / SystemVolts);
        w *= k;
        var *= k;
      }
      if (Frequency > 0 && hz > 0 && hz != Frequency)
      {
        var *= (var > 0) ? Frequency / hz : hz / Frequency;
      }
      return CreateFromWAndVAR(newVolts, hz, w, var);
    }

    public PowerTriangle Clone()
    {
      return CreateFromWAndVAR(SystemVolts, Frequency, W, VAR);
    }

    /// <summary>Two loads in parallel, at the first one's volts (the second is derated to them).</summary>
    public static PowerTriangle Add(PowerTriangle a, PowerTriangle b)
    {
      if (a is null) return b?.Clone();
      if (b is null) return a.Clone();
      bool aHasVolts = a.SystemVolts > 0 && !double.IsInfinity(a.SystemVolts);
      double volts = aHasVolts ? a.SystemVolts : b.SystemVolts;
      double hz = double.IsNaN(a.Frequency) || !aHasVolts ? b.Frequency : a.Frequency;
      PowerTriangle aa = a.DerateValues(volts, hz);
      PowerTriangle bb = b.DerateValues(volts, hz);
      return CreateFromWAndVAR(volts, hz, aa.W + bb.W, aa.VAR + bb.VAR);
    }

    public static PowerTriangle operator +(PowerTriangle a, PowerTriangle b)
    {
      return Add(a, b);
    }
  }
}
