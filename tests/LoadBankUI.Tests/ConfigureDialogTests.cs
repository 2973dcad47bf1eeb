using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DeviceStandIn;
using RxMS.Dialogs;
using RxMS.Loadbank;
using Xunit;
using static LoadBankUI.Tests.UiApp;

namespace LoadBankUI.Tests
{
    /// <summary>The Configure dialog, opened from the Loadbanks page on a stand-in unit.</summary>
    public class ConfigureDialogTests : IDisposable
    {
        private const int Port = 10171;

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so ConnectPort is
        /// set before every test here and reset after it.
        /// </summary>
        public ConfigureDialogTests() { LoadbankTCPThreadConnection.ConnectPort = Port; }

        /// <summary>
        /// Puts back the default port so later tests connect where they expect.
        /// </summary>
        public void Dispose() { LoadbankTCPThreadConnection.ConnectPort = LoadbankTCPThreadConnection.DefaultPort; }

        /// <summary>
        /// Find searches all nested controls; Single fails the test if the name matches no control
        /// or more than one, and the cast fails if it is not a Button.
        /// </summary>
        private static void Click(Control parent, string name)
        {
            ((Button)parent.Controls.Find(name, true).Single()).PerformClick();
        }

        private static string Text(Form f, string name) => f.Controls.Find(name, true).Single().Text;

        /// <summary>
        /// Runs the program with a stand-in LC20 unit added and its row selected on the Loadbanks
        /// page; the unit is removed again before the close saves the program's state.
        /// </summary>
        private static void WithUnit(string ip, Action<Pages.frmLoadbanks, LoadbankUnit, LoadbankTCPThreadConnection> test)
        {
            var unit = new LoadbankUnit(IPAddress.Parse(ip), Port, SupportedHWConfigs.LC20, "3001", "5.2.0 EMU");
            unit.Start();
            try
            {
                UiApp.Run(main =>
                {
                    var page = main.frmLoadbanks;
                    var grid = (DataGridView)page.Controls.Find("dgvLoadbanks", true).Single();
                    // Adds the unit the way an operator would: type the address into tbIP, then
                    // press the add button.
                    main.frmConnect.Controls.Find("tbIP", true).Single().Text = ip;
                    Click(main.frmConnect, "btAddLoadBank");
                    try
                    {
                        // A local function, so the row is looked up afresh on each call, because
                        // it may only appear after the page is shown and messages are pumped; it
                        // matches on the bound row's IPAddress column.
                        DataGridViewRow row() => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (r.DataBoundItem as DataRowView)?.Row["IPAddress"].ToString() == ip);
                        var conn = (LoadbankTCPThreadConnection)Nodes.LoadBanks.GetConnectionByIP(IPAddress.Parse(ip));
                        // Waits until the unit's configuration has parsed, since the assertions
                        // compare against LastConfig and LastModel.
                        Assert.True(Pump(() => conn.LastConfig.ValidParse == ValidParseEnum.Valid));
                        // The connection may report its connect before the handler is attached
                        // (its thread starts in its constructor); the report is given again here.
                        if (row() == null) { Program.lttc_AsyncResult(conn, new LoadbankEventArgs(LoadbankNotifyEventType.StatusChanged)); }
                        // Shows the Loadbanks page; the row is then awaited, because it may not be
                        // in the grid at once.
                        main.pbLoadBanks.PerformClick();
                        Assert.True(Pump(() => row() != null));
                        // Only a visible cell can be made current, and doing so makes this row the
                        // grid's current row for the buttons pressed later.
                        grid.CurrentCell = row().Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                        test(page, unit, conn);
                    }
                    finally { Click(page, "btRemove"); }
                });
            }
            finally { unit.Stop(); }
        }

