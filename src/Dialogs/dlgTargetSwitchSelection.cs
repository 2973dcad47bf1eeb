/*
 * Load-selection popup for one unit. OnLoad reads the unit's group, last IO word, tap and hardware
 * config for a load bank or its operating capacity for a Sigma, then builds one toggle button per
 * load step, the capacity text and the temperature fields. OnFormClosing copies the temperature
 * fields back into the properties only on OK. GetResult then turns either the toggled steps or the
 * typed kW/kVAR into a LoadSelectionPopupObject. The step toggles live in uSelectedSteps, shared
 * by the button handlers and GetResult, so GetResult belongs after the dialog has loaded and
 * closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RxMS.CustomControls;
using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using Velterex.SigmaAPI;

namespace LoadBankUI.Dialogs
{
    /// <summary>Whether the load-select popup may keep updating what it sends.</summary>
    public enum UIReactiveState
    {
        FreeToUpdateAsYouWant,
    }

    /// <summary>
    /// "Select Load" dialog for one unit, with switch, power and temperature tabs; the choice
    /// comes back from GetResult.
    /// </summary>
    public class dlgTargetSwitchSelection : dlgRxBase
    {
        readonly ColorTabControl ctcTabs = new ColorTabControl { Dock = DockStyle.Fill };
        readonly TabPage tabSwitches = new TabPage { Name = "tabSwitches", Text = " Switches " };
        readonly TabPage tabLoadPower = new TabPage { Name = "tabLoadPower", Text = " Load Power " };
        readonly TabPage tabTemperature = new TabPage { Name = "tabTemperature", Text = " Temperature " };
        /// <summary>
        /// Decides whether the switches and temperature tabs are shown; SetSwitchTabAvailable and
        /// SetTemperatureTabAvailable both go through it.
        /// </summary>
        readonly TabOrderHelper tac;
        readonly FlowLayoutPanel flpSteps = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
        readonly Label lblCapacity = new Label { Name = "lblCapacity", Dock = DockStyle.Right, Width = 200, Padding = new Padding(6) };
        readonly NumericUpDown nudKW = MakeNumber(), nudKVARl = MakeNumber(), nudKVARc = MakeNumber();
        readonly NumericUpDown nudDeltaT = MakeNumber(), nudHeatCapacity = MakeNumber(), nudEfficiency = MakeNumber();
        /// <summary>
        /// Filled in OnLoad from the unit's group and capacity; it supplies the capacity text and
        /// the tap volts and frequency that GetResult uses.
        /// </summary>
        readonly PowerChecking pc = new PowerChecking();
        /// <summary>Control bits kept from the unit's last IO word, and the steps picked (bit 4+i is step i).</summary>
        uint uControlIO = 0, uSelectedSteps = 0;
        /// <summary>
        /// Tap position read in OnLoad and reused by GetResult, so the result is worked out for the
        /// same tap the buttons were built for.
        /// </summary>
        int iTap = 0;
        bool bSinglePhase = false;

        public dlgTargetSwitchSelection()
        {
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(640, 480);
            ctcTabs.TabPages.AddRange(new[] { tabSwitches, tabLoadPower, tabTemperature });
            var btOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(100, 40) };
            var btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(100, 40) };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 52, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btCancel);
            buttons.Controls.Add(btOK);
            Controls.Add(ctcTabs);
            Controls.Add(buttons);
            CancelButton = btCancel;
            // Added last, the label is docked first and takes the full height on the right; the
            // buttons then take the bottom of what is left and the tabs fill the rest.
            Controls.Add(lblCapacity);
            tabSwitches.Controls.Add(flpSteps);
            tabLoadPower.Controls.Add(MakeFields(new[] { "kW", "kVARl", "kVARc" }, nudKW, nudKVARl, nudKVARc));
            tabTemperature.Controls.Add(MakeFields(new[] { "Target delta T", "Heat capacity", "Efficiency" }, nudDeltaT, nudHeatCapacity, nudEfficiency));
            tac = new TabOrderHelper(ctcTabs, true);
            UITheme.ThemeControlDialog(this);
        }

        /// <summary>The unit the load is picked for.</summary>
        public aTCPThread theConnection { get; set; }
        /// <summary>Target temperature rise through the unit.</summary>
        public double TargetDeltaT { get; set; }
        public double HeatCapacity { get; set; }
        public double Efficiency { get; set; }

        /// <summary>Name of the selected tab ("" when none).</summary>
        public string CurrentTabName => ctcTabs.SelectedTab?.Name ?? "";

        /// <summary>Selects the tab of that name when it is shown; other names are ignored.</summary>
        public void SetCurrentTab(string tabName)
        {
            foreach (TabPage tp in ctcTabs.TabPages)
            {
                if (tp.Name == tabName) { ctcTabs.SelectedTab = tp; return; }
            }
        }

        public void SetSwitchTabAvailable(bool available) { tac.DecideTabState(tabSwitches, available); }
        public void SetTemperatureTabAvailable(bool available) { tac.DecideTabState(tabTemperature, available); }

        private static NumericUpDown MakeNumber()
        {
            // Every field shares the range ±99999 with two decimals; ToNumber clamps to the same
            // range before a value is put in.
            return new NumericUpDown { Minimum = -99999, Maximum = 99999, DecimalPlaces = 2, Width = 120 };
        }

        private static TableLayoutPanel MakeFields(string[] labels, params NumericUpDown[] nuds)
        {
            var tlp = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = labels.Length + 1 };
            for (int i = 0; i < labels.Length; i++)
            {
                tlp.Controls.Add(new Label { Text = labels[i], AutoSize = true, Margin = new Padding(3, 10, 3, 3) }, 0, i);
                tlp.Controls.Add(nuds[i], 1, i);
            }
            return tlp;
        }

        private static decimal ToNumber(double d)
        {
            // NaN and infinities become 0 and anything else is clamped to ±99999. Setting
            // NumericUpDown.Value outside Minimum..Maximum throws, and a NaN would pass through
            // Math.Min/Max and fail the decimal cast. For example, 150000 gives 99999.
            return (decimal)((double.IsNaN(d) || double.IsInfinity(d)) ? 0 : Math.Max(-99999, Math.Min(99999, d)));
        }

        /// <summary>Fills the tabs from the unit: one button per step, its capacity and the temperature values.</summary>
        protected override void OnLoad(EventArgs e)
        {
            Nodes.Groups.GroupObject oGO = Nodes.Groups.GetGroupInfoFromLoadbank(theConnection);
            pc.SetFromGroup(oGO);
            PowerTriangle[] steps = new PowerTriangle[0];
            if (theConnection is LoadbankTCPThreadConnection lttc)
            {
                uint io = lttc.LastPayload.IO;
                // The low four bits are control bits and each step has one bit from bit 4 up; e.g.
                // io 0x35 splits into control 0x5 and steps 0x30, so steps 0 and 1 start picked.
                uControlIO = io & 0xFu;
                uSelectedSteps = io & ~0xFu;
                iTap = Nodes.LoadbankDetails.GetCurrentTapPosition(lttc);
                bSinglePhase = io.IsSet(SoftIOBitMask.SinglePhaseModeEnable);
                steps = lttc.LastHardwareConfig.GetTapPositionPowerValues(iTap, lttc.GetSwitchEnableStates(), !bSinglePhase);
                pc.SetCapacityFromTriangle(lttc.LastHardwareConfig.GetComputedTapPositionCapacity(iTap, lttc.GetSwitchEnableStates(), !bSinglePhase));
                pc.isAlarms = (lttc.LastPayload.Alarms != 0);
            }
            else if (theConnection is SigmaTCPThreadConnection sttc)
            {
                pc.SetCapacityFromTriangle(sttc.ProduceOperatingCapacity());
                pc.SetCapacityAndMinimum(sttc.LastGlobalPayload);
                pc.KVARIsSplit = true;
                pc.isAlarms = sttc.LastGlobalPayload.isAlarmsOrFaulted;
            }
            // Without a real group the rated voltage is taken from the tap voltage.
            if (!oGO.isRealGroup) { pc.GroupRatedVoltage = pc.TapVolts; }

            Button[] btSteps = new Button[steps.Length];
            for (int i = 0; i < steps.Length; i++)
            {
                // Step i owns bit 4+i, matching the IO word's layout; e.g. step 2 is 0x40.
                uint bit = 1u << (4 + i);
                Button bt = new Button { Name = "btStep" + i, Size = new Size(110, 60) };
                bt.BackColor = ((uSelectedSteps & bit) != 0) ? UITheme.Colors.State_ON : SystemColors.Control;
                // bit and bt are declared inside the loop, so each handler toggles its own step;
                // XOR flips the bit and the colour is redrawn from the new state.
                bt.Click += (s, ea) =>
                {
                    uSelectedSteps ^= bit;
                    bt.BackColor = ((uSelectedSteps & bit) != 0) ? UITheme.Colors.State_ON : SystemColors.Control;
                };
                btSteps[i] = bt;
                flpSteps.Controls.Add(bt);
            }
            // Passed by ref, so the call can write pc.SmallestKW and pc.SmallestKVAR before the
            // capacity text below is built.
            UITheme.UpdateSwitchButtons(btSteps, steps, pc.isAlarms, bSinglePhase, ref pc.SmallestKW, ref pc.SmallestKVAR);
            lblCapacity.Text = pc.GetTapInfo() + "\r\n\r\n" + pc.GetLoadstepInfo();
            if (oGO.isRealGroup) { lblCapacity.Text += "\r\n\r\n[Group " + oGO.GroupName + "]\r\n" + pc.GetGroupSettings(); }

            nudDeltaT.Value = ToNumber(TargetDeltaT);
            nudHeatCapacity.Value = ToNumber(HeatCapacity);
            nudEfficiency.Value = ToNumber(Efficiency);
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only OK copies the temperature fields back; Cancel leaves the properties as the
            // caller set them.
            if (DialogResult == DialogResult.OK)
            {
                TargetDeltaT = (double)nudDeltaT.Value;
                HeatCapacity = (double)nudHeatCapacity.Value;
                Efficiency = (double)nudEfficiency.Value;
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// The load the user picked: on the switches tab the picked steps (and the load they
        /// make), otherwise the kW / kVARl / kVARc typed on the load power tab.
        /// </summary>
        public LoadSelectionPopupObject GetResult()
        {
            var oSSPO = new LoadSelectionPopupObject();
            // The kept control bits plus the toggled steps; this goes into the result on every
            // tab, even when the typed kW fields decide the power. Of the temperature values, only
            // delta T is carried into the result.
            oSSPO.QueuedIO = uControlIO | uSelectedSteps;
            oSSPO.TargetDeltaTemperatureInF = TargetDeltaT;
            // The steps decide the power only on the switches tab of a load bank; any other tab,
            // or a Sigma unit, uses the typed fields.
            if (CurrentTabName == tabSwitches.Name && theConnection is LoadbankTCPThreadConnection lttc)
            {
                PowerTriangle pt = lttc.LastHardwareConfig.GetPowerValuesFromIO(iTap, oSSPO.QueuedIO, double.NaN, lttc.GetSwitchEnableStates(), !bSinglePhase);
                oSSPO.TargetKW = pt.KW;
                // The one signed kVAR is split: positive goes to kVARl, negative to kVARc; e.g. -3
                // gives kVARl 0 and kVARc 3.
                oSSPO.TargetKVARl = Math.Max(0, pt.KVAR);
                oSSPO.TargetKVARc = Math.Max(0, -pt.KVAR);
            }
            else
            {
                oSSPO.TargetKW = (double)nudKW.Value;
                oSSPO.TargetKVARl = (double)nudKVARl.Value;
                oSSPO.TargetKVARc = (double)nudKVARc.Value;
            }
            oSSPO.IOToSend = oSSPO.QueuedIO;
            // Rounded to whole watts and VARs; e.g. 12.3456 kW gives 12346 W, and kVARl 2 with
            // kVARc 5 gives -3000 VAR.
            oSSPO.cmdWatts = (int)Math.Round(oSSPO.TargetKW * 1000);
            oSSPO.cmdVARs = (int)Math.Round((oSSPO.TargetKVARl - oSSPO.TargetKVARc) * 1000);
            // Built from the rounded commands at the tap volts and frequency that pc got in
            // OnLoad.
            oSSPO.ptWhatWasSortaRequested = PowerTriangle.CreateFromWAndVAR(pc.TapVolts, pc.TapFrequency, oSSPO.cmdWatts, oSSPO.cmdVARs);
            oSSPO.OkToSet = true;
            return oSSPO;
        }
    }
}
