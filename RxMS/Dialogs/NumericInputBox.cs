using System.Drawing;
using System.Windows.Forms;

namespace RxMS.Dialogs
{
    /// <summary>Asks for a number, typed or entered on its keypad; the answer is in strResponse.</summary>
    public class NumericInputBox : Form
    {
        readonly Label lblPrompt = new Label { Dock = DockStyle.Top, Height = 60, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(8) };
        readonly TextBox tbEntry = new TextBox { Dock = DockStyle.Top, TextAlign = HorizontalAlignment.Right };
        readonly RxKeyboard kbPad;

        public NumericInputBox()
        {
            DialogParts.Setup(this, new Size(320, 400), out _, out _);
            kbPad = new RxKeyboard(tbEntry, "789456123-0.") { Dock = DockStyle.Fill };
            Controls.Add(kbPad);
            Controls.Add(tbEntry);
            Controls.Add(lblPrompt);
            tbEntry.KeyPress += TbEntry_KeyPress;
        }

        /// <summary>Whether a leading minus sign may be entered.</summary>
        public bool AllowDash { get; set; }
        /// <summary>Whether a decimal point may be entered.</summary>
        public bool AllowDecimal { get; set; }
        /// <summary>The text entered, set when the box closes.</summary>
        public string strResponse { get; private set; } = "";

        /// <summary>
        /// Shows message under title; the entry starts with current, or empty when showBlanks is set.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, string message, string title, string current, bool showBlanks)
        {
            Text = title ?? "";
            lblPrompt.Text = message ?? "";
            tbEntry.Text = showBlanks ? "" : (current ?? "");
            tbEntry.SelectAll();
            kbPad.Allowed = "0123456789" + (AllowDash ? "-" : "") + (AllowDecimal ? "." : "");
            ActiveControl = tbEntry;
            DialogResult dr = (owner == null) ? base.ShowDialog() : base.ShowDialog(owner);
            strResponse = (dr == DialogResult.OK) ? tbEntry.Text.Trim() : (current ?? "");
            return dr;
        }

        void TbEntry_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !RxKeyboard.Accepts(tbEntry, e.KeyChar, kbPad.Allowed))
                e.Handled = true;
        }
    }
}
