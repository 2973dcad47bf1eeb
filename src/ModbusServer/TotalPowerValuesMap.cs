using RxMS.Loadbank;
using RxMS.Modbus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LoadBankUI.ModbusServer
{
  public class TotalPowerValuesMap
  {
    /// <summary>
    /// Starts at register 100; 44 bytes fill 22 registers.
    /// </summary>
    public const UInt16 Address = 100;

    /// <summary>
    /// 44 = 3 floats(12) + 2 UInt16(4) + 5 floats(20) + UInt32(4) + UInt16(2) + trailing pad(2),
    /// the same as ToBytes produces.
    /// </summary>
    public const UInt16 TheByteCount = 44;

    public Single AverageVoltage = 0;         //4 bytes
    public Single AverageFrequency = 0;       //4 bytes
    public Single TotalCurrent = 0;           //4 bytes

    public UInt16 ConnectedUnits = 0;         //2 bytes
    public UInt16 _Unused1 = 0;               //2 bytes

    public Single CapacityKW = 0;             //4 bytes
    public Single CapacityKVAR = 0;           //4 bytes

    public Single TotalKW = 0;                //4 bytes
    public Single TotalKVAR = 0;              //4 bytes
    public Single TotalKVA = 0;               //4 bytes

    public UInt32 TotalAlarmState = 0;        //4 bytes

    public UInt16 UnitsInAlarm = 0 ;          //2 bytes
    public UInt16 _Unused2 = 0;               //2 bytes


    /********************************************************************************/
    public byte[] ToBytes()
    {
      List<byte> ary = new List<byte>();

      var variDef = Variation.Default;

      ary.AddRange(abaseModbus.SingleToBytes(AverageVoltage, variDef));
      ary.AddRange(abaseModbus.SingleToBytes(AverageFrequency, variDef));
      ary.AddRange(abaseModbus.SingleToBytes(TotalCurrent, variDef));

      ary.AddRange(abaseModbus.U16ToBytes(ConnectedUnits));
      // Padding is always written as 0 whatever _Unused1 holds.
      ary.AddRange(abaseModbus.U16ToBytes(0));

      ary.AddRange(abaseModbus.SingleToBytes(CapacityKW, variDef));
      ary.AddRange(abaseModbus.SingleToBytes(CapacityKVAR, variDef));

      ary.AddRange(abaseModbus.SingleToBytes(TotalKW, variDef));
      ary.AddRange(abaseModbus.SingleToBytes(TotalKVAR, variDef));
      ary.AddRange(abaseModbus.SingleToBytes(TotalKVA, variDef));

      ary.AddRange(abaseModbus.U32ToBytes(TotalAlarmState, variDef));

      ary.AddRange(abaseModbus.U16ToBytes(UnitsInAlarm));
      // Trailing pad, also always 0, taking the output to 44 bytes.
      ary.AddRange(abaseModbus.U16ToBytes(0));

      return ary.ToArray();
    }//end of method
    /********************************************************************************/
    public Int32 ParseBytes(byte[] data, int startIDX = 0)
    {
      Int32 FoundLength = 0; //How many Bytes we were able to pull off the buffer

      var variDef = Variation.Default;

      // The outer check already demands the full 44 bytes, including the trailing pad.
      int theLength = (int)TotalPowerValuesMap.TheByteCount;

      if ((data.Length - startIDX) >= theLength) //Data Sanity check - not enough data in passed buffer for this structure
      {
        int xIDX = startIDX;

        AverageVoltage = abaseModbus.ToSingle(data, xIDX, variDef); 
        xIDX += sizeof(Single);
        AverageFrequency = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);
        TotalCurrent = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);

        ConnectedUnits = abaseModbus.ToUI16(data, xIDX);
        xIDX += sizeof(UInt16);

        _Unused1 = abaseModbus.ToUI16(data, xIDX);
        xIDX += sizeof(UInt16);

        CapacityKW = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);
        CapacityKVAR = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);

        TotalKW = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);
        TotalKVAR = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);
        TotalKVA = abaseModbus.ToSingle(data, xIDX, variDef);
        xIDX += sizeof(Single);

        TotalAlarmState= abaseModbus.ToU32(data, xIDX, variDef);
        xIDX += sizeof(UInt32);

        UnitsInAlarm = abaseModbus.ToUI16(data, xIDX);
        xIDX += sizeof(UInt16);

        if ((data.Length - startIDX) >= theLength) //Data Sanity check - not enough data in passed buffer for this structure
        {
          _Unused2 = abaseModbus.ToUI16(data, xIDX);
          xIDX += sizeof(UInt16);
        }



        FoundLength = xIDX - startIDX;

      }//end of if - valid data
      return FoundLength;
    }//end of method
    /********************************************************************************/
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder("");
      sb.AppendFormat("{0:0.00#} volts @ {1:0.00} Hz pulling {2:0.00} amps", AverageVoltage, AverageFrequency, TotalCurrent).AppendLine();
      sb.AppendFormat("Capacity: {0} unit(s) for {1:0.00#} KW / {2:0.00} KVAR", ConnectedUnits, CapacityKW, CapacityKVAR).AppendLine();
      sb.AppendFormat("Reading: {0:0.00#} KW + {1:0.00} KVAR = {2:0.00} KVA", TotalKW, TotalKVAR, TotalKVA).AppendLine();
      // TotalAlarmState is displayed through the SoftAlarmBitMask enum, so it uses the same bit
      // meanings as per-unit alarms.
      sb.AppendFormat("Alarms: {0} unit(s) => [{1}] ", UnitsInAlarm, (SoftAlarmBitMask)TotalAlarmState).AppendLine();

      return sb.ToString();
    }//end of metohd
    /********************************************************************************/
  }//end of class
}//end of namespace
