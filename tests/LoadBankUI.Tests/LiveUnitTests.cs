using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using DeviceStandIn;
using LoadBankUI.Http;
using RxMS.Dialogs;
using RxMS.Loadbank;
using Xunit;
using static LoadBankUI.Tests.UiApp;

namespace LoadBankUI.Tests
{
    /// <summary>The started program with stand-in units on 127.0.5.x: its grid, web server, E-STOP and probes.</summary>
    public class LiveUnitTests
    {
        private const int Port = 10105;

        /// <summary>
        /// A fresh start with the HTTP server on a free port and units on the stand-ins' port; the
        /// units and rows the test made are removed and the settings put back before the close saves.
        /// </summary>
        private static void Run(Action<MainForm> body)
        {
            // Deleted before the start so the program starts without an earlier auto-save.
            File.Delete(Path.Combine(Nodes.GetDocumentsStorageDirectory(), "AutoSave.xml"));
            // Port and REST credentials as they were, for the outer finally to restore, since
            // tests change the credentials.
            ushort http = SettingsHandler.HttpServer.Port;
            string user = SettingsHandler.HttpServer.RESTUsername, pass = SettingsHandler.HttpServer.RESTPassword;
            // A free port, so the server does not meet one already bound.
            SettingsHandler.HttpServer.Port = FreePort();
            LoadbankTCPThreadConnection.ConnectPort = Port;
            try
            {
                UiApp.Run(main =>
                {
                    // Group tables as the program loaded them, restored after the body because
                    // some tests edit them.
                    DataTable[] groups = Nodes.Groups.GetSaveData();
                    try
                    {
                        // Not asserted: if the server never reports running, the HTTP tests fail
                        // on their own requests.
                        Pump(() => TheHTTPServer.AmIRunning());
                        body(main);
                    }
                    finally
                    {
                        // Sigma units are listed apart from regular ones, so both lists are
                        // emptied. The poll table is then cleared as a whole under its lock.
                        foreach (var c in Nodes.LoadBanks.GetActiveLoadBanks()) Nodes.LoadBanks.RemoveAllLoadBanksByObject(c, true);
                        foreach (var c in Nodes.LoadBanks.GetActiveSigmaLoadBanks()) Nodes.LoadBanks.RemoveAllLoadBanksByObject(c, true);
                        lock (Nodes.Poller.lock_dtPoller)
                            Nodes.Poller.GetPollerDataTable().Rows.Clear();
                        Nodes.Groups.SetDataFromSave(groups[0], groups[1], groups[2], groups[3], true);
                    }
                });
            }
            finally
            {
                SettingsHandler.HttpServer.Port = http;
                SettingsHandler.HttpServer.RESTUsername = user;
                SettingsHandler.HttpServer.RESTPassword = pass;
                LoadbankTCPThreadConnection.ConnectPort = LoadbankTCPThreadConnection.DefaultPort;
            }
        }


        private static string Get(string path)
        {
            // Requests go to the server's ActivePort on loopback, and the reply body is returned
            // as a string.
            using (var wc = new WebClient())
                return wc.DownloadString("http://127.0.0.1:" + TheHTTPServer.ActivePort + path);
        }

