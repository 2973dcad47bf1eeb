/*
 * Starts the real program through UiApp.Run and drives its main window on the UI thread. One test
 * checks the title, that each page button enables its page and disables the previous one, and that
 * closing writes AutoSave.xml; the other walks the admin button through its password prompt and
 * back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LoadBankUI.Tests
{
    public class StartTests
    {
        private static void Unlock(MainForm main, string password)
        {
            // The answer is armed before the click because the prompt is modal and the click does
            // not return until the timer, ticking inside the dialog's loop, fills the box and
            // accepts.
            UiApp.AnswerNextDialog<RxMS.Dialogs.InputBox>(box =>
            {
                box.Controls.OfType<TextBox>().Single().Text = password;
                box.AcceptButton.PerformClick();
            });
            Program.MasterButtons_Click(main.pbAdmin, main.pbAdmin);
        }

        [Fact]
        public void MainWindowStartsSwitchesPagesAndSavesOnClose()
        {
            string autoSave = Path.Combine(Nodes.GetDocumentsStorageDirectory(), "AutoSave.xml");
            // Deleted first, so the check after Run can only pass if the close wrote the file.
            File.Delete(autoSave);
            UiApp.Run(main =>
            {
                Assert.Equal("Loadbank Control System", main.Text);
                main.pbGroups.PerformClick();
                Assert.True(main.frmGroups.Enabled);
                Assert.False(main.frmConnect.Enabled);
                main.pbLoadBanks.PerformClick();
                Assert.True(main.frmLoadbanks.Enabled);
                Assert.False(main.frmGroups.Enabled);
            });
            Assert.True(File.Exists(autoSave));
        }

        [Fact]
        public void AdminButtonUnlocksWithThePasswordAndLocksAgain()
        {
            UiApp.Run(main =>
            {
                Unlock(main, "wrong");
                Assert.Equal(StateEnum.RegularUser, Program.UserState.State);

                Unlock(main, "<MAINTENANCE_PASSWORD>");
                Assert.Equal(StateEnum.MaintenanceUser, Program.UserState.State);
                Assert.StartsWith("Lock", main.pbAdmin.Text);

                // No dialog is armed here, so while unlocked the click is expected to lock at once
                // without prompting.
                Program.MasterButtons_Click(main.pbAdmin, main.pbAdmin);
                Assert.Equal(StateEnum.RegularUser, Program.UserState.State);
                Assert.Equal("Unlock", main.pbAdmin.Text);
            });
        }
    }
}
