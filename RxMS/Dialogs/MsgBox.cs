using System.Drawing;
using System.Windows.Forms;

namespace RxMS.Dialogs
{
    /// <summary>
    /// A reusable message box: shows a text with OK, or with OK and Cancel when it asks.
    /// </summary>
    public class MsgBox : Form
    {
        readonly Label lblMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Padding = new Padding(10) };
        readonly Button btOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(100, 40) };
        readonly Button btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(100, 40) };

        public MsgBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(460, 240);
            Font = new Font("Verdana", 10F);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 52, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            buttons.Controls.Add(btCancel);
            buttons.Controls.Add(btOK);
            Controls.Add(lblMessage);
            Controls.Add(buttons);
            AcceptButton = btOK;
            CancelButton = btCancel;
        }

        /// <summary>Alignment of the message text.</summary>
        public ContentAlignment MessageAlignment
        {
            get { return lblMessage.TextAlign; }
            set { lblMessage.TextAlign = value; }
        }

        /// <summary>
        /// Shows text under caption. ok: ask, with OK and Cancel (OK or Cancel is returned);
        /// otherwise only OK. error: the text is shown in red.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, string text, string caption, bool ok = false, bool error = false)
        {
            Text = caption ?? "";
            lblMessage.Text = text ?? "";
            lblMessage.ForeColor = error ? Color.Red : SystemColors.ControlText;
            btCancel.Visible = ok;
            // Closing with Esc or the window box counts as Cancel when asking, as OK otherwise.
            CancelButton = ok ? btCancel : btOK;
            DialogResult dr = (owner == null) ? base.ShowDialog() : base.ShowDialog(owner);
            return (!ok && dr == DialogResult.Cancel) ? DialogResult.OK : dr;
        }

        /// <summary>Shows text under caption with OK, and with Cancel when orCancel is set.</summary>
        public DialogResult ShowDialog(IWin32Window owner, string text, string caption, bool orCancel)
        {
            return ShowDialog(owner, text, caption, ok: orCancel, error: false);
        }
    }
}
