/*
 * Keeps the unit groups in four DataTables, guarded by lockGroups: group settings, MAC-to-group
 * entries, per-group temperature trim and Cx monitor addresses. A dictionary of per-group power
 * totals sits beside them. Saves read detached copies through GetSaveData, and loads pass through
 * Merge in SetDataFromSave. UpdateGroupTotals sums the poll table under the poller's lock, then
 * swaps the totals in under lockGroups, never holding both locks at once. GetGroupByName builds a
 * GroupObject from a group row, its temperature row and its totals; lookup, listing, JSON and
 * logging all go through it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using Velterex.SigmaAPI;

namespace LoadBankUI
{
    public static partial class Nodes
    {
        /// <summary>
        /// Groups of units (membership by MAC), their settings and their live totals. Kept in the
        /// "Group", "Entry", "TemperatureSetup" and "CxEntry" tables of AutoSave.xml.
        /// </summary>
        public static class Groups
        {
            /// <summary>The group name a unit in no group shows (the poll table's default).</summary>
            private const string NoGroupName = "--";

            /// <summary>
            /// Guards the four tables and dicTotals; the private helpers marked "Call with
            /// lockGroups held" rely on the caller having taken it.
            /// </summary>
            private static readonly object lockGroups = new object();
            private static DataTable dtGroup = CreateGroupTable();
            private static DataTable dtEntry = CreateEntryTable();
            private static DataTable dtTemperatureSetup = CreateTemperatureSetupTable();
            private static DataTable dtCxEntry = CreateCxEntryTable();
            /// <summary>
            /// UpdateGroupTotals replaces this whole, so a group with no connected unit at the last
            /// poll has no entry and reads as zero.
            /// </summary>
            private static Dictionary<string, GroupTotals> dicTotals = new Dictionary<string, GroupTotals>();

            /// <summary>A group's settings and its totals from the last poll.</summary>
            public class GroupObject
            {
                public string GroupName = NoGroupName;
                public bool isRealGroup = false;
                /// <summary>
                /// A NaN voltage makes SetEveryonesRemoteTemperatureSetupForGroup send nothing. It
                /// also makes the computed amps 0, since NaN &gt; 0 is false.
                /// </summary>
                public double RatedVoltage = double.NaN;
                public double VoltMode = double.NaN;
                public double TapPositionFrequency = double.NaN;
                public bool UseSinglePhaseMode = false;
                /// <summary>
                /// Infinity means no maximum; GroupsDataToJSON passes it on as NaN.
                /// </summary>
                public double MaxKW = double.PositiveInfinity;
                public double MaxKVAR = double.PositiveInfinity;
                public double OffsetKW = 0;
                public double OffsetKVAR = 0;
                /// <summary>0: trim at 180 °F, 1: trim at TemperatureTrimInF, other: no trim.</summary>
                public int ForceTempTrim = -1;
                public double TemperatureTrimInF = double.NaN;
                public double AppliedKW = 0;
                public double AppliedKVAR = 0;
                public double MeasuredKW = 0;
                public double MeasuredKVAR = 0;
                public uint ActiveUnits = 0;
                public uint UnitsInAlarm = 0;
            }

            /// <summary>
            /// Per-group sums from one UpdateGroupTotals pass, keyed by group name.
            /// </summary>
            private class GroupTotals
            {
                public uint ActiveUnits, UnitsInAlarm;
                public double AppliedKW, AppliedKVAR, MeasuredKW, MeasuredKVAR;
            }

            private static DataTable CreateGroupTable()
            {
                DataTable dt = new DataTable("Group");
                dt.Columns.Add("GroupName", typeof(string));
                // Column defaults fill rows made by NewRow, including rows Merge adds from input
                // that lacks the column.
                dt.Columns.Add("RatedVoltage", typeof(double)).DefaultValue = 480.0;
                dt.Columns.Add("UseSinglePhaseMode", typeof(bool)).DefaultValue = false;
                dt.Columns.Add("MaxKW", typeof(double)).DefaultValue = double.PositiveInfinity;
                dt.Columns.Add("MaxKVAR", typeof(double)).DefaultValue = double.PositiveInfinity;
                dt.Columns.Add("OffsetKW", typeof(double)).DefaultValue = 0.0;
                dt.Columns.Add("OffsetKVAR", typeof(double)).DefaultValue = 0.0;
                dt.Columns.Add("VoltMode", typeof(double)).DefaultValue = double.NaN;
                dt.Columns.Add("TapPositionFrequency", typeof(double)).DefaultValue = double.NaN;
                return dt;
            }
            private static DataTable CreateEntryTable()
            {
                DataTable dt = new DataTable("Entry");
                dt.Columns.Add("GroupName", typeof(string));
                dt.Columns.Add("MAC", typeof(string));
                return dt;
            }
            private static DataTable CreateTemperatureSetupTable()
            {
                DataTable dt = new DataTable("TemperatureSetup");
                dt.Columns.Add("GroupName", typeof(string));
                dt.Columns.Add("ForceTempTrim", typeof(int)).DefaultValue = -1;
                dt.Columns.Add("TemperatureTrimInF", typeof(double)).DefaultValue = double.NaN;
                return dt;
            }
            private static DataTable CreateCxEntryTable()
            {
                DataTable dt = new DataTable("CxEntry");
                dt.Columns.Add("GroupName", typeof(string));
                dt.Columns.Add("IPAddress", typeof(string));
                return dt;
            }

            /// <summary>Detached copies of the four group tables.</summary>
            public static DataTable[] GetSaveData()
            {
                lock (lockGroups)
                {
                    return new DataTable[] { dtGroup.Copy(), dtEntry.Copy(), dtTemperatureSetup.Copy(), dtCxEntry.Copy() };
                }
            }

            /// <summary>Addresses of the Cx monitors kept in the CxEntry table.</summary>
            public static string[] GetCxEntryIPs()
            {
                lock (lockGroups)
                {
                    List<string> ips = new List<string>();
                    // A DBNull or null address becomes an empty string.
                    foreach (DataRow dr in dtCxEntry.Rows) { ips.Add(dr["IPAddress"]?.ToString() ?? ""); }
                    return ips.ToArray();
                }
            }

            /// <summary>Keeps (isKept) or drops a Cx monitor's address in the CxEntry table.</summary>
            public static void SetCxEntry(string strIP, bool isKept)
            {
                lock (lockGroups)
                {
                    // Select returns an array, so rows can be removed inside the loop without
                    // disturbing enumeration. Quotes are doubled for the filter, so A'B becomes
                    // 'A''B'. Removing first leaves a single row per address when isKept.
                    foreach (DataRow dr in dtCxEntry.Select("IPAddress = '" + strIP.Replace("'", "''") + "'")) { dtCxEntry.Rows.Remove(dr); }
                    // Cx entries are stored under "--", so DeleteGroup never touches them.
                    if (isKept) { dtCxEntry.Rows.Add(NoGroupName, strIP); }
                }
            }

            /// <summary>
            /// Takes the tables read from a save; a null table leaves that part as it is. With
            /// ReplaceExisting the given tables replace the held rows, otherwise they are added.
            /// </summary>
            public static void SetDataFromSave(DataTable group, DataTable entry, DataTable temperatureSetup, DataTable cxEntry, bool ReplaceExisting)
            {
                lock (lockGroups)
                {
                    Merge(dtGroup, group, ReplaceExisting);
                    Merge(dtEntry, entry, ReplaceExisting);
                    Merge(dtTemperatureSetup, temperatureSetup, ReplaceExisting);
                    Merge(dtCxEntry, cxEntry, ReplaceExisting);
                    // The totals belonged to the groups held before the load, so they are dropped
                    // until the next UpdateGroupTotals.
                    dicTotals.Clear();
                }
            }

            /// <summary>Copies the columns both tables share, row by row.</summary>
            private static void Merge(DataTable dtHeld, DataTable dtIn, bool ReplaceExisting)
            {
                // Rows are appended without looking for an existing name, so adding a save to the
                // held rows can leave two rows of one group. GetGroupByName and FindRow then use
                // the first one found.
                if (dtIn == null) { return; }
                if (ReplaceExisting) { dtHeld.Rows.Clear(); }
                foreach (DataRow drIn in dtIn.Rows)
                {
                    // Reading a deleted row throws, so such rows are skipped.
                    if (drIn.RowState == DataRowState.Deleted) { continue; }
                    DataRow dr = dtHeld.NewRow();
                    foreach (DataColumn dc in dtHeld.Columns)
                    {
                        // A missing column or a DBNull value keeps the held column's default.
                        if (dtIn.Columns.Contains(dc.ColumnName) && drIn[dc.ColumnName] != DBNull.Value)
                        {
                            // Values are converted to the held type with the invariant culture, so
                            // "480.5" becomes 480.5 on any machine. A value that cannot be
                            // converted leaves that column at its default, and the row is still
                            // added.
                            try { dr[dc.ColumnName] = Convert.ChangeType(drIn[dc.ColumnName], dc.DataType, System.Globalization.CultureInfo.InvariantCulture); }
                            catch (Exception) { }
                        }
                    }
                    dtHeld.Rows.Add(dr);
                }
            }

            /// <summary>A copy of the group table (one row per group, column "GroupName").</summary>
            public static DataTable GetGroups()
            {
                lock (lockGroups)
                {
                    return dtGroup.Copy();
                }
            }

            internal static string CleanMAC(string mac)
            {
                // "00:1a-2B-3c:4d-5E" becomes "001A2B3C4D5E", so entries written in any of these
                // forms match.
                return (mac ?? "").Replace(":", "").Replace("-", "").Trim().ToUpperInvariant();
            }

            /// <summary>Never null: a unit in no group gets isRealGroup false and the name "--".</summary>
            public static GroupObject GetGroupInfoFromMAC(string mac)
            {
                string strMAC = CleanMAC(mac);
                lock (lockGroups)
                {
                    // A blank or all-zero MAC skips the search and gets the default object.
                    if (strMAC != "" && strMAC != "000000000000")
                    {
                        foreach (DataRow dr in dtEntry.Rows)
                        {
                            if (dr.RowState != DataRowState.Deleted && CleanMAC(dr["MAC"] as string) == strMAC)
                            {
                                // An entry naming a group that no longer exists does not end the
                                // search. Another entry for the MAC may still match; if none does,
                                // the default is returned.
                                GroupObject go = GetGroupByName(dr["GroupName"] as string);
                                if (go != null) { return go; }
                            }
                        }
                    }
                }
                // A fresh object is made each call, so callers may change it without touching the
                // tables.
                return new GroupObject();
            }

            public static GroupObject GetGroupInfoFromLoadbank(aTCPThread con)
            {
                return GetGroupInfoFromMAC(GetMAC(con));
            }

            internal static string GetMAC(aTCPThread con)
            {
                string mac = "";
                // Other connection types, and a load bank with no LastModel yet, give an empty MAC
                // and so no group.
                if (con is LoadbankTCPThreadConnection lttc) { mac = lttc.LastModel?.MAC; }
                else if (con is SigmaTCPThreadConnection sttc) { mac = sttc.MAC; }
                return mac ?? "";
            }

            /// <summary>Call with lockGroups held; null when no such group.</summary>
            private static GroupObject GetGroupByName(string strName)
            {
                if (string.IsNullOrEmpty(strName)) { return null; }
                foreach (DataRow dr in dtGroup.Rows)
                {
                    // The first row with this exact, case-sensitive name wins.
                    if (dr.RowState == DataRowState.Deleted || !strName.Equals(dr["GroupName"] as string)) { continue; }
                    GroupObject go = new GroupObject();
                    go.GroupName = strName;
                    go.isRealGroup = true;
                    go.RatedVoltage = ToDouble(dr["RatedVoltage"], double.NaN);
                    go.VoltMode = ToDouble(dr["VoltMode"], double.NaN);
                    go.TapPositionFrequency = ToDouble(dr["TapPositionFrequency"], double.NaN);
                    // A cell that is not a bool, such as DBNull, counts as false.
                    go.UseSinglePhaseMode = dr["UseSinglePhaseMode"] is bool b && b;
                    go.MaxKW = ToDouble(dr["MaxKW"], double.PositiveInfinity);
                    go.MaxKVAR = ToDouble(dr["MaxKVAR"], double.PositiveInfinity);
                    go.OffsetKW = ToDouble(dr["OffsetKW"], 0);
                    go.OffsetKVAR = ToDouble(dr["OffsetKVAR"], 0);
                    // The loop has no break, so when several temperature rows carry the name, the
                    // last one's values stay. With none, the defaults -1 and NaN remain.
                    foreach (DataRow drT in dtTemperatureSetup.Rows)
                    {
                        if (drT.RowState != DataRowState.Deleted && strName.Equals(drT["GroupName"] as string))
                        {
                            go.ForceTempTrim = drT["ForceTempTrim"] is int i ? i : -1;
                            go.TemperatureTrimInF = ToDouble(drT["TemperatureTrimInF"], double.NaN);
                        }
                    }
                    // Totals come from the last UpdateGroupTotals; without an entry they stay 0.
                    if (dicTotals.TryGetValue(strName, out GroupTotals gt))
                    {
                        go.AppliedKW = gt.AppliedKW;
                        go.AppliedKVAR = gt.AppliedKVAR;
                        go.MeasuredKW = gt.MeasuredKW;
                        go.MeasuredKVAR = gt.MeasuredKVAR;
                        go.ActiveUnits = gt.ActiveUnits;
                        go.UnitsInAlarm = gt.UnitsInAlarm;
                    }
                    return go;
                }
                return null;
            }

            /// <summary>
            /// Sums the poll table's applied and measured power per group (connected units only).
            /// With enableLogging, a trend record per real group is queued for the group logs.
            /// </summary>
            public static void UpdateGroupTotals(bool enableLogging)
            {
                Dictionary<string, GroupTotals> totals = new Dictionary<string, GroupTotals>();
                // The poll table is read only under its own lock, which is released before
                // lockGroups is taken below, so the two locks are never held together.
                lock (Poller.lock_dtPoller)
                {
                    foreach (DataRow dr in Poller.GetPollerDataTable().Rows)
                    {
                        // Deleted and detached rows are skipped before any cell is read.
                        if (dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Detached) { continue; }
                        // Only rows whose State is the bool true are counted; false or DBNull
                        // skips the unit.
                        if (!(dr["State"] is bool bConnected && bConnected)) { continue; }
                        // Units with no group string are summed under "--". SetGroup refuses that
                        // name, so these totals are kept but never logged.
                        string strGroup = dr["Group"] as string ?? NoGroupName;
                        if (!totals.TryGetValue(strGroup, out GroupTotals gt)) { gt = new GroupTotals(); totals.Add(strGroup, gt); }
                        gt.ActiveUnits++;
                        gt.AppliedKW += ToDouble(dr["Applied(KW)"], 0);
                        gt.AppliedKVAR += ToDouble(dr["Applied(KVAR)"], 0);
                        gt.MeasuredKW += ToDouble(dr["Avg KW"], 0);
                        gt.MeasuredKVAR += ToDouble(dr["Avg KVAR"], 0);
                        // A unit counts as in alarm when its Alarms text holds any '1', as in
                        // "0100"; a missing value counts as no alarm.
                        if ((dr["Alarms"] as string ?? "").Contains("1")) { gt.UnitsInAlarm++; }
                    }
                }
                List<KeyValuePair<GroupObject, GroupTotals>> toLog = new List<KeyValuePair<GroupObject, GroupTotals>>();
                lock (lockGroups)
                {
                    // The new dictionary replaces the old one whole, so groups absent from this
                    // poll drop back to zero totals.
                    dicTotals = totals;
                    if (enableLogging)
                    {
                        foreach (DataRow dr in dtGroup.Rows)
                        {
                            // Only real groups with at least one connected unit in this poll are
                            // queued.
                            GroupObject go = (dr.RowState == DataRowState.Deleted) ? null : GetGroupByName(dr["GroupName"] as string);
                            if (go != null && totals.TryGetValue(go.GroupName, out GroupTotals gt))
                            {
                                toLog.Add(new KeyValuePair<GroupObject, GroupTotals>(go, gt));
                            }
                        }
                    }
                }
                // The records are built and handed to TrendingLog after lockGroups is released.
                foreach (var kvp in toLog)
                {
                    GroupObject go = kvp.Key;
                    GroupTotals gt = kvp.Value;
                    LoadBankUI.Trending.GroupRecord gr = new LoadBankUI.Trending.GroupRecord();
                    gr.EntryDate = DateTime.Now;
                    gr.EntryType = LoadBankUI.Trending.EntryTypeEnum.RegularGroup;
                    gr.ActiveUnits = gt.ActiveUnits;
                    gr.RatedVoltage = go.RatedVoltage;
                    gr.VoltMode = go.VoltMode;
                    gr.TapPositionFrequency = go.TapPositionFrequency;
                    gr.MaxKW = go.MaxKW;
                    gr.MaxKVAR = go.MaxKVAR;
                    gr.OffsetKW = go.OffsetKW;
                    gr.OffsetKVAR = go.OffsetKVAR;
                    gr.AppliedKW = gt.AppliedKW;
                    gr.AppliedKVAR = gt.AppliedKVAR;
                    gr.MeasuredKW = gt.MeasuredKW;
                    gr.MeasuredKVAR = gt.MeasuredKVAR;
                    gr.UseSinglePhaseMode = go.UseSinglePhaseMode ? 1 : 0;
                    double v = go.RatedVoltage;
                    double k = go.UseSinglePhaseMode ? 1.0 : Math.Sqrt(3.0);
                    // Computes sqrt(kW² + kVAR²) * 1000 / (k * V), with k = √3 for three-phase.
                    // 300 kW and 400 kVAR at 480 V three-phase give 500 kVA, and 500000 / 831.4 ≈
                    // 601 A. 12 kW single-phase at 240 V gives 50 A. A NaN or zero voltage gives
                    // 0.
                    gr.AppliedAmpsComputed = (v > 0) ? (Math.Sqrt(gt.AppliedKW * gt.AppliedKW + gt.AppliedKVAR * gt.AppliedKVAR) * 1000.0 / (k * v)) : 0;
                    gr.MeasuredAmpsComputed = (v > 0) ? (Math.Sqrt(gt.MeasuredKW * gt.MeasuredKW + gt.MeasuredKVAR * gt.MeasuredKVAR) * 1000.0 / (k * v)) : 0;
                    TrendingLog.AddGroupRecord(go.GroupName, gr);
                }
            }

            /// <summary>Each group's last totals: applied kW, applied kVAR, measured kW, measured kVAR.</summary>
            public static Dictionary<string, double[]> GetGroupTotals()
            {
                Dictionary<string, double[]> result = new Dictionary<string, double[]>();
                lock (lockGroups)
                {
                    foreach (DataRow dr in dtGroup.Rows)
                    {
                        // Rows whose name is not a string are skipped; a group without totals gets
                        // four zeros.
                        if (dr.RowState == DataRowState.Deleted || !(dr["GroupName"] is string strName)) { continue; }
                        dicTotals.TryGetValue(strName, out GroupTotals gt);
                        result[strName] = new double[] { gt?.AppliedKW ?? 0, gt?.AppliedKVAR ?? 0, gt?.MeasuredKW ?? 0, gt?.MeasuredKVAR ?? 0 };
                    }
                }
                return result;
            }

            /// <summary>The groups with their settings and last totals, as a JSON array
            /// (an unlimited maximum is written as null).</summary>
            public static void GroupsDataToJSON(StringBuilder sbJSON)
            {
                sbJSON.AppendLine("[");
                lock (lockGroups)
                {
                    bool needsComma = false;
                    foreach (DataRow dr in dtGroup.Rows)
                    {
                        // Deleted rows and rows whose name finds no group are skipped.
                        GroupObject go = (dr.RowState == DataRowState.Deleted) ? null : GetGroupByName(dr["GroupName"] as string);
                        if (go == null) { continue; }
                        dicTotals.TryGetValue(go.GroupName, out GroupTotals gt);
                        double v = go.RatedVoltage;
                        double k = go.UseSinglePhaseMode ? 1.0 : Math.Sqrt(3.0);
                        var o = new LoadBankUI.Http.REST.GroupObject()
                        {
                            GroupName = go.GroupName,
                            VoltMode = go.VoltMode,
                            TapPositionFrequency = go.TapPositionFrequency,
                            RatedVoltage = v,
                            MaxKW = double.IsInfinity(go.MaxKW) ? double.NaN : go.MaxKW,
                            MaxKVAR = double.IsInfinity(go.MaxKVAR) ? double.NaN : go.MaxKVAR,
                            OffsetKW = go.OffsetKW,
                            OffsetKVAR = go.OffsetKVAR,
                            AppliedKW = gt?.AppliedKW ?? 0,
                            MeasuredKW = gt?.MeasuredKW ?? 0,
                            AppliedKVAR = gt?.AppliedKVAR ?? 0,
                            MeasuredKVAR = gt?.MeasuredKVAR ?? 0,
                            Mode_1P = go.UseSinglePhaseMode,
                        };
                        // Uses the same formula as the group log, and also returns 0 when the
                        // rated voltage is NaN or not positive.
                        o.AppliedAmpsComputed = (v > 0) ? (Math.Sqrt(o.AppliedKW * o.AppliedKW + o.AppliedKVAR * o.AppliedKVAR) * 1000.0 / (k * v)) : 0;
                        o.MeasuredAmpsComputed = (v > 0) ? (Math.Sqrt(o.MeasuredKW * o.MeasuredKW + o.MeasuredKVAR * o.MeasuredKVAR) * 1000.0 / (k * v)) : 0;
                        // The separator goes before every object but the first, giving [a, b].
                        if (needsComma) { sbJSON.Append(", "); }
                        o.AppendJSON(sbJSON);
                        needsComma = true;
                    }
                }
                sbJSON.AppendLine("]");
            }

            /// <summary>
            /// Sends the group's rated voltage and temperature trim (ForceTempTrim 0: 180 °F, 1: the
            /// group's TemperatureTrimInF, other: none) to each load bank of the list.
            /// </summary>
            public static void SetEveryonesRemoteTemperatureSetupForGroup(List<aTCPThread> connections, GroupObject go)
            {
                // Nothing is sent for a null object, the "--" default, or a group whose rated
                // voltage is NaN.
                if (go == null || !go.isRealGroup || double.IsNaN(go.RatedVoltage)) { return; }
                // ForceTempTrim 1 with TemperatureTrimInF 170 sends 170, and -1 sends NaN.
                double trimF = (go.ForceTempTrim == 0) ? 180.0 : (go.ForceTempTrim == 1) ? go.TemperatureTrimInF : double.NaN;
                // Only LoadbankTCPThreadConnection entries get the call, and the voltage is cast
                // to ushort, so 480.9 is sent as 480.
                foreach (aTCPThread con in connections)
                {
                    (con as LoadbankTCPThreadConnection)?.SetRatedVoltsAndTrim((ushort)go.RatedVoltage, trimF);
                }
            }

            /// <summary>Full records (settings and last totals) of every group.</summary>
            public static List<GroupObject> GetGroupObjects()
            {
                List<GroupObject> list = new List<GroupObject>();
                lock (lockGroups)
                {
                    foreach (DataRow dr in dtGroup.Rows)
                    {
                        // Deleted rows and rows whose name finds no group are left out.
                        GroupObject go = (dr.RowState == DataRowState.Deleted) ? null : GetGroupByName(dr["GroupName"] as string);
                        if (go != null) { list.Add(go); }
                    }
                }
                return list;
            }

            /// <summary>
            /// Adds the group (strOldName null) or replaces the settings and name of group strOldName,
            /// its members and temperature setup following a new name. False when the name is
            /// empty, "--" or taken by another group.
            /// </summary>
            public static bool SetGroup(string strOldName, GroupObject go)
            {
                // Names are trimmed, so " A " is stored as "A"; a null name becomes "" and is
                // refused.
                string strName = (go.GroupName ?? "").Trim();
                lock (lockGroups)
                {
                    if (strName == "" || strName == NoGroupName) { return false; }
                    // Keeping the old name is allowed, and taking another group's name is not; the
                    // comparison uses strOldName as given.
                    if (strName != strOldName && GetGroupByName(strName) != null) { return false; }
                    // FindRow returns null for a null strOldName, so adding always makes a new
                    // row; an old name that is not found also adds one.
                    DataRow dr = FindRow(dtGroup, strOldName);
                    if (dr == null) { dr = dtGroup.NewRow(); dtGroup.Rows.Add(dr); }
                    dr["GroupName"] = strName;
                    dr["RatedVoltage"] = go.RatedVoltage;
                    dr["VoltMode"] = go.VoltMode;
                    dr["TapPositionFrequency"] = go.TapPositionFrequency;
                    dr["UseSinglePhaseMode"] = go.UseSinglePhaseMode;
                    dr["MaxKW"] = go.MaxKW;
                    dr["MaxKVAR"] = go.MaxKVAR;
                    dr["OffsetKW"] = go.OffsetKW;
                    dr["OffsetKVAR"] = go.OffsetKVAR;
                    // The temperature row is also found by the old name and created when missing,
                    // so each group saved here has one.
                    DataRow drT = FindRow(dtTemperatureSetup, strOldName);
                    if (drT == null) { drT = dtTemperatureSetup.NewRow(); dtTemperatureSetup.Rows.Add(drT); }
                    drT["GroupName"] = strName;
                    drT["ForceTempTrim"] = go.ForceTempTrim;
                    drT["TemperatureTrimInF"] = go.TemperatureTrimInF;
                    if (strOldName != null)
                    {
                        // Members follow a rename. Totals stay under the old name in dicTotals
                        // until the next UpdateGroupTotals replaces it.
                        foreach (DataRow drE in dtEntry.Select("GroupName = '" + strOldName.Replace("'", "''") + "'")) { drE["GroupName"] = strName; }
                    }
                }
                return true;
            }

            /// <summary>Drops a group, its temperature setup and its members' entries.</summary>
            public static void DeleteGroup(string strName)
            {
                lock (lockGroups)
                {
                    // CxEntry is left alone, since its rows carry "--".
                    foreach (DataTable dt in new[] { dtGroup, dtEntry, dtTemperatureSetup })
                    {
                        foreach (DataRow dr in dt.Select("GroupName = '" + (strName ?? "").Replace("'", "''") + "'")) { dt.Rows.Remove(dr); }
                    }
                    // A null name is treated as "", as in the filter above.
                    dicTotals.Remove(strName ?? "");
                }
            }

            /// <summary>Puts the unit with this MAC into the group, or into none when strGroupName is null.</summary>
            public static void SetEntry(string mac, string strGroupName)
            {
                string strMAC = CleanMAC(mac);
                lock (lockGroups)
                {
                    // Select() returns an array copy, so rows can be removed inside the loop.
                    // Every entry with this MAC goes, whatever its group, so afterwards the MAC
                    // has at most one entry.
                    foreach (DataRow dr in dtEntry.Select())
                    {
                        if (CleanMAC(dr["MAC"] as string) == strMAC) { dtEntry.Rows.Remove(dr); }
                    }
                    // The group name is not checked; an entry naming a missing group makes
                    // GetGroupInfoFromMAC fall back to the default. An empty MAC only removes
                    // entries.
                    if (strGroupName != null && strMAC != "") { dtEntry.Rows.Add(strGroupName, strMAC); }
                }
            }

            /// <summary>Call with lockGroups held; the table's row for that group, or null.</summary>
            private static DataRow FindRow(DataTable dt, string strName)
            {
                if (strName == null) { return null; }
                // Quotes are doubled for the filter expression, and only the first matching row is
                // returned.
                DataRow[] rows = dt.Select("GroupName = '" + strName.Replace("'", "''") + "'");
                return rows.Length > 0 ? rows[0] : null;
            }
        }
    }
}
