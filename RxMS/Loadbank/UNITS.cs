using System;

namespace RxMS.Loadbank
{
  /// <summary>
  /// SI prefix text. A prefix index counts powers of 1000: 0 is the plain unit, 1 is k, 2 M.
  /// </summary>
  public static class UNITS
  {
    private static readonly string[] Prefixes = { "", "k", "M", "G", "T" };

    /// <summary>
    /// Scales a value given in prefix index inputPrefix to the largest prefix that keeps it at
    /// 1 or more (up to maxPrefix); returns that prefix and the scaled value.
    /// </summary>
    private static int Scale(double value, int inputPrefix, int maxPrefix, out double scaled)
    {
      scaled = value * Math.Pow(1000, inputPrefix);
      int p = 0;
      if (double.IsNaN(scaled) || double.IsInfinity(scaled)) return p;
      while (p < maxPrefix && p < Prefixes.Length - 1 && Math.Abs(scaled) >= 1000)
      {
        scaled /= 1000;
        p++;
      }
      return p;
    }

    /// <summary>
    /// Text such as "12.50 kW" for a value given in prefix index inputPrefix. With
    /// allowScaleUp false the value keeps its input prefix.
    /// </summary>
    public static string DoubleToSIUnit(double value, int inputPrefix, string unit, int decimals, bool allowScaleUp = true)
    {
      return DoubleToSIUnit(value, inputPrefix, unit, decimals, Prefixes.Length - 1, allowScaleUp);
    }

    /// <summary>
    /// As above, scaling up at most to prefix index maxPrefix when allowScaleUpForceUnitOutput is
    /// true; when false the value keeps its input prefix.
    /// </summary>
    public static string DoubleToSIUnit(double value, int inputPrefix, string unit, int decimals, int maxPrefix, bool allowScaleUpForceUnitOutput)
    {
      double scaled = value;
      int p = inputPrefix;
      if (allowScaleUpForceUnitOutput)
      {
        p = Scale(value, inputPrefix, Math.Max(maxPrefix, 0), out scaled);
      }
      string prefix = (p >= 0 && p < Prefixes.Length) ? Prefixes[p] : "";
      string number = scaled.ToString("F" + Math.Max(decimals, 0));
      string suffix = (prefix + (unit ?? "")).Trim();
      return (suffix.Length > 0) ? number + " " + suffix : number;
    }

    /// <summary>
    /// Splits a value given in prefix index inputPrefix into a prefix ("", "k", "M", ...) and
    /// the value in that prefix.
    /// </summary>
    public static void ConvUnit(double value, int inputPrefix, out string unit, out double newValue)
    {
      int p = Scale(value, inputPrefix, Prefixes.Length - 1, out newValue);
      newValue = Math.Round(newValue, 3);
      unit = Prefixes[p];
    }
  }

  /// <summary>
  /// Cold (ohm meter) test of a three-phase wye load: three line-to-line readings give the
  /// three phase resistances.
  /// </summary>
  public static class ColdTest
  {
    /// <summary>Phase resistances A, B, C in ohm (NaN where a reading is missing).</summary>
    public class Thruple
    {
      public double A = double.NaN;
      public double B = double.NaN;
      public double C = double.NaN;
    }

    /// <summary>
    /// From readings AB = A+B, BC = B+C, CA = C+A. Equal readings give half a reading each.
    /// </summary>
    public static Thruple Calculate(double rAB, double rBC, double rCA)
    {
      return new Thruple()
      {
        A = (rAB + rCA - rBC) / 2,
        B = (rAB + rBC - rCA) / 2,
        C = (rBC + rCA - rAB) / 2,
      };
    }
  }
}
