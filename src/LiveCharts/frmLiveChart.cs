/*
 * Window that draws LiveChartHandler's poll history as one stacked area per group. A UI-thread
 * timer rebuilds the chart every second from a fresh copy of the history. Snap saves the chart
 * picture and the raw history.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace LoadBankUI.LiveCharts
{
    /// <summary>
    /// The live chart window: each group's power per poll, stacked, from LiveChartHandler's
    /// history; Snap saves the picture and the data beside the settings.
    /// </summary>
    public class frmLiveChart : Form
    {
        private readonly Chart chart = new Chart { Dock = DockStyle.Fill };
        private readonly Button btSnap = new Button { Text = "Snap", Dock = DockStyle.Bottom, Height = 30 };
        /// <summary>
        /// A WinForms timer, so Redraw runs on the UI thread; the history is read through
        /// GetHistory's locked copy.
        /// </summary>
        private readonly Timer tmrRefresh = new Timer { Interval = 1000 };

        public frmLiveChart()
        {
            Text = "Live Chart";
            Size = new System.Drawing.Size(900, 500);
            chart.ChartAreas.Add(new ChartArea("Groups"));
            chart.Legends.Add(new Legend("Groups"));
            Controls.Add(chart);
            Controls.Add(btSnap);
            btSnap.Click += (s, e) => Snap();
            tmrRefresh.Tick += (s, e) => Redraw();
            // Drawn once on Load so the chart isn't blank for the first second.
            Load += (s, e) => { Redraw(); tmrRefresh.Start(); };
            FormClosed += (s, e) => tmrRefresh.Stop();
        }

        /// <summary>One stacked series per group, measured (or applied) kW per poll.</summary>
        public void Redraw()
        {
            LiveChartPoint[] points = LiveChartHandler.GetHistory();
            // Index 2 is measured kW and index 0 applied kW; when no settings are loaded, measured
            // power is drawn.
            int idx = (Program.LiveChartSettings?.ShowMeasured ?? true) ? 2 : 0;
            // Series are discarded and rebuilt on each call rather than appended to.
            chart.Series.Clear();
            foreach (string name in points.SelectMany(p => p.Groups.Keys).Distinct())
            {
                Series s = new Series(name) { ChartType = SeriesChartType.StackedArea, XValueType = ChartValueType.DateTime, ChartArea = "Groups", Legend = "Groups" };
                foreach (LiveChartPoint p in points)
                {
                    // A group missing from a poll adds 0, so every series has one point per poll
                    // and the stack stays aligned.
                    s.Points.AddXY(p.Timestamp, p.Groups.TryGetValue(name, out double[] v) ? v[idx] : 0);
                }
                chart.Series.Add(s);
            }
        }

        /// <summary>Saves the chart as PNG and its history as XML.</summary>
        public void Snap()
        {
            chart.SaveImage(Nodes.GetLiveChartPNGSnapFilename(), ChartImageFormat.Png);
            DataTable dt = new DataTable("LiveChart");
            dt.Columns.Add("Timestamp", typeof(DateTime));
            dt.Columns.Add("GroupName", typeof(string));
            dt.Columns.Add("AppliedKW", typeof(double));
            dt.Columns.Add("AppliedKVAR", typeof(double));
            dt.Columns.Add("MeasuredKW", typeof(double));
            dt.Columns.Add("MeasuredKVAR", typeof(double));
            foreach (LiveChartPoint p in LiveChartHandler.GetHistory())
            {
                // One row per group per poll with all four totals, whatever ShowMeasured is set
                // to.
                foreach (var kv in p.Groups) { dt.Rows.Add(p.Timestamp, kv.Key, kv.Value[0], kv.Value[1], kv.Value[2], kv.Value[3]); }
            }
            // WriteSchema puts the column types in the file so it can be read back as a typed
            // table.
            dt.WriteXml(Nodes.GetLiveChartDataSnapFilename(), XmlWriteMode.WriteSchema);
        }
    }
}
