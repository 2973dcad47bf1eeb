/*
 * Unit checks of power and model helpers, with no devices involved. They cover step choice from
 * amps and volts, PowerTriangle derating and addition, PowerChecking's capacity text, and version
 * comparison against the bundled versions. They also cover switch button labels, the tap storage
 * byte round trip and the cold test split. GetLoadFromAmpsVolts is reached through reflection
 * because it is not public.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LoadBankUI.Dialogs;
using RxMS.Loadbank;
using Xunit;

namespace LoadBankUI.Tests
{
    public class PowerTests
    {
        [Fact]
        public void AmpsAtVoltsPickStepsByTheirDeltaResistance()
        {
            // Program.cs: 200 V over 1443.9 A is 0.13851 ohm, about 0.2399 ohm in delta. Two
            // 0.48 ohm delta steps in parallel give 0.24 ohm and fit; a third would not.
            var step = PowerTriangle.CreateFromDeltaR(200, 60, 0.48);
            var steps = new[] { step, step, step };
            // Three zero-valued triangles at the same voltage and frequency, passed as the second
            // array.
            var none = Enumerable.Repeat(new PowerTriangle(0, 0, 200, 60), 3).ToArray();
            var pick = typeof(Program).GetMethod("GetLoadFromAmpsVolts", BindingFlags.NonPublic | BindingFlags.Static);
            // Invoke takes the arguments in the method's order: the steps, the zero array, 200.0
            // volts and 1443.9 amps.
            var result = (Program.LoadResult)pick.Invoke(null, new object[] { steps, none, 200.0, 1443.9 });

            Assert.Equal(0.24, result.Load.R_In_Delta, 4);
            // At 0.24 ohm the chosen load draws about 1443.4 A, compared to whole amps, just under
            // the 1443.9 A asked for.
            Assert.Equal(1443.4, result.Load.SystemAmps, 0);
            // Counts how many of the three bits (WhatStep0b, 32 and 64) are set in UnfoldedSteps;
            // exactly two must be on.
            Assert.Equal(2, new[] { SoftIOBitMask.WhatStep0b, (SoftIOBitMask)32, (SoftIOBitMask)64 }.Count(b => (result.UnfoldedSteps & b) != 0));
        }

        [Fact]
        public void DeratingAndAddingFollowTheImpedance()
        {
            var load = PowerTriangle.CreateFromWAndVAR(480, 60, 100000, 40000);
            // At fixed impedance, power goes with the square of the voltage. Halving 480 V to 240
            // V gives a quarter: 100000 W becomes 25000 W, and 40000 VAR becomes 10000 VAR.
            var half = load.DerateValues(240);
            Assert.Equal(25000, half.W, 3);
            Assert.Equal(10000, half.VAR, 3);

            // At the same voltage, W and VAR add: 100000 + 50000 W and 40000 + 10000 VAR.
            var sum = load + PowerTriangle.CreateFromWAndVAR(480, 60, 50000, 10000);
            Assert.Equal(150000, sum.W, 3);
            Assert.Equal(50000, sum.VAR, 3);
        }

        [Fact]
        public void PowerCheckingShowsTheCapacityOfAModel()
        {
            // The model is taken by index, and its tap position 0 capacity is fed to a
            // PowerChecking with a 480 V group rating.
            var cfg = aHardwareConfig.GetAConfigFromModelIndex((int)SupportedHWConfigs.LOAD_BANK_660KVA_80_PF);
            var pc = new PowerChecking { GroupRatedVoltage = 480 };
            pc.SetCapacityFromTriangle(cfg.GetComputedTapPositionCapacity(0, null, true));
            string text = pc.GetLoadstepInfo();
            // The expected strings are built with the same formatter, so the check does not depend
            // on unit prefixes or digit counts.
            Assert.Contains(UNITS.DoubleToSIUnit(528, 1, "W", 2, true), text);
            Assert.Contains(UNITS.DoubleToSIUnit(396, 1, "VAR", 2, true), text);
            // Spaces are removed, so only the tap's voltage and frequency are compared.
            Assert.Equal("Tap:480V@60Hz", pc.GetTapInfo().Replace(" ", ""));
        }

        [Theory]
        [InlineData("1.0.4", BoardRevision.RT1020, Program.VersionCompare.Older)]
        [InlineData("1.1.23", BoardRevision.RT1020, Program.VersionCompare.Same)]
        [InlineData("2.0.11b", BoardRevision.RT1024, Program.VersionCompare.Older)]
        [InlineData("0.1 SIM", BoardRevision.RT1024, Program.VersionCompare.Same)]
        public void UnitVersionsCompareToTheBundledOnes(string version, BoardRevision board, Program.VersionCompare expected)
        {
            // Each case parses the string as given, suffix included, and expects Older or Same
            // against the packaged version for its board.
            var v = new RxVersion();
            v.ParseVersion(version);
            Assert.Equal(expected, Program.CompareVersionToPackagedVersion(v, board));
        }

        [Fact]
        public void SwitchButtonsShowEachStepOfTheModel()
        {
            var cfg = aHardwareConfig.GetAConfigFromModelIndex((int)SupportedHWConfigs.USMC_XLR_200_460);
            var steps = cfg.GetTapPositionPowerValues(0);
            // 28 buttons, so the assert on visible buttons shows that those not needed for a step
            // end up hidden.
            var buttons = Enumerable.Range(0, 28).Select(i => new Button()).ToArray();
            // Start as NaN and are filled in by UpdateSwitchButtons through ref.
            double smallestKW = double.NaN, smallestKVAR = double.NaN;
            UITheme.UpdateSwitchButtons(buttons, steps, false, false, ref smallestKW, ref smallestKVAR);

            Assert.Equal(steps.Length, buttons.Count(b => b.Visible));
            Assert.Equal(10, smallestKW, 3);
            // The last visible button carries 100, formatted with the step button digits setting.
            Assert.Equal(UNITS.DoubleToSIUnit(100, 1, "W", SettingsHandler.DisplayDigits.StepButtonKW, true), buttons[steps.Length - 1].Text);
        }

        [Fact]
        public void TapStorageSurvivesItsBytesAndADamagedCopyIsNotGood()
        {
            // Taps given in kW come back in W: 10, 20 and 50 become 10000, 20000 and 50000.
            var tns = TapAndNameStorage.Create_SingleKWTapAndNameStorage("Bank A", SupportedHWConfigs.USMC_XLR_200_460, 460, 60, new double[] { 10, 20, 50 });
            byte[] bytes = tns.ToBytes();

            var back = TapAndNameStorage.FromArbitraryStorage(ArbitraryStorage.FromBytes(bytes));
            Assert.True(back.MarkerAndChecksumGood);
            Assert.Equal("Bank A", back.LoadbankModelName);
            Assert.Equal(new double[] { 10000, 20000, 50000 }, back.TheTaps[0].Values.Select(p => p.W_Value));

            // Flipping every bit of byte 40 must make the marker or checksum test fail.
            bytes[40] ^= 0xFF;
            Assert.False(TapAndNameStorage.FromArbitraryStorage(ArbitraryStorage.FromBytes(bytes)).MarkerAndChecksumGood);
        }

        [Fact]
        public void ColdTestSplitsEqualReadingsEvenly()
        {
            // Three equal readings of 44 give 22 for each of A, B and C.
            var r = ColdTest.Calculate(44, 44, 44);
            Assert.Equal(new[] { 22.0, 22.0, 22.0 }, new[] { r.A, r.B, r.C });
        }
    }
}
