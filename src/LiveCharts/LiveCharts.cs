using System;

namespace LoadBankUI.LiveCharts
{
    /// <summary>Which live chart is wanted.</summary>
    public enum LiveChartType
    {
        /// <summary>The groups' power, stacked.</summary>
        GroupStack,
    }

    /// <summary>Builds the live chart data.</summary>
    public static class LiveChartHandler
    {
        /// <summary>The chart's data as a JSON value.</summary>
        public static string ChartDataToJSON(LiveChartType ChartType)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>The live chart window's settings (Program.LiveChartSettings).</summary>
    public class _SettingsLiveChart
    {
    }
}
