using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using DeviceStandIn;
using LoadBankUI.Dialogs;
using LoadBankUI.ModbusServer;
using RxMS.Loadbank;
using RxMS.Modbus;
using Xunit;
using static LoadBankUI.Tests.UiApp;

namespace LoadBankUI.Tests
{
    /// <summary>The program's Modbus TCP server, as the started program runs it, read by a Modbus client.</summary>
    public class ModbusServerTests
    {
        private const int UnitPort = 10104;

        /// <summary>
        /// A fresh start (no AutoSave.xml, whose port the start would take) with the Modbus server
        /// on a free port and a client connected to it.
        /// </summary>
        private static void RunWithClient(Action<ModbusTCPClient> body)
        {
            // File.Delete does nothing when the file is absent, so a first run needs no check.
            System.IO.File.Delete(System.IO.Path.Combine(Nodes.GetDocumentsStorageDirectory(), "AutoSave.xml"));
            ushort port = SettingsHandler.ModbusServer.Port;
            // FreePort comes from UiApp. The earlier port is kept in a local and put back in the
            // finally inside the run.
            SettingsHandler.ModbusServer.Port = FreePort();
            // Cleared so that the wait below sees the server set by this start, not one left from
            // an earlier test.
            Program.MBTCP = null;
            UiApp.Run(main =>
            {
                try
                {
                    // Pump keeps window messages flowing while it waits for Program.MBTCP to be
                    // set.
                    Assert.True(Pump(() => Program.MBTCP != null));
                    using (var client = new ModbusTCPClient(IPAddress.Parse("127.0.4.1"), SettingsHandler.ModbusServer.Port, 5000))
                        body(client);
                }
                finally { SettingsHandler.ModbusServer.Port = port; }
            });
        }

        /// <summary>Connects the program to a stand-in unit and switches on its first steps.</summary>
        private static LoadbankTCPThreadConnection LoadedUnit(string ip, uint steps)
        {
            // Follows the same order as the connection tests: add the unit, wait for a valid
            // payload, switch on remote mode, then blowers, then queue the given step bits on top
            // of the current IO. It returns once total watts is above zero, not once the watts
            // match the steps.
            var lttc = Nodes.LoadBanks.AddLoadBankToDiscovered(null, IPAddress.Parse(ip), Program.lttc_AsyncResult, new LoadbankModelData());
            Assert.True(Pump(() => lttc.SocketConnected && lttc.LastPayload.ValidParse == ValidParseEnum.Valid));
            Nodes.LoadBanks.SetRemoteMode(lttc, true);
            Assert.True(Pump(() => lttc.LastPayload.IO.IsSet(SoftIOBitMask.powerON)));
            Nodes.LoadBanks.SetBlowers(lttc, true);
            Assert.True(Pump(() => lttc.LastPayload.IO.IsSet(SoftIOBitMask.powerFans)));
            Nodes.Loading.ApplyLoadFromPopup(null, null, lttc, new LoadSelectionPopupObject { OkToSet = true, QueuedIO = lttc.LastPayload.IO | steps });
            Assert.True(Pump(() => lttc.LastPayload.TotalWatts > 0));
            return lttc;
        }

