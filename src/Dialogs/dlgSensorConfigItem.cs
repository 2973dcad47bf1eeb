/*
 * Modal editor for one sensor config item. Setting LoadedLSCI clones the item and gives the clone
 * to a property grid, where the user edits it. After the dialog closes, the caller reads that same
 * clone back through GetSensorItemFromUI or LoadedLSCI, so the grid never touches the caller's
 * original.
 */
using System.Drawing;
using System.Windows.Forms;
using RxMS.Loadbank;

namespace LoadBankUI.Dialogs
{
    /// <summary>Edits one sensor config item; the edited copy comes back from GetSensorItemFromUI.</summary>
    public class dlgSensorConfigItem : dlgRxBase
    {
        readonly Label lblSection = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleLeft };
        readonly PropertyGrid pgItem = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        LoadbankSensorConfigItem editing;

        public dlgSensorConfigItem()
        {
            Text = "Sensor Config Item";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(420, 420);
            var btOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(100, 40) };
            var btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(100, 40) };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 52, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btCancel);
            buttons.Controls.Add(btOK);
            // The grid is added first so it fills whatever the label (top) and the button strip
            // (bottom) leave, because controls added later take their docked edges first.
            Controls.Add(pgItem);
            Controls.Add(lblSection);
            Controls.Add(buttons);
            AcceptButton = btOK;
            CancelButton = btCancel;
            UITheme.ThemeControlDialog(this);
        }

        /// <summary>The item to edit; the dialog works on a copy of it.</summary>
        public LoadbankSensorConfigItem LoadedLSCI
        {
            get { return editing; }
            set
            {
                // Null stays null and leaves the grid empty; otherwise the clone means a cancelled
                // edit leaves the caller's object as it was.
                editing = value?.Clone();
                pgItem.SelectedObject = editing;
            }
        }

        /// <summary>Heading shown above the fields.</summary>
        public string SectionText
        {
            get { return lblSection.Text; }
            set { lblSection.Text = value; }
        }

        /// <summary>The item as edited.</summary>
        public LoadbankSensorConfigItem GetSensorItemFromUI()
        {
            // Returns the clone whether the dialog ended with OK or Cancel; checking DialogResult
            // is left to the caller.
            return editing;
        }
    }
}
