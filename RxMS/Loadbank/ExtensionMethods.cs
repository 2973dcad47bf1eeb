namespace RxMS.Loadbank
{
  /// <summary>
  /// Bit tests and bit changes on the raw IO and alarm words.
  /// </summary>
  public static class ExtensionMethods
  {
    /// <summary>True when every bit of the mask is set.</summary>
    public static bool IsSet(this uint value, SoftIOBitMask mask)
    {
      return (value & (uint)mask) == (uint)mask;
    }

    /// <summary>The word with the mask's bits set or cleared.</summary>
    public static uint SetBitState(this uint value, SoftIOBitMask mask, bool state)
    {
      return state ? (value | (uint)mask) : (value & ~(uint)mask);
    }

    /// <summary>True when every bit of the mask is set.</summary>
    public static bool IsSet(this uint value, SoftAlarmBitMask mask)
    {
      return (value & (uint)mask) == (uint)mask;
    }

    /// <summary>The word with the mask's bits set or cleared.</summary>
    public static uint SetBitState(this uint value, SoftAlarmBitMask mask, bool state)
    {
      return state ? (value | (uint)mask) : (value & ~(uint)mask);
    }
  }
}
