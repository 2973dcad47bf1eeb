using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using DeviceStandIn;
using LoadBankUI.Dialogs;
using LoadBankUI.Gauges;
using RxMS.Loadbank;
using Xunit;
using static LoadBankUI.Tests.UiApp;

namespace LoadBankUI.Tests
{
    /// <summary>The Commands dialog (dlgModelSpecificCommands) on stand-in units.</summary>
    public class CommandsDialogTests : IDisposable
    {
        private const int Port = 10102;

        public CommandsDialogTests() { LoadbankTCPThreadConnection.ConnectPort = Port; }

        public void Dispose() { LoadbankTCPThreadConnection.ConnectPort = LoadbankTCPThreadConnection.DefaultPort; }

        /// <summary>Runs body with the Commands dialog shown for a stand-in unit of the model given.</summary>
        private static void WithDialog(string ip, SupportedHWConfigs model, Action<LoadbankUnit> setUp, Action<LoadbankUnit, dlgModelSpecificCommands> body)
        {
            var unit = new LoadbankUnit(IPAddress.Parse(ip), Port, model, "3001", "5.2.0 EMU");
            // setUp runs before Start, so values such as PhaseOhms are already in place when the
            // unit first serves.
            setUp?.Invoke(unit);
            unit.Start();
            try
            {
                UiApp.Run(main =>
                {
                    var lttc = Nodes.LoadBanks.AddLoadBankToDiscovered(null, IPAddress.Parse(ip), Program.lttc_AsyncResult, new LoadbankModelData());
                    try
                    {
                        // Liquid-cooled models that should have gauges must also have a valid
                        // sensor config before the dialog opens. The test fails if these
                        // conditions never hold.
                        Assert.True(Pump(() => lttc.SocketConnected && lttc.LastPayload.ValidParse == ValidParseEnum.Valid && (!aHardwareConfig.ModelIsALiquidCoolThatShouldHaveGauges((int)model) || lttc.LastSensorConfig.ValidParse == ValidParseEnum.Valid)));
                        var dlg = new dlgModelSpecificCommands { theLoadbank = lttc };
                        dlg.Show(main);
                        try { body(unit, dlg); }
                        finally { dlg.Close(); Pump(() => dlg.IsDisposed); }
                    }
                    finally { Nodes.LoadBanks.RemoveAllLoadBanksByObject(lttc, true); }
                });
            }
            finally { unit.Stop(); }
        }

        private static T Field<T>(object o, string name)
        {
            // GetField returns null for an unknown name, so a misspelt field fails with a
            // NullReferenceException rather than returning a value.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        private static void Click(dlgModelSpecificCommands dlg, string handler)
        {
            // Invokes the handler directly with the dialog as sender, as a click would, without
            // going through the button itself.
            typeof(dlgModelSpecificCommands).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { dlg, EventArgs.Empty });
        }

        [Fact]
        public void ContactorAndLouverButtonsChangeTheUnitsIO()
        {
            WithDialog("127.0.2.11", SupportedHWConfigs.LC20, null, (unit, dlg) =>
            {
                Click(dlg, "oocbMasterContactor_ClickOn");
                Assert.True(Pump(() => (unit.ExtendedOutputs & LoadbankProtocol.ExtOut_MasterContactor) != 0));
                Click(dlg, "oocbMasterContactor_ClickOff");
                Assert.True(Pump(() => (unit.ExtendedOutputs & LoadbankProtocol.ExtOut_MasterContactor) == 0));
                Click(dlg, "oocbLouver_ClickOn");
                Assert.True(Pump(() => (unit.ExtendedOutputs & LoadbankProtocol.ExtOut_LouverOpen) != 0));
                // Stopping must clear both the open and the close louver bits.
                Click(dlg, "btLouverStop_Click");
                Assert.True(Pump(() => (unit.ExtendedOutputs & (LoadbankProtocol.ExtOut_LouverOpen | LoadbankProtocol.ExtOut_LouverClose)) == 0));
            });
        }

