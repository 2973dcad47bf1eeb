using System;
using System.Collections.Generic;

namespace RxMS.Loadbank
{
  /// <summary>
  /// Model-specific parts of hardware configs: extended-input bits and switch counts.
  /// </summary>
  public static class HardwareConfigs
  {
    /// <summary>Extended-input bits of the Velterex DPS SEL model.</summary>
    [Flags]
    public enum DPSVelterexSELBits : uint
    {
      LouverClosed = 1u << 0,
    }

    /// <summary>Extended-input bits of the Jalrorel DPS SEL model.</summary>
    [Flags]
    public enum DPSJalrorelSELBits : uint
    {
      LouverClosed = 1u << 0,
    }

    /// <summary>Extended-input bits of the ohm meter (no named bits).</summary>
    [Flags]
    public enum OhmsMeterBits : uint
    {
    }

    /// <summary>Single-tap DPS pattern (1 MW dual-volt USMC).</summary>
    public static class DPSPatternSingleTapConfig
    {
      /// <summary>Bank A switches a user may edit.</summary>
      public static int ModelUnLockedSwitchesA = 8;
    }

    /// <summary>DPS pattern of the 1 MW USMC model.</summary>
    public static class DPSPattern1MConfig
    {
      /// <summary>Bank A switches a user may edit.</summary>
      public static int ModelUnLockedSwitchesA = 8;
    }

    /// <summary>Helpers shared by the Velterex liquid-cooled models.</summary>
    public static class VelterexGenerics
    {
      /// <summary>"Input n" for each set extended-input bit (n from 1), joined by separator.</summary>
      public static string ExtendedInputsLookup(aHardwareConfig config, uint bits, string separator)
      {
        List<string> parts = new List<string>();
        for (int i = 0; i < 32; i++)
        {
          if ((bits & (1u << i)) != 0) parts.Add($"Input {i + 1}");
        }
        return (parts.Count > 0) ? string.Join(separator, parts) : "No inputs";
      }
    }

    /// <summary>The LPH100 model, whose switch values come from its payload.</summary>
    public class LPH100Config : aHardwareConfig
    {
      public LPH100Config() : base(SupportedHWConfigs.LPH100) { }
    }
  }
}
