using System;
using System.Drawing;
using System.Windows.Forms;
using RxMS.CustomControls;
using RxMS.Loadbank.Extracted;

namespace LoadBankUI.Dialogs
{
    /// <summary>Whether the load-select popup may keep updating what it sends.</summary>
    public enum UIReactiveState
    {
        FreeToUpdateAsYouWant,
    }

    /// <summary>
    /// "Select Load" dialog for one unit, with switch, power and temperature tabs; the choice
    /// comes back from GetResult.
    /// </summary>
    public class dlgTargetSwitchSelection : dlgRxBase
    {
        readonly ColorTabControl ctcTabs = new ColorTabControl { Dock = DockStyle.Fill };
        readonly TabPage tabSwitches = new TabPage { Name = "tabSwitches", Text = " Switches " };
        readonly TabPage tabLoadPower = new TabPage { Name = "tabLoadPower", Text = " Load Power " };
        readonly TabPage tabTemperature = new TabPage { Name = "tabTemperature", Text = " Temperature " };
        readonly TabOrderHelper tac;

        public dlgTargetSwitchSelection()
        {
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(640, 480);
            ctcTabs.TabPages.AddRange(new[] { tabSwitches, tabLoadPower, tabTemperature });
            var btOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(100, 40) };
            var btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(100, 40) };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 52, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btCancel);
            buttons.Controls.Add(btOK);
            Controls.Add(ctcTabs);
            Controls.Add(buttons);
            CancelButton = btCancel;
            tac = new TabOrderHelper(ctcTabs, true);
            UITheme.ThemeControlDialog(this);
        }

        /// <summary>The unit the load is picked for.</summary>
        public aTCPThread theConnection { get; set; }
        /// <summary>Target temperature rise through the unit.</summary>
        public double TargetDeltaT { get; set; }
        public double HeatCapacity { get; set; }
        public double Efficiency { get; set; }

        /// <summary>Name of the selected tab ("" when none).</summary>
        public string CurrentTabName => ctcTabs.SelectedTab?.Name ?? "";

        /// <summary>Selects the tab of that name when it is shown; other names are ignored.</summary>
        public void SetCurrentTab(string tabName)
        {
            foreach (TabPage tp in ctcTabs.TabPages)
            {
                if (tp.Name == tabName) { ctcTabs.SelectedTab = tp; return; }
            }
        }

        public void SetSwitchTabAvailable(bool available) { tac.DecideTabState(tabSwitches, available); }
        public void SetTemperatureTabAvailable(bool available) { tac.DecideTabState(tabTemperature, available); }

        /// <summary>The load the user picked.</summary>
        public LoadSelectionPopupObject GetResult()
        {
            throw new NotImplementedException();
        }
    }
}
