using System;
using System.Text.RegularExpressions;

namespace RxMS.Loadbank
{
  /// <summary>
  /// A unit's firmware version string, parsed. The string starts with the number
  /// ("3.2.1 Apr 10 2017 11:17:39"); "beta" or a 'b' right after the number marks a beta,
  /// "SIM" or "EMU" an emulated unit.
  /// </summary>
  public class RxVersion
  {
    private string Text = "";

    /// <summary>Numeric part; 0.0 until a version was parsed.</summary>
    public Version Version { get; private set; } = new Version(0, 0);

    public bool isBetaVersion { get; private set; }

    public bool isSimulator { get; private set; }

    /// <summary>Parses a version string; a string with no number leaves Version at 0.0.</summary>
    public void ParseVersion(string text)
    {
      Text = text ?? "";
      Version = new Version(0, 0);
      isBetaVersion = false;
      isSimulator = false;
      Match m = Regex.Match(Text, @"^\s*v?(\d+(?:\.\d+){0,3})([A-Za-z]*)", RegexOptions.IgnoreCase);
      if (m.Success)
      {
        string num = m.Groups[1].Value;
        if (!num.Contains(".")) num += ".0";
        Version = new Version(num);
        string suffix = m.Groups[2].Value;
        isBetaVersion = suffix.StartsWith("b", StringComparison.OrdinalIgnoreCase);
      }
      if (Text.IndexOf("beta", StringComparison.OrdinalIgnoreCase) >= 0) isBetaVersion = true;
      isSimulator = Text.IndexOf("SIM", StringComparison.OrdinalIgnoreCase) >= 0
        || Text.IndexOf("EMU", StringComparison.OrdinalIgnoreCase) >= 0;
    }

    public override string ToString()
    {
      return Text;
    }
  }
}
