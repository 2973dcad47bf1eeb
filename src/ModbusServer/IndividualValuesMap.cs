/*
 * Carries one load bank's readings as a fixed 44-byte block, whose Address constant is 200.
 * SetFrom fills the block from either a loadbank or a Sigma connection. ToBytes lays the eleven
 * 32-bit fields out in declaration order, and ParseBytes reads them back in that same order.
 * TheByteCount, ToBytes and ParseBytes each test their own AddExtendedInputs flag, so the three
 * must change together or the length and offsets disagree. Clear runs at the start of both SetFrom
 * overloads, so a null connection leaves a cleared block.
 */
using Velterex.SigmaAPI;
using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using RxMS.Modbus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace LoadBankUI.ModbusServer
{

  public class IndividualValuesMap
  {
    public const UInt16 Address = 200;

    public static UInt16 TheByteCount
    {
      get
      {
        // With the flag set as here, the result is 40 + 4 = 44 bytes, which is the eleven 4-byte
        // fields, or 22 registers.
        UInt16 TheLength = 40;

        bool AddExtendedInputs = true;
        if (!AddExtendedInputs)
        {
          TheLength -= sizeof(UInt32);
        }
        else
          TheLength += sizeof(UInt32);


        return TheLength;
      }//end of method
    }//end of property

    public UInt32 LoadbankID = 0;         //4 bytes
    public UInt32 ModelOrTypeOrWhatever = 0; //4 bytes
    public UInt32 IO = 0;                 //4 bytes
    public UInt32 ExtendedOutputs = 0;    //4 bytes
    public UInt32 Alarms = 0;             //4 bytes
    /// <summary>
    /// Defaults to all bits set rather than zero; Clear restores the same value, while the Sigma
    /// SetFrom overwrites it with 0.
    /// </summary>
    public UInt32 ExtendedInputs = 0xFFFFFFFF;    //4 bytes

    public Single Volts = 0;              //4 bytes
    public Single Hz = 0;                 //4 bytes
    public Single Amps = 0;               //4 bytes
    public Single Watts = 0;              //4 bytes
    public Single VARs = 0;               //4 bytes

    /********************************************************************************/
    public IPAddress LoadbankIP
    {
      get
      {
        // Turns LoadbankID back into bytes for an IPAddress; SetFrom builds that ID from the
        // connection address's bytes.
        var y = abaseModbus.U32ToBytes(LoadbankID);
        return new IPAddress(y);

      }

    }
    /********************************************************************************/

    /********************************************************************************/
    public void Clear()
    {
      LoadbankID = 0;
      ModelOrTypeOrWhatever = 0;
      IO = 0;
      ExtendedOutputs = 0;
      Alarms = 0;
      ExtendedInputs = 0xFFFFFFFF;

      Volts = 0;
      Hz = 0;
      Amps = 0;
      Watts = 0;
      VARs = 0;



    }//end of method
    /********************************************************************************/
    public void SetFrom(LoadbankTCPThreadConnection lttc)
    {

      Clear();
      if (lttc != null)
      {
        // Packs the connection's address bytes into one UInt32, which LoadbankIP and ToString
        // later show as an address.
        LoadbankID = abaseModbus.ToU32(lttc.TheIPAddress.GetAddressBytes());

        // 0xFFFFFFFF in the model field marks a unit whose socket is not connected; otherwise the
        // model number from LastModel is stored.
        if (!lttc.SocketConnected)
        {
          ModelOrTypeOrWhatever = 0xFFFFFFFF;
        }
        else
          ModelOrTypeOrWhatever = (UInt32)lttc.LastModel.iModel;


        // Payload values are copied whether or not the socket is connected, so a disconnected unit
        // still shows what LastPayload holds.
        RxMS.Loadbank.LoadbankPayloadData lpd = lttc.LastPayload;

        this.IO = lpd.IO;
        this.ExtendedOutputs = lpd.ExtendedOutputsBits;
        this.Alarms = lpd.Alarms;
        this.ExtendedInputs = lpd.ExtendedInputsBits;

        this.Volts = lpd.AverageVoltage;
        this.Hz = lpd.Frequency;
        this.Amps = lpd.AverageCurrent;
        this.Watts = lpd.TotalWatts;
        this.VARs = lpd.TotalVAR;




      }//content and set
    }//end of method
    /********************************************************************************/
    public void SetFrom(SigmaTCPThreadConnection sttc)
    {

      Clear();
      if (sttc != null)
      {
        LoadbankID = abaseModbus.ToU32(sttc.TheIPAddress.GetAddressBytes());

        // Disconnected Sigma units get 0xFFFFFFFF; connected ones get the bit pattern of -2 read
        // as unsigned, 0xFFFFFFFE, which keeps them distinct from the disconnected marker.
        if (!sttc.SocketConnected)
        {
          ModelOrTypeOrWhatever = 0xFFFFFFFF;
        }
        else
          ModelOrTypeOrWhatever = BitConverter.ToUInt32(BitConverter.GetBytes(-2), 0);


        
        var LastGlobalPayload = sttc.LastGlobalPayload;

        // The Sigma global payload supplies no IO or extended bits, so these are zeroed;
        // ExtendedInputs becomes 0 here, not Clear's all-ones default.
        this.IO = 0;
        this.ExtendedOutputs = 0;
        // Sets the single bit 0x100 when the payload reports alarms or a fault, otherwise 0.
        this.Alarms = (UInt32)(LastGlobalPayload.isAlarmsOrFaulted ? 0x100 : 0);
        this.ExtendedInputs = 0;

        this.Volts = (Single)LastGlobalPayload.AverageVoltage;
        this.Hz = (Single)LastGlobalPayload.Frequency;
        this.Amps = (Single)LastGlobalPayload.AverageCurrent;
        this.Watts = (Single)LastGlobalPayload.TotalWatts;
        this.VARs = (Single)LastGlobalPayload.TotalVAR;




      }//content and set
    }//end of method
    /********************************************************************************/
    public byte[] ToBytes()
    {
      List<byte> ary = new List<byte>();

      var variDef = Variation.Default;

      // The write order here must match the read order in ParseBytes.
      ary.AddRange(abaseModbus.U32ToBytes(LoadbankID, variDef));
      ary.AddRange(abaseModbus.U32ToBytes(ModelOrTypeOrWhatever, variDef));


      ary.AddRange(abaseModbus.U32ToBytes(IO, variDef));
      ary.AddRange(abaseModbus.U32ToBytes(ExtendedOutputs, variDef));
      ary.AddRange(abaseModbus.U32ToBytes(Alarms, variDef));


      // Must agree with the flag in TheByteCount and ParseBytes.
      bool AddExtendedInputs = true;
      if (AddExtendedInputs)
      {
        ary.AddRange(abaseModbus.U32ToBytes(ExtendedInputs, variDef));
      }



      ary.AddRange(abaseModbus.SingleToBytes(Volts, variDef));
      ary.AddRange(abaseModbus.SingleToBytes(Hz, variDef));
      ary.AddRange(abaseModbus.SingleToBytes(Amps, variDef));
      ary.AddRange(abaseModbus.SingleToBytes(Watts, variDef));
      ary.AddRange(abaseModbus.SingleToBytes(VARs, variDef));

      return ary.ToArray();
    }//end of method
    /********************************************************************************/
    public Int32 ParseBytes(byte[] data, int startIDX = 0)
    {
      Int32 FoundLength = 0; //How many Bytes we were able to pull off the buffer

      var variDef = Variation.Default;

      // Needs TheByteCount bytes (44) from startIDX; a shorter buffer returns 0 and leaves every
      // field unchanged.
      if ((data.Length - startIDX) >= IndividualValuesMap.TheByteCount) //Data Sanity check - not enough data in passed buffer for this structure
      {
        int xIDX = startIDX;

        LoadbankID = abaseModbus.ToU32(data, xIDX, variDef);
        xIDX += sizeof(UInt32);

        ModelOrTypeOrWhatever = abaseModbus.ToU32(data, xIDX, variDef);
        xIDX += sizeof(UInt32);

        IO = abaseModbus.ToU32(data, xIDX, variDef);
        xIDX += sizeof(UInt32);

        ExtendedOutputs = abaseModbus.ToU32(data, xIDX, variDef);
        xIDX += sizeof(UInt32);

        Alarms = abaseModbus.ToU32(data, xIDX, variDef);
        xIDX += sizeof(UInt32);

        bool AddExtendedInputs = true;
        if (AddExtendedInputs)
        {
          ExtendedInputs = abaseModbus.ToU32(data, xIDX, variDef);
          xIDX += sizeof(UInt32);
        }


        Volts = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);
        Hz = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);
        Amps = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);
        Watts = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);
        VARs = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);

        // Returns the bytes consumed, 44 for a full block, so a caller can step to the next
        // structure.
        FoundLength = xIDX - startIDX;

      }//end of if - valid data
      return FoundLength;
    }//end of method
    /********************************************************************************/
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder("");
      // The enum casts print named flags where values match and plain numbers where they don't.
      sb.AppendFormat("{0}({1}) => [{2}]", LoadbankID, LoadbankIP, (SupportedHWConfigs)ModelOrTypeOrWhatever).AppendLine();
      sb.AppendFormat("IO: [{0}] ", (SoftIOBitMask)IO).AppendLine();
      sb.AppendFormat("ExtendedOutputs:  0x{0:X8} ", ExtendedOutputs).AppendLine();
      sb.AppendFormat("{0:0.00#} volts @ {1:0.00} Hz pulling {2:0.00} amps", Volts, Hz, Amps).AppendLine();
      // Divides by 1000 so the watt and VAR values read as kW and kVAR.
      sb.AppendFormat("Reading: {0:0.00#} KW, {1:0.00} KVAR ", Watts / 1000, VARs / 1000).AppendLine();
      sb.AppendFormat("Alarms: [{0}] ", (SoftAlarmBitMask)Alarms).AppendLine();
      sb.AppendFormat("ExtendedInputs:  0x{0:X8} ", ExtendedInputs).AppendLine();

      return sb.ToString();
    }//end of metohd
    /********************************************************************************/



  }//end of class

}//end of namespace
