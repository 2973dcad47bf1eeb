/*
 * Exercises pages and background work of the running program through UiApp. It covers the connect
 * page's address check, the load banks grid's cell formatting, the poll table lock while a unit is
 * added from another thread, and the refusal of load for a unit in local mode. Message boxes are
 * answered by AnswerNextMessage, which also captures their text. Tests that add rows to the poll
 * table clear it again inside the table's lock.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using RxMS.Dialogs;
using RxMS.Loadbank;
using Xunit;

namespace LoadBankUI.Tests
{
    public class PagesTests
    {
        /// <summary>Answers the next message box with OK and hands back its text.</summary>
        private static Func<string> AnswerNextMessage()
        {
            // The handler runs when the box opens: it records the single Label's text and clicks
            // the accept button. The returned function reads that text later, and it stays null if
            // no box was shown.
            string shown = null;
            UiApp.AnswerNextDialog<MsgBox>(box =>
            {
                shown = box.Controls.OfType<Label>().Single().Text;
                box.AcceptButton.PerformClick();
            });
            return () => shown;
        }

        [Fact]
        public void ConnectPageRefusesATextThatIsNotAnIPAddress()
        {
            UiApp.Run(main =>
            {
                // Taken before the click, so the test can show that a refused address adds no load
                // bank.
                int before = Nodes.LoadBanks.CountOfLoadBanks;
                // Find searches child controls too, and Single fails the test if the name is
                // missing or repeated.
                main.frmConnect.Controls.Find("tbIP", true).Single().Text = "not-an-ip";
                // Armed before the click, since the box opens during it.
                var shown = AnswerNextMessage();
                ((Button)main.frmConnect.Controls.Find("btAddLoadBank", true).Single()).PerformClick();
                Assert.Equal("[not-an-ip] is not an IP address.", shown());
                Assert.Equal(before, Nodes.LoadBanks.CountOfLoadBanks);
            });
        }

        [Fact]
        public void LoadbanksGridFormattingPassesOverARowHeaderCell()
        {
            UiApp.Run(main =>
            {
                // Shows the load banks page before its grid is looked up.
                main.pbLoadBanks.PerformClick();
                var dgv = (DataGridView)main.frmLoadbanks.Controls.Find("dgvLoadbanks", true).Single();
                DataTable dt = Nodes.Poller.GetPollerDataTable();
                try
                {
                    lock (Nodes.Poller.lock_dtPoller)
                    {
                        // A row with only State set, added under the poller lock; the test then
                        // pumps messages until the grid shows exactly one row.
                        DataRow dr = dt.NewRow();
                        dr["State"] = true;
                        dt.Rows.Add(dr);
                    }
                    Assert.True(UiApp.Pump(() => dgv.Rows.Count == 1));
                    // The grid raises CellFormatting with column -1 for a row's header cell.
                    UITheme.DataGridViewColorization(dgv, new DataGridViewCellFormattingEventArgs(-1, 0, null, typeof(string), new DataGridViewCellStyle()));
                }
                finally { lock (Nodes.Poller.lock_dtPoller) dt.Rows.Clear(); }
            });
        }

        [Fact]
        public void AUnitAddedOffTheWindowThreadLeavesThePollTableFreeWhileItWaitsForTheWindow()
        {
            UiApp.Run(main =>
            {
                var lttc = Nodes.LoadBanks.AddLoadBankToDiscovered(Program.UIContext, IPAddress.Parse("127.0.0.42"), (s, e) => { }, new LoadbankModelData());
                // The poll timer, which takes the table lock on this thread, is held off while the
                // table is tried here, so a failure shows as a held table rather than a hang.
                var poll = (System.Windows.Forms.Timer)typeof(MainForm).GetField("tmrPoll", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(main);
                poll.Stop();
                try
                {
                    // AddTCPPoller runs off the window thread, which is the case where it must
                    // wait for the window.
                    var adding = new Thread(() => Nodes.Poller.AddTCPPoller(lttc, lttc.LastModel));
                    adding.Start();
                    // Half a second gives the thread time to reach that wait before the lock is
                    // tried.
                    Thread.Sleep(500);
                    // Tries for up to two seconds. When the lock is taken, it is released at once
                    // so the pending add can still take it.
                    bool free = Monitor.TryEnter(Nodes.Poller.lock_dtPoller, 2000);
                    if (free) { Monitor.Exit(Nodes.Poller.lock_dtPoller); }
                    // Pumping lets the window thread serve the add. free is asserted only after
                    // the thread has ended, so a failure does not leave the thread running.
                    Assert.True(UiApp.Pump(() => !adding.IsAlive));
                    Assert.True(free);
                    lock (Nodes.Poller.lock_dtPoller)
                        Assert.Single(Nodes.Poller.GetPollerDataTable().Rows.Cast<DataRow>(), r => (string)r["IPAddress"] == "127.0.0.42");
                }
                finally
                {
                    poll.Start();
                    Nodes.LoadBanks.RemoveAllLoadBanksByObject(lttc, true);
                    lock (Nodes.Poller.lock_dtPoller) Nodes.Poller.GetPollerDataTable().Rows.Clear();
                }
            });
        }

        /// <summary>
        /// Needs a connection whose socket is up: a unit that answers nothing has a payload with
        /// no IO bits, so it is not in remote mode.
        /// </summary>
        [Fact]
        public void SelectLoadOnAUnitInLocalModeIsRefused()
        {
            // The program connects on DefaultPort, so the bare listener uses that port on its own
            // loopback address; it accepts the socket but never answers.
            IPAddress ip = IPAddress.Parse("127.0.0.41");
            var listener = new TcpListener(ip, LoadbankTCPThreadConnection.DefaultPort);
            listener.Start();
            try
            {
                UiApp.Run(main =>
                {
                    var lttc = Nodes.LoadBanks.AddLoadBankToDiscovered(Program.UIContext, ip, Program.lttc_AsyncResult, new LoadbankModelData());
                    var until = DateTime.Now.AddSeconds(5);
                    // Waits up to five seconds while pumping messages. It does not fail here, so a
                    // socket that never connects shows up instead in the message assert.
                    while (!lttc.SocketConnected && DateTime.Now < until) { Application.DoEvents(); }
                    var shown = AnswerNextMessage();
                    // A confirmed popup with no QueuedIO set; the refusal is expected before any
                    // bits matter.
                    Nodes.Loading.ApplyLoadFromPopup(main, UITheme.MessageBox(), lttc, new Dialogs.LoadSelectionPopupObject { OkToSet = true });
                    // Removed before the assert, so the connection is gone even when the assert
                    // fails.
                    Nodes.LoadBanks.RemoveAllLoadBanksByObject(lttc, true);
                    // The captured text is read only after ApplyLoadFromPopup has returned.
                    Assert.StartsWith("[In Local Mode]", shown());
                });
            }
            finally { listener.Stop(); }
        }
    }
}
