using System;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DeviceStandIn;
using LoadBankUI.Dialogs;
using RxMS.Dialogs;
using RxMS.Loadbank;
using Xunit;

namespace LoadBankUI.Tests
{
    /// <summary>The program's load bank connections against stand-in units on loopback addresses.</summary>
    public class LoadbankConnectionTests : IDisposable
    {
        private const int Port = 10101;
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the delays as they
        /// were before the constructor overwrites them; Dispose writes them back.
        /// </summary>
        private readonly uint loadsOff = SettingsHandler.Delays.Relax_LoadsOff, fansOff = SettingsHandler.Delays.Relax_FansOff;

        public LoadbankConnectionTests()
        {
            // ConnectPort and the delays are static. xUnit creates a new instance for each test,
            // so they are changed here for one test and undone in Dispose.
            LoadbankTCPThreadConnection.ConnectPort = Port;
            SettingsHandler.Delays.Relax_LoadsOff = 100;
            SettingsHandler.Delays.Relax_FansOff = 100;
        }

        public void Dispose()
        {
            // Closes the connections a test opened before the port goes back, so none of them
            // carries over into the next test.
            Nodes.LoadBanks.CloseOutEveryone();
            LoadbankTCPThreadConnection.ConnectPort = LoadbankTCPThreadConnection.DefaultPort;
            SettingsHandler.Delays.Relax_LoadsOff = loadsOff;
            SettingsHandler.Delays.Relax_FansOff = fansOff;
        }

        private static LoadbankUnit Unit(string ip, SupportedHWConfigs model, string serial)
        {
            var u = new LoadbankUnit(IPAddress.Parse(ip), Port, model, serial, "5.2.0 EMU");
            u.Start();
            return u;
        }

        private static LoadbankTCPThreadConnection Add(string ip)
        {
            // The returned connection is polled rather than awaited. The assert fails the test if,
            // within about five seconds, the socket is not up or the last payload is not a valid
            // parse.
            var lttc = Nodes.LoadBanks.AddLoadBankToDiscovered(null, IPAddress.Parse(ip), Program.lttc_AsyncResult, new LoadbankModelData());
            Assert.True(WaitFor(() => lttc.SocketConnected && lttc.LastPayload.ValidParse == ValidParseEnum.Valid));
            return lttc;
        }

        private static bool WaitFor(Func<bool> done)
        {
            // Polls every 20 ms. It returns true as soon as done() holds and false once the
            // five-second deadline has passed. done() is checked before the deadline, so a
            // condition that is already true returns at once.
            for (var until = DateTime.Now.AddSeconds(5); !done(); Thread.Sleep(20))
                if (DateTime.Now > until) return false;
            return true;
        }

        [Fact]
        public void AddedUnitReportsItsModelAndSerial()
        {
            // Each test uses its own loopback address, so a unit started by one test cannot answer
            // another test's connection.
            var unit = Unit("127.0.0.21", SupportedHWConfigs.LC35, "2001");
            try
            {
                var lttc = Add("127.0.0.21");
                Assert.Equal("LC35", Nodes.Loading.GetModelName(lttc));
                Assert.Equal("2001", Nodes.Loading.GetSN(lttc));
                // The version string given in Unit ends in EMU, and the assert expects the
                // connection's model data to mark the unit as an emulator.
                Assert.True(lttc.LastModel.isEmulator);
            }
            finally { unit.Stop(); }
        }

        [Fact]
        public void SelectedStepsGiveTheirWattsAndShedLoadGivesZero()
        {
            var unit = Unit("127.0.0.22", SupportedHWConfigs.LC20, "2002");
            try
            {
                var lttc = Add("127.0.0.22");
                // The test waits for powerON and then for powerFans to show in the reported IO
                // before it asks for load.
                Nodes.LoadBanks.SetRemoteMode(lttc, true);
                Assert.True(WaitFor(() => lttc.LastPayload.IO.IsSet(SoftIOBitMask.powerON)));
                Nodes.LoadBanks.SetBlowers(lttc, true);
                Assert.True(WaitFor(() => lttc.LastPayload.IO.IsSet(SoftIOBitMask.powerFans)));
                // LC20 steps are 20, 50, 100, ... kW: steps 0 and 2 make 120 kW.
                uint steps = (uint)(SoftIOBitMask.WhatStep16b | SoftIOBitMask.WhatStep64b);
                // QueuedIO keeps the current IO bits (power and fans) and ORs in the two step
                // bits; OkToSet is true, so the popup counts as confirmed.
                Nodes.Loading.ApplyLoadFromPopup(null, null, lttc, new LoadSelectionPopupObject { OkToSet = true, QueuedIO = lttc.LastPayload.IO | steps });
                Assert.True(WaitFor(() => lttc.LastPayload.TotalWatts == 120000f));

                // After the shed, the IO word must equal powerON alone, so fans and both step bits
                // have cleared, and total watts must be zero.
                Nodes.LoadBanks.ShedUnitLoad(lttc, false);
                Assert.True(WaitFor(() => lttc.LastPayload.IO == (uint)SoftIOBitMask.powerON));
                Assert.Equal(0f, lttc.LastPayload.TotalWatts);
            }
            finally { unit.Stop(); }
        }

        [Fact]
        public void LocatePagesTheUnit()
        {
            var unit = Unit("127.0.0.23", SupportedHWConfigs.LC20, "2003");
            try
            {
                var lttc = Add("127.0.0.23");
                // The box answers itself with OK as soon as it is shown, so a prompt shown through
                // it does not wait for a user.
                var box = new MsgBox();
                box.Shown += (s, e) => box.DialogResult = DialogResult.OK;
                Nodes.LocateUnit(null, box, lttc);
                Assert.True(WaitFor(() => unit.Paged));
            }
            finally { unit.Stop(); }
        }

        [Fact]
        public void StoppedUnitDisconnectsAndReconnectsWhenBack()
        {
            var unit = Unit("127.0.0.24", SupportedHWConfigs.LC20, "2004");
            try
            {
                var lttc = Add("127.0.0.24");
                // The same address comes back after the stop, and the connection must pick it up
                // by itself, counted as exactly one reconnect.
                unit.Stop();
                Assert.True(WaitFor(() => !lttc.SocketConnected));
                unit.Start();
                Assert.True(WaitFor(() => lttc.SocketConnected));
                Assert.Equal(1, lttc.TotalReconnectCount);
            }
            finally { unit.Stop(); }
        }
    }
}
