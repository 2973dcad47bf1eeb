using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using RxMS.Dialogs;
using RxMS.Loadbank;
using Xunit;

namespace LoadBankUI.Tests
{
    public class PagesTests
    {
        /// <summary>Answers the next message box with OK and hands back its text.</summary>
        private static Func<string> AnswerNextMessage()
        {
            string shown = null;
            UiApp.AnswerNextDialog<MsgBox>(box =>
            {
                shown = box.Controls.OfType<Label>().Single().Text;
                box.AcceptButton.PerformClick();
            });
            return () => shown;
        }

        [Fact]
        public void ConnectPageRefusesATextThatIsNotAnIPAddress()
        {
            UiApp.Run(main =>
            {
                int before = Nodes.LoadBanks.CountOfLoadBanks;
                main.frmConnect.Controls.Find("tbIP", true).Single().Text = "not-an-ip";
                var shown = AnswerNextMessage();
                ((Button)main.frmConnect.Controls.Find("btAddLoadBank", true).Single()).PerformClick();
                Assert.Equal("[not-an-ip] is not an IP address.", shown());
                Assert.Equal(before, Nodes.LoadBanks.CountOfLoadBanks);
            });
        }

        /// <summary>
        /// Needs a connection whose socket is up: a unit that answers nothing has a payload with
        /// no IO bits, so it is not in remote mode.
        /// </summary>
        [Fact]
        public void SelectLoadOnAUnitInLocalModeIsRefused()
        {
            IPAddress ip = IPAddress.Parse("127.0.0.41");
            var listener = new TcpListener(ip, LoadbankTCPThreadConnection.DefaultPort);
            listener.Start();
            try
            {
                UiApp.Run(main =>
                {
                    var lttc = Nodes.LoadBanks.AddLoadBankToDiscovered(Program.UIContext, ip, Program.lttc_AsyncResult, new LoadbankModelData());
                    var until = DateTime.Now.AddSeconds(5);
                    while (!lttc.SocketConnected && DateTime.Now < until) { Application.DoEvents(); }
                    var shown = AnswerNextMessage();
                    Nodes.Loading.ApplyLoadFromPopup(main, UITheme.MessageBox(), lttc, new Dialogs.LoadSelectionPopupObject { OkToSet = true });
                    Nodes.LoadBanks.RemoveAllLoadBanksByObject(lttc, true);
                    Assert.StartsWith("[In Local Mode]", shown());
                });
            }
            finally { listener.Stop(); }
        }
    }
}
