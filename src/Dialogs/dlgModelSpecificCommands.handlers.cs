/*
 * Event handlers for the dialog's model-specific commands, which branch on whether theLoadbank is
 * a load bank connection or a Sigma gateway connection. A handler aimed at the other type returns
 * without doing anything. Gateway commands go through SigmaTask, which sets BusyDoingSigmaTask for
 * one second. Emulator edits go through EmulatorSend, which reads the unit's settings, applies one
 * change, writes them back and shows what the unit returned. The sensor table is coloured from its
 * bound rows, and a null or DBNull cell counts as a missing value or limit.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RxMS.CustomControls;
using RxMS.Loadbank;
using Velterex.SigmaAPI;

namespace LoadBankUI.Dialogs
{
    public partial class dlgModelSpecificCommands
    {
        /// <summary>Sets a frame's title only when it differs.</summary>
        private void SetHeader(BorderedGroupBox gb, string text)
        {
            uE(gb, text);
        }

        /// <summary>
        /// Set-up done once at load: the emulator settings can be changed only by users elevated
        /// enough for emulator commands.
        /// </summary>
        private void CheckOnOneTimeAndEmulatorSetup()
        {
            gbEmulatorSettings.Enabled = Program.UserState.AmIElevatedEnoughForThis(TaskEnum.EmulatorCommands);
            LoadbankTCPThreadConnection lttc = theLoadbank as LoadbankTCPThreadConnection;
            // EmulatorSend(null) only reads the settings and shows them, so the controls start out
            // matching the unit.
            if (lttc != null && lttc.LastModel.isEmulator) EmulatorSend(null);
        }

        /// <summary>
        /// Sends the emulator settings changed by change (none when null) to the unit and shows
        /// what it then holds.
        /// </summary>
        private void EmulatorSend(Action<EmulatorSettings> change)
        {
            LoadbankTCPThreadConnection lttc = theLoadbank as LoadbankTCPThreadConnection;
            // The settings are read first, with null. A failed status or null settings leaves
            // every control as it was.
            if (lttc == null || lttc.EmulatorSettings(null, out EmulatorSettings es) != ResultStatus.NoError || es == null) return;
            if (change != null)
            {
                change(es);
                // The changed settings are written, and es is replaced by what the unit returns.
                // If that is null, nothing is shown.
                lttc.EmulatorSettings(es, out es);
                if (es == null) return;
            }
            // Setting Checked raises CheckedChanged, whose handlers test emulatorShowing. Without
            // this flag they would call EmulatorSend again and write the shown value back.
            emulatorShowing = true;
            cbEmulatorRemoteTemperature.Checked = es.RemoteTemperature;
            cbEmulator_useRMSFudge.Checked = es.UseRMSFudge;
            cbEmulator_useRMSFudge.Text = es.UseRMSFudge ? "On" : "Off";
            emulatorShowing = false;
            lblEmulatorFanPowerKW.Text = es.FanKW + " KW";
            lblEmulatorFanPowerKVAR.Text = es.FanKVAR + " KVAR";
            lblEmulatorNominvalVolts.Text = es.NominalVolts + " Volts";
            tbEmulator_RMSFudge.Text = es.RMSFudge.ToString();
        }

        bool emulatorShowing = false;

        /// <summary>Prompts for a number seeded with the leading number of text; NaN on cancel.</summary>
        private double PromptNumber(string title, string text)
        {
            // The seed is the text before the first space, e.g. "12.5 KW" gives "12.5".
            TextBox tb = new TextBox { Text = (text ?? "").Split(' ')[0] };
            string before = tb.Text;
            NumericSwitchPrompt(this, tb, title, "Enter the " + title.ToLower() + ":");
            double d;
            // Unchanged text also returns NaN, so accepting the seeded value as it is sends
            // nothing.
            return tb.Text != before && double.TryParse(tb.Text, out d) ? d : double.NaN;
        }

        /// <summary>Selects the ohm meter's test position (its IO word) on the unit.</summary>
        private void SetOhmsPosition(ThreePhaseTestPosition position)
        {
            (theLoadbank as LoadbankTCPThreadConnection)?.SetIOState((uint)position, 0);
        }

        /// <summary>Runs a Sigma gateway command with the Sigma buttons held off until the next poll shows it.</summary>
        private void SigmaTask(Action<SigmaTCPThreadConnection> task)
        {
            SigmaTCPThreadConnection sttc = theLoadbank as SigmaTCPThreadConnection;
            if (sttc == null) return;
            // The flag is cleared only by the timer tick. The timer disposes itself on that tick,
            // so it runs once, about 1000 ms after the task was queued.
            BusyDoingSigmaTask = true;
            task(sttc);
            Timer t = new Timer { Interval = 1000 };
            t.Tick += (s, e) => { BusyDoingSigmaTask = false; t.Dispose(); };
            t.Start();
        }

        private void SetSigmaOperating(double volts)
        {
            // The frequency sent is the one in the last global payload, so only the operating
            // voltage changes.
            SigmaTask(sttc => sttc.SetOperatingTAP(volts, sttc.LastGlobalPayload.NominalFrequency));
        }

        /// <summary>
        /// Colours each sensor row's value: red when it is outside the user range, orange when it
        /// is outside the safety range, plain otherwise (a missing limit is not checked).
        /// </summary>
        private void CheckOnColorsOfSensorTable()
        {
            // A table without a Value column is left uncoloured.
            if (!dgvSensorAdjustListing.Columns.Contains("Value")) return;
            foreach (DataGridViewRow row in dgvSensorAdjustListing.Rows)
            {
                DataRow dr = (row.DataBoundItem as DataRowView)?.Row;
                // Rows not bound to a DataRowView have no DataRow and are skipped.
                DataGridViewCell cell = (dr == null) ? null : row.Cells["Value"];
                if (cell == null) continue;
                double v = AsDouble(dr["Value"]);
                Color back = Color.Empty;
                // The user range is tested first, so a value outside both ranges is red. Example:
                // with Value 90, User Max 80 and Safety Max 140 the cell is red. With Value 150,
                // User Max 160 and Safety Max 140 it is orange.
                if (Outside(v, AsDouble(dr["User Min"]), AsDouble(dr["User Max"]))) back = Color.Red;
                else if (Outside(v, AsDouble(dr["Safety Min"]), AsDouble(dr["Safety Max"]))) back = Color.Orange;
                // The style is written only when the colour changes, so unchanged cells are not
                // touched on every pass.
                if (cell.Style.BackColor != back) cell.Style.BackColor = back;
            }
        }

        static double AsDouble(object o)
        {
            // Null and DBNull become NaN, which Outside reads as no value or no limit.
            return (o == null || o == DBNull.Value) ? double.NaN : Convert.ToDouble(o);
        }

        static bool Outside(double v, double min, double max)
        {
            // A NaN value is never outside. A NaN limit is skipped, e.g. v=12, min NaN, max 10
            // gives true.
            return !double.IsNaN(v) && ((!double.IsNaN(min) && v < min) || (!double.IsNaN(max) && v > max));
        }

        private void btSigmaScan_Click(object sender, EventArgs e)
        {
            SigmaTask(sttc => sttc.TriggerCommand(SigmaCommand.ScanForChildren));
        }

        private void btSigmaRefreshChildren_Click(object sender, EventArgs e)
        {
            SigmaTask(sttc => sttc.TriggerCommand(SigmaCommand.RefreshChildren));
        }

        private void btSigmaSetMode3P_Click(object sender, EventArgs e)
        {
            SigmaTask(sttc => sttc.TriggerCommand(SigmaCommand.ForceThreePhaseMode));
        }

        private void btSetSigmaOperating240_Click(object sender, EventArgs e)
        {
            SetSigmaOperating(240);
        }

        private void btSetSigmaOperating480_Click(object sender, EventArgs e)
        {
            SetSigmaOperating(480);
        }

        private void btSigmaSetOperatingManual_Click(object sender, EventArgs e)
        {
            double volts;
            // Only text that parses as a positive number is sent.
            if (double.TryParse(tbSigmaOperatingVoltage.Text, out volts) && volts > 0) SetSigmaOperating(volts);
        }

        private void btSigmaSetOperatingMatch_Click(object sender, EventArgs e)
        {
            SigmaTCPThreadConnection sttc = theLoadbank as SigmaTCPThreadConnection;
            // The operating tap is set to the gateway's nominal volts from its last global
            // payload.
            if (sttc?.LastGlobalPayload != null) SetSigmaOperating(sttc.LastGlobalPayload.NominalVolts);
        }

        private void tbSigmaOperatingVoltage_MouseDown(object sender, MouseEventArgs e)
        {
            NumericSwitchPrompt(this, tbSigmaOperatingVoltage, "Operating Volts", "Operating volts of the Sigma's load banks:");
        }

        /// <summary>Edits the selected sensor row's config item and sends the config to the unit.</summary>
        private void btSensorAdjustSelected_Click(object sender, EventArgs e)
        {
            LoadbankTCPThreadConnection lttc = theLoadbank as LoadbankTCPThreadConnection;
            DataRow dr = (dgvSensorAdjustListing.CurrentRow?.DataBoundItem as DataRowView)?.Row;
            LoadbankSensorConfig lsc = lttc?.LastSensorConfig;
            if (dr == null || lsc?.Sensors == null) return;
            // SensorIDX indexes lsc.Sensors. The edited item replaces that entry in place before
            // the config is passed to ReEngageSensorConfig.
            int idx = (int)dr["SensorIDX"];
            dlgSensorConfigItem dlgSCI = new dlgSensorConfigItem { StartPosition = FormStartPosition.CenterParent, LoadedLSCI = lsc.Sensors[idx], SectionText = "Settings: " + dr["Sensor"] };
            if (dlgSCI.ShowDialog(this) == DialogResult.OK)
            {
                lsc.Sensors[idx] = dlgSCI.GetSensorItemFromUI();
                ReEngageSensorConfig(lttc);
            }
            dlgSCI.Dispose();
        }

        private void btMeasureOff_Click(object sender, EventArgs e)
        {
            SetOhmsPosition(ThreePhaseTestPosition.Off);
        }

        private void btMeasureAB_Click(object sender, EventArgs e)
        {
            SetOhmsPosition(ThreePhaseTestPosition.AB);
        }

        private void btMeasureCA_Click(object sender, EventArgs e)
        {
            SetOhmsPosition(ThreePhaseTestPosition.CA);
        }

        private void btMeasureBC_Click(object sender, EventArgs e)
        {
            SetOhmsPosition(ThreePhaseTestPosition.BC);
        }

        private void tbOperatingVolts_MouseDown(object sender, MouseEventArgs e)
        {
            NumericSwitchPrompt(this, tbOperatingVolts, "Operating Volts", "Operating volts of the unit:");
        }

        private void btSetOperatingVolts_Click(object sender, EventArgs e)
        {
            ushort volts;
            // Negative, fractional and above-65535 text fails to parse, and nothing is sent.
            if (ushort.TryParse(tbOperatingVolts.Text, out volts)) (theLoadbank as LoadbankTCPThreadConnection)?.SetOperatingVoltage(volts);
        }

        private void cbEmulatorRemoteTemperature_CheckedChanged(object sender, EventArgs e)
        {
            bool on = cbEmulatorRemoteTemperature.Checked;
            // Checked is read here, outside the lambda. EmulatorSend is skipped while the controls
            // are being filled.
            if (!emulatorShowing) EmulatorSend(es => es.RemoteTemperature = on);
        }

        private void cbEmulator_useRMSFudge_CheckedChanged(object sender, EventArgs e)
        {
            bool on = cbEmulator_useRMSFudge.Checked;
            if (!emulatorShowing) EmulatorSend(es => es.UseRMSFudge = on);
        }

        private void lblEmulatorFanPowerKVAR_MouseDown(object sender, MouseEventArgs e)
        {
            double d = PromptNumber("Fan KVAR", lblEmulatorFanPowerKVAR.Text);
            if (!double.IsNaN(d)) EmulatorSend(es => es.FanKVAR = d);
        }

        private void lblEmulatorFanPowerKW_MouseDown(object sender, MouseEventArgs e)
        {
            double d = PromptNumber("Fan KW", lblEmulatorFanPowerKW.Text);
            if (!double.IsNaN(d)) EmulatorSend(es => es.FanKW = d);
        }

        private void lblEmulatorNominvalVolts_MouseDown(object sender, MouseEventArgs e)
        {
            double d = PromptNumber("Nominal Volts", lblEmulatorNominvalVolts.Text);
            // The entry is capped at 65535 before the cast, e.g. 70000 sends 65535.
            if (!double.IsNaN(d)) EmulatorSend(es => es.NominalVolts = (ushort)Math.Min(d, ushort.MaxValue));
        }

        private void btSetEmulatorRMSWobble_Click(object sender, EventArgs e)
        {
            double d;
            if (double.TryParse(tbEmulator_RMSFudge.Text, out d)) EmulatorSend(es => es.RMSFudge = d);
        }

        private void tbEmulator_RMSFudge_MouseDown(object sender, MouseEventArgs e)
        {
            NumericSwitchPrompt(this, tbEmulator_RMSFudge, "RMSV Wobble", "Volts wobble, percent:");
        }

        private void btShedLoad_Click(object sender, EventArgs e)
        {
            // A gateway is shed through the group call, with an empty load bank list and a list
            // holding just that gateway.
            if (theLoadbank is LoadbankTCPThreadConnection lttc) { Nodes.LoadBanks.ShedUnitLoad(lttc, false); }
            else if (theLoadbank is SigmaTCPThreadConnection sttc) { Nodes.LoadBanks.ShedGroupLoad(new System.Collections.Generic.List<LoadbankTCPThreadConnection>(), new System.Collections.Generic.List<SigmaTCPThreadConnection> { sttc }, false); }
        }

        private void btPickLoad_Click(object sender, EventArgs e)
        {
            Nodes.Loading.DoPickSwitches(this, myMsgBox, theLoadbank);
        }
    }
}
