using System;
using System.Drawing;
using System.Windows.Forms;

namespace RxMS.Dialogs
{
    /// <summary>Picks a duration in hours, minutes and seconds; the result is in Seconds.</summary>
    public class TimePicker : Form
    {
        readonly NumericUpDown nudH = new NumericUpDown { Maximum = 9999, Width = 80 };
        readonly NumericUpDown nudM = new NumericUpDown { Maximum = 59, Width = 60 };
        readonly NumericUpDown nudS = new NumericUpDown { Maximum = 59, Width = 60 };

        public TimePicker()
        {
            DialogParts.Setup(this, new Size(340, 130), out _, out _);
            Text = "Time";
            var row = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(10) };
            row.Controls.AddRange(new Control[] { nudH, new Label { Text = "h", AutoSize = true }, nudM, new Label { Text = "m", AutoSize = true }, nudS, new Label { Text = "s", AutoSize = true } });
            Controls.Add(row);
            row.BringToFront();
        }

        /// <summary>Longest duration the user may pick.</summary>
        public TimeSpan tsUserMax { get; set; } = TimeSpan.MaxValue;

        /// <summary>The duration in whole seconds (capped at tsUserMax when read).</summary>
        public uint Seconds
        {
            get
            {
                double s = (double)(nudH.Value * 3600 + nudM.Value * 60 + nudS.Value);
                return (uint)Math.Min(Math.Min(s, tsUserMax.TotalSeconds), uint.MaxValue);
            }
            set
            {
                TimeSpan ts = TimeSpan.FromSeconds(value);
                nudH.Value = Math.Min(nudH.Maximum, (decimal)Math.Floor(ts.TotalHours));
                nudM.Value = ts.Minutes;
                nudS.Value = ts.Seconds;
            }
        }
    }
}
