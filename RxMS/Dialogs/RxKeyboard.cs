using System.Drawing;
using System.Windows.Forms;

namespace RxMS.Dialogs
{
    /// <summary>An on-screen keypad that types into a text box; the last key is backspace.</summary>
    public class RxKeyboard : UserControl
    {
        readonly TextBox target;
        internal string Allowed = "";

        internal RxKeyboard(TextBox target, string keys)
        {
            this.target = target;
            var grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3 };
            foreach (char k in keys + "\b")
            {
                var bt = new Button { Text = k == '\b' ? "<-" : k.ToString(), Dock = DockStyle.Fill, Tag = k, Height = 44 };
                bt.Click += Key_Click;
                grid.Controls.Add(bt);
            }
            Controls.Add(grid);
        }

        void Key_Click(object sender, System.EventArgs e)
        {
            char k = (char)((Button)sender).Tag;
            if (k == '\b')
            {
                if (target.SelectionLength > 0) target.SelectedText = "";
                else if (target.Text.Length > 0) target.Text = target.Text.Substring(0, target.Text.Length - 1);
            }
            else if (Accepts(target, k, Allowed))
            {
                target.SelectedText = k.ToString();
            }
            target.SelectionStart = target.Text.Length;
        }

        /// <summary>Whether k may go into tb: one '-' only at the start, one '.' only.</summary>
        internal static bool Accepts(TextBox tb, char k, string allowed)
        {
            if (allowed.IndexOf(k) < 0) return false;
            string rest = tb.Text.Remove(tb.SelectionStart, tb.SelectionLength);
            if (k == '-') return tb.SelectionStart == 0 && rest.IndexOf('-') < 0;
            if (k == '.') return rest.IndexOf('.') < 0;
            return true;
        }
    }
}
