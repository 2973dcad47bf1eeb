using System.Drawing;
using System.Windows.Forms;

namespace RxMS.Dialogs
{
    /// <summary>Asks for one line of text; the answer is in strResponse.</summary>
    public class InputBox : Form
    {
        readonly Label lblPrompt = new Label { Dock = DockStyle.Top, Height = 70, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(8) };
        readonly TextBox tbEntry = new TextBox { Dock = DockStyle.Top };

        public InputBox()
        {
            DialogParts.Setup(this, new Size(420, 180), out _, out _);
            Controls.Add(tbEntry);
            Controls.Add(lblPrompt);
        }

        /// <summary>When set, a cancelled box leaves strResponse empty instead of the starting text.</summary>
        public bool NegativeClears { get; set; }

        /// <summary>Longest answer accepted (0 means no limit).</summary>
        public int MaxLength
        {
            get { return tbEntry.MaxLength; }
            set { tbEntry.MaxLength = value > 0 ? value : 32767; }
        }

        /// <summary>The text entered, set when the box closes.</summary>
        public string strResponse { get; private set; } = "";

        /// <summary>
        /// Shows prompt under caption with the entry prefilled with defaultText; hideInput masks
        /// what is typed (passwords).
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, string prompt, string caption, string defaultText, bool hideInput)
        {
            Text = caption ?? "";
            lblPrompt.Text = prompt ?? "";
            tbEntry.UseSystemPasswordChar = hideInput;
            tbEntry.Text = defaultText ?? "";
            tbEntry.SelectAll();
            ActiveControl = tbEntry;
            DialogResult dr = (owner == null) ? base.ShowDialog() : base.ShowDialog(owner);
            strResponse = (dr == DialogResult.OK) ? tbEntry.Text : (NegativeClears ? "" : (defaultText ?? ""));
            return dr;
        }
    }

    /// <summary>Layout shared by the small dialogs: OK and Cancel at the bottom.</summary>
    internal static class DialogParts
    {
        internal static void Setup(Form f, Size size, out Button ok, out Button cancel)
        {
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.StartPosition = FormStartPosition.CenterParent;
            f.MinimizeBox = f.MaximizeBox = f.ShowInTaskbar = false;
            f.ClientSize = size;
            f.Font = new Font("Verdana", 10F);
            ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(100, 40) };
            cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(100, 40) };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 52, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            f.Controls.Add(buttons);
            f.AcceptButton = ok;
            f.CancelButton = cancel;
        }
    }
}
