using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DeviceStandIn;
using LoadBankUI.Dialogs;
using RxMS.Dialogs;
using RxMS.Loadbank;
using Xunit;
using static LoadBankUI.Tests.UiApp;

namespace LoadBankUI.Tests
{
    /// <summary>Groups: the Groups page, group totals, the group checks of a load, shed group load, the save.</summary>
    public class GroupsTests : IDisposable
    {
        private const int Port = 10103;
        /// <summary>
        /// Relax delays as they were before the test, for Dispose to restore.
        /// </summary>
        private readonly uint loadsOff = SettingsHandler.Delays.Relax_LoadsOff, fansOff = SettingsHandler.Delays.Relax_FansOff;
        /// <summary>
        /// Group tables captured before the test; the four entries go back to SetDataFromSave in
        /// the same order, both in Dispose and in each test's finally.
        /// </summary>
        private readonly DataTable[] savedGroups = Nodes.Groups.GetSaveData();
        private readonly string autoSave = Path.Combine(Nodes.GetDocumentsStorageDirectory(), "AutoSave.xml");
        /// <summary>
        /// AutoSave.xml contents from before the test, or null if there was none, so Dispose either
        /// rewrites the file or deletes the one the tests left.
        /// </summary>
        private readonly byte[] savedFile;

        public GroupsTests()
        {
            savedFile = File.Exists(autoSave) ? File.ReadAllBytes(autoSave) : null;
            LoadbankTCPThreadConnection.ConnectPort = Port;
            SettingsHandler.Delays.Relax_LoadsOff = 100;
            SettingsHandler.Delays.Relax_FansOff = 100;
        }

        public void Dispose()
        {
            // Every load bank connection is closed first, then settings and groups are put back.
            Nodes.LoadBanks.CloseOutEveryone();
            LoadbankTCPThreadConnection.ConnectPort = LoadbankTCPThreadConnection.DefaultPort;
            SettingsHandler.Delays.Relax_LoadsOff = loadsOff;
            SettingsHandler.Delays.Relax_FansOff = fansOff;
            Nodes.Groups.SetDataFromSave(savedGroups[0], savedGroups[1], savedGroups[2], savedGroups[3], true);
            if (savedFile != null) { File.WriteAllBytes(autoSave, savedFile); } else { File.Delete(autoSave); }
        }

        /// <summary>
        /// Started before it is added, so the connection can reach it at once.
        /// </summary>
        private static LoadbankUnit Unit(string ip, string serial)
        {
            var u = new LoadbankUnit(IPAddress.Parse(ip), Port, SupportedHWConfigs.LC20, serial, "5.2.0 EMU");
            u.Start();
            return u;
        }

        /// <summary>Connects the unit as the Connect page does and waits for its poll row.</summary>
        private static LoadbankTCPThreadConnection Add(string ip)
        {
            // The handler is Program.lttc_AsyncResult, whose reports fill the poll table that Row
            // reads; an empty LoadbankModelData is the starting model.
            var lttc = Nodes.LoadBanks.AddLoadBankToDiscovered(Program.UIContext, IPAddress.Parse(ip), Program.lttc_AsyncResult, new LoadbankModelData());
            // Both a valid payload and the poll row are awaited: Group reads LastModel.MAC and
            // LastHardwareConfig, and the tests read the row.
            Assert.True(Pump(() => lttc.LastPayload.ValidParse == ValidParseEnum.Valid && Row(lttc) != null));
            return lttc;
        }

        /// <summary>Remote mode and blowers on, then the steps through the load dialog's path.</summary>
        private static void Load(LoadbankTCPThreadConnection lttc, SoftIOBitMask steps, MsgBox box = null)
        {
            // Each switch is awaited in the payload's IO bits before the next step, so steps are
            // never applied before power and fans show as on.
            Nodes.LoadBanks.SetRemoteMode(lttc, true);
            Assert.True(Pump(() => lttc.LastPayload.IO.IsSet(SoftIOBitMask.powerON)));
            Nodes.LoadBanks.SetBlowers(lttc, true);
            Assert.True(Pump(() => lttc.LastPayload.IO.IsSet(SoftIOBitMask.powerFans)));
            // QueuedIO keeps the current IO bits and adds the step bits. TargetKW comes from the
            // hardware config for the step bits alone on tap 0. The refusal tests pass a message
            // box here so the refusal text can be read.
            Nodes.Loading.ApplyLoadFromPopup(null, box, lttc, new LoadSelectionPopupObject { OkToSet = true, QueuedIO = lttc.LastPayload.IO | (uint)steps, TargetKW = lttc.LastHardwareConfig.GetPowerValuesFromIO(0, (uint)steps, double.NaN, null, true).KW });
        }

