/*
 * Checks several static services of the program: firmware lookup by the embedded version, reset of
 * groups, details and settings, UDP beacon reception, and the feature list that follows the user
 * state. Each test changes shared state, such as a Firmware folder, Nodes data, a UDP listener or
 * the user state, and undoes it in finally or at its end.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using RxMS.Loadbank;
using Xunit;

namespace LoadBankUI.Tests
{
    public class RestTests
    {
        [Fact]
        public void FirmwareOfTheBundledVersionIsFoundAndAnotherIsSkipped()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Firmware");
            // The file takes the board's default firmware name, inside a Firmware folder next to
            // the test binaries.
            string file = Path.Combine(dir, Firmware.DefaultFirmwareName(BoardRevision.RT1024));
            Directory.CreateDirectory(dir);
            try
            {
                // The image holds the first listed RT1024 version as a zero-terminated string
                // between filler bytes, and FindFirmware must return this file.
                File.WriteAllBytes(file, Encoding.ASCII.GetBytes("\0\x01image\0" + Program._pastVersionsRT1024[0] + "\0tail"));
                Assert.Equal(file, Program.FindFirmware(BoardRevision.RT1024).FileName);

                // With the next entry of that list in its place, the same file is skipped and null
                // is returned.
                File.WriteAllBytes(file, Encoding.ASCII.GetBytes("\0\x01image\0" + Program._pastVersionsRT1024[1] + "\0tail"));
                Assert.Null(Program.FindFirmware(BoardRevision.RT1024));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void ResetEmptiesGroupsAndDetailsAndRestoresSettings()
        {
            // A group row and a member row are added to the save tables and loaded back, so the
            // reset has data to clear.
            var groups = Nodes.Groups.GetSaveData();
            groups[0].Rows.Add("Bay 9");
            groups[1].Rows.Add("Bay 9", "00AA00AA00AA");
            Nodes.Groups.SetDataFromSave(groups[0], groups[1], null, null, true);
            // A connection object that is never started is enough to create a details entry for
            // 127.0.0.9.
            Nodes.LoadbankDetails.GetObjectFromConnection(new LoadbankTCPThreadConnection(null, IPAddress.Parse("127.0.0.9"), 480, 0));
            // 99 differs from the value of 30 that the reset must restore.
            SettingsHandler.Connection.LocateTimeSeconds = 99;

            Nodes.ResetAllData();

            Assert.Equal(0, Nodes.Groups.GetGroups().Rows.Count);
            Assert.Equal(0, Nodes.LoadbankDetails.GetSaveData()[0].Rows.Count);
            Assert.Equal(30u, SettingsHandler.Connection.LocateTimeSeconds);
        }

        [Fact]
        public void ABeaconShowsInTheProbeReport()
        {
            // Next(1000) gives 0 to 999, so the port falls in 8003 to 9002.
            int port = 8003 + new Random().Next(1000);
            UDPLBNetworkScan.Start(port);
            try
            {
                using (var probe = new UdpClient())
                {
                    byte[] b = new UDPTDBeaconEventArgs { ProbeID = 41, Temperature = 71.5 }.ToBytes();
                    // Sends up to 50 times, 20 ms apart, and stops once probe 41 appears in the
                    // report, so a lost datagram is simply sent again.
                    for (int i = 0; i < 50 && !UDPLBNetworkScan.ReportAllTHBeacons().Any(x => x.ProbeID == 41); i++)
                    {
                        probe.Send(b, b.Length, new IPEndPoint(IPAddress.Loopback, port));
                        System.Threading.Thread.Sleep(20);
                    }
                }
                // Single fails if probe 41 was never reported or was reported twice.
                Assert.Equal(71.5, UDPLBNetworkScan.ReportAllTHBeacons().Single(x => x.ProbeID == 41).Temperature);
            }
            finally { UDPLBNetworkScan.Stop(); }
        }

        [Fact]
        public void FeatureListFollowsTheUnlock()
        {
            UiApp.Run(main =>
            {
                main.LaunchFeatureControlWindow();
                var list = Application.OpenForms.OfType<Windows.FeatureControlWindow>().Single().Controls.OfType<ListView>().Single();
                // Reads the live ListView, so the third column of the ProgramModelAndSN row must
                // change from No to Yes with the user state, without reopening the window.
                string Allowed() => list.Items.Cast<ListViewItem>().Single(i => i.Text == "ProgramModelAndSN").SubItems[2].Text;
                Assert.Equal("No", Allowed());
                Program.SetUserState(StateEnum.FullUnlockedUser);
                Assert.Equal("Yes", Allowed());
                // The user state and the window are put back for later tests.
                Program.SetUserState(StateEnum.RegularUser);
                main.CloseFeatureControlWindow();
            });
        }
    }
}
