/*
 * Holds two 1024-byte register banks of 512 16-bit registers each: ary3000Address backs the input
 * registers and ary4000Address the holding registers. Each public reader and writer picks a bank
 * and passes it to a static helper. The helper turns the register address into a byte offset of
 * Addy*2 and rejects start addresses of 0x200 or more. Typed calls convert values to or from bytes
 * with abaseModbus around these helpers, so a 32-bit integer or float spans two consecutive
 * registers.
 */
using RxMS.Modbus;
using System;
using System.Linq;
using System.Text;

namespace LoadBankUI.ModbusServer
{
  public class AddressMap
  {
    //as bytes - read/write

   
    public const int RegisterBank_SizeBytes = 1024;
    /// <summary>
    /// Input-register bank, filled by the WriteRORegister overloads and read by GetInputRegisters;
    /// 1024 bytes give the 512 registers that the 0x200 address limit allows.
    /// </summary>
    public byte[] ary3000Address = new byte[RegisterBank_SizeBytes];

    /// <summary>
    /// Holding-register bank, used by every other reader and writer in this class.
    /// </summary>
    public byte[] ary4000Address = new byte[RegisterBank_SizeBytes];

    /****************************************************************/
    public ExceptionCode GetInputRegisters(UInt16 Addy, UInt16 NumRegs, out byte[] returnData)
    {
      return GetRegisterData(ary3000Address, Addy, NumRegs, out returnData);
    }
    /****************************************************************/
    public ExceptionCode GetHoldingRegisters(UInt16 Addy, UInt16 NumRegs, out byte[] returnData)
    {
      return GetRegisterData(ary4000Address, Addy, NumRegs, out returnData);
    }
    /****************************************************************/
    public ExceptionCode GetRegisterData(UInt16 Addy, out UInt16 regData)
    {
      byte[] d;

      // Reads one holding register; if the address is out of range, d stays all zeros, so regData
      // comes back 0 along with IllegalDataAddress.
      ExceptionCode ret = GetRegisterData(ary4000Address, Addy, 1, out d);

      regData = abaseModbus.ToUI16(d);

      return ret;
    }
    /****************************************************************/
    protected static ExceptionCode GetRegisterData(byte[] regBank, UInt16 Addy, UInt16 NumRegs, out byte[] regData)
    {
      ExceptionCode ret = ExceptionCode.IllegalDataAddress;

      // The buffer is allocated before the range check, so callers always get NumRegs*2 bytes, all
      // zero when the address is rejected; NumRegs 0 gives an empty array and Acknowledge.
      regData = new byte[NumRegs * 2];

      // Since 0x1FF*2 = 1022, any accepted start offset lies inside the 1024-byte bank.
      if (Addy < 0x200)
      {
        int ByteIDX_Start = ((int)Addy) * 2;

        int endIDX = ByteIDX_Start + (NumRegs * 2);

        // Reads past the end are clipped, not refused: Addy 510 with NumRegs 4 gives start 1020
        // and end 1028, clipped to 1024, so 4 bytes are copied and the last 4 bytes of regData
        // stay zero.
        if (endIDX > regBank.Length)
          endIDX = regBank.Length;

        Array.Copy(regBank, ByteIDX_Start, regData, 0, endIDX - ByteIDX_Start);

        // Acknowledge serves as the success code here, even when the copy was clipped.
        ret = ExceptionCode.Acknowledge;

      }//for inside

      return ret;
    }//end of method
    /****************************************************************/
    /// <summary>
    /// Internal Bank
    /// </summary>
    /// <param name="regBank"></param>
    /// <param name="Addy"></param>
    /// <param name="regData"></param>
    /// <returns></returns>
    protected static ExceptionCode PutRegisterData(byte[] regBank, UInt16 Addy, byte[] regData)
    {
      ExceptionCode ret = ExceptionCode.IllegalDataAddress;

      if (Addy < 0x200)
      {
        int ByteIDX_Start = ((int)Addy) * 2;

        int endIDX = ByteIDX_Start + regData.Length;

        // Writes past the end are truncated: Addy 511 with 4 bytes of data stores only the first 2
        // and still returns Acknowledge.
        if (endIDX > regBank.Length)
          endIDX = regBank.Length;

        Array.Copy(regData, 0, regBank, ByteIDX_Start, endIDX - ByteIDX_Start);

        ret = ExceptionCode.Acknowledge;

      }//for inside

      return ret;
    }//end of method
    /****************************************************************/
    /// <summary>
    /// Internal Bank
    /// </summary>
    /// <param name="regBank"></param>
    /// <param name="Addy"></param>
    /// <param name="ByteCount"></param>
    /// <returns></returns>
    protected static byte[] GetDataAsByteArray(byte[] regBank, UInt16 Addy, int ByteCount)
    {
      ExceptionCode ret = ExceptionCode.IllegalDataAddress;

      // Returns only the array, with no status, so an out-of-range address yields ByteCount zero
      // bytes; ByteCount counts bytes while Addy counts registers.
      var regData = new byte[ByteCount];

      if (Addy < 0x200)
      {
        int ByteIDX_Start = Addy * 2;

        int endIDX = ByteCount + ByteIDX_Start;

        if (endIDX > regBank.Length)
          endIDX = regBank.Length;


        Array.Copy(regBank, ByteIDX_Start, regData, 0, endIDX - ByteIDX_Start);

        ret = ExceptionCode.Acknowledge;

      }//for inside

      return regData;
    }//end of method
    /****************************************************************/
    protected static ExceptionCode GetDataAsASCII(byte[] regBank, UInt16 Addy, UInt16 NumRegs, out String regDataString)
    {
      ExceptionCode ret = ExceptionCode.IllegalDataAddress;

      // Stays empty when the address is rejected; on success the string always has NumRegs*2
      // characters.
      regDataString = "";

      var regData = new byte[NumRegs * 2];

      if (Addy < 0x200)
      {
        int ByteIDX_Start = Addy * 2;

        int endIDX = (NumRegs * 2) + ByteIDX_Start;

        if (endIDX > regBank.Length)
          endIDX = regBank.Length;

        Array.Copy(regBank, ByteIDX_Start, regData, 0, endIDX - ByteIDX_Start);

        // Zero bytes from unset or clipped registers become '\0' characters, and bytes above 0x7F
        // decode as '?'.
        regDataString = Encoding.ASCII.GetString(regData);

        ret = ExceptionCode.Acknowledge;

      }//for inside

      return ret;
    }//end of method
    /****************************************************************/
    public ExceptionCode GetDataAsASCII4k(UInt16 Addy, UInt16 NumRegs, out String Value)
    {
      return GetDataAsASCII(ary4000Address, Addy, NumRegs, out Value);
    }//end of metohd
    /****************************************************************/
    public byte[] GetDataBytes4k(UInt16 Addy, int Bytecount)
    {
      return GetDataAsByteArray(ary4000Address, Addy, Bytecount);
    }//end of metohd
    /****************************************************************/
    public ExceptionCode WriteRegister(UInt16 Addy, UInt16 regVal)
    {
      return PutRegisterData(ary4000Address, Addy, abaseModbus.U16ToBytes(regVal));
    }//end of method
    /****************************************************************/
    public ExceptionCode WriteRegister(UInt16 Addy, byte[] regData)
    {
      return PutRegisterData(ary4000Address, Addy, regData);
    }//end of method 
    /****************************************************************/
    //good for 32bits - S/N
    // 2 items, no conversion needed.
    public ExceptionCode WriteValueMSR(UInt16 Addy, UInt32 Val)
    {
      // The 4 bytes fill registers Addy and Addy+1, in the word order that abaseModbus uses by
      // default.
      var d = abaseModbus.U32ToBytes(Val);

      return PutRegisterData(ary4000Address, Addy, d);
    }//end of method
    /****************************************************************/
    public ExceptionCode WriteValueMSR(UInt16 Addy, float Val)
    {
      var d = abaseModbus.SingleToBytes(Val);

      return PutRegisterData(ary4000Address, Addy, d);
    }//end of method
    /****************************************************************/

