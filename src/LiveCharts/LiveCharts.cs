using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace LoadBankUI.LiveCharts
{
    /// <summary>Which live chart is wanted.</summary>
    public enum LiveChartType
    {
        /// <summary>The groups' power, stacked.</summary>
        GroupStack,
    }

    /// <summary>One poll's group totals: name => applied kW, applied kVAR, measured kW, measured kVAR.</summary>
    public class LiveChartPoint
    {
        public DateTime Timestamp;
        public Dictionary<string, double[]> Groups;
    }

    /// <summary>Keeps a bounded history of each group's totals per poll and builds the chart data.</summary>
    public static class LiveChartHandler
    {
        private static readonly object lockHistory = new object();
        private static readonly List<LiveChartPoint> History = new List<LiveChartPoint>();

        /// <summary>Adds the groups' current totals; the oldest points go past MaxPoints.</summary>
        public static void AddPoll(DateTime dtNow)
        {
            LiveChartPoint p = new LiveChartPoint() { Timestamp = dtNow, Groups = Nodes.Groups.GetGroupTotals() };
            int max = Math.Max(1, (Program.LiveChartSettings ?? new _SettingsLiveChart()).MaxPoints);
            lock (lockHistory)
            {
                History.Add(p);
                if (History.Count > max) { History.RemoveRange(0, History.Count - max); }
            }
        }

        public static LiveChartPoint[] GetHistory()
        {
            lock (lockHistory) { return History.ToArray(); }
        }

        private static string N(double d) { return double.IsNaN(d) || double.IsInfinity(d) ? "null" : d.ToString("0.0##", CultureInfo.InvariantCulture); }

        /// <summary>The chart's data as a JSON value: the groups and, per poll, each group's totals.</summary>
        public static string ChartDataToJSON(LiveChartType ChartType)
        {
            LiveChartPoint[] points = GetHistory();
            string[] names = points.SelectMany(p => p.Groups.Keys).Distinct().ToArray();
            StringBuilder sb = new StringBuilder("{");
            sb.AppendFormat("\"ChartType\":\"{0}\"", ChartType).AppendLine();
            sb.Append(", \"Groups\":[").Append(string.Join(", ", names.Select(n => "\"" + n + "\""))).AppendLine("]");
            sb.AppendLine(", \"Points\":[");
            for (int i = 0; i < points.Length; i++)
            {
                if (i > 0) { sb.Append(", "); }
                sb.AppendFormat("{{\"Timestamp\":{0}, \"Groups\":[", (ulong)points[i].Timestamp.Subtract(Http.TheHTTPServer.dtEPOCH).TotalMilliseconds);
                sb.Append(string.Join(", ", points[i].Groups.Select(kv => string.Format("{{\"GroupName\":\"{0}\", \"AppliedKW\":{1}, \"AppliedKVAR\":{2}, \"MeasuredKW\":{3}, \"MeasuredKVAR\":{4}}}",
                    kv.Key, N(kv.Value[0]), N(kv.Value[1]), N(kv.Value[2]), N(kv.Value[3])))));
                sb.AppendLine("]}");
            }
            sb.AppendLine("]}");
            return sb.ToString();
        }
    }

    /// <summary>The live chart window's settings (Program.LiveChartSettings), kept in LiveChartsSettings.xml.</summary>
    public class _SettingsLiveChart
    {
        /// <summary>Polls kept in the history.</summary>
        public int MaxPoints = 600;
        /// <summary>Draw the measured power (else the applied power).</summary>
        public bool ShowMeasured = true;

        public static _SettingsLiveChart Load()
        {
            try
            {
                using (FileStream fs = File.OpenRead(Nodes.GetAutoSaveLiveChartSettingsFilename()))
                {
                    return (_SettingsLiveChart)new XmlSerializer(typeof(_SettingsLiveChart)).Deserialize(fs);
                }
            }
            catch (Exception)
            {
                return new _SettingsLiveChart();
            }
        }

        public void Save()
        {
            using (FileStream fs = File.Create(Nodes.GetAutoSaveLiveChartSettingsFilename()))
            {
                new XmlSerializer(typeof(_SettingsLiveChart)).Serialize(fs, this);
            }
        }
    }
}
