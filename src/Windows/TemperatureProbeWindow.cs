using System;
using System.Data;
using System.Windows.Forms;
using RxMS.Loadbank;

namespace LoadBankUI.Windows
{
    /// <summary>A grid of the temperature probes heard, refreshed on a timer.</summary>
    public class TemperatureProbeWindow : Form
    {
        private readonly DataGridView dgvProbes = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly Timer tmrRefresh = new Timer { Interval = 1000 };
        private readonly bool ShowDetails;

        public TemperatureProbeWindow(bool ShowDetails)
        {
            this.ShowDetails = ShowDetails;
            Text = "Temperature Probes";
            Width = 560;
            Height = 360;
            Controls.Add(dgvProbes);
            UITheme.ApplyLogoIcon(this);
            tmrRefresh.Tick += (s, e) => RefreshGrid();
            RefreshGrid();
            tmrRefresh.Start();
        }

        private void RefreshGrid()
        {
            DataTable dt = new DataTable("Probes");
            dt.Columns.Add("Probe", typeof(string));
            dt.Columns.Add("Temperature", typeof(string));
            if (ShowDetails)
            {
                dt.Columns.Add("IP", typeof(string));
                dt.Columns.Add("Time", typeof(DateTime));
            }
            foreach (UDPTDBeaconEventArgs b in UDPLBNetworkScan.ReportAllTHBeacons())
            {
                DataRow dr = dt.Rows.Add("TD" + b.ProbeID, b.Temperature.ToString("0.00"));
                if (ShowDetails)
                {
                    dr["IP"] = b.IP?.ToString();
                    dr["Time"] = b.Timestamp;
                }
            }
            dgvProbes.DataSource = dt;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            tmrRefresh.Stop();
            base.OnFormClosed(e);
        }
    }
}