    //2 items from memory - there is no conversion.
    public ExceptionCode ReadValueMSR(UInt16 Addy, out UInt32 Val)
    {
      byte[] d;
      
      // Reads registers Addy and Addy+1; a rejected address yields 0 from the zero-filled buffer.
      var ec = GetRegisterData(ary4000Address, Addy, 2, out d);

      Val = abaseModbus.ToU32(d);

     
      return ec;
    }//end of method
    /****************************************************************/
    public ExceptionCode ReadValueMSR(UInt16 Addy, out float Val)
    {
      byte[] d;

      var ec = GetRegisterData(ary4000Address, Addy, 2, out d);

      Val = abaseModbus.ToSingle(d);

      return ec;
    }//end of method
    /****************************************************************/
    public ExceptionCode WriteRORegister(UInt16 Addy, float regVal, bool flip = true)
    {
      

      // The float's 4 bytes occupy input registers Addy and Addy+1.
      var d = abaseModbus.SingleToBytes(regVal);

     


      return PutRegisterData(ary3000Address, Addy, d);
    }//end of method
    /****************************************************************/
    public ExceptionCode WriteRORegister(UInt16 Addy, UInt16 regVal)
    {
      return PutRegisterData(ary3000Address, Addy, abaseModbus.U16ToBytes(regVal));
    }//end of method 
    /****************************************************************/
    public ExceptionCode WriteRORegister(UInt16 Addy, byte[] regData)
    {
      return PutRegisterData(ary3000Address, Addy, regData);
    }//end of method
    /****************************************************************/

  }//end of class
}//end of namespace
