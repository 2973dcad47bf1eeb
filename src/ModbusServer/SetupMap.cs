/*
 * Holds the setup block: a 16-character user ID, rated voltage, frequency, kW and kVAR limits, and
 * the load-sharing choice. ToBytes writes these fields in order into 34 bytes, or 17 registers,
 * and ParseBytes reads them back in the same order. The user ID and algorithm start from
 * SettingsHandler values.
 */
using RxMS.Loadbank;
using RxMS.Modbus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LoadBankUI.ModbusServer
{
  
  public class SetupMap
  {
    public const UInt16 Address = 50;

    /// <summary>
    /// 16 ASCII bytes, plus four 4-byte Singles, plus one UInt16, gives 34.
    /// </summary>
    public const UInt16 TheByteCount = 34;

    public String UserAssignedID = SettingsHandler.ModbusServer.User_AssignedID; //16 bytes

    public Single RatedVoltage = 480;         //4 bytes

    public Single Frequency = 60;             //4 bytes


    /// <summary>
    /// Positive infinity stands for no limit, and ToString prints it as "+Inf".
    /// </summary>
    public Single MaxAllowedKW = Single.PositiveInfinity;        //4 bytes
    public Single MaxAllowedKVAR = Single.PositiveInfinity;      //4 bytes

    public UInt16 LoadSharingAlgorithm = (ushort)SettingsHandler.ModbusServer.iLoadSharingAlgorithm;   //2 bytes



    /********************************************************************************/

    public byte[] ToBytes()
    {
      List<byte> ary = new List<byte>();


      var variDef = Variation.Default;


      // Pads with spaces, then cuts to exactly 16 characters so the ID always takes 16 bytes;
      // "Bank7" gets 11 trailing spaces, a 20-character ID loses its last 4, and non-ASCII
      // characters become '?'.
      ary.AddRange(Encoding.ASCII.GetBytes(UserAssignedID.PadRight(16, ' ').Substring(0, 16)));
      ary.AddRange(abaseModbus.SingleToBytes(RatedVoltage, variDef));
      ary.AddRange(abaseModbus.SingleToBytes(Frequency, variDef));

      ary.AddRange(abaseModbus.SingleToBytes(MaxAllowedKW, variDef));
      ary.AddRange(abaseModbus.SingleToBytes(MaxAllowedKVAR, variDef));
      ary.AddRange(abaseModbus.U16ToBytes(LoadSharingAlgorithm));


      return ary.ToArray();
    }//end of method
    /********************************************************************************/
    public Int32 ParseBytes(byte[] data, int startIDX = 0)
    {
      Int32 FoundLength = 0; //How many Bytes we were able to pull off the buffer

      var variDef = Variation.Default;

      // A buffer shorter than 34 bytes from startIDX returns 0 and leaves every field unchanged.
      if ((data.Length - startIDX) >= TheByteCount) //Data Sanity check - not enough data in passed buffer for this structure
      {
        int xIDX = startIDX;

        // Keeps the padding spaces; ToString trims them for display.
        UserAssignedID = Encoding.ASCII.GetString(data, xIDX,16);

        xIDX += 16;

        RatedVoltage = abaseModbus.ToSingle(data, xIDX, variDef);
      xIDX += sizeof(Single);

      Frequency = abaseModbus.ToSingle(data, xIDX, variDef);
      xIDX += sizeof(Single);

        MaxAllowedKW = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);

        MaxAllowedKVAR = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);

        LoadSharingAlgorithm = abaseModbus.ToUI16(data, xIDX);
         xIDX += sizeof(UInt16);

        // A full parse returns 34.
        FoundLength = xIDX - startIDX;

      }//end of if - valid data
      return FoundLength;
    }//end of method
    /********************************************************************************/
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder("");
      sb.AppendFormat("User Assigned ID: [{0}]", UserAssignedID.TrimEnd()).AppendLine();
      sb.AppendFormat("{0:0.00#} volts @ {1:0.00} Hz", RatedVoltage, Frequency).AppendLine();

      string szMaxKWText = ( Single.IsPositiveInfinity(MaxAllowedKW))? "+Inf": MaxAllowedKW.ToString("0.00");
      string szMaxKVARText = (Single.IsPositiveInfinity(MaxAllowedKVAR)) ? "+Inf" : MaxAllowedKVAR.ToString("0.00");

      sb.AppendFormat("Max: {0} KW / {1} KVAR", szMaxKWText, szMaxKVARText ).AppendLine();
      // Values with no matching enum name print as numbers.
      sb.AppendFormat("Load Sharing: {0}", (Nodes.LoadSharingAlgorithm)LoadSharingAlgorithm).AppendLine();

      return sb.ToString();
    }//end of metohd
    /********************************************************************************/
  }//end of class
}//end of namespace