        private static Dictionary<string, object> GetObject(string path)
        {
            // JavaScriptSerializer gives objects as string-keyed dictionaries and arrays as
            // object[], which the casts in the tests depend on.
            return (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(Get(path));
        }

        /// <summary>A unit's address as control.cgi and the REST actions take it.</summary>
        private static uint AsUint(string ip) { return BitConverter.ToUInt32(IPAddress.Parse(ip).GetAddressBytes(), 0); }

        private static LoadbankUnit Unit(string ip, string serial, string version = "5.2.0 EMU")
        {
            var u = new LoadbankUnit(IPAddress.Parse(ip), Port, SupportedHWConfigs.LC20, serial, version);
            u.Start();
            return u;
        }

        /// <summary>Adds the address on the Connect page.</summary>
        private static void AddOnConnectPage(MainForm main, string ip, string button = "btAddLoadBank")
        {
            // Types into tbIP and presses the chosen add button; btAddSigma is used for Sigma
            // gateways.
            main.frmConnect.Controls.Find("tbIP", true).Single().Text = ip;
            ((Button)main.frmConnect.Controls.Find(button, true).Single()).PerformClick();
        }

        private static DataRow[] Rows(string ip)
        {
            // Leading '!' is trimmed before matching, because a row whose unit is down shows its
            // address as '!!!' plus the IP.
            lock (Nodes.Poller.lock_dtPoller)
                return Nodes.Poller.GetPollerDataTable().Rows.Cast<DataRow>().Where(r => (r["IPAddress"] as string ?? "").TrimStart('!') == ip).ToArray();
        }

        /// <summary>Connects the unit and turns on remote mode and blowers, as loading needs.</summary>
        private static LoadbankTCPThreadConnection Ready(MainForm main, string ip)
        {
            AddOnConnectPage(main, ip);
            var lttc = (LoadbankTCPThreadConnection)Nodes.LoadBanks.GetConnectionByIP(IPAddress.Parse(ip));
            // Waits for a live socket and a valid payload before switching anything.
            Assert.True(Pump(() => lttc.SocketConnected && lttc.LastPayload.ValidParse == ValidParseEnum.Valid));
            Nodes.LoadBanks.SetRemoteMode(lttc, true);
            Assert.True(Pump(() => lttc.LastPayload.IO.IsSet(SoftIOBitMask.powerON)));
            Nodes.LoadBanks.SetBlowers(lttc, true);
            Assert.True(Pump(() => lttc.LastPayload.IO.IsSet(SoftIOBitMask.powerFans)));
            return lttc;
        }

        [Fact]
        public void AddedUnitHasOneRowThatShowsDownWhileItIsStopped()
        {
            var unit = Unit("127.0.5.31", "3001");
            try
            {
                Run(main =>
                {
                    AddOnConnectPage(main, "127.0.5.31");
                    Assert.True(Pump(() => Rows("127.0.5.31").Length == 1 && (string)Rows("127.0.5.31")[0]["Serial#"] == "3001"));
                    Assert.Equal("LC20", Rows("127.0.5.31")[0]["Model"]);

                    string shown = null;
                    // A second add of the same address must raise this box instead of making a
                    // second row.
                    UiApp.AnswerNextDialog<MsgBox>(box => { shown = box.Controls.OfType<Label>().Single().Text; box.AcceptButton.PerformClick(); });
                    AddOnConnectPage(main, "127.0.5.31");
                    Assert.Equal("A unit at [127.0.5.31] is already connected.", shown);
                    // With a condition that never holds, Pump runs out its limit, here 500, so a
                    // late duplicate row would appear before the count is checked.
                    Pump(() => false, 500);
                    Assert.Single(Rows("127.0.5.31"));

                    unit.Stop();
                    // Stopping the unit marks its address with '!!!'; starting it again clears the
                    // mark on the same row.
                    Assert.True(Pump(() => (string)Rows("127.0.5.31")[0]["IPAddress"] == "!!!127.0.5.31"));
                    unit.Start();
                    Assert.True(Pump(() => (string)Rows("127.0.5.31")[0]["IPAddress"] == "127.0.5.31"));
                });
            }
            finally { unit.Stop(); }
        }

        [Fact]
        public void TrendLogGetsNoLineForAnIntervalWithoutReadings()
        {
            // The trend log file is named after the serial and deleted, so only this run's lines
            // are checked.
            string csv = Path.Combine(Nodes.GetTrendingDirectory_Loadbanks(), "3009.csv");
            File.Delete(csv);
            uint interval = SettingsHandler.Nodes.TrendingLogInterval;
            var unit = Unit("127.0.5.39", "3009");
            try
            {
                Run(main =>
                {
                    // The interval is set inside Run, after the program has started.
                    SettingsHandler.Nodes.TrendingLogInterval = 1000;
                    AddOnConnectPage(main, "127.0.5.39");
                    // Waits for the unit's first logged line while it runs; afterwards, while it
                    // is down, no NaN may be written.
                    Assert.True(Pump(() => File.Exists(csv) && File.ReadAllText(csv).Contains(",RegularLoadbank,")));
                    unit.Stop();
                    Assert.True(Pump(() => ((string)Rows("127.0.5.39")[0]["IPAddress"]).StartsWith("!!!")));
                    Pump(() => false, 2500);
                    Assert.DoesNotContain("NaN", File.ReadAllText(csv));
                });
            }
            finally
            {
                unit.Stop();
                SettingsHandler.Nodes.TrendingLogInterval = interval;
            }
        }

        [Fact]
        public void AddedSigmaHasARowWithItsModelAndSerial()
        {
            var gw = SigmaGateway.Create(IPAddress.Parse("127.0.5.32"), null, new Dictionary<string, string> { { "model", "LC35" }, { "serial", "SG-3002" } });
            gw.Start();
            try
            {
                Run(main =>
                {
                    AddOnConnectPage(main, "127.0.5.32", "btAddSigma");
                    Assert.True(Pump(() => Rows("127.0.5.32").Length == 1 && (string)Rows("127.0.5.32")[0]["Serial#"] == "SG-3002"
                        && ((string)Rows("127.0.5.32")[0]["Model"]).StartsWith("LC35")));
                });
            }
            finally { gw.Stop(); }
        }

        [Fact]
        public void DataJsonListsTheUnitAndItsGroupAndControlCgiLocatesIt()
        {
            var unit = Unit("127.0.5.33", "3003");
            try
            {
                Run(main =>
                {
                    DataTable[] t = Nodes.Groups.GetSaveData();
                    t[0].Rows.Add("Bay 5");
                    t[1].Rows.Add("Bay 5", "02007F000521");
                    Nodes.Groups.SetDataFromSave(t[0], t[1], t[2], t[3], true);
                    AddOnConnectPage(main, "127.0.5.33");
                    Assert.True(Pump(() => Rows("127.0.5.33").Length == 1 && (string)Rows("127.0.5.33")[0]["Group"] == "Bay 5"));

                    // ALL with Type=Object returns both the Loadbanks and Groups arrays as
                    // objects.
                    var data = GetObject("/data.json?ALL&Type=Object");
                    Assert.Contains((object[])data["Loadbanks"], u => (string)((Dictionary<string, object>)u)["SerialNumber"] == "3003");
                    Assert.Contains((object[])data["Groups"], g => (string)((Dictionary<string, object>)g)["GroupName"] == "Bay 5");

                    var located = (Dictionary<string, object>)GetObject("/control.cgi?Type=Object&LocateUnit=" + AsUint("127.0.5.33"))["LocateUnit"];
                    Assert.Equal("3003", located["SerialNumber"]);
                    Assert.True(Pump(() => unit.Paged));
                });
            }
            finally { unit.Stop(); }
        }

        [Fact]
        public void RestSetLoadLoadsTheUnitOnlyWithTheRightPassword()
        {
            var unit = Unit("127.0.5.34", "3004");
            try
            {
                Run(main =>
                {
                    SettingsHandler.HttpServer.RESTUsername = "op";
                    SettingsHandler.HttpServer.RESTPassword = "secret";
                    var lttc = Ready(main, "127.0.5.34");
                    // The password is left last in the URL, so the wrong one and the right one can
                    // be appended.
                    string setLoad = "/REST/SetLoad/?Type=Object&Unit=" + AsUint("127.0.5.34") + "&KW=120&KVAR=0&Username=op&Password=";

                    // A wrong password must fail with an HTTP error status, which WebClient raises
                    // as a ProtocolError WebException; the wait after it shows that no load
                    // arrived.
                    Assert.Equal(WebExceptionStatus.ProtocolError, Assert.Throws<WebException>(() => Get(setLoad + "wrong")).Status);
                    Pump(() => false, 1000);
                    Assert.Equal(0f, lttc.LastPayload.TotalWatts);

                    // Result 1 marks success, and 120 kW shows on the unit as 120000 watts.
                    Assert.Equal(1, ((Dictionary<string, object>)GetObject(setLoad + "secret")["SetLoad"])["Result"]);
                    Assert.True(Pump(() => lttc.LastPayload.TotalWatts == 120000f));
                });
            }
            finally { unit.Stop(); }
        }

        [Fact]
        public void EStopBringsLoadedUnitsToZero()
        {
            var units = new[] { Unit("127.0.5.35", "3005"), Unit("127.0.5.36", "3006") };
            try
            {
                Run(main =>
                {
                    // Both units get the 16b step added to their IO, with no target kW and no
                    // message box.
                    var loaded = new[] { Ready(main, "127.0.5.35"), Ready(main, "127.0.5.36") };
                    foreach (var lttc in loaded)
                        Nodes.Loading.ApplyLoadFromPopup(null, null, lttc, new Dialogs.LoadSelectionPopupObject { OkToSet = true, QueuedIO = lttc.LastPayload.IO | (uint)SoftIOBitMask.WhatStep16b });
                    Assert.True(Pump(() => loaded.All(l => l.LastPayload.TotalWatts > 0)));

                    // E-STOP is found by its text among buttons one level inside the main form's
                    // panels; Single fails unless there is exactly one.
                    main.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == "E-STOP").PerformClick();
                    Assert.True(Pump(() => loaded.All(l => l.LastPayload.TotalWatts == 0f)));
                });
            }
            finally { foreach (var u in units) u.Stop(); }
        }

