using System;

namespace RxMS.Modbus
{
  /// <summary>
  /// Order of the bytes of a value that spans registers. Default is Modbus order: big-endian,
  /// high word first.
  /// </summary>
  public enum Variation
  {
    Default = 0,
  }

  /// <summary>
  /// Base of the Modbus parts, with the conversions between values and register bytes.
  /// </summary>
  public abstract class abaseModbus
  {
    public static byte[] U16ToBytes(UInt16 val)
    {
      return new byte[] { (byte)(val >> 8), (byte)val };
    }

    public static byte[] U32ToBytes(UInt32 val, Variation vari = Variation.Default)
    {
      return new byte[] { (byte)(val >> 24), (byte)(val >> 16), (byte)(val >> 8), (byte)val };
    }

    public static byte[] SingleToBytes(Single val, Variation vari = Variation.Default)
    {
      return U32ToBytes(BitConverter.ToUInt32(BitConverter.GetBytes(val), 0), vari);
    }

    public static UInt16 ToUI16(byte[] data, int startIDX = 0)
    {
      return (UInt16)((data[startIDX] << 8) | data[startIDX + 1]);
    }

    public static UInt32 ToU32(byte[] data, int startIDX = 0, Variation vari = Variation.Default)
    {
      return ((UInt32)ToUI16(data, startIDX) << 16) | ToUI16(data, startIDX + 2);
    }

    public static Single ToSingle(byte[] data, int startIDX = 0, Variation vari = Variation.Default)
    {
      return BitConverter.ToSingle(BitConverter.GetBytes(ToU32(data, startIDX, vari)), 0);
    }
  }
}
