using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RxMS.CustomControls;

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
        private void CheckOnOneTimeAndEmulatorStuff()
        {
            gbEmulatorSettings.Enabled = Program.UserState.AmIElevatedEnoughForThis(TaskEnum.EmulatorCommands);
        }

        /// <summary>
        /// Colours each sensor row's value: red when it is outside the user range, orange when it
        /// is outside the safety range, plain otherwise (a missing limit is not checked).
        /// </summary>
        private void CheckOnColorsOfSensorTable()
        {
            if (!dgvSensorAdjustListing.Columns.Contains("Value")) return;
            foreach (DataGridViewRow row in dgvSensorAdjustListing.Rows)
            {
                DataRow dr = (row.DataBoundItem as DataRowView)?.Row;
                DataGridViewCell cell = (dr == null) ? null : row.Cells["Value"];
                if (cell == null) continue;
                double v = AsDouble(dr["Value"]);
                Color back = Color.Empty;
                if (Outside(v, AsDouble(dr["User Min"]), AsDouble(dr["User Max"]))) back = Color.Red;
                else if (Outside(v, AsDouble(dr["Safety Min"]), AsDouble(dr["Safety Max"]))) back = Color.Orange;
                if (cell.Style.BackColor != back) cell.Style.BackColor = back;
            }
        }

        static double AsDouble(object o)
        {
            return (o == null || o == DBNull.Value) ? double.NaN : Convert.ToDouble(o);
        }

        static bool Outside(double v, double min, double max)
        {
            return !double.IsNaN(v) && ((!double.IsNaN(min) && v < min) || (!double.IsNaN(max) && v > max));
        }

        private void btSigmaScan_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btSigmaRefreshChildren_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btSigmaSetMode3P_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btSetSigmaOperating240_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btSetSigmaOperating480_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btSigmaSetOperatingManual_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btSigmaSetOperatingMatch_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void tbSigmaOperatingVoltage_MouseDown(object sender, MouseEventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btSensorAdjustSelected_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btMeasureOff_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btMeasureAB_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btMeasureCA_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btMeasureBC_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void tbOperatingVolts_MouseDown(object sender, MouseEventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btSetOperatingVolts_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void cbEmulatorRemoteTemperature_CheckedChanged(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void cbEmulator_useRMSFudge_CheckedChanged(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void lblEmulatorFanPowerKVAR_MouseDown(object sender, MouseEventArgs e)
        {
            throw new NotImplementedException();
        }

        private void lblEmulatorFanPowerKW_MouseDown(object sender, MouseEventArgs e)
        {
            throw new NotImplementedException();
        }

        private void lblEmulatorNominvalVolts_MouseDown(object sender, MouseEventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btSetEmulatorRMSWobble_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void tbEmulator_RMSFudge_MouseDown(object sender, MouseEventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btShedLoad_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btPickLoad_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }
    }
}
