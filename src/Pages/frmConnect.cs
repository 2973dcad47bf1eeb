/*
 * A Connect page that adds load banks and Sigma units by typed IP address, and adds, removes and
 * shows Cx monitors in a grid bound to Nodes.Cxs.dtListing. AddByIP refuses text that is not an
 * address, or an address already connected, and hands the rest to the load bank or the Sigma path.
 * ReconnectSaved replays the saved address table the same way at start. A monitor is saved as a Cx
 * entry only when the listing gains a row. Removing a monitor clears its entry, then drops its
 * row.
 */
using System.Data;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using RxMS.Dialogs;
using RxMS.Loadbank;

namespace LoadBankUI.Pages
{
    /// <summary>
    /// The Connect page: adds load banks and Sigma gateways by IP address, and the Cx monitors
    /// with their grid.
    /// </summary>
    public class frmConnect : Form
    {
        readonly TextBox tbIP = new TextBox { Name = "tbIP", Width = 180 };
        readonly TextBox tbCxIP = new TextBox { Name = "tbCxIP", Width = 180 };
        readonly DataGridView dgvCx = new DataGridView { Name = "dgvCx", Dock = DockStyle.Fill };
        readonly MsgBox myMsgBox = UITheme.MessageBox();

        public frmConnect()
        {
            Text = "Connect";
            // The grid is bound straight to the shared monitor table, so Cx_Update changes show
            // without rebinding.
            dgvCx.DataSource = Nodes.Cxs.dtListing;
            UITheme.DoThingsYouMightHaveForgottenToDataGridView(dgvCx);
            UITheme.ThemeDataGridView_LBParameters(dgvCx);
            // Docked controls are laid out from the last added to the first. So the title added
            // last ends up topmost, with the load bank row under it, then the Monitors heading and
            // the monitor row. The Fill grid, added first, takes what space remains.
            Controls.Add(dgvCx);
            Controls.Add(MakeRow("Monitor IP:", tbCxIP, MakeButton("btAddCx", "Add monitor", (s, e) => AddMonitor()), MakeButton("btRemoveCx", "Remove monitor", (s, e) => RemoveMonitor())));
            Controls.Add(new Label { Text = "Monitors", Dock = DockStyle.Top, Height = 36, Font = new Font(Font.FontFamily, 14F) });
            Controls.Add(MakeRow("IP address:", tbIP, MakeButton("btAddLoadBank", "Add load bank", (s, e) => AddByIP(false)), MakeButton("btAddSigma", "Add Sigma", (s, e) => AddByIP(true))));
            Controls.Add(new Label { Text = Text, Dock = DockStyle.Top, Height = 36, Font = new Font(Font.FontFamily, 14F) });
            UITheme.ThemeBackgroundColorAndImage(this);
        }

        private static Button MakeButton(string name, string text, System.EventHandler onClick)
        {
            var bt = new Button { Name = name, Text = text, Size = new Size(150, 40) };
            bt.Click += onClick;
            return bt;
        }

        /// <summary>
        /// The label's larger top margin (14 against 10) lines its text up with the text box in the
        /// row.
        /// </summary>
        private static FlowLayoutPanel MakeRow(string label, TextBox tb, params Button[] buttons)
        {
            var row = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 50 };
            row.Controls.Add(new Label { Text = label, AutoSize = true, Margin = new Padding(3, 14, 3, 3) });
            tb.Margin = new Padding(3, 10, 3, 3);
            row.Controls.Add(tb);
            row.Controls.AddRange(buttons);
            return row;
        }

        /// <summary>
        /// Adds the unit at the typed address; a text that is not an address, or the address of a
        /// unit already connected, is refused with a message.
        /// </summary>
        private void AddByIP(bool isSigma)
        {
            string strIP = tbIP.Text.Trim();
            if (!IPAddress.TryParse(strIP, out IPAddress ip))
            {
                myMsgBox.ShowDialog(this, "[" + strIP + "] is not an IP address.", "Add", orCancel: false);
            }
            else if (Nodes.LoadBanks.GetConnectionByIP(ip) != null)
            {
                // Only one connection is allowed per address. A non-null GetConnectionByIP means
                // one exists.
                myMsgBox.ShowDialog(this, "A unit at [" + ip + "] is already connected.", "Add", orCancel: false);
            }
            else if (isSigma)
            {
                AddSigma(ip);
            }
            else
            {
                AddLoadBank(ip);
            }
        }

