using System;
using System.Globalization;
using System.IO;
using System.Text;

using RxMS.Loadbank;

namespace LoadBankUI.Trending
{
    /// <summary>
    /// Writes the trend logs: one CSV file per unit (by serial number) and per group, a header
    /// line and one line per record, under Nodes.GetTrendingDirectory_Loadbanks/_Groups.
    /// </summary>
    public static class BinaryTrending
    {
        private static readonly object lockFiles = new object();

        /// <summary>True when the last group pass failed to write one or more group logs.</summary>
        public static bool ProblemMakingGroupLogs { get; set; } = false;

        const string LoadbankHeader = "EntryDate,EntryType,LogIntervalMS,SystemVolts,SystemFrequency,UseSinglePhaseMode,"
            + "CapacityDerated_SystemVolts,CapacityDerated_Frequency,CapacityDerated_KW,CapacityDerated_KVAR,CapacityDerated_Amps,"
            + "Applied_KW,Applied_KVAR,Applied_Amps,VoltsAB,VoltsBC,VoltsCA,CurrentA,CurrentB,CurrentC,KW,KVAR,KVA,Frequency,"
            + "IO,Alarms,ExtendedOutputs,ExtendedInputs,OnBoardTemp";
        const string GroupHeader = "EntryDate,EntryType,LogIntervalMS,ActiveUnits,VoltMode,TapPositionFrequency,RatedVoltage,"
            + "MaxKW,MaxKVAR,OffsetKW,OffsetKVAR,DesignMaxKW,AppliedKW,MeasuredKW,AppliedKVAR,MeasuredKVAR,UseSinglePhaseMode,"
            + "AppliedAmpsComputed,MeasuredAmpsComputed";

        private static string SafeName(string strName)
        {
            foreach (char c in Path.GetInvalidFileNameChars()) { strName = strName.Replace(c, '_'); }
            return strName.Trim();
        }

        private static string F(double d) { return d.ToString("R", CultureInfo.InvariantCulture); }

        /// <summary>Appends one line, writing the header first when the file is new.</summary>
        private static void AppendLine(string strFile, string strHeader, string strLine)
        {
            lock (lockFiles)
            {
                bool isNew = !File.Exists(strFile);
                using (StreamWriter sw = new StreamWriter(strFile, true, new UTF8Encoding(false)))
                {
                    if (isNew) { sw.WriteLine(strHeader); }
                    sw.WriteLine(strLine);
                }
            }
        }

        /// <summary>
        /// Appends a unit's record to its file. With PushModelData, a comment line with the
        /// unit's model, MAC and version is written first. False when nothing could be written.
        /// </summary>
        public static bool Pushup_Loadbank(LoadbankModelData lmd, LoadbankRecord lr, uint LogIntervalMS, bool PushModelData)
        {
            try
            {
                string strSN = SafeName(lmd?.SerialNumber ?? "");
                if (strSN == "" || lr == null) { return false; }
                string strFile = Path.Combine(Nodes.GetTrendingDirectory_Loadbanks(), strSN + ".csv");
                if (PushModelData)
                {
                    AppendLine(strFile, LoadbankHeader, "# Model " + lmd.iModel + ", MAC " + lmd.MAC + ", Version " + lmd.Version);
                }
                string strLine = string.Join(",", new string[] {
                    lr.EntryDate.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), lr.EntryType.ToString(), (lr.EntryType == EntryTypeEnum.LogInterval ? lr.LogIntervalMS : LogIntervalMS).ToString(),
                    F(lr.SystemVolts), F(lr.SystemFrequency), lr.UseSinglePhaseMode ? "1" : "0",
                    F(lr.CapacityDerated_SystemVolts), F(lr.CapacityDerated_Frequency), F(lr.CapacityDerated_KW), F(lr.CapacityDerated_KVAR), F(lr.CapacityDerated_Amps),
                    F(lr.Applied_KW), F(lr.Applied_KVAR), F(lr.Applied_Amps), F(lr.VoltsAB), F(lr.VoltsBC), F(lr.VoltsCA),
                    F(lr.CurrentA), F(lr.CurrentB), F(lr.CurrentC), F(lr.KW), F(lr.KVAR), F(lr.KVA), F(lr.Frequency),
                    lr.IO.ToString(), lr.Alarms.ToString(), lr.ExtendedOutputs.ToString(), lr.ExtendedInputs.ToString(), F(lr.OnBoardTemp) });
                AppendLine(strFile, LoadbankHeader, strLine);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(DateTime.Now.ToString() + " ::: Pushup_Loadbank() => " + ex.Message);
                return false;
            }
        }

        /// <summary>Appends a group's record to its file; the exception on failure, else null.</summary>
        public static Exception Pushup_Group(string GroupName, GroupRecord gr, uint LogIntervalMS)
        {
            try
            {
                string strName = SafeName(GroupName ?? "");
                if (strName == "") { throw new ArgumentException("No group name"); }
                string strFile = Path.Combine(Nodes.GetTrendingDirectory_Groups(), strName + ".csv");
                string strLine = string.Join(",", new string[] {
                    gr.EntryDate.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), gr.EntryType.ToString(), (gr.EntryType == EntryTypeEnum.LogInterval ? gr.LogIntervalMS : LogIntervalMS).ToString(),
                    gr.ActiveUnits.ToString(), F(gr.VoltMode), F(gr.TapPositionFrequency), F(gr.RatedVoltage),
                    F(gr.MaxKW), F(gr.MaxKVAR), F(gr.OffsetKW), F(gr.OffsetKVAR), F(gr.DesignMaxKW),
                    F(gr.AppliedKW), F(gr.MeasuredKW), F(gr.AppliedKVAR), F(gr.MeasuredKVAR), F(gr.UseSinglePhaseMode),
                    F(gr.AppliedAmpsComputed), F(gr.MeasuredAmpsComputed) });
                AppendLine(strFile, GroupHeader, strLine);
                return null;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }
    }
}
