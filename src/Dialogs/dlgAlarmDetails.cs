/*
 * Builds a dialog that fills a tree from what the given connections last read: one node per load
 * bank, then one per Sigma gateway. Load bank nodes get a child for each SoftAlarmBitMask value
 * that tests tripped, or for every value when ShowNonTrippedAlarms is set. Sigma nodes carry only
 * an alarmed or OK label. Callers fill aryLBs and arySigmas and set the flags before the dialog is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RxMS.Loadbank;
using Velterex.SigmaAPI;

namespace LoadBankUI.Dialogs
{
    /// <summary>Lists the alarms of the given load banks and Sigma gateways, one tree node per unit.</summary>
    public class dlgAlarmDetails : dlgRxBase
    {
        readonly TreeView tvAlarms = new TreeView { Dock = DockStyle.Fill };

        public dlgAlarmDetails()
        {
            Text = "Alarm Details";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(480, 400);
            var btOK = new Button { Text = "Done", DialogResult = DialogResult.OK, Size = new Size(100, 40) };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 52, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btOK);
            Controls.Add(tvAlarms);
            Controls.Add(buttons);
            AcceptButton = CancelButton = btOK;
            // The tree is filled once, on Load, so list or flag changes made after the dialog
            // opens are not shown.
            Load += (s, e) => FillTree();
            UITheme.ThemeControlDialog(this);
        }

        public List<LoadbankTCPThreadConnection> aryLBs { get; } = new List<LoadbankTCPThreadConnection>();
        public List<SigmaTCPThreadConnection> arySigmas { get; } = new List<SigmaTCPThreadConnection>();
        /// <summary>List alarms that are not tripped too.</summary>
        public bool ShowNonTrippedAlarms { get; set; }
        /// <summary>Expand the unit nodes when only tripped alarms are listed.</summary>
        public bool ExpandNodesWhenMinimal { get; set; }
        public bool ExpandRemoteTempNodes { get; set; }
        public bool ShowAllTemperatureDevices { get; set; }
        public bool ShowClearAlarmsButton { get; set; }

        void FillTree()
        {
            // BeginUpdate and EndUpdate hold off redrawing while the tree is cleared and rebuilt.
            tvAlarms.BeginUpdate();
            tvAlarms.Nodes.Clear();
            foreach (LoadbankTCPThreadConnection lb in aryLBs)
            {
                // A null connection or payload counts as no alarms and gets "(OK)". Its label then
                // starts with no address, because a null string concatenates as empty.
                uint alarms = lb?.LastPayload?.Alarms ?? 0;
                TreeNode tn = tvAlarms.Nodes.Add(lb?.IPAddressString + (alarms != 0 ? "  (Alarmed)" : "  (OK)"));
                foreach (SoftAlarmBitMask bit in Enum.GetValues(typeof(SoftAlarmBitMask)))
                {
                    // Each enum value is used as a mask, e.g. alarms 0x5 marks the members valued
                    // 0x1 and 0x4 as tripped.
                    bool tripped = (alarms & (uint)bit) != 0;
                    if (tripped || ShowNonTrippedAlarms)
                    {
                        TreeNode an = tn.Nodes.Add(bit + (tripped ? ": TRIPPED" : ": ok"));
                        if (tripped) an.ForeColor = Color.Red;
                    }
                }
                // With neither flag set, the node stays collapsed even when tripped alarms were
                // added under it.
                if (ShowNonTrippedAlarms || ExpandNodesWhenMinimal) tn.Expand();
            }
            foreach (SigmaTCPThreadConnection sg in arySigmas)
            {
                // A gateway's state comes only from its global payload flag, so its individual
                // alarms are not listed.
                bool alarmed = sg?.LastGlobalPayload?.isAlarmsOrFaulted ?? false;
                TreeNode tn = tvAlarms.Nodes.Add(sg?.IPAddressString + (alarmed ? "  (Alarmed or Faulted)" : "  (OK)"));
                if (alarmed) tn.ForeColor = Color.Red;
            }
            tvAlarms.EndUpdate();
        }
    }
}
