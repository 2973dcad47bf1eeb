/*
 * Main window that hosts the three pages beside a left button bar and drives the program's cycle.
 * A poll timer runs the Nodes background work, refreshes each page, polls the Modbus server and
 * adds a live-chart point; a faster trending timer writes log entries. The constructor builds the
 * controls and wiring, while Shown displays the pages, reconnects saved units and starts the
 * timers, the HTTP and Modbus servers and the E-STOP handler. Closing stops the timers and servers
 * first, saves settings and the cluster, then closes every connection.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace LoadBankUI
{
    /// <summary>
    /// What the program's code asks of the window that shows splash messages and owns the E-STOP.
    /// </summary>
    public interface iSplashESTOP
    {
        event EventHandler ESTOPClicked;
        void SetSplash(string strMessage);
    }

    /// <summary>
    /// The start window: the left bar with its page buttons and the admin lock, the hosted pages,
    /// the status line for splash messages, the E-STOP and the poll timer.
    /// </summary>
    public class MainForm : Form, iSplashESTOP
    {
        public PictureButton pbConnect, pbLoadBanks, pbGroups, pbAdmin;
        public Pages.frmConnect frmConnect;
        public Pages.frmLoadbanks frmLoadbanks;
        public Pages.frmGroups frmGroups;
        private readonly Panel pnlLeft = new Panel { Dock = DockStyle.Left, Width = 130 };
        private readonly Panel pnlPages = new Panel { Dock = DockStyle.Fill };
        private readonly Label lblSplash = new Label { Dock = DockStyle.Bottom, Height = 24, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Button btESTOP = new Button { Text = "E-STOP", BackColor = Color.Red, ForeColor = Color.White, Dock = DockStyle.Bottom, Height = 50 };
        /// <summary>
        /// Poll timer; its interval is reread from Nodes after every tick.
        /// </summary>
        private readonly System.Windows.Forms.Timer tmrPoll = new System.Windows.Forms.Timer();
        private Windows.FeatureControlWindow frmFeatures;
        private Windows.TemperatureProbeWindow frmProbes;
        private readonly System.Windows.Forms.Timer tmrTrending = new System.Windows.Forms.Timer { Interval = 500 };
        private LiveCharts.frmLiveChart frmLiveChart;

        public event EventHandler ESTOPClicked;

        public MainForm()
        {
            // Captured here, on the UI thread the form is built on, so other code can post back to
            // it.
            Program.UIContext = SynchronizationContext.Current;
            Text = Program.GetBrandingText("MainTitle");
            Size = new Size(1200, 760);
            UITheme.ApplyLogoIcon(this);

            pbConnect = MakeLeftButton("pbConnect", "Connect", 0);
            pbLoadBanks = MakeLeftButton("pbLoadBanks", "Loadbanks", 1);
            pbGroups = MakeLeftButton("pbGroups", "Groups", 2);
            pbAdmin = MakeLeftButton("pbAdmin", "Unlock", 3);
            // The admin button toggles the lock, so it neither joins the page radio group nor
            // stays selected.
            pbAdmin.ActLikeRadioButton = false;
            pbAdmin.SelectOnClick = false;
            AddLeftBarButton("Features", 4, LaunchFeatureControlWindow);
            if (Program.OPTION_AllowTemperatureDevices)
                AddLeftBarButton("Probes", 5, () => LaunchTemperatureProbeWindow(true));
            if (Program.OPTION_AllowLiveCharts)
                AddLeftBarButton("Live Chart", 6, LaunchLiveChartWindow);
            AddLeftBarButton("Reset", 7, ResetClicked);
            pnlLeft.Controls.Add(btESTOP);
            // The button only raises ESTOPClicked; the shedding handler is attached in Shown.
            btESTOP.Click += (s, e) => ESTOPClicked?.Invoke(this, e);
            UITheme.ThemeMasterPictureButtons(Properties.Buttons.ResourceManager, pnlLeft, (s, e) => Program.MasterButtons_Click(s, pbAdmin));

            // pnlPages (Fill) is added before the left panel and status line so it gets only the
            // space they leave.
            Controls.Add(pnlPages);
            Controls.Add(pnlLeft);
            Controls.Add(lblSplash);

            frmConnect = new Pages.frmConnect();
            frmLoadbanks = new Pages.frmLoadbanks();
            frmGroups = new Pages.frmGroups();
            // The pages are shown once this window is, so that it stays the first open form
            // (Program.FormForIOwner), whose state gates the poll grid's updates.
            Program.AddFormToSidePanel(pnlPages, frmConnect, pbConnect, false);
            Program.AddFormToSidePanel(pnlPages, frmLoadbanks, pbLoadBanks, false);
            Program.AddFormToSidePanel(pnlPages, frmGroups, pbGroups, false);

            Program.AttachHandlerToLockStatusChangedEvent((s, e) =>
            {
                // Locked means the user is back to RegularUser; the feature window's list is
                // refreshed for the new rights.
                SetLeftBarLockState(Program.UserState.State == StateEnum.RegularUser);
                frmFeatures?.RefreshList();
            });
            // Starts locked until a lock-status change says otherwise.
            SetLeftBarLockState(true);

            tmrPoll.Interval = Nodes.GetTimerPollRate();
            tmrPoll.Tick += (s, e) =>
            {
                // The load bank grid is held while Nodes does its polling work and released before
                // the pages refresh.
                frmLoadbanks.HoldGridUpdates(true);
                Nodes.ThingsThatHappenWithoutUI("MainForm::tmrPoll");
                frmLoadbanks.HoldGridUpdates(false);
                frmConnect.RefreshMonitors();
                frmGroups.RefreshTotals();
                Program.MBTCP?.Poll();
                // Added after Nodes' work for this tick, so each chart point holds the freshly
                // updated group totals.
                LiveCharts.LiveChartHandler.AddPoll(DateTime.Now);
                // A changed poll rate takes effect from the next tick.
                tmrPoll.Interval = Nodes.GetTimerPollRate();
            };
            tmrTrending.Tick += (s, e) => { Nodes.AddLoadbankLogEntries(); Nodes.HandleWritingTrendingLogs(); };
            // Loaded before Shown starts the poll timer, whose ticks read MaxPoints from it.
            Program.LiveChartSettings = LiveCharts._SettingsLiveChart.Load();
            Http.TheHTTPServer.GetSysLog = SysLogger.ReadLocal;
            Shown += (s, e) =>
            {
                foreach (Form page in new Form[] { frmConnect, frmLoadbanks, frmGroups })
                {
                    page.Show();
                    page.SendToBack();
                }
                // Selects the Connect page before saved connections are reopened and polling
                // starts.
                pbConnect.PerformClick();
                frmConnect.ReconnectSaved();
                tmrPoll.Start();
                tmrTrending.Start();
                Http.TheHTTPServer.StartUp(SettingsHandler.HttpServer.Port);
                Program.MBTCP = new ModbusServer.ModbusTCPServer(SettingsHandler.ModbusServer.Port);
                Program.MBTCP.Start();
                // E-STOP sheds every unit as /REST/ESTOP/ does, off the UI thread so that the
                // splash messages show while it runs.
                Program.AttachHandlerToESTOPClickedEvent((s2, e2) => ThreadPool.QueueUserWorkItem(o => Http.REST.RESTActions.ESTOP()));
            };
            // The UDP scan starts in the constructor, before the window is shown, and is stopped
            // when the window closes.
            if (Program.OPTION_AllowTemperatureDevices)
                RxMS.Loadbank.UDPLBNetworkScan.Start(SettingsHandler.Connection.TemperatureProbeUDPPort);
        }

        private void AddLeftBarButton(string text, int index, Action onClick)
        {
            // Buttons stack from y 130 in 35-pixel steps by fixed index, so Reset (index 7) stays
            // at y 375 whether or not the optional buttons exist; index 4 lands at 270, just under
            // the fourth picture button, which ends at 200 + 60 = 260.
            var bt = new Button { Text = text, Size = new Size(120, 30), Location = new Point(5, 130 + index * 35) };
            bt.Click += (s, e) => onClick();
            pnlLeft.Controls.Add(bt);
        }

        private void ResetClicked()
        {
            // Nothing is reset unless the user confirms with OK.
            if (UITheme.MessageBox().ShowDialog(this, "Reset all groups, unit details and settings to their defaults?", "Reset", true) == DialogResult.OK)
                Nodes.ResetAllData();
        }

        private PictureButton MakeLeftButton(string name, string text, int index)
        {
            var pb = new PictureButton { Name = name, Text = text, Grouping = "LeftBar", Size = new Size(120, 60), Location = new Point(5, 5 + index * 65) };
            pnlLeft.Controls.Add(pb);
            return pb;
        }

        public void SetSplash(string strMessage)
        {
            // Other threads may call this; BeginInvoke queues the update, so the label changes
            // later and the caller doesn't wait.
            if (InvokeRequired)
                BeginInvoke((Action)(() => SetSplash(strMessage)));
            else
                lblSplash.Text = strMessage;
        }

        /// <summary>
        /// Shows on the admin button whether the elevated rights are locked.
        /// </summary>
        public void SetLeftBarLockState(bool isLocked)
        {
            pbAdmin.Text = isLocked ? "Unlock" : "Lock (" + UserPriv.NiceName(Program.UserState.State) + ")";
            pbAdmin.Invalidate();
        }

        /// <summary>
        /// The custom logo when one is found, else the program's own.
        /// </summary>
        public static Bitmap DetermineLogo()
        {
            return Program.FindCustomOverrideLogo() ?? UITheme.GetLogoBMP();
        }

        public void LaunchFeatureControlWindow()
        {
            // Any open feature window is closed and a new one made on each launch, whereas the
            // live chart window is reused until disposed.
            CloseFeatureControlWindow();
            frmFeatures = new Windows.FeatureControlWindow();
            frmFeatures.Show(this);
        }

        public void CloseFeatureControlWindow()
        {
            frmFeatures?.Close();
            frmFeatures = null;
        }

        public void LaunchTemperatureProbeWindow(bool ShowDetails)
        {
            CloseTemperatureProbeWindow();
            frmProbes = new Windows.TemperatureProbeWindow(ShowDetails);
            frmProbes.Show(this);
        }

        public void CloseTemperatureProbeWindow()
        {
            frmProbes?.Close();
            frmProbes = null;
        }
        public void LaunchLiveChartWindow()
        {
            // Reused while open; a closed (disposed) window is replaced, and Activate brings it to
            // the front.
            if (frmLiveChart == null || frmLiveChart.IsDisposed) { frmLiveChart = new LiveCharts.frmLiveChart(); }
            frmLiveChart.Show(this);
            frmLiveChart.Activate();
        }
        public void CloseLiveChartWindow() { frmLiveChart?.Close(); }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Timers stop first so no further tick runs against servers and connections being shut
            // down; settings and the cluster are saved before the connections are closed.
            tmrPoll.Stop();
            tmrTrending.Stop();
            Http.TheHTTPServer.Stop();
            Program.MBTCP?.Stop();
            CloseLiveChartWindow();
            Program.LiveChartSettings?.Save();
            Nodes.AutoSaveCluster();
            Nodes.LoadBanks.CloseOutEveryone();
            Nodes.Cxs.Cx_CloseEveryone();
            RxMS.Loadbank.UDPLBNetworkScan.Stop();
            base.OnFormClosing(e);
        }
    }
}
