/*
 * Checks AddressMap and BasicInfoMap without any network. It covers register writes and reads in
 * the holding and input banks, the refusal of an address past them, and a byte round trip of the
 * basic info block.
 */
using System.Text;
using LoadBankUI.ModbusServer;
using RxMS.Modbus;
using Xunit;

namespace LoadBankUI.Tests
{
    public class ModbusMapTests
    {
        [Fact]
        public void HoldingAndInputRegistersAreReadBackAndAnAddressPastTheBankIsRefused()
        {
            var map = new AddressMap();
            // A register at 10 and a float at 20 go to the holding bank, and WriteRORegister goes
            // to the input bank. Each call returns Acknowledge on success.
            Assert.Equal(ExceptionCode.Acknowledge, map.WriteRegister(10, 0x1234));
            Assert.Equal(ExceptionCode.Acknowledge, map.WriteValueMSR(20, 3.5f));
            Assert.Equal(ExceptionCode.Acknowledge, map.WriteRORegister(5, 0xBEEF));

            Assert.Equal(ExceptionCode.Acknowledge, map.GetHoldingRegisters(10, 1, out byte[] held));
            // Registers come back big-endian, so 0x1234 reads as the bytes 0x12 and 0x34.
            Assert.Equal(new byte[] { 0x12, 0x34 }, held);
            map.ReadValueMSR(20, out float f);
            Assert.Equal(3.5f, f);
            Assert.Equal(ExceptionCode.Acknowledge, map.GetInputRegisters(5, 1, out byte[] input));
            Assert.Equal(new byte[] { 0xBE, 0xEF }, input);
            // Address 10 was written only in the holding bank, so the input bank still reads zeros
            // there; the two banks are separate.
            map.GetInputRegisters(10, 1, out byte[] otherBank);
            Assert.Equal(new byte[] { 0, 0 }, otherBank);

            // 0x200 lies past the bank, so both a read and a write give IllegalDataAddress.
            Assert.Equal(ExceptionCode.IllegalDataAddress, map.GetHoldingRegisters(0x200, 1, out byte[] _));
            Assert.Equal(ExceptionCode.IllegalDataAddress, map.WriteRegister(0x200, 1));
        }

        [Fact]
        public void BasicInfoRoundTripsAndNamesTheCompany()
        {
            var info = new BasicInfoMap { UIVersion = "1.2.3", ModbusMapVersion = 7, Uptime = 99,
                PCDateTime = new System.DateTime(2026, 1, 2, 3, 4, 5) };
            byte[] bytes = info.ToBytes();
            Assert.Equal(BasicInfoMap.TheByteCount, bytes.Length);
            Assert.Equal("RXMS", Encoding.ASCII.GetString(bytes, 0, 4));

            // IDCHUNK is cleared first, so the identity that ToString shows must come from the
            // parsed bytes. ParseBytes returns the number of bytes it consumed.
            var back = new BasicInfoMap { IDCHUNK = 0 };
            Assert.Equal(BasicInfoMap.TheByteCount, back.ParseBytes(bytes));
            Assert.Equal(7, back.ModbusMapVersion);
            Assert.Equal(99u, back.Uptime);
            Assert.Equal(info.PCDateTime, back.PCDateTime);
            Assert.Contains("CompanyID: \"RXMS\"", back.ToString());
            Assert.Contains("UI Version: [1.2.3]", back.ToString());
        }
    }
}
