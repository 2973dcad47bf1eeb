using System;
using System.Collections.Generic;

namespace RxMS.Loadbank.Extracted
{
  /// <summary>
  /// Byte array helpers.
  /// </summary>
  public static class ByteManip
  {
    /// <summary>
    /// Bytes of a hex string such as "0123456789AB" or "01:23:45:67:89:AB"; separators (':', '-',
    /// ' ') are skipped. Null or empty gives an empty array. An odd digit count or a non-hex
    /// character throws FormatException.
    /// </summary>
    public static byte[] HEXStringToByteArray(string hex)
    {
      if (string.IsNullOrEmpty(hex)) return new byte[0];
      string digits = hex.Replace(":", "").Replace("-", "").Replace(" ", "");
      if (digits.Length % 2 != 0) throw new FormatException("Odd number of hex digits: " + hex);
      List<byte> ret = new List<byte>(digits.Length / 2);
      for (int i = 0; i < digits.Length; i += 2)
      {
        ret.Add(Convert.ToByte(digits.Substring(i, 2), 16));
      }
      return ret.ToArray();
    }
  }
}
