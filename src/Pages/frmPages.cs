using System.Drawing;
using System.Windows.Forms;

namespace LoadBankUI.Pages
{
    /// <summary>
    /// The Groups page: groups, their members and totals.
    /// </summary>
    public class frmGroups : Form
    {
        public frmGroups() { Text = "Groups"; Controls.Add(new Label { Text = Text, Dock = DockStyle.Top, Height = 36, Font = new Font(Font.FontFamily, 14F) }); }
    }
}
