using Velterex.SigmaAPI;
using RxMS.Loadbank;
using RxMS.Modbus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LoadBankUI.ModbusServer
{
  /// <summary>
  /// Identity block at register 0: 24 bytes, i.e. 12 registers, laid out as ID(4) + version
  /// text(10) + map version(2) + time(4) + uptime(4).
  /// </summary>
  public class BasicInfoMap
  {
    public const UInt16 Address = 0;

    public const UInt16 TheByteCount = 24;

    //used on output
    public const UInt32 _THE_ID = 0x52584D53; //RXMS - raw modbus client.

    /// <summary>
    /// Default ID is _THE_ID; ToString compares the parsed value against it.
    /// </summary>
    public UInt32 IDCHUNK = _THE_ID;

    //10 bytes of ascii data.
    public String UIVersion = "10.20.30";

    public UInt16 ModbusMapVersion = 2;

    public DateTime PCDateTime = new DateTime(1970, 01, 01, 00, 00, 00);

    public UInt32 Uptime = 0;

    /********************************************************************************/
    public byte[] ToBytes()
    {
      List<byte> ary = new List<byte>();

      // Seconds since 1970-01-01 truncated to 32 bits; dates before 1970 give a negative double
      // whose cast to uint is not meaningful.
      uint T = (uint)(PCDateTime - new DateTime(1970, 1, 1)).TotalSeconds;

      var variDef = Variation.Default;

      ary.AddRange(abaseModbus.U32ToBytes(IDCHUNK, variDef));
      // Always exactly 10 ASCII bytes: shorter versions are space-padded, longer ones cut, so the
      // block stays 24 bytes.
      ary.AddRange(Encoding.ASCII.GetBytes(UIVersion.PadRight(10, ' ').Substring(0, 10)));

      ary.AddRange(abaseModbus.U16ToBytes(ModbusMapVersion));
      ary.AddRange(abaseModbus.U32ToBytes(T, variDef)); //Our DateTime Value is a UInt32.
      ary.AddRange(abaseModbus.U32ToBytes(Uptime, variDef));


      return ary.ToArray();
    }//end of method
    /********************************************************************************/
    public Int32 ParseBytes(byte[] data, int startIDX = 0)
    {
      Int32 FoundLength = 0; //How many Bytes we were able to pull off the buffer

      var variDef = Variation.Default;

      // Returns 0 and leaves every field unchanged when fewer than 24 bytes remain after startIDX.
      if ((data.Length - startIDX) >= TheByteCount) //Data Sanity check - not enough data in passed buffer for this structure
      {
        int xIDX = startIDX;
        IDCHUNK = abaseModbus.ToU32(data, xIDX, variDef);
        xIDX += sizeof(UInt32);
        // Padding spaces are kept in UIVersion; ToString trims them for display.
        this.UIVersion = Encoding.ASCII.GetString(data, xIDX, 10);
        xIDX += 10;

        ModbusMapVersion = abaseModbus.ToUI16(data, xIDX);
        xIDX += sizeof(UInt16);

        UInt32 sec1970 = abaseModbus.ToU32(data, xIDX, variDef);
        xIDX += sizeof(UInt32);

        PCDateTime = new DateTime(1970, 01, 01).AddSeconds(sec1970);

        Uptime = abaseModbus.ToU32(data, xIDX, variDef);
        xIDX += sizeof(UInt32);


        FoundLength = xIDX - startIDX;

      }//end of if - valid data
      return FoundLength;
    }//end of method
    /********************************************************************************/
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder("");

     var id= abaseModbus.U32ToBytes(IDCHUNK);

    String sID= Encoding.ASCII.GetString(id);

      sb.AppendFormat("CompanyID: \"{0}\" [0x{1:X8} == 0x{2:X8}] = {3}", sID, IDCHUNK, _THE_ID,( IDCHUNK == _THE_ID)).AppendLine();
      sb.AppendFormat("UI Version: [{0}]", UIVersion.TrimEnd()).AppendLine();
      sb.AppendFormat("Map Version: {0}", ModbusMapVersion).AppendLine();
      sb.AppendFormat("DateTime: {0}", PCDateTime).AppendLine();
      sb.AppendFormat("Uptime: {0} seconds", Uptime).AppendLine();

      return sb.ToString();
    }//end of metohd
    /********************************************************************************/
  }//end of class
}//end of namespace