        private static Nodes.Groups.GroupObject Group(string name, LoadbankTCPThreadConnection lttc, double maxKW, params LoadbankTCPThreadConnection[] members)
        {
            // Rated voltage is tap 0's system voltage for the given unit, unlike the 600 V group
            // of the tap test; maxKW is the group's kW limit.
            var go = new Nodes.Groups.GroupObject { GroupName = name, RatedVoltage = lttc.LastHardwareConfig.GetComputedTapPositionCapacityBase(0).SystemVolts, MaxKW = maxKW };
            Assert.True(Nodes.Groups.SetGroup(null, go));
            // Members are tied to the group by their MAC.
            foreach (var m in members) { Nodes.Groups.SetEntry(m.LastModel.MAC, name); }
            return go;
        }

        private static DataRow Row(LoadbankTCPThreadConnection lttc)
        {
            // Read under lock_dtPoller, so it does not meet a change made under the same lock;
            // rows are matched by reference on Obj.
            lock (Nodes.Poller.lock_dtPoller)
                return Nodes.Poller.GetPollerDataTable().Select().FirstOrDefault(r => r["Obj"] == lttc);
        }

        private static T Find<T>(Control page, string name) where T : Control { return (T)page.Controls.Find(name, true).Single(); }

        private static void Select(DataGridView dgv, Func<DataRow, bool> which)
        {
            // First grid row whose bound DataRow passes the filter; First throws if there is none,
            // failing the test.
            DataGridViewRow r = dgv.Rows.Cast<DataGridViewRow>().First(g => which(((DataRowView)g.DataBoundItem).Row));
            // DataGridView rejects a hidden cell as current, so the first visible cell is used to
            // make the row current.
            dgv.CurrentCell = r.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
        }

        /// <summary>Takes the test's units out of the poll table before the close saves it.</summary>
        private static void Drop(params LoadbankTCPThreadConnection[] units)
        {
            foreach (var lttc in units)
            {
                // Obj is cleared before each row is removed, so a removed row no longer holds the
                // connection.
                Nodes.LoadBanks.RemoveAllLoadBanksByObject(lttc, true);
                lock (Nodes.Poller.lock_dtPoller)
                    foreach (DataRow dr in Nodes.Poller.GetPollerDataTable().Select().Where(r => r["Obj"] == lttc)) { dr["Obj"] = null; dr.Table.Rows.Remove(dr); }
            }
        }

        [Fact]
        public void GroupMadeOnThePageTakesTheSelectedUnitAndItsRowShowsTheGroup()
        {
            var unit = Unit("127.0.3.1", "3001");
            try
            {
                UiApp.Run(main =>
                {
                    var lttc = Add("127.0.3.1");
                    try
                    {
                        main.pbGroups.PerformClick();
                        var page = main.frmGroups;
                        Find<TextBox>(page, "tbGroupName").Text = "Bay G";
                        Find<Button>(page, "btNewGroup").PerformClick();
                        // Lets the page handle its pending messages so the new group's row is in
                        // dgvGroups before it is selected.
                        Application.DoEvents();
                        Select(Find<DataGridView>(page, "dgvGroups"), r => "Bay G".Equals(r["Group"]));
                        Select(Find<DataGridView>(page, "dgvUnits"), r => r["Obj"] == lttc);
                        Find<Button>(page, "btAddToGroup").PerformClick();
                        // The unit's poll row shows the group name once the entry is made; it is
                        // awaited because the update is not immediate.
                        Assert.True(Pump(() => "Bay G".Equals(Row(lttc)["Group"])));
                    }
                    finally { Nodes.Groups.SetDataFromSave(savedGroups[0], savedGroups[1], savedGroups[2], savedGroups[3], true); Drop(lttc); }
                });
            }
            finally { unit.Stop(); }
        }

        [Fact]
        public void GroupTotalsAreTheSumOfItsUnitsAndShedGroupLoadDropsThemAll()
        {
            var unitA = Unit("127.0.3.2", "3002");
            var unitB = Unit("127.0.3.3", "3003");
            try
            {
                UiApp.Run(main =>
                {
                    var a = Add("127.0.3.2");
                    var b = Add("127.0.3.3");
                    try
                    {
                        // A positive-infinity MaxKW puts no kW limit on the group, so both loads
                        // are let through.
                        Group("Shed G", a, double.PositiveInfinity, a, b);
                        Load(a, SoftIOBitMask.WhatStep16b);
                        Load(b, SoftIOBitMask.WhatStep32b);
                        // The group is looked up through unit a; b's watts count too because both
                        // are members.
                        Func<Nodes.Groups.GroupObject> go = () => Nodes.Groups.GetGroupInfoFromLoadbank(a);
                        // Measured kW is the two units' watts summed and divided by 1000, so 20000
                        // W and 50000 W would give 70 kW; applied kW must equal it.
                        Assert.True(Pump(() => a.LastPayload.TotalWatts > 0 && b.LastPayload.TotalWatts > 0
                            && go().MeasuredKW == (a.LastPayload.TotalWatts + b.LastPayload.TotalWatts) / 1000.0 && go().AppliedKW == go().MeasuredKW));
                        Assert.Equal(2u, go().ActiveUnits);

                        main.pbGroups.PerformClick();
                        var page = main.frmGroups;
                        // Waits for the group grid to fill before a row is picked.
                        Assert.True(Pump(() => Find<DataGridView>(page, "dgvGroups").Rows.Count > 0));
                        Select(Find<DataGridView>(page, "dgvGroups"), r => "Shed G".Equals(r["Group"]));
                        // Shedding the group must take every member to zero watts, not only the
                        // selected unit.
                        Find<Button>(page, "btShedGroup").PerformClick();
                        Assert.True(Pump(() => a.LastPayload.TotalWatts == 0f && b.LastPayload.TotalWatts == 0f));
                    }
                    finally { Nodes.Groups.SetDataFromSave(savedGroups[0], savedGroups[1], savedGroups[2], savedGroups[3], true); Drop(a, b); }
                });
            }
            finally { unitA.Stop(); unitB.Stop(); }
        }

