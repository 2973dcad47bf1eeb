/*
 * Lists every TaskEnum value with the privilege UserPriv.NeededStateFor gives it, and whether
 * Program.UserState passes AmIElevatedEnoughForThis for that task. The constructor builds three
 * columns and fills the list once, and RefreshList rebuilds it from scratch each time it is
 * called.
 */
using System;
using System.Windows.Forms;

namespace LoadBankUI.Windows
{
    /// <summary>
    /// Lists each task with the privilege it needs and whether the current user has it;
    /// refreshed when the lock state changes.
    /// </summary>
    public class FeatureControlWindow : Form
    {
        private readonly ListView lvTasks = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public FeatureControlWindow()
        {
            Text = "Feature Control";
            Width = 520;
            Height = 560;
            lvTasks.Columns.Add("Task", 220);
            lvTasks.Columns.Add("Needs", 120);
            lvTasks.Columns.Add("Allowed", 100);
            Controls.Add(lvTasks);
            UITheme.ApplyLogoIcon(this);
            RefreshList();
        }

        public void RefreshList()
        {
            // BeginUpdate and EndUpdate hold repainting while the list is cleared and refilled.
            // The Clear means repeated calls never duplicate rows.
            lvTasks.BeginUpdate();
            lvTasks.Items.Clear();
            foreach (TaskEnum t in Enum.GetValues(typeof(TaskEnum)))
            {
                bool allowed = Program.UserState.AmIElevatedEnoughForThis(t);
                lvTasks.Items.Add(new ListViewItem(new[] { t.ToString(), UserPriv.NiceName(UserPriv.NeededStateFor(t)), allowed ? "Yes" : "No" }));
            }
            lvTasks.EndUpdate();
        }
    }
}
