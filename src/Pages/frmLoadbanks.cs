/*
 * Builds the Loadbanks page: a grid bound through a BindingSource to a DataView over the poller's
 * table, a row of command buttons under it, and a title label. Each button reads the connection
 * object in the current row's "Obj" column and passes it to its command. Most commands then branch
 * on whether that object is a loadbank connection or a Sigma connection. HoldGridUpdates brackets
 * a poll pass, and lttc_AsyncResult adds a unit's row once its model data has been parsed.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using RxMS.Dialogs;
using RxMS.Loadbank;
using Velterex.SigmaAPI;

namespace LoadBankUI.Pages
{
    /// <summary>
    /// The Loadbanks page: the poll grid and the commands for the selected unit.
    /// </summary>
    public class frmLoadbanks : Form
    {
        readonly DataGridView dgvLoadbanks = new DataGridView { Name = "dgvLoadbanks", Dock = DockStyle.Fill };
        readonly BindingSource bsLoadbanks = new BindingSource();
        readonly MsgBox myMsgBox = UITheme.MessageBox();

        public frmLoadbanks()
        {
            Text = "Loadbanks";
            // A DataView is a live view of its table, so rows the poller adds or removes show up
            // in the grid without rebinding.
            bsLoadbanks.DataSource = new DataView(Nodes.Poller.GetPollerDataTable());
            dgvLoadbanks.DataSource = bsLoadbanks;
            UITheme.DoThingsYouMightHaveForgottenToDataGridView(dgvLoadbanks);
            UITheme.ThemeDataGridView_LBParameters(dgvLoadbanks);
            UITheme.SetDoubleBufferState(dgvLoadbanks, true);
            // CellFormatting fires as each cell is painted, so colours follow the values current
            // at paint time.
            dgvLoadbanks.CellFormatting += (s, e) => UITheme.DataGridViewColorization(dgvLoadbanks, e);
            dgvLoadbanks.DataBindingComplete += (s, e) =>
            {
                // Columns are generated from the table on binding, so hiding and widths are
                // reapplied each time binding completes. The hidden "Obj" column still carries the
                // connection object that the buttons read.
                UITheme.HideColumns(dgvLoadbanks, new[] { "State", "Status", "Obj", "CanBeInGroups" });
                UITheme.AssignColumnWidths("frmLoadbanks", dgvLoadbanks);
            };

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 100 };
            AddButton(buttons, "btSelectLoad", "Select load", con => Nodes.Loading.DoPickSwitches(this, myMsgBox, con));
            AddButton(buttons, "btLocate", "Locate", con =>
            {
                if (con is LoadbankTCPThreadConnection lttc) { Nodes.LocateUnit(this, myMsgBox, lttc); }
                else if (con is SigmaTCPThreadConnection sttc) { Nodes.LocateUnit(this, myMsgBox, sttc); }
            });
            AddButton(buttons, "btBlowersOn", "Blowers on", con => Nodes.LoadBanks.SetBlowers(con as LoadbankTCPThreadConnection, true));
            AddButton(buttons, "btBlowersOff", "Blowers off", con => Nodes.LoadBanks.SetBlowers(con as LoadbankTCPThreadConnection, false));
            AddButton(buttons, "btRemoteOn", "Remote on", con => { if (con is LoadbankTCPThreadConnection lttc) { Nodes.LoadBanks.SetRemoteMode(lttc, true); } });
            AddButton(buttons, "btRemoteOff", "Remote off", con => Nodes.LoadBanks.SetRemoteMode(con as LoadbankTCPThreadConnection, false));
            AddButton(buttons, "btVoltMode", "Volt mode", con =>
            {
                // Toggles from the last payload received: with the is240 bit set, this asks for
                // SetVoltMode(lttc, false), and with it clear, for true.
                if (con is LoadbankTCPThreadConnection lttc) { Nodes.LoadBanks.SetVoltMode(lttc, !lttc.LastPayload.IO.IsSet(SoftIOBitMask.is240)); }
            });
            AddButton(buttons, "btShedLoad", "Shed load", con =>
            {
                if (con is LoadbankTCPThreadConnection lttc) { Nodes.LoadBanks.ShedUnitLoad(lttc, false); }
                else if (con is SigmaTCPThreadConnection sttc) { Nodes.LoadBanks.ShedGroupLoad(new List<LoadbankTCPThreadConnection>(), new List<SigmaTCPThreadConnection> { sttc }, false); }
            });
            AddButton(buttons, "btConfigure", "Configure", con =>
            {
                if (con is LoadbankTCPThreadConnection lttc)
                {
                    // The dialog is modal, and the using block disposes it once it closes.
                    using (var dlg = new dlgLoadBankConfig { LoadBank = lttc }) { dlg.ShowDialog(this); }
                }
            });
            AddButton(buttons, "btCommands", "Commands", con =>
            {
                // A fresh Commands dialog is shown each time the previous one closes with
                // FLAG_ReOpenThisWhenItCloses set. The loop ends on the first close that leaves
                // the flag false.
                bool again = true;
                while (again)
                {
                    using (var dlg = new Dialogs.dlgModelSpecificCommands { theLoadbank = con })
                    {
                        dlg.ShowDialog(this);
                        again = dlg.FLAG_ReOpenThisWhenItCloses;
                    }
                }
            });
            AddButton(buttons, "btRemove", "Remove", con =>
            {
                if (con is LoadbankTCPThreadConnection lttc)
                {
                    Nodes.LoadBanks.RemoveAllLoadBanksByObject(lttc, true);
                    // The connection is removed first, then its poll row: a loadbank row is
                    // removed by the grid's current row, a Sigma row by its object.
                    Nodes.Poller.RemoveTCPPoller(dgvLoadbanks.CurrentRow);
                }
                else if (con is SigmaTCPThreadConnection sttc)
                {
                    Nodes.LoadBanks.RemoveAllLoadBanksByObject(sttc, true);
                    Nodes.Poller.RemoveFromTable(sttc);
                }
            });

            Controls.Add(dgvLoadbanks);
            Controls.Add(buttons);
            Controls.Add(new Label { Text = Text, Dock = DockStyle.Top, Height = 36, Font = new Font(Font.FontFamily, 14F) });
            UITheme.ThemeBackgroundColorAndImage(this);
        }

        /// <summary>A button that runs its command on the selected row's connection.</summary>
        private void AddButton(Control parent, string name, string text, System.Action<RxMS.Loadbank.Extracted.aTCPThread> command)
        {
            var bt = new Button { Name = name, Text = text, Size = new Size(120, 44) };
            bt.Click += (s, e) =>
            {
                // With no current row, or a row that is not a DataRowView, dr is null. The type
                // test below then fails, so the click does nothing, as it also does when "Obj"
                // holds anything other than a connection.
                DataRow dr = (dgvLoadbanks.CurrentRow?.DataBoundItem as DataRowView)?.Row;
                if (dr?["Obj"] is RxMS.Loadbank.Extracted.aTCPThread con) { command(con); }
            };
            parent.Controls.Add(bt);
        }

        /// <summary>
        /// Around a poll pass: holding keeps the grid from redrawing on every changed cell and
        /// marks the selected row; releasing redraws once and selects that row again.
        /// </summary>
        public void HoldGridUpdates(bool hold)
        {
            // The selection is saved only when holding, so that releasing can select the same row
            // again.
            if (hold) { Nodes.GrabSelection(dgvLoadbanks, Program.oSavedSelectionForLoadbanks); }
            // !hold is passed through: true (release) re-enables the binding and restores the
            // saved selection, false suspends it.
            Nodes.PayAttentionToBindingSource(bsLoadbanks, dgvLoadbanks, !hold, Program.oSavedSelectionForLoadbanks);
        }

        /// <summary>
        /// Adds a unit's row once its model data is valid and it is still an active connection
        /// (a removed unit's late events add nothing).
        /// </summary>
        public void lttc_AsyncResult(object sender, LoadbankEventArgs e)
        {
            // The identity check against the connection registered for this IP drops events from a
            // connection that has since been replaced or removed.
            if (sender is LoadbankTCPThreadConnection lttc
                && lttc.LastModel.ValidParse == ValidParseEnum.Valid
                && Nodes.LoadBanks.GetConnectionByIP(lttc.TheIPAddress) == lttc)
            {
                Nodes.Poller.AddTCPPoller(lttc, lttc.LastModel);
            }
        }
    }
}
