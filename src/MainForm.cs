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
        private readonly System.Windows.Forms.Timer tmrPoll = new System.Windows.Forms.Timer();
        private readonly System.Windows.Forms.Timer tmrTrending = new System.Windows.Forms.Timer { Interval = 500 };
        private readonly Button btLiveChart = new Button { Text = "Live Chart", Dock = DockStyle.Bottom, Height = 30 };
        private LiveCharts.frmLiveChart frmLiveChart;

        public event EventHandler ESTOPClicked;

        public MainForm()
        {
            Program.UIContext = SynchronizationContext.Current;
            Text = Program.GetBrandingText("MainTitle");
            Size = new Size(1200, 760);
            UITheme.ApplyLogoIcon(this);

            pbConnect = MakeLeftButton("pbConnect", "Connect", 0);
            pbLoadBanks = MakeLeftButton("pbLoadBanks", "Loadbanks", 1);
            pbGroups = MakeLeftButton("pbGroups", "Groups", 2);
            pbAdmin = MakeLeftButton("pbAdmin", "Unlock", 3);
            pbAdmin.ActLikeRadioButton = false;
            pbAdmin.SelectOnClick = false;
            pnlLeft.Controls.Add(btESTOP);
            btLiveChart.Visible = Program.OPTION_AllowLiveCharts;
            btLiveChart.Click += (s, e) => Program.LaunchLiveChartWindow();
            pnlLeft.Controls.Add(btLiveChart);
            btESTOP.Click += (s, e) => ESTOPClicked?.Invoke(this, e);
            UITheme.ThemeMasterPictureButtons(Properties.Buttons.ResourceManager, pnlLeft, (s, e) => Program.MasterButtons_Click(s, pbAdmin));

            Controls.Add(pnlPages);
            Controls.Add(pnlLeft);
            Controls.Add(lblSplash);

            frmConnect = new Pages.frmConnect();
            frmLoadbanks = new Pages.frmLoadbanks();
            frmGroups = new Pages.frmGroups();
            Program.AddFormToSidePanel(pnlPages, frmConnect, pbConnect);
            Program.AddFormToSidePanel(pnlPages, frmLoadbanks, pbLoadBanks);
            Program.AddFormToSidePanel(pnlPages, frmGroups, pbGroups);

            Program.AttachHandlerToLockStatusChangedEvent((s, e) => SetLeftBarLockState(Program.UserState.State == StateEnum.RegularUser));
            SetLeftBarLockState(true);

            tmrPoll.Interval = Nodes.GetTimerPollRate();
            tmrPoll.Tick += (s, e) =>
            {
                Nodes.ThingsThatHappenWithoutUI("MainForm::tmrPoll");
                LiveCharts.LiveChartHandler.AddPoll(DateTime.Now);
                tmrPoll.Interval = Nodes.GetTimerPollRate();
            };
            tmrTrending.Tick += (s, e) => { Nodes.LogEntryDickery(); Nodes.HandleWritingTrendingLogs(); };
            Program.LiveChartSettings = LiveCharts._SettingsLiveChart.Load();
            Http.TheHTTPServer.GetSysLog = SysLogger.ReadLocal;
            Load += (s, e) => { pbConnect.PerformClick(); tmrPoll.Start(); tmrTrending.Start(); Http.TheHTTPServer.StartUp(SettingsHandler.HttpServer.Port); };
        }

        private PictureButton MakeLeftButton(string name, string text, int index)
        {
            var pb = new PictureButton { Name = name, Text = text, Grouping = "LeftBar", Size = new Size(120, 60), Location = new Point(5, 5 + index * 65) };
            pnlLeft.Controls.Add(pb);
            return pb;
        }

        public void SetSplash(string strMessage)
        {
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

        public void LaunchFeatureControlWindow() { throw new NotImplementedException(); }
        public void CloseFeatureControlWindow() { throw new NotImplementedException(); }
        public void LaunchTemperatureProbeWindow(bool ShowDetails) { throw new NotImplementedException(); }
        public void CloseTemperatureProbeWindow() { throw new NotImplementedException(); }
        public void LaunchLiveChartWindow()
        {
            try
            {
                if (frmLiveChart == null || frmLiveChart.IsDisposed) { frmLiveChart = new LiveCharts.frmLiveChart(); }
            }
            catch (NotImplementedException)
            {
                // Mono's System.Windows.Forms.DataVisualization is a stub whose charts throw.
                SetSplash("Live Chart: this runtime has no working System.Windows.Forms.DataVisualization charts; /livechart.json has the data.");
                return;
            }
            frmLiveChart.Show(this);
            frmLiveChart.Activate();
        }
        public void CloseLiveChartWindow() { frmLiveChart?.Close(); }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            tmrPoll.Stop();
            tmrTrending.Stop();
            Http.TheHTTPServer.Stop();
            CloseLiveChartWindow();
            Program.LiveChartSettings?.Save();
            Nodes.AutoSaveCluster();
            Nodes.LoadBanks.CloseOutEveryone();
            Nodes.Cxs.Cx_CloseEveryone();
            base.OnFormClosing(e);
        }
    }
}
