using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using RxMS.Loadbank;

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
            LoadAConfigByName(SupportedHWConfigs.ANY_LIQUID_COOLED, "LC35");
        }

        /// <summary>Shows the unit's sensor config again, dropping the edits made in the tree.</summary>
        private void btSensorsRefreshConfig_Click(object sender, EventArgs e)
        {
            if (lttc == null) return;
            aHardwareConfig khwc = lttc.LastHardwareConfig;
            SetSenorsUIFromConfig(lttc.LastSensorConfig, abaseSensorStruct.GetSensorConfigNames(khwc.HWConfig, khwc.Name));
        }

        // Debug "Output": the config as the form now holds it, written to the console.
        LoadbankConfig OutputConfig()
        {
            return CreateLBCFromUI(lttc?.LastConfig ?? new LoadbankConfig(), out string _);
        }

        static string PropertiesAsText(object o)
        {
            return string.Join(Environment.NewLine, o.GetType().GetProperties().Select(p => p.Name + " = " + p.GetValue(o)));
        }

        private void xMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringWriter sw = new StringWriter();
            new XmlSerializer(typeof(LoadbankConfig)).Serialize(sw, OutputConfig());
            Console.WriteLine(sw);
        }

        private void simpleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Console.WriteLine(PropertiesAsText(OutputConfig()));
        }

        /// <summary>The config, then the switch storage and the sensor slots, as the form holds them.</summary>
        private void completeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder(PropertiesAsText(OutputConfig())).AppendLine();
            TapAndNameStorage tns = CreateStorageFromUI(aHardwareConfig.GetAConfigFromModelIndex((int)GetSelectedModelAsENUM()));
            sb.AppendLine("LoadbankModelName = " + tns.LoadbankModelName);
            for (int i = 0; i < tns.TheTaps.Count; i++)
            {
                TapDefinitionDouble tap = tns.TheTaps[i];
                sb.AppendFormat("Tap {0}: {1} V @ {2} Hz: ", i, tap.Voltage, tap.Frequency);
                sb.AppendLine(string.Join(", ", tap.Values.Select(v => (v.W_Value / 1000) + " kW / " + (v.VAR_Value / 1000) + " kVAR")));
            }
            LoadbankSensorConfigItem[] sensors = CreateSensorConfigFromUI().Sensors;
            for (int i = 0; i < sensors.Length; i++)
            {
                sb.AppendLine("Sensor " + (i + 1) + ": " + sensors[i]);
            }
            Console.WriteLine(sb);
        }
    }
}