        [Fact]
        public void OldFirmwareIsOlderAndItsVersionCellIsColoured()
        {
            // Firmware 1.0.4 must compare as Older than the packaged version.
            var unit = Unit("127.0.5.37", "3007", "1.0.4");
            try
            {
                Run(main =>
                {
                    AddOnConnectPage(main, "127.0.5.37");
                    Assert.True(Pump(() => Rows("127.0.5.37").Length == 1 && (string)Rows("127.0.5.37")[0]["Version"] == "1.0.4"));
                    var lttc = (LoadbankTCPThreadConnection)Nodes.LoadBanks.GetConnectionByIP(IPAddress.Parse("127.0.5.37"));
                    Assert.Equal(Program.VersionCompare.Older, Program.CompareVersionToPackagedVersion(lttc.LastModel.oVersion, lttc.LastModel.TheBoardGeneration));

                    main.pbLoadBanks.PerformClick();
                    var dgv = (DataGridView)main.frmLoadbanks.Controls.Find("dgvLoadbanks", true).Single();
                    Color shown = Color.Empty;
                    // Records the back colour the grid gives the Version cell while it formats it.
                    dgv.CellFormatting += (s, e) => { if (dgv.Columns[e.ColumnIndex].Name == "Version") shown = e.CellStyle.BackColor; };
                    Assert.True(Pump(() => dgv.Rows.Count == 1));
                    // Reading FormattedValue makes the grid format the cell and raise
                    // CellFormatting, even before it is painted.
                    _ = dgv.Rows[0].Cells["Version"].FormattedValue;
                    Assert.Equal(UITheme.Colors.VersionBehind, shown);
                });
            }
            finally { unit.Stop(); }
        }

