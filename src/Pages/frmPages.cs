using System.Drawing;
using System.Windows.Forms;

namespace LoadBankUI.Pages
{
    /// <summary>
    /// The Connect page: adds and removes load banks, Sigma gateways and Cx monitors.
    /// </summary>
    public class frmConnect : Form
    {
        public frmConnect() { Text = "Connect"; Controls.Add(new Label { Text = Text, Dock = DockStyle.Top, Height = 36, Font = new Font(Font.FontFamily, 14F) }); }
    }

    /// <summary>
    /// The Loadbanks page: the poll grid and the commands for the selected unit.
    /// </summary>
    public class frmLoadbanks : Form
    {
        public frmLoadbanks() { Text = "Loadbanks"; Controls.Add(new Label { Text = Text, Dock = DockStyle.Top, Height = 36, Font = new Font(Font.FontFamily, 14F) }); }

        public void lttc_AsyncResult(object sender, RxMS.Loadbank.LoadbankEventArgs e)
        {
        }
    }

    /// <summary>
    /// The Groups page: groups, their members and totals.
    /// </summary>
    public class frmGroups : Form
    {
        public frmGroups() { Text = "Groups"; Controls.Add(new Label { Text = Text, Dock = DockStyle.Top, Height = 36, Font = new Font(Font.FontFamily, 14F) }); }
    }
}
