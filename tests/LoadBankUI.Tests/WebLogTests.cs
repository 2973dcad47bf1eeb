/*
 * Tests the HTTP server, syslog, live chart and trend logs through the running program. Each test
 * goes through RunFresh, which starts fresh on a free port, waits for the server and puts back
 * what the test changed. AddGroupWithRow creates a group and a poller row that carries power
 * values. Get then fetches from the live server so the tests can check what the other parts have
 * produced.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using LoadBankUI.Http;
using LoadBankUI.LiveCharts;
using Xunit;
using static LoadBankUI.Tests.UiApp;

namespace LoadBankUI.Tests
{
    /// <summary>HTTP server, syslog, live chart and trend logs, as the started program joins them.</summary>
    public class WebLogTests
    {
        /// <summary>
        /// ActivePort is the port the server actually bound. WebClient throws on an error status,
        /// so a failed fetch fails the test at that point.
        /// </summary>
        private static string Get(string path)
        {
            using (var wc = new WebClient())
                return wc.DownloadString("http://127.0.0.1:" + TheHTTPServer.ActivePort + path);
        }

        /// <summary>
        /// A fresh start (no AutoSave.xml) with the HTTP server on a free port; the settings,
        /// groups and poller rows a test changes are put back before the close saves them.
        /// </summary>
        private static void RunFresh(Action<MainForm> body)
        {
            File.Delete(Path.Combine(Nodes.GetDocumentsStorageDirectory(), "AutoSave.xml"));
            // The values a test may change are saved here and written back in the finally block.
            // This happens before the close, so AutoSave.xml keeps the values it had before the
            // test.
            ushort port = SettingsHandler.HttpServer.Port;
            bool enableTrending = SettingsHandler.Nodes.EnableTrendingLogs;
            uint interval = SettingsHandler.Nodes.TrendingLogInterval;
            SettingsHandler.HttpServer.Port = FreePort();
            UiApp.Run(main =>
            {
                // Taken on the UI thread before the body runs, this snapshot is what the groups
                // are restored to.
                DataTable[] groups = Nodes.Groups.GetSaveData();
                try
                {
                    // The body occupies the UI thread, so Pump keeps its messages running while
                    // waiting. The result is ignored, and a server that never starts shows up in
                    // the body's own checks.
                    Pump(() => TheHTTPServer.AmIRunning(), 5000);
                    body(main);
                }
                finally
                {
                    DataTable dtPoller = Nodes.Poller.GetPollerDataTable();
                    // Rows added by AddGroupWithRow never set Obj, so this removes them and keeps
                    // any row that has an Obj.
                    lock (Nodes.Poller.lock_dtPoller)
                        foreach (DataRow dr in dtPoller.Rows.Cast<DataRow>().Where(r => r["Obj"] == DBNull.Value).ToList())
                            dtPoller.Rows.Remove(dr);
                    Nodes.Groups.SetDataFromSave(groups[0], groups[1], groups[2], groups[3], true);
                    SettingsHandler.HttpServer.Port = port;
                    SettingsHandler.Nodes.EnableTrendingLogs = enableTrending;
                    SettingsHandler.Nodes.TrendingLogInterval = interval;
                }
            });
        }

        /// <summary>Adds a group and a connected poller row in it carrying the given power.</summary>
        private static DataRow AddGroupWithRow(string name, double appliedKW, double measuredKW)
        {
            DataTable[] t = Nodes.Groups.GetSaveData();
            // Values go by column position in the groups table. The data.json test expects this
            // group's MaxKW to come back as null.
            t[0].Rows.Add(name, 480.0, false, double.PositiveInfinity, double.PositiveInfinity, 0.0, 0.0);
            Nodes.Groups.SetDataFromSave(t[0], t[1], t[2], t[3], true);
            DataTable dtPoller = Nodes.Poller.GetPollerDataTable();
            // This is the same lock that RunFresh and UiApp.Run take before changing these rows.
            lock (Nodes.Poller.lock_dtPoller)
            {
                DataRow dr = dtPoller.NewRow();
                dr["State"] = true;
                dr["Group"] = name;
                dr["Applied(KW)"] = appliedKW;
                dr["Avg KW"] = measuredKW;
                dtPoller.Rows.Add(dr);
                return dr;
            }
        }

        [Fact]
        public void StartServesDataJsonOnTheSettingsPort()
        {
            RunFresh(main =>
            {
                Assert.True(TheHTTPServer.AmIRunning());
                Assert.Equal(SettingsHandler.HttpServer.Port, TheHTTPServer.ActivePort);
                AddGroupWithRow("WebG", 5, 4);
                Get("/manifest.webmanifest");
                // JavaScriptSerializer turns objects into Dictionary<string, object> and arrays
                // into object[], hence the casts. The key order is checked exactly.
                var data = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(Get("/data.json?ALL&Type=Object"));
                Assert.Equal(new[] { "ServerInfo", "Loadbanks", "Groups", "TemperatureDevices", "ModbusSettings" }, data.Keys.ToArray());
                var group = (Dictionary<string, object>)((object[])data["Groups"]).Cast<Dictionary<string, object>>().Single(g => (string)g["GroupName"] == "WebG");
                Assert.Equal("WebG", group["GroupName"]);
                Assert.Null(group["MaxKW"]);
            });
            // Closing the window stops the server.
            Assert.False(TheHTTPServer.AmIRunning());
        }

        [Fact]
        public void UnlockLandsInSyslogServedAtSyslogTxt()
        {
            // Turned on before the start so the privilege change is logged; it is not restored
            // afterwards.
            SettingsHandler.SysLog.SendUserPrivilegeChange = true;
            RunFresh(main =>
            {
                string before = Get("/syslog.txt");
                UiApp.AnswerNextDialog<RxMS.Dialogs.InputBox>(box =>
                {
                    box.Controls.OfType<TextBox>().Single().Text = "<MAINTENANCE_PASSWORD>";
                    box.AcceptButton.PerformClick();
                });
                Program.MasterButtons_Click(main.pbAdmin, main.pbAdmin);
                string after = Get("/syslog.txt");
                // The log only grows, so the new part after the old text must name the new user
                // state.
                Assert.StartsWith(before, after);
                Assert.Contains("MaintenanceUser", after.Substring(before.Length));
                Assert.Contains("syslog.txt", Get("/SysLog/"));
                // Locks again so the run ends as a regular user.
                Program.MasterButtons_Click(main.pbAdmin, main.pbAdmin);
            });
        }

        [Fact]
        public void AFailedRequestIsAnsweredWithAnErrorAndTheNextIsServed()
        {
            RunFresh(main =>
            {
                var getSysLog = TheHTTPServer.GetSysLog;
                // With the handler nulled, the request fails inside the server. The 5 s timeout
                // turns a hang into a failure, and the data.json fetch afterwards shows the server
                // still answers.
                TheHTTPServer.GetSysLog = null;
                try
                {
                    var req = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + TheHTTPServer.ActivePort + "/syslog.txt");
                    req.Timeout = 5000;
                    var e = Assert.Throws<WebException>(() => req.GetResponse().Dispose());
                    Assert.Equal(HttpStatusCode.InternalServerError, (e.Response as HttpWebResponse)?.StatusCode);
                }
                finally { TheHTTPServer.GetSysLog = getSysLog; }
                Assert.Contains("ServerInfo", Get("/data.json"));
            });
        }

        [Fact]
        public void LiveChartJsonHoldsAGroupsTotalsPerPoll()
        {
            RunFresh(main =>
            {
                AddGroupWithRow("ChartG", 12.5, 11.25);
                // Waits for a poll whose ChartG entry has the applied 12.5 at index 0.
                Pump(() => LiveChartHandler.GetHistory().Any(p => p.Groups.TryGetValue("ChartG", out double[] v) && v[0] == 12.5), 5000);
                string json = Get("/livechart.json");
                // Matches the exact text, spacing included; the parse below then checks that the
                // whole body is valid JSON.
                Assert.Contains("{\"GroupName\":\"ChartG\", \"AppliedKW\":12.5, \"AppliedKVAR\":0.0, \"MeasuredKW\":11.25, \"MeasuredKVAR\":0.0}", json);
                new JavaScriptSerializer().DeserializeObject(json);
            });
        }

        [Fact]
        public void TrendTimerWritesAGroupRecordEachInterval()
        {
            string csv = Path.Combine(Nodes.GetTrendingDirectory_Groups(), "TrendG.csv");
            // Deleted first, so only records from this run are seen.
            File.Delete(csv);
            RunFresh(main =>
            {
                SettingsHandler.Nodes.EnableTrendingLogs = true;
                // With a 1000 interval, the 6 s wait allows several ticks.
                SettingsHandler.Nodes.TrendingLogInterval = 1000;
                AddGroupWithRow("TrendG", 20, 18);
                Pump(() => File.Exists(csv) && File.ReadAllLines(csv).Any(l => l.Contains(",RegularGroup,")), 6000);
                Assert.Contains(",RegularGroup,", Get("/Trending/Groups/TrendG.csv"));
                Assert.Contains("TrendG.csv", Get("/Trending/Groups/"));
            });
            // Read after the close, from the file the timer wrote.
            string[] lines = File.ReadAllLines(csv);
            Assert.StartsWith("EntryDate,EntryType,", lines[0]);
            string rec = lines.First(l => l.Contains(",RegularGroup,"));
            Assert.Contains(",1000,1,", rec);
            // The group's applied 20 and measured 18 appear in the record as plain numbers.
            Assert.Contains(",20,18,", rec);
        }
    }
}
