using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using Velterex.SigmaAPI;

namespace LoadBankUI
{
    public static partial class Nodes
    {
        /// <summary>
        /// What the operator set per unit (nickname, voltage, tap position, last load-dialog
        /// values), keyed by MAC (by IP while no MAC is known). Kept in the "LoadbankDetail"
        /// table of AutoSave.xml; the older "Nickname" table is read too.
        /// </summary>
        public static class LoadbankDetails
        {
            private static readonly object lockDetails = new object();
            private static Dictionary<string, DetailObject> dicDetails = new Dictionary<string, DetailObject>();

            public class DetailObject
            {
                internal string MAC = "";
                public string Nickname = "";
                public double OperatingVoltage = double.NaN;
                /// <summary>Tap position (or volt mode) the unit is in, as last seen.</summary>
                public int TapPositionOrVM = 0;
                /// <summary>Tap position the operator chose.</summary>
                public int UIStoredTapPosition = 0;
                public double UILastDeltaTInF = 0;
                public double UILastHeatCapacity = 0;
                public double UILastEfficiency = 0;
                public string UILastTab = "";
            }

            private static DataTable CreateDetailTable()
            {
                DataTable dt = new DataTable("LoadbankDetail");
                dt.Columns.Add("MAC", typeof(string));
                dt.Columns.Add("Nickname", typeof(string));
                dt.Columns.Add("OperatingVoltage", typeof(double));
                dt.Columns.Add("TapPositionOrVM", typeof(int));
                dt.Columns.Add("UIStoredTapPosition", typeof(int));
                dt.Columns.Add("UILastDeltaTInF", typeof(double));
                dt.Columns.Add("UILastHeatCapacity", typeof(double));
                dt.Columns.Add("UILastEfficiency", typeof(double));
                dt.Columns.Add("UILastTab", typeof(string));
                return dt;
            }

            private static string KeyOf(aTCPThread con)
            {
                string mac = Groups.CleanMAC(Groups.GetMAC(con));
                if (mac == "" || mac == "000000000000") { mac = "IP:" + (con?.IPAddressString ?? ""); }
                return mac;
            }

            /// <summary>Never null: a unit seen for the first time gets a new, empty detail.</summary>
            public static DetailObject GetObjectFromConnection(aTCPThread con)
            {
                DetailObject d;
                lock (lockDetails)
                {
                    string key = KeyOf(con);
                    if (!dicDetails.TryGetValue(key, out d))
                    {
                        d = new DetailObject() { MAC = key };
                        dicDetails.Add(key, d);
                    }
                }
                if (con is LoadbankTCPThreadConnection lttc)
                {
                    d.TapPositionOrVM = GetCurrentTapPosition(lttc);
                }
                return d;
            }

            /// <summary>
            /// The unit's tap position: from its DualAxisMode bit when the hardware reads it from
            /// IO, else the operator's stored choice.
            /// </summary>
            public static int GetCurrentTapPosition(LoadbankTCPThreadConnection lttc)
            {
                if (lttc == null) { return 0; }
                ValueComesFrom? from = lttc.LastHardwareConfig?.TapPositionComesFrom;
                if (from == ValueComesFrom.IO)
                {
                    return lttc.LastPayload.IO.IsSet(SoftIOBitMask.DualAxisMode) ? 1 : 0;
                }
                if (from == ValueComesFrom.None) { return 0; }
                lock (lockDetails)
                {
                    return dicDetails.TryGetValue(KeyOf(lttc), out DetailObject d) ? d.UIStoredTapPosition : 0;
                }
            }

            /// <summary>Keeps the detail and saves the configuration.</summary>
            public static void SaveDetails(DetailObject d)
            {
                if (d == null) { return; }
                lock (lockDetails)
                {
                    dicDetails[d.MAC ?? ""] = d;
                }
                AutoSaveCluster();
            }

            public static DataTable[] GetSaveData()
            {
                DataTable dt = CreateDetailTable();
                lock (lockDetails)
                {
                    foreach (DetailObject d in dicDetails.Values)
                    {
                        dt.Rows.Add(d.MAC, d.Nickname, d.OperatingVoltage, d.TapPositionOrVM, d.UIStoredTapPosition,
                            d.UILastDeltaTInF, d.UILastHeatCapacity, d.UILastEfficiency, d.UILastTab);
                    }
                }
                return new DataTable[] { dt };
            }

            /// <summary>
            /// Takes a "LoadbankDetail" table or the older "Nickname" table (MAC and Nickname);
            /// null changes nothing. With ReplaceExisting the held details are dropped first.
            /// </summary>
            public static void SetDataFromSave(DataTable dtDetail, bool ReplaceExisting)
            {
                if (dtDetail == null || !dtDetail.Columns.Contains("MAC")) { return; }
                lock (lockDetails)
                {
                    if (ReplaceExisting) { dicDetails.Clear(); }
                    foreach (DataRow dr in dtDetail.Rows)
                    {
                        if (dr.RowState == DataRowState.Deleted) { continue; }
                        string key = Get(dr, "MAC") as string ?? "";
                        key = key.StartsWith("IP:") ? key : Groups.CleanMAC(key);
                        if (key == "") { continue; }
                        DetailObject d = new DetailObject() { MAC = key };
                        d.Nickname = Get(dr, "Nickname") as string ?? "";
                        d.OperatingVoltage = ToDouble(Get(dr, "OperatingVoltage"), double.NaN);
                        d.TapPositionOrVM = (int)ToDouble(Get(dr, "TapPositionOrVM"), 0);
                        d.UIStoredTapPosition = (int)ToDouble(Get(dr, "UIStoredTapPosition"), 0);
                        d.UILastDeltaTInF = ToDouble(Get(dr, "UILastDeltaTInF"), 0);
                        d.UILastHeatCapacity = ToDouble(Get(dr, "UILastHeatCapacity"), 0);
                        d.UILastEfficiency = ToDouble(Get(dr, "UILastEfficiency"), 0);
                        d.UILastTab = Get(dr, "UILastTab") as string ?? "";
                        dicDetails[key] = d;
                    }
                }
            }

            private static object Get(DataRow dr, string col)
            {
                if (!dr.Table.Columns.Contains(col) || dr[col] == DBNull.Value) { return null; }
                return dr[col];
            }
        }

        /// <summary>A saved or polled cell as a double; fallback when empty or not a number.</summary>
        private static double ToDouble(object o, double fallback)
        {
            try { return (o == null || o == DBNull.Value) ? fallback : Convert.ToDouble(o, CultureInfo.InvariantCulture); }
            catch (Exception) { return fallback; }
        }
    }
}