        [Fact]
        public void LoadOverTheGroupsMaxIsRefused()
        {
            var unit = Unit("127.0.3.4", "3004");
            try
            {
                UiApp.Run(main =>
                {
                    var lttc = Add("127.0.3.4");
                    try
                    {
                        // A 30 kW limit on a group that holds only this unit.
                        Group("Max G", lttc, 30, lttc);
                        string shown = null;
                        // Records the text of the box's one label, then accepts the box.
                        UiApp.AnswerNextDialog<MsgBox>(box => { shown = box.Controls.OfType<Label>().Single().Text; box.AcceptButton.PerformClick(); });
                        // LC20 steps are 20, 50, 100, ... kW: step 1 is 50 kW, over the group's 30.
                        Load(lttc, SoftIOBitMask.WhatStep32b, UITheme.MessageBox());
                        Assert.Equal("[Group Max Violation]", shown?.Trim());
                        // The refused load leaves the unit at zero watts.
                        Assert.Equal(0f, lttc.LastPayload.TotalWatts);
                    }
                    finally { Nodes.Groups.SetDataFromSave(savedGroups[0], savedGroups[1], savedGroups[2], savedGroups[3], true); Drop(lttc); }
                });
            }
            finally { unit.Stop(); }
        }

        /// <summary>A 600 V group holding a unit on its 480 V tap: the tap is past the group's voltage.</summary>
        [Fact]
        public void UnitWhoseTapDoesNotMatchItsGroupIsRefused()
        {
            var unit = Unit("127.0.3.5", "3005");
            try
            {
                UiApp.Run(main =>
                {
                    var lttc = Add("127.0.3.5");
                    try
                    {
                        // A 600 V group holding a unit on a different tap, so the tap check is the
                        // one expected to refuse.
                        Nodes.Groups.SetGroup(null, new Nodes.Groups.GroupObject { GroupName = "Tap G", RatedVoltage = 600 });
                        Nodes.Groups.SetEntry(lttc.LastModel.MAC, "Tap G");
                        string shown = null;
                        UiApp.AnswerNextDialog<MsgBox>(box => { shown = box.Controls.OfType<Label>().Single().Text; box.AcceptButton.PerformClick(); });
                        Load(lttc, SoftIOBitMask.WhatStep16b, UITheme.MessageBox());
                        // Spaces around the label text are ignored.
                        Assert.Equal("[Group Tap Mismatch]", shown?.Trim());
                    }
                    finally { Nodes.Groups.SetDataFromSave(savedGroups[0], savedGroups[1], savedGroups[2], savedGroups[3], true); Drop(lttc); }
                });
            }
            finally { unit.Stop(); }
        }

        [Fact]
        public void GroupsSurviveAutoSaveSaveAndLoad()
        {
            // No unit is needed: the group and its entry live only in the group tables.
            Assert.True(Nodes.Groups.SetGroup(null, new Nodes.Groups.GroupObject { GroupName = "Saved G", RatedVoltage = 600, MaxKW = 250 }));
            Nodes.Groups.SetEntry("00:11:22:33:44:BB", "Saved G");
            // Writes the tables out, then deletes the group, so only the load below can bring it
            // back.
            Assert.True(Nodes.AutoSaveCluster());
            Nodes.Groups.DeleteGroup("Saved G");
            // After the delete, the MAC no longer finds a real group; lookups take the MAC written
            // without colons.
            Assert.False(Nodes.Groups.GetGroupInfoFromMAC("0011223344BB").isRealGroup);

            Assert.True(Nodes.AutoLoadCluster());
            var go = Nodes.Groups.GetGroupInfoFromMAC("0011223344BB");
            Assert.Equal("Saved G", go.GroupName);
            Assert.Equal(600, go.RatedVoltage);
            Assert.Equal(250, go.MaxKW);
            // MaxKVAR was never set and comes back as positive infinity.
            Assert.True(double.IsPositiveInfinity(go.MaxKVAR));
        }
    }
}
