using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace RxMS.Dialogs
{
    /// <summary>A busy box that closes by itself, with CancelTokenDialogResult, once CancelToken is cancelled.</summary>
    public class ProgressBox : Form
    {
        readonly System.Windows.Forms.Timer tmWatch = new System.Windows.Forms.Timer { Interval = 100 };

        public ProgressBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = ControlBox = false;
            ClientSize = new Size(360, 60);
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill });
            tmWatch.Tick += (s, e) =>
            {
                if (CancelToken.IsCancellationRequested)
                {
                    tmWatch.Stop();
                    DialogResult = CancelTokenDialogResult;
                }
            };
            Shown += (s, e) => tmWatch.Start();
            FormClosed += (s, e) => tmWatch.Stop();
        }

        /// <summary>Closing signal; a default token never closes the box.</summary>
        public CancellationToken CancelToken { get; set; }
        /// <summary>Result the box closes with when CancelToken is cancelled.</summary>
        public DialogResult CancelTokenDialogResult { get; set; } = DialogResult.No;

        protected override void Dispose(bool disposing)
        {
            if (disposing) tmWatch.Dispose();
            base.Dispose(disposing);
        }
    }
}
