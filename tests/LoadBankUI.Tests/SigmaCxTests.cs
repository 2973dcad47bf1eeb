using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading;
using DeviceStandIn;
using Velterex.SigmaAPI;
using Xunit;

namespace LoadBankUI.Tests
{
    public class SigmaCxTests
    {
        /// <summary>
        /// The deadline ends the loop, and done() is tried once more after it, so a condition that
        /// turns true at the last moment still passes. The default wait is 8 seconds.
        /// </summary>
        static bool WaitFor(Func<bool> done, int ms = 8000)
        {
            for (var until = DateTime.Now.AddMilliseconds(ms); DateTime.Now < until; Thread.Sleep(50))
                if (done()) return true;
            return done();
        }

        /// <summary>Runs a Sigma gateway stand-in and the program's connection to it.</summary>
        static void WithSigma(string ip, Action<SigmaGateway, SigmaTCPThreadConnection> test)
        {
            // The children count and the serial set here are the values
            // AddedSigmaGetsItsSerialNumber expects back.
            var gw = (SigmaGateway)SigmaGateway.Create(IPAddress.Parse(ip), null,
                new Dictionary<string, string> { { "children", "2" }, { "serial", "SG-" + ip } });
            gw.Start();
            // Added straight after the gateway starts; tests that need the socket wait for
            // SocketConnected themselves.
            var stc = Nodes.LoadBanks.AddSigmaToDiscovered(null, IPAddress.Parse(ip));
            try
            {
                test(gw, stc);
            }
            finally
            {
                // Teardown runs in reverse of setup: the connection is removed, then the gateway
                // is stopped.
                Nodes.LoadBanks.RemoveAllLoadBanksByObject(stc, true);
                gw.Stop();
            }
        }

        [Fact]
        public void AddedSigmaGetsItsSerialNumber()
        {
            WithSigma("127.0.0.71", (gw, stc) =>
            {
                Assert.True(WaitFor(() => stc.SerialNumber == "SG-127.0.0.71"));
                Assert.True(WaitFor(() => stc.LastChildren.Length == 2));
            });
        }

        [Fact]
        public void LoadSetWithTriggerSetLoadIsWhatTheGatewayReports()
        {
            WithSigma("127.0.0.72", (gw, stc) =>
            {
                Assert.True(WaitFor(() => stc.SocketConnected));
                // Asks for 120 with the other two arguments zero; the KW the gateway reports must
                // reach it within 0.01.
                stc.TriggerSetLoad(120, 0, 0);
                Assert.True(WaitFor(() => Math.Abs(stc.LastGlobalPayload.KW - 120) < 0.01));
                // ProduceApplied at the reported operating voltage must give the same 120 kW, to
                // three decimals.
                Assert.Equal(120, stc.ProduceApplied(stc.LastGlobalPayload.OperatingVolts).KW, 3);
            });
        }

        [Fact]
        public void LocateAllReachesTheGateway()
        {
            WithSigma("127.0.0.73", (gw, stc) =>
            {
                Assert.True(WaitFor(() => stc.SocketConnected));
                // A 30-second locate. LocateUntil lying more than 20 seconds ahead shows that the
                // duration arrived, not just the command.
                stc.LocateAll(30);
                Assert.True(WaitFor(() => gw.LocateUntil > DateTime.Now.AddSeconds(20)));
            });
        }

        [Fact]
        public void SigmaReconnectsAfterTheGatewayComesBack()
        {
            WithSigma("127.0.0.74", (gw, stc) =>
            {
                Assert.True(WaitFor(() => stc.SocketConnected));
                gw.Stop();
                Assert.True(WaitFor(() => !stc.SocketConnected));
                gw.Start();
                // After one stop and start, the count must be exactly 1 and the socket must be up.
                Assert.True(WaitFor(() => stc.TotalReconnectCount == 1 && stc.SocketConnected));
            });
        }

        [Fact]
        public void AddedCxShowsItsStateAndVoltsAndRemoveEntryDropsTheRow()
        {
            var cx = CxMonitor.Create(IPAddress.Parse("127.0.0.75"), null, new Dictionary<string, string> { { "volts", "400" } });
            cx.Start();
            try
            {
                Nodes.Cxs.AddCx("127.0.0.75");
                Func<DataRow> row = () => Nodes.Cxs.dtListing.Rows.Cast<DataRow>().FirstOrDefault(r => (string)r["Cx IP"] == "127.0.0.75");
                Assert.NotNull(row());
                Assert.True(WaitFor(() =>
                {
                    // The listing is refreshed by calling Cx_Update on each poll; the row leaves
                    // --/--/-- once a reading arrives.
                    Nodes.Cxs.Cx_Update();
                    return (string)row()["Vrms"] != "--/--/--";
                }));
                Assert.Equal("Ready", row()["Status"]);
                Assert.All(((string)row()["Vrms"]).Split('/'), v => Assert.InRange(double.Parse(v), 390, 410));

                // RemoveEntry takes the row itself, and afterwards no row matches the address.
                Nodes.Cxs.RemoveEntry(row());
                Assert.Null(row());
            }
            finally
            {
                cx.Stop();
            }
        }
    }
}
