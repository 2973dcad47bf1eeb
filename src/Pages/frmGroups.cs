/*
 * A Groups page that shows each group with its settings and live totals in a keyed table. It edits
 * the selected group through number fields, moves a selected poller unit in or out of a group, and
 * sheds a group's load. RefreshTotals updates the Totals table from Nodes.Groups.GetGroupObjects,
 * writing only changed cells and dropping groups that are gone. Selecting a row copies its values
 * into the fields, and Save group builds a new GroupObject from them. Each group or membership
 * change is saved with AutoSaveCluster and then sent to the units' remote temperature setup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RxMS.Dialogs;
using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using Velterex.SigmaAPI;

namespace LoadBankUI.Pages
{
    /// <summary>
    /// The Groups page: groups, their members and totals.
    /// </summary>
    public class frmGroups : Form
    {
        /// <summary>
        /// Keyed on Group (set in the constructor), so RefreshTotals can find a group's row with
        /// Rows.Find.
        /// </summary>
        readonly DataTable dtTotals = new DataTable("Totals");
        readonly DataGridView dgvGroups = new DataGridView { Name = "dgvGroups", Dock = DockStyle.Fill };
        readonly DataGridView dgvUnits = new DataGridView { Name = "dgvUnits", Dock = DockStyle.Bottom, Height = 220 };
        readonly TextBox tbGroupName = new TextBox { Name = "tbGroupName", Width = 140 };
        readonly NumericUpDown nudRatedVoltage = MakeNumber("nudRatedVoltage", 480);
        readonly NumericUpDown nudMaxKW = MakeNumber("nudMaxKW", 0);
        readonly NumericUpDown nudMaxKVAR = MakeNumber("nudMaxKVAR", 0);
        readonly NumericUpDown nudOffsetKW = MakeNumber("nudOffsetKW", 0);
        readonly NumericUpDown nudOffsetKVAR = MakeNumber("nudOffsetKVAR", 0);
        readonly CheckBox cbSinglePhase = new CheckBox { Name = "cbSinglePhase", Text = "Single phase", AutoSize = true, Margin = new Padding(3, 12, 3, 3) };
        readonly MsgBox myMsgBox = UITheme.MessageBox();

        public frmGroups()
        {
            Text = "Groups";
            foreach (string col in new[] { "Group", "Rated V", "Max KW", "Max KVAR", "Offset KW", "Offset KVAR", "1P", "Units", "In alarm", "Applied KW", "Applied KVAR", "Measured KW", "Measured KVAR", "Applied A", "Measured A" })
            {
                // Group is text, 1P is a bool, and every other column is a double, which is why
                // the unit counts are cast to double when the row is filled.
                dtTotals.Columns.Add(col, col == "Group" ? typeof(string) : col == "1P" ? typeof(bool) : typeof(double));
            }
            dtTotals.PrimaryKey = new[] { dtTotals.Columns["Group"] };
            dgvGroups.DataSource = dtTotals;
            dgvGroups.SelectionChanged += (s, e) => ShowSelectedGroup();
            // A DataView over the shared poller table, so the unit list follows the poller without
            // being rebuilt.
            dgvUnits.DataSource = new DataView(Nodes.Poller.GetPollerDataTable());
            foreach (DataGridView dgv in new[] { dgvGroups, dgvUnits })
            {
                UITheme.DoThingsYouMightHaveForgottenToDataGridView(dgv);
                UITheme.ThemeDataGridView_LBParameters(dgv);
            }
            dgvUnits.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn c in dgvUnits.Columns)
                {
                    // After each binding only these poller columns stay visible. Every other
                    // column, Obj included, is hidden again.
                    c.Visible = Array.IndexOf(new[] { "IPAddress", "MAC", "Model", "Serial#", "Group", "Nickname", "Applied(KW)", "Avg KW", "Alarms" }, c.Name) >= 0;
                }
            };

            var settings = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 84 };
            AddField(settings, "Name:", tbGroupName);
            AddField(settings, "Rated V:", nudRatedVoltage);
            AddField(settings, "Max KW (0: none):", nudMaxKW);
            AddField(settings, "Max KVAR:", nudMaxKVAR);
            AddField(settings, "Offset KW:", nudOffsetKW);
            AddField(settings, "Offset KVAR:", nudOffsetKVAR);
            settings.Controls.Add(cbSinglePhase);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 50 };
            // New passes null as the old name, so a group is added. Save passes the selected name,
            // so that group is renamed or reset.
            AddButton(buttons, "btNewGroup", "New group", (s, e) => SaveGroup(null));
            AddButton(buttons, "btSaveGroup", "Save group", (s, e) => SaveGroup(SelectedGroup()));
            AddButton(buttons, "btDeleteGroup", "Delete group", (s, e) => DeleteGroup());
            AddButton(buttons, "btShedGroup", "Shed group load", (s, e) => ShedGroup());
            var unitButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 50 };
            // Putting a unit in a group needs a selected group. Taking it out passes null.
            AddButton(unitButtons, "btAddToGroup", "Put unit in group", (s, e) => { if (SelectedGroup() != null) { SetUnitGroup(SelectedGroup()); } });
            AddButton(unitButtons, "btRemoveFromGroup", "Take unit out", (s, e) => SetUnitGroup(null));

            // Docking runs from the last added control to the first. The title goes topmost, then
            // the settings and the buttons under it, the unit buttons go to the very bottom with
            // the unit grid above them, and the group grid fills the middle.
            Controls.Add(dgvGroups);
            Controls.Add(buttons);
            Controls.Add(settings);
            Controls.Add(dgvUnits);
            Controls.Add(unitButtons);
            Controls.Add(new Label { Text = Text, Dock = DockStyle.Top, Height = 36, Font = new Font(Font.FontFamily, 14F) });
            UITheme.ThemeBackgroundColorAndImage(this);
            // Filled once here, so the group grid has rows before its first refresh from outside.
            RefreshTotals();
        }

        private static NumericUpDown MakeNumber(string name, decimal value)
        {
            // The fields run from −100000 to 100000 with one decimal.
            return new NumericUpDown { Name = name, Width = 80, Maximum = 100000, Minimum = -100000, DecimalPlaces = 1, Value = value, Margin = new Padding(3, 10, 3, 3) };
        }

        private static void AddField(Control parent, string label, Control field)
        {
            parent.Controls.Add(new Label { Text = label, AutoSize = true, Margin = new Padding(3, 14, 3, 3) });
            field.Margin = new Padding(3, 10, 3, 3);
            parent.Controls.Add(field);
        }

        private static void AddButton(Control parent, string name, string text, EventHandler onClick)
        {
            var bt = new Button { Name = name, Text = text, Size = new Size(150, 40) };
            bt.Click += onClick;
            parent.Controls.Add(bt);
        }

        private string SelectedGroup()
        {
            return (dgvGroups.CurrentRow?.DataBoundItem as DataRowView)?.Row["Group"] as string;
        }

        /// <summary>
        /// DBNull, which Limit writes for an unlimited max, and any NaN or infinite value give 0. A
        /// 0 max in the fields is turned back into no limit by SaveGroup.
        /// </summary>
        private static double Num(object o) { return (o is double d && !double.IsInfinity(d) && !double.IsNaN(d)) ? d : 0; }

        /// <summary>Puts the selected group's settings in the fields.</summary>
        private void ShowSelectedGroup()
        {
            DataRow dr = (dgvGroups.CurrentRow?.DataBoundItem as DataRowView)?.Row;
            if (dr == null) { return; }
            tbGroupName.Text = dr["Group"] as string;
            nudRatedVoltage.Value = (decimal)Num(dr["Rated V"]);
            nudMaxKW.Value = (decimal)Num(dr["Max KW"]);
            nudMaxKVAR.Value = (decimal)Num(dr["Max KVAR"]);
            nudOffsetKW.Value = (decimal)Num(dr["Offset KW"]);
            nudOffsetKVAR.Value = (decimal)Num(dr["Offset KVAR"]);
            // An empty 1P cell leaves the box unchecked.
            cbSinglePhase.Checked = dr["1P"] is bool b && b;
        }

        /// <summary>The groups' settings and last totals, row by row so the selection stays.</summary>
        public void RefreshTotals()
        {
            List<Nodes.Groups.GroupObject> groups = Nodes.Groups.GetGroupObjects();
            List<string> names = new List<string>();
            foreach (Nodes.Groups.GroupObject go in groups)
            {
                names.Add(go.GroupName);
                // A group new to the table gets a row holding only its name. The loop below fills
                // in the rest.
                DataRow dr = dtTotals.Rows.Find(go.GroupName) ?? dtTotals.Rows.Add(go.GroupName);
                object[] values = { go.GroupName, go.RatedVoltage, Limit(go.MaxKW), Limit(go.MaxKVAR), go.OffsetKW, go.OffsetKVAR, go.UseSinglePhaseMode, (double)go.ActiveUnits, (double)go.UnitsInAlarm,
                    go.AppliedKW, go.AppliedKVAR, go.MeasuredKW, go.MeasuredKVAR, Amps(go, go.AppliedKW, go.AppliedKVAR), Amps(go, go.MeasuredKW, go.MeasuredKVAR) };
                // Starts at 1, after the key column. Equals compares the boxed values, so an equal
                // double or an unchanged DBNull is not written again.
                for (int i = 1; i < values.Length; i++)
                {
                    if (!dr[i].Equals(values[i])) { dr[i] = values[i]; }
                }
            }
            // Select() gives a copy of the rows, so rows can be removed inside the loop.
            foreach (DataRow dr in dtTotals.Select())
            {
                if (!names.Contains(dr["Group"] as string)) { dtTotals.Rows.Remove(dr); }
            }
        }

        /// <summary>No limit (infinite) shows as an empty cell.</summary>
        private static object Limit(double d) { return double.IsInfinity(d) ? (object)DBNull.Value : d; }

        private static double Amps(Nodes.Groups.GroupObject go, double kw, double kvar)
        {
            // Example: three-phase, 480 V, 100 kW and 0 kVAR give 100000 / (1.732 × 480) ≈ 120.3
            // A. Single-phase, 240 V, 10 kW gives 41.7 A. A rated voltage of 0 or less gives 0.
            double k = go.UseSinglePhaseMode ? 1.0 : Math.Sqrt(3.0);
            return go.RatedVoltage > 0 ? Math.Round(Math.Sqrt(kw * kw + kvar * kvar) * 1000.0 / (k * go.RatedVoltage), 1) : 0;
        }

        /// <summary>Adds a group (strOldName null) or renames/resets the selected one from the fields, then saves.</summary>
        private void SaveGroup(string strOldName)
        {
            // A max of 0 or less becomes PositiveInfinity, meaning no limit.
            Nodes.Groups.GroupObject go = new Nodes.Groups.GroupObject
            {
                GroupName = tbGroupName.Text.Trim(),
                RatedVoltage = (double)nudRatedVoltage.Value,
                MaxKW = nudMaxKW.Value > 0 ? (double)nudMaxKW.Value : double.PositiveInfinity,
                MaxKVAR = nudMaxKVAR.Value > 0 ? (double)nudMaxKVAR.Value : double.PositiveInfinity,
                OffsetKW = (double)nudOffsetKW.Value,
                OffsetKVAR = (double)nudOffsetKVAR.Value,
                UseSinglePhaseMode = cbSinglePhase.Checked,
            };
            // The page has no fields for volt mode, tap frequency or temperature trim, so an
            // existing group keeps those from its old settings. A new group gets the GroupObject
            // defaults.
            if (strOldName != null)
            {
                Nodes.Groups.GroupObject old = Nodes.Groups.GetGroupObjects().Find(g => g.GroupName == strOldName);
                if (old != null) { go.VoltMode = old.VoltMode; go.TapPositionFrequency = old.TapPositionFrequency; go.ForceTempTrim = old.ForceTempTrim; go.TemperatureTrimInF = old.TemperatureTrimInF; }
            }
            // When SetGroup refuses the name, nothing is saved and the table stays as it was.
            if (!Nodes.Groups.SetGroup(strOldName, go))
            {
                myMsgBox.ShowDialog(this, "[" + go.GroupName + "] is not a free group name.", "Groups", orCancel: false);
                return;
            }
            Nodes.AutoSaveCluster();
            RefreshTotals();
            if (strOldName != null)
            {
                // The units found under the old name get the remote temperature setup of the group
                // just saved.
                Nodes.Groups.SetEveryonesRemoteTemperatureSetupForGroup(Nodes.Poller.GetGroupConnections(strOldName), Nodes.Groups.GetGroupObjects().Find(g => g.GroupName == go.GroupName));
            }
        }

        private void DeleteGroup()
        {
            string strName = SelectedGroup();
            if (strName == null) { return; }
            Nodes.Groups.DeleteGroup(strName);
            Nodes.AutoSaveCluster();
            RefreshTotals();
        }

        /// <summary>Puts the selected unit into the group, or into none (null), and saves.</summary>
        private void SetUnitGroup(string strGroupName)
        {
            // The unit is the connection in the selected poller row's Obj cell.
            aTCPThread con = (dgvUnits.CurrentRow?.DataBoundItem as DataRowView)?.Row["Obj"] as aTCPThread;
            if (con == null) { return; }
            // Membership is keyed by the unit's MAC.
            Nodes.Groups.SetEntry(Nodes.Groups.GetMAC(con), strGroupName);
            Nodes.AutoSaveCluster();
            // The group is read back from the unit after the change, so the unit gets its new
            // group's setup.
            Nodes.Groups.SetEveryonesRemoteTemperatureSetupForGroup(new List<aTCPThread> { con }, Nodes.Groups.GetGroupInfoFromLoadbank(con));
        }

        /// <summary>Sheds the load of every unit in the selected group (Nodes.LoadBanks.ShedGroupLoad).</summary>
        private void ShedGroup()
        {
            string strName = SelectedGroup();
            if (strName == null) { return; }
            var lbs = new List<LoadbankTCPThreadConnection>();
            var sigmas = new List<SigmaTCPThreadConnection>();
            // Only load banks and Sigma units are collected; other connection types in the group
            // are left out.
            foreach (aTCPThread con in Nodes.Poller.GetGroupConnections(strName))
            {
                if (con is LoadbankTCPThreadConnection lttc) { lbs.Add(lttc); }
                else if (con is SigmaTCPThreadConnection sttc) { sigmas.Add(sttc); }
            }
            Nodes.LoadBanks.ShedGroupLoad(lbs, sigmas, false);
        }
    }
}
