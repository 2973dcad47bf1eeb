/*
 * Saves a cluster file holding a locate time, a group tied to one MAC and a unit's nickname, then
 * changes all three and reloads the file to check that each comes back. Tests here change static
 * state such as Nodes, SettingsHandler and LoadbankTCPThreadConnection.ConnectPort, which is why
 * the assembly runs its tests one at a time.
 */
using System;
using System.IO;
using System.Net;
using RxMS.Loadbank;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LoadBankUI.Tests
{
    public class ClusterFileTests
    {
        [Fact]
        public void ClusterFileKeepsASettingAGroupAndALoadbankDetail()
        {
            string file = Path.Combine(Path.GetTempPath(), "cluster-" + Guid.NewGuid().ToString("N") + ".xml");
            // The connection serves only as the key for looking up its loadbank detail, where the
            // nickname is kept.
            var unit = new LoadbankTCPThreadConnection(null, IPAddress.Parse("127.0.0.9"), 480, 0);
            var groups = Nodes.Groups.GetSaveData();
            groups[0].Rows.Clear();
            groups[1].Rows.Clear();
            // The first table takes the group name and the second ties the MAC to that group.
            groups[0].Rows.Add("Bay 1");
            groups[1].Rows.Add("Bay 1", "0011223344AA");
            Nodes.Groups.SetDataFromSave(groups[0], groups[1], null, null, true);
            Nodes.LoadbankDetails.GetObjectFromConnection(unit).Nickname = "North";
            SettingsHandler.Connection.LocateTimeSeconds = 42;
            Assert.True(Nodes.SaveClusterToFile(file));

            // Every saved value is changed, so the load has to restore each one; the assertion
            // below shows the MAC is in no real group before the load.
            SettingsHandler.Connection.LocateTimeSeconds = 5;
            groups[0].Rows.Clear();
            groups[1].Rows.Clear();
            Nodes.Groups.SetDataFromSave(groups[0], groups[1], null, null, true);
            Nodes.LoadbankDetails.SetDataFromSave(Nodes.LoadbankDetails.GetSaveData()[0].Clone(), true);
            Assert.False(Nodes.Groups.GetGroupInfoFromMAC("0011223344AA").isRealGroup);

            Assert.True(Nodes.LoadClusterFromFile(file, true, true, true));
            Assert.Equal(42u, SettingsHandler.Connection.LocateTimeSeconds);
            Assert.Equal("Bay 1", Nodes.Groups.GetGroupInfoFromMAC("0011223344AA").GroupName);
            Assert.Equal("North", Nodes.LoadbankDetails.GetObjectFromConnection(unit).Nickname);
            // Deleting the file and resetting Nodes lets later tests start from empty data.
            File.Delete(file);
            Nodes.ResetAllData();
        }
    }
}
