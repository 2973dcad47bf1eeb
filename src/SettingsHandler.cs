/*
 * Holds program settings as static properties grouped into public nested static classes, and moves
 * them to and from a three-column DataTable (Section, Name, Value) by reflection. Any writable
 * public static property added to a section is therefore saved and loaded with no further code.
 * The static constructor snapshots the values in force when the class is first touched as the
 * defaults. GetSaveData builds a table from current values, GetDefaultData copies the snapshot,
 * and SetDataFromSave writes a table's rows back, optionally resetting to defaults first. One lock
 * serialises these table operations.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace LoadBankUI
{
    /// <summary>
    /// Program settings: one nested static class per section, each setting a static property with
    /// its default in code. Saved as the "SettingsHandler" table of AutoSave.xml, one row per
    /// setting (Section, Name, Value as invariant text).
    /// </summary>
    public static class SettingsHandler
    {
        /// <summary>
        /// Every table BuildTable produces carries this name.
        /// </summary>
        const string strTableName = "SettingsHandler";

        /// <summary>The settings as they were before any save was applied.</summary>
        private static readonly DataTable dtDefaults;

        private static readonly object lockSettings = new object();

        static SettingsHandler()
        {
            // Captures whatever the sections hold when this type is first touched. Reading their
            // properties runs each section's own initialisers, so a section value changed before
            // that moment would be snapshotted as a default. RunOnLoadForForce exists to trigger
            // this early.
            dtDefaults = BuildTable();
        }

        /// <summary>
        /// A nested class's name is written as the Section value and a property's name as the Name
        /// value. Renaming either leaves rows in older saves that ApplyTable skips.
        /// </summary>
        public static class Main
        {
            public static bool UseSIUnits { get; set; } = false;
            public static bool LVUnitsCanOverrideSwitchValues { get; set; } = false;
            public static bool MVUnitsCanOverrideSwitchValues { get; set; } = false;
        }

        public static class Connection
        {
            public static bool AllowTemperatureDevices { get; set; } = false;
            public static bool ReconnectToLoadbanksOnStartup { get; set; } = true;
            public static uint LocateTimeSeconds { get; set; } = 30;
            /// <summary>UDP port on which temperature-probe beacons are received.</summary>
            public static ushort TemperatureProbeUDPPort { get; set; } = 8003;
        }

        public static class LiveCharts
        {
            public static bool LiveChartsIsAvailable { get; set; } = true;
        }

        public static class SysLog
        {
            public static bool SendUserPrivilegeChange { get; set; } = true;
            public static bool SendIndividualSwitchFlipMessages { get; set; } = false;
        }

        public static class DisplayDigits
        {
            public static int StepButtonKW { get; set; } = 1;
            public static int StepButtonKVAR { get; set; } = 1;
            public static int StepButtonAmps { get; set; } = 1;
        }

        public static class Individual
        {
            public static bool ShowAmpRatingOnButtons { get; set; } = false;
        }

        public static class Environment
        {
            public static int ColumnHeaderHeightAdjust { get; set; } = 0;
            public static int RowHeightAdjust { get; set; } = 0;
        }

        public static class Nodes
        {
            public static bool EnableTrendingLogs { get; set; } = true;
            /// <summary>Milliseconds between trend log writes.</summary>
            public static uint TrendingLogInterval { get; set; } = 60000;
            public static bool EnableErrorReportTotalTrendingLogs { get; set; } = true;
            public static bool EnableErrorReportIndividualTrendingLogs { get; set; } = false;
            public static bool AutoLoadConfigurationOnStartup { get; set; } = true;
            public static bool AutoSaveConfigurationOnChange { get; set; } = true;
        }

        /// <summary>Delays in milliseconds used when commands go to several units.</summary>
        public static class Delays
        {
            public static uint Relax_LoadsOff { get; set; } = 2000;
            public static uint Relax_FansOff { get; set; } = 1000;
            public static uint Relax_VoltMode { get; set; } = 500;
            public static uint IO_Switches { get; set; } = 250;
            public static uint IO_Fans { get; set; } = 250;
            public static uint IO_RemoteMode { get; set; } = 250;
            public static uint Iteration_Switches { get; set; } = 100;
            public static uint Iteration_Fans { get; set; } = 100;
            public static uint Iteration_RemoteMode { get; set; } = 100;
        }

        public static class HttpServer
        {
            /// <summary>
            /// Read when the HttpServer section is first initialised, so the default follows that
            /// constant.
            /// </summary>
            public static ushort Port { get; set; } = LoadBankUI.Http.TheHTTPServer.Default_Port;
            public static bool SendTraceOn404 { get; set; } = false;
            public static bool UserHTMLIsDefault { get; set; } = false;
            public static string RESTUsername { get; set; } = "";
            public static string RESTPassword { get; set; } = "";
        }

        public static class ModbusServer
        {
            public static ushort Port { get; set; } = 502;
            public static string User_AssignedID { get; set; } = "";
            public static float User_Frequency { get; set; } = 60.0f;
            public static float User_RatedVoltage { get; set; } = 480.0f;
            /// <summary>
            /// Infinity is written with "R" under the invariant culture as "Infinity", which the
            /// invariant conversion in ApplyTable parses back to the same value.
            /// </summary>
            public static float User_MaxAllowedKW { get; set; } = float.PositiveInfinity;
            public static float User_MaxAllowedKVAR { get; set; } = float.PositiveInfinity;
            /// <summary>
            /// Saved by name and parsed back case-insensitively, so reordering the enum's numbers
            /// does not change what a save means.
            /// </summary>
            public static global::LoadBankUI.Nodes.LoadSharingAlgorithm LoadSharingAlgorithm { get; set; } = global::LoadBankUI.Nodes.LoadSharingAlgorithm.Balanced;
            /// <summary>LoadSharingAlgorithm as its number (for the Modbus register).</summary>
            public static int iLoadSharingAlgorithm { get { return (int)LoadSharingAlgorithm; } }
        }

        public static class ModelSpecific
        {
            public static uint DPS_Louver_Seconds { get; set; } = 60;
        }

        public static class ThreePhaseTests
        {
            /// <summary>Highest ohm-meter reading (ohms) taken as a valid cold-test reading.</summary>
            public static double ColdTest_Max_ValidOhmsMeterReading { get; set; } = 500.0;
        }

        /// <summary>
        /// Runs the static constructor, so the defaults are captured before a save is applied.
        /// </summary>
        public static void RunOnLoadForForce()
        {
            // Any static member access runs the static constructor first; entering this lock is
            // that access.
            lock (lockSettings) { }
        }

        public static DataTable[] GetSaveData()
        {
            lock (lockSettings)
            {
                // A new table on each call reflects current values, and the caller owns it.
                return new DataTable[] { BuildTable() };
            }
        }

        public static DataTable[] GetDefaultData()
        {
            lock (lockSettings)
            {
                // A copy, so that callers cannot alter the snapshot used for resets.
                return new DataTable[] { dtDefaults.Copy() };
            }
        }

        /// <summary>
        /// Sets each setting named in the table; unknown names and unreadable values are skipped.
        /// With ResetOthersToDefault, settings missing from the table take their defaults first.
        /// </summary>
        public static void SetDataFromSave(DataTable dtSettings, bool ResetOthersToDefault)
        {
            // A null table changes nothing, not even with ResetOthersToDefault.
            if (dtSettings == null) { return; }
            lock (lockSettings)
            {
                // Defaults go in first and the saved rows then override them, so a setting missing
                // from the save ends at its default. Without the reset it keeps its current value.
                if (ResetOthersToDefault) { ApplyTable(dtDefaults); }
                ApplyTable(dtSettings);
            }
        }

        private static PropertyInfo[] SettingsOf(Type section)
        {
            // Also returns read-only properties; both callers skip those through CanWrite.
            return section.GetProperties(BindingFlags.Public | BindingFlags.Static);
        }

        private static DataTable BuildTable()
        {
            DataTable dt = new DataTable(strTableName);
            dt.Columns.Add("Section", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Value", typeof(string));
            foreach (Type section in typeof(SettingsHandler).GetNestedTypes(BindingFlags.Public))
            {
                foreach (PropertyInfo pi in SettingsOf(section))
                {
                    // Read-only properties such as iLoadSharingAlgorithm are derived values and
                    // are neither saved nor loaded.
                    if (!pi.CanWrite) { continue; }
                    object val = pi.GetValue(null);
                    // Numbers use invariant text: 480 becomes "480" in any locale. bool and string
                    // are not IFormattable and fall to ToString, giving "True" or the string
                    // itself.
                    string strVal = (val is IFormattable f) ? f.ToString(null, CultureInfo.InvariantCulture) : val?.ToString();
                    // Round-trip format, so a float or double read back compares equal to the one
                    // written.
                    if (val is float fl) { strVal = fl.ToString("R", CultureInfo.InvariantCulture); }
                    if (val is double db) { strVal = db.ToString("R", CultureInfo.InvariantCulture); }
                    if (val is Enum) { strVal = val.ToString(); }
                    // A null value, such as a null string, is saved as "".
                    dt.Rows.Add(section.Name, pi.Name, strVal ?? "");
                }
            }
            return dt;
        }

        private static void ApplyTable(DataTable dt)
        {
            // A table lacking any of the three columns is ignored as a whole.
            if (!dt.Columns.Contains("Section") || !dt.Columns.Contains("Name") || !dt.Columns.Contains("Value")) { return; }
            foreach (DataRow dr in dt.Rows)
            {
                // Reading fields of a deleted row throws, so such rows are passed over.
                if (dr.RowState == DataRowState.Deleted) { continue; }
                string strSection = dr["Section"]?.ToString() ?? "";
                string strName = dr["Name"]?.ToString() ?? "";
                // DBNull becomes "". That suits string settings, but a numeric or bool setting
                // then fails to convert and is logged below.
                string strValue = dr["Value"] == DBNull.Value ? "" : (dr["Value"]?.ToString() ?? "");
                // An unknown section or property name leaves pi null, and the row is skipped
                // silently.
                Type section = typeof(SettingsHandler).GetNestedType(strSection, BindingFlags.Public);
                PropertyInfo pi = section?.GetProperty(strName, BindingFlags.Public | BindingFlags.Static);
                if (pi == null || !pi.CanWrite) { continue; }
                try
                {
                    object val;
                    if (pi.PropertyType.IsEnum)
                    {
                        val = Enum.Parse(pi.PropertyType, strValue, true);
                    }
                    else
                    {
                        // Invariant parsing, for example "8003" to ushort 8003. "70000" overflows
                        // ushort, and "-1" overflows a uint; both throw and keep the previous
                        // value.
                        val = Convert.ChangeType(strValue, pi.PropertyType, CultureInfo.InvariantCulture);
                    }
                    pi.SetValue(null, val);
                }
                catch (Exception ex)
                {
                    // A failed row is logged to the console and skipped, and the remaining rows
                    // are still applied.
                    Console.WriteLine(DateTime.Now.ToString() + " ::: SettingsHandler " + strSection + "." + strName + " = '" + strValue + "' => " + ex.Message);
                }
            }
        }
    }
}