        [Fact]
        public void SavedSerialNumberAndCurrentLimitAreWhatTheUnitReportsAndTheDialogShowsAgain()
        {
            WithUnit("127.0.1.21", (page, unit, lttc) =>
            {
                UiApp.AnswerNextDialog<dlgLoadBankConfig>(dlg =>
                {
                    dlg.Controls.Find("tbRxSerialNumber", true).Single().Text = "3105";
                    dlg.Controls.Find("tbMaxCurrentValue", true).Single().Text = "150";
                    // The OK click raises a MsgBox; this answer is queued first so the box is
                    // accepted with its accept button.
                    UiApp.AnswerNextDialog<MsgBox>(box => box.AcceptButton.PerformClick());
                    Click(dlg, "btOK");
                    dlg.Close();
                });
                Click(page, "btConfigure");
                Assert.Equal("3105", unit.Config.RxSerialNumber);
                Assert.Equal(150, unit.Config.AmpLimit);
                Assert.Equal("3105", lttc.LastModel.SerialNumber);
                Assert.Equal(150, lttc.LastConfig.AmpLimit);

                // Opens the dialog a second time and only reads it, to show that the saved values
                // are what it loads again; Cancel leaves the unit unchanged.
                string serial = null, amps = null;
                UiApp.AnswerNextDialog<dlgLoadBankConfig>(dlg =>
                {
                    serial = Text(dlg, "tbRxSerialNumber");
                    amps = Text(dlg, "tbMaxCurrentValue");
                    Click(dlg, "btCancel");
                });
                Click(page, "btConfigure");
                Assert.Equal("3105", serial);
                // The limit reads back as the plain text 150.
                Assert.Equal("150", amps);
            });
        }

        /// <summary>
        /// The log interval box opens a numeric keypad on mouse down. Keys 2, '.', 5 entered there
        /// come back as 25, so the point is dropped rather than the value being rounded or refused.
        /// </summary>
        [Fact]
        public void LogIntervalPromptTakesWholeSeconds()
        {
            WithUnit("127.0.1.23", (page, unit, lttc) =>
            {
                string shown = null;
                UiApp.AnswerNextDialog<dlgLoadBankConfig>(dlg =>
                {
                    var tb = (TextBox)dlg.Controls.Find("tbLogIntervalSeconds", true).Single();
                    // Recursive walk over every nested control, so keypad buttons inside panels
                    // are found too.
                    System.Collections.Generic.IEnumerable<Control> all(Control c) => c.Controls.Cast<Control>().SelectMany(x => all(x).Prepend(x));
                    UiApp.AnswerNextDialog<NumericInputBox>(box =>
                    {
                        foreach (string key in new[] { "2", ".", "5" })
                            all(box).OfType<Button>().First(b => b.Text == key).PerformClick();
                        box.AcceptButton.PerformClick();
                    });
                    // The handler is non-public, so it is called through reflection, with the text
                    // box as sender and a single left click as the event.
                    typeof(dlgLoadBankConfig).GetMethod("tbLogIntervalSeconds_MouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(dlg, new object[] { tb, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                    shown = tb.Text;
                    Click(dlg, "btCancel");
                });
                Click(page, "btConfigure");
                Assert.Equal("25", shown);
            });
        }

        [Fact]
        public void CancelSendsNothingToTheUnit()
        {
            WithUnit("127.0.1.22", (page, unit, lttc) =>
            {
                LoadbankConfig config = unit.Config;
                ArbitraryStorage storage = unit.Storage;
                LoadbankSensorConfig sensors = unit.SensorConfig;
                UiApp.AnswerNextDialog<dlgLoadBankConfig>(dlg =>
                {
                    // An edit that Cancel must throw away.
                    dlg.Controls.Find("tbRxSerialNumber", true).Single().Text = "3999";
                    Click(dlg, "btCancel");
                });
                Click(page, "btConfigure");
                Assert.Same(config, unit.Config);
                Assert.Same(storage, unit.Storage);
                Assert.Same(sensors, unit.SensorConfig);
            });
        }
    }
}