        [Fact]
        public void OhmMeterTestPositionIsReadBackFromTheUnit()
        {
            // Phase resistances are set before start: 4, 5 and 6.5 ohm.
            WithDialog("127.0.2.12", SupportedHWConfigs.OhmsMeter, u => u.PhaseOhms = new[] { 4.0, 5.0, 6.5 }, (unit, dlg) =>
            {
                Click(dlg, "btMeasureBC_Click");
                var value = Field<Label>(dlg, "lblLargeValue1");
                var position = Field<Label>(dlg, "lblLargeValue2");
                // B-C reads the B and C phases in series: 5 + 6.5 ohm.
                Assert.True(Pump(() => position.Text == "B-C" && value.Text == "11.50"), position.Text + " " + value.Text);
                Click(dlg, "btMeasureOff_Click");
                // With the meter off, the value label reads "*OPEN*".
                Assert.True(Pump(() => position.Text == "Off" && value.Text == "*OPEN*"), position.Text + " " + value.Text);
            });
        }

        [Fact]
        public void OpensForALiquidCooledModelWithGauges()
        {
            WithDialog("127.0.2.13", SupportedHWConfigs.LC20, null, (unit, dlg) =>
            {
                // At least one gauge tag has a gauge, the water-cooled tab is shown, and the base
                // sensor table has rows.
                var tags = Field<SensorGaugeTag[]>(dlg, "arySensorGaugeTags");
                Assert.Contains(tags, t => t?.oGauge != null);
                var tabs = Field<TabControl>(dlg, "colorTabControl1");
                Assert.Contains(Field<TabPage>(dlg, "tabVelterexWaterCooled"), tabs.TabPages.Cast<TabPage>());
                Assert.True(Field<System.Data.DataTable>(dlg, "dtBaseSensors").Rows.Count > 0);
            });
        }

        [Fact]
        public void DpsLouverWhoseClosedInputIsClearShowsOpen()
        {
            WithDialog("127.0.2.15", SupportedHWConfigs.DPSVelterexSEL, null, (unit, dlg) =>
            {
                var louver = Field<LoadBankUI.CustomControls.OnOffControlBox>(dlg, "oocbLouver");
                Assert.True(Pump(() => louver.StateValue == "Open"), louver.StateValue);
            });
        }

        [Fact]
        public void RightGaugeOfATankPressureInKPaKeepsAWholeLabelInterval()
        {
            // The Sigma build's tank pressure gauge: -20..100 PSI is -138..690 kPa, a span of 828.
            var tag = new SensorGaugeTag { SensorIndex = 4, sss = new Velterex.SigmaAPI.SigmaSingleSensor { SensorType = Velterex.SigmaAPI.SigmaSensorType.TankPressure }, UseSIUnits = true, ShrinkTotalRange = true };
            var gauge = GaugeBuilder.CreateRadialRight(tag, 0);
            // Single requires the gauge to have exactly one labels decorator.
            Assert.Equal(90, gauge.Decorators.OfType<C1.Win.C1Gauge.C1GaugeLabels>().Single().Interval);
        }

        [Fact]
        public void OpensForAPlainModelWithoutGauges()
        {
            WithDialog("127.0.2.14", SupportedHWConfigs.ThreePhaseLoadbank_LL_New, null, (unit, dlg) =>
            {
                // A plain three-phase model gets no gauges and no water-cooled tab, yet the second
                // large value label still shows text.
                Assert.DoesNotContain(Field<SensorGaugeTag[]>(dlg, "arySensorGaugeTags"), t => t?.oGauge != null);
                var tabs = Field<TabControl>(dlg, "colorTabControl1");
                Assert.DoesNotContain(Field<TabPage>(dlg, "tabVelterexWaterCooled"), tabs.TabPages.Cast<TabPage>());
                Assert.NotEqual("", Field<Label>(dlg, "lblLargeValue2").Text);
            });
        }
    }
}