        [Fact]
        public void ProbeBeaconShowsInDataJsonTemperature()
        {
            // The probe settings are kept here and restored in finally; devices are allowed and
            // the UDP port moved to a free one.
            bool allow = SettingsHandler.Connection.AllowTemperatureDevices;
            ushort udp = SettingsHandler.Connection.TemperatureProbeUDPPort;
            SettingsHandler.Connection.AllowTemperatureDevices = true;
            SettingsHandler.Connection.TemperatureProbeUDPPort = FreePort();
            var probe = TemperatureProbe.Create(IPAddress.Parse("127.0.5.38"), null, new Dictionary<string, string>
                { { "id", "538" }, { "to", "127.0.0.1" }, { "port", SettingsHandler.Connection.TemperatureProbeUDPPort.ToString() } });
            try
            {
                Run(main =>
                {
                    // Started inside Run, once the program is up.
                    probe.Start();
                    // Finds this probe among the listed devices by ProbeID; the result is null
                    // until its beacon has been taken in.
                    Func<Dictionary<string, object>> mine = () => ((object[])GetObject("/data.json?TEMPERATURE&Type=Object")["TemperatureDevices"])
                        .Cast<Dictionary<string, object>>().SingleOrDefault(p => (int)p["ProbeID"] == 538);
                    Assert.True(Pump(() => mine() != null));
                    Assert.Equal("127.0.5.38", mine()["IPAddress"]);
                });
            }
            finally
            {
                probe.Stop();
                SettingsHandler.Connection.AllowTemperatureDevices = allow;
                SettingsHandler.Connection.TemperatureProbeUDPPort = udp;
            }
        }
    }
}
