using System;
using System.Windows.Forms;

namespace LoadBankUI
{
    public partial class dlgLoadBankConfig
    {
        // An alarm word holds the alarm type in its low byte and the polarity in bit 15
        // (set = HIGH); its other bits are kept as the unit sent them.
        const ushort AlarmTypeMask = 0x00FF;
        const ushort AlarmPolarityHigh = 0x8000;
        const int AlarmTypeCount = 16;

        /// <summary>Fills the four alarm type lists with the type codes (0 = not used).</summary>
        private void FillAlarmTypes()
        {
            foreach (ComboBox cb in new[] { ddlAlarmType1, ddlAlarmType2, ddlAlarmType3, ddlAlarmType4 })
            {
                cb.BeginUpdate();
                cb.Items.Clear();
                for (int i = 0; i < AlarmTypeCount; i++)
                {
                    cb.Items.Add(AlarmTypeText(i));
                }
                cb.EndUpdate();
            }
        }

        static string AlarmTypeText(int code)
        {
            return (code == 0) ? "0 - Not Used" : code + " - Alarm Type " + code;
        }

        /// <summary>Shows an alarm word in its type list and polarity list (LOW, HIGH).</summary>
        private void Set_uiAC(ComboBox type, ListBox polarity, ushort alarmWord)
        {
            if (type == null || polarity == null) return;
            int code = alarmWord & AlarmTypeMask;
            while (type.Items.Count <= code)
            {
                type.Items.Add(AlarmTypeText(type.Items.Count));
            }
            type.Tag = alarmWord;
            type.SelectedIndex = code;
            if (polarity.Items.Count >= 2)
            {
                polarity.SelectedIndex = ((alarmWord & AlarmPolarityHigh) != 0) ? 1 : 0;
            }
        }

        /// <summary>The alarm word for the selected type and polarity (nothing selected counts as 0 and LOW).</summary>
        private ushort Get_uiAC(ComboBox type, ListBox polarity)
        {
            ushort word = (type?.Tag is ushort kept) ? kept : (ushort)0;
            word &= unchecked((ushort)~(AlarmTypeMask | AlarmPolarityHigh));
            int code = Math.Max(0, type?.SelectedIndex ?? 0);
            word |= (ushort)(code & AlarmTypeMask);
            if (polarity != null && polarity.SelectedIndex == 1)
            {
                word |= AlarmPolarityHigh;
            }
            return word;
        }

        private void btSensorsDefaultLC35_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void btSensorsRefreshConfig_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void xMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void simpleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        private void completeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }
    }
}