        [Fact]
        public void IdentityTotalsAndUnitBlocksFollowTheConnectedUnits()
        {
            // Set before RunWithClient starts the program, so each unit added later is reached on
            // UnitPort.
            LoadbankTCPThreadConnection.ConnectPort = UnitPort;
            var u1 = new LoadbankUnit(IPAddress.Parse("127.0.4.2"), UnitPort, SupportedHWConfigs.LC20, "4001", "5.2.0 EMU");
            var u2 = new LoadbankUnit(IPAddress.Parse("127.0.4.3"), UnitPort, SupportedHWConfigs.LC20, "4002", "5.2.0 EMU");
            u1.Start();
            u2.Start();
            try
            {
                RunWithClient(client =>
                {
                    var a = LoadedUnit("127.0.4.2", (uint)SoftIOBitMask.WhatStep16b);
                    var b = LoadedUnit("127.0.4.3", (uint)(SoftIOBitMask.WhatStep16b | SoftIOBitMask.WhatStep64b));
                    try
                    {
                        // 12 input registers are 24 bytes. The test checks the four-byte marker at
                        // the start and reads the map version as a 16-bit value at byte 14.
                        byte[] info = client.ReadInputRegisters(BasicInfoMap.Address, 12);
                        Assert.Equal("RXMS", Encoding.ASCII.GetString(info, 0, 4));
                        Assert.Equal(Program.MODBUS_MAP_VERSION, abaseModbus.ToUI16(info, 14));

                        var totals = new TotalPowerValuesMap();
                        // The expected kW comes from the two payloads: a has step 16b alone, and b
                        // has 16b and 64b. The assert below pins the sum to 140, which with the
                        // LC20 steps is 20 + 120.
                        float kw = (a.LastPayload.TotalWatts + b.LastPayload.TotalWatts) / 1000;
                        // Polled, because the totals block may lag the payloads. TheByteCount / 2
                        // turns the block's byte size into a register count.
                        Assert.True(Pump(() => totals.ParseBytes(client.ReadHoldingRegisters(TotalPowerValuesMap.Address, TotalPowerValuesMap.TheByteCount / 2)) == TotalPowerValuesMap.TheByteCount
                            && totals.TotalKW == kw));
                        Assert.Equal(140f, kw);

                        // Each unit has a block of TheByteCount bytes, and unit i's block starts i
                        // * TheByteCount / 2 registers after Address. For a TheByteCount of 40,
                        // unit 1 starts 20 registers in. Only membership is asserted, not order.
                        var ips = Enumerable.Range(0, Nodes.LoadBanks.GetActiveConnections().Length).Select(i =>
                        {
                            var ivm = new IndividualValuesMap();
                            ivm.ParseBytes(client.ReadInputRegisters((ushort)(IndividualValuesMap.Address + i * IndividualValuesMap.TheByteCount / 2), (ushort)(IndividualValuesMap.TheByteCount / 2)));
                            return ivm.LoadbankIP;
                        }).ToList();
                        Assert.Contains(IPAddress.Parse("127.0.4.2"), ips);
                        Assert.Contains(IPAddress.Parse("127.0.4.3"), ips);
                    }
                    finally
                    {
                        Nodes.LoadBanks.RemoveAllLoadBanksByObject(a, true);
                        Nodes.LoadBanks.RemoveAllLoadBanksByObject(b, true);
                        // Their grid rows go too, or the close saves them for the next start to reconnect.
                        System.Data.DataTable dtPoller = Nodes.Poller.GetPollerDataTable();
                        // Rows are matched on the Obj column by reference and collected into a
                        // list first, because removing rows while enumerating the same collection
                        // would break the enumeration.
                        lock (Nodes.Poller.lock_dtPoller)
                            foreach (System.Data.DataRow dr in dtPoller.Rows.Cast<System.Data.DataRow>().Where(r => r["Obj"] == a || r["Obj"] == b).ToList())
                                dtPoller.Rows.Remove(dr);
                    }
                });
            }
            finally
            {
                u1.Stop();
                u2.Stop();
                LoadbankTCPThreadConnection.ConnectPort = LoadbankTCPThreadConnection.DefaultPort;
            }
        }

        [Fact]
        public void AUserIDWrittenToTheSetupBlockIsKeptInTheSettings()
        {
            // Kept and put back in finally, since the write below changes the setting for the rest
            // of the process.
            string id = SettingsHandler.ModbusServer.User_AssignedID;
            RunWithClient(client =>
            {
                try
                {
                    // The whole setup block is read and written back with only its first 16 bytes
                    // changed, so the other setup fields keep their current values.
                    byte[] setup = client.ReadHoldingRegisters(SetupMap.Address, SetupMap.TheByteCount / 2);
                    // The ID is padded with spaces to the full 16 bytes; the setting is compared
                    // after TrimEnd.
                    Array.Copy(Encoding.ASCII.GetBytes("Bay 7 Modbus    "), setup, 16);
                    client.WriteMultipleRegisters(SetupMap.Address, setup);
                    // Checked straight after the write, with no polling, so the write must reach
                    // the settings synchronously.
                    Assert.Equal("Bay 7 Modbus", SettingsHandler.ModbusServer.User_AssignedID.TrimEnd());
                    // After the next poll has written the Setup block from the settings.
                    Func<uint> time = () => abaseModbus.ToU32(client.ReadInputRegisters(8, 2));
                    // A change in this 32-bit value, read from input registers 8 and 9, marks that
                    // a poll has run.
                    uint t0 = time();
                    Assert.True(Pump(() => time() != t0));
                    // 8 registers are the 16 ID bytes, and they must come back with their padding.
                    Assert.Equal("Bay 7 Modbus    ", Encoding.ASCII.GetString(client.ReadHoldingRegisters(SetupMap.Address, 8)));
                }
                finally { SettingsHandler.ModbusServer.User_AssignedID = id; }
            });
        }

        [Fact]
        public void AReadPastTheBanksGetsAnExceptionReply()
        {
            // RegisterBank_SizeBytes / 2 is the first register past the holding bank. The server
            // replies with an exception, which the client raises as a ModbusException carrying the
            // code.
            RunWithClient(client =>
                Assert.Equal(ExceptionCode.IllegalDataAddress,
                    Assert.Throws<ModbusException>(() => client.ReadHoldingRegisters(AddressMap.RegisterBank_SizeBytes / 2, 1)).Code));
        }
    }
}