        /// <summary>Its row is added by frmLoadbanks.lttc_AsyncResult once its model data is valid.</summary>
        private static void AddLoadBank(IPAddress ip)
        {
            // Discovery starts with an empty LoadbankModelData, and Program.lttc_AsyncResult gets
            // its results.
            Nodes.LoadBanks.AddLoadBankToDiscovered(Program.UIContext, ip, Program.lttc_AsyncResult, new LoadbankModelData());
        }

        private static void AddSigma(IPAddress ip)
        {
            // A Sigma unit goes into the poller at once, without waiting for a result.
            Nodes.Poller.AddTCPPoller(Nodes.LoadBanks.AddSigmaToDiscovered(Program.UIContext, ip));
        }

        /// <summary>
        /// At start: the saved units again when ReconnectToLoadbanksOnStartup is set, and the saved
        /// monitors.
        /// </summary>
        public void ReconnectSaved()
        {
            // The saved units come back only with both the setting on and a saved table. Rows
            // whose address does not parse, or that are already connected, are skipped.
            if (SettingsHandler.Connection.ReconnectToLoadbanksOnStartup && Nodes.dtSavedIPs != null)
            {
                foreach (DataRow dr in Nodes.dtSavedIPs.Rows)
                {
                    if (IPAddress.TryParse(dr["IPAddress"]?.ToString() ?? "", out IPAddress ip) && Nodes.LoadBanks.GetConnectionByIP(ip) == null)
                    {
                        // A row becomes a Sigma only if its table has a WhatAmI column reading
                        // "SigmaG". Tables without that column bring every row back as a load
                        // bank.
                        if (dr.Table.Columns.Contains("WhatAmI") && dr["WhatAmI"]?.ToString() == "SigmaG") { AddSigma(ip); }
                        else { AddLoadBank(ip); }
                    }
                }
            }
            // Saved monitors are re-added whatever the reconnect setting is.
            foreach (string strIP in Nodes.Groups.GetCxEntryIPs())
            {
                Nodes.Cxs.AddCx(strIP);
            }
        }

        private void AddMonitor()
        {
            string strIP = tbCxIP.Text.Trim();
            if (!IPAddress.TryParse(strIP, out IPAddress ip))
            {
                myMsgBox.ShowDialog(this, "[" + strIP + "] is not an IP address.", "Add monitor", orCancel: false);
                return;
            }
            // AddCx gives no result, so growth of the listing shows whether a monitor was added.
            // An unchanged count covers both a silent address and a duplicate.
            int before = Nodes.Cxs.dtListing.Rows.Count;
            Nodes.Cxs.AddCx(ip.ToString());
            if (Nodes.Cxs.dtListing.Rows.Count > before)
            {
                // Saving the entry lets ReconnectSaved add the monitor again at the next start.
                Nodes.Groups.SetCxEntry(ip.ToString(), true);
                RefreshMonitors();
            }
            else
            {
                myMsgBox.ShowDialog(this, "No monitor answered at [" + ip + "], or it is already added.", "Add monitor", orCancel: false);
            }
        }

        private void RemoveMonitor()
        {
            // With no current row nothing is removed.
            DataRow dr = (dgvCx.CurrentRow?.DataBoundItem as DataRowView)?.Row;
            if (dr != null)
            {
                // The saved entry is cleared using the row's Cx IP cell, read before RemoveEntry
                // is given the row.
                Nodes.Groups.SetCxEntry(dr["Cx IP"]?.ToString() ?? "", false);
                Nodes.Cxs.RemoveEntry(dr);
            }
        }

        /// <summary>Refreshes the monitor grid; run by the poll timer.</summary>
        public void RefreshMonitors()
        {
            Nodes.Cxs.Cx_Update();
            UITheme.ColorizeDataGridViewCx(dgvCx);
        }
    }
}
