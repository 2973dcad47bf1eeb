/*
 * Lets the user pick a load target for one connected unit through a dialog, and ranks units for
 * load sharing. DoPickSwitches fills the selection dialog from the unit's saved detail record,
 * shows it, and saves the accepted settings back. It then either hands the result to
 * ApplyLoadFromPopup or, for Sigma units, builds derated power triangles and triggers the load
 * directly. MyLoadbankOrdering is a comparer that ranks connections by optional nickname, then by
 * derated capacity, smallest load step and serial number, all but nickname in descending order.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using System.Windows.Forms;

using Velterex.SigmaAPI;

using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;

using RxMS.Dialogs;

using ExtensionMethods = RxMS.Loadbank.ExtensionMethods;


using C1.Win.C1Gauge;




using System.Diagnostics;


namespace LoadBankUI
{
    public static partial class Nodes
    {
        #region "Switch Selection"

        public static partial class Loading
        {
            /// <summary>
            /// Does nothing when connection is null. For a loadbank connection the switch tab is
            /// disabled only for gateway models, while a Sigma connection never gets it and sets
            /// load by power values. In both branches the dialog shows delta T in the user's unit
            /// but the detail record always stores it in °F, so the stored value stays consistent
            /// when the unit setting changes.
            /// </summary>
            public static void DoPickSwitches(IWin32Window owner, MsgBox myMsgBox, aTCPThread connection)
            {
                if (connection != null)
                {
                    bool UseSI = SettingsHandler.Main.UseSIUnits;
                    bool SendIndividualSwitchFlips = SettingsHandler.SysLog.SendIndividualSwitchFlipMessages;

                    string SN = GetSN(connection);
                    string aName = GetModelName(connection);
                    // Detail record for this unit: it supplies the last delta T, heat capacity,
                    // efficiency and tab, and receives them again when the dialog is accepted.
                    LoadbankDetails.DetailObject oDO = LoadbankDetails.GetObjectFromConnection(connection);

                    LoadBankUI.Dialogs.dlgTargetSwitchSelection oDlg = new LoadBankUI.Dialogs.dlgTargetSwitchSelection();
                    oDlg.Text = "Select Load: [" + aName + "] SN: " + SN;
                    oDlg.theConnection = connection;

                    if (connection is LoadbankTCPThreadConnection aLTTC)
                    {
                        if (aLTTC.LastModel.isGateway)
                        {
                            // Gateways have no switches to pick, so the dialog opens on the power
                            // tab and the switch tab is disabled.
                            oDlg.SetCurrentTab("tabLoadPower");
                            oDlg.SetSwitchTabAvailable(false);
                        }

                        // The temperature tab needs both the onboard delta-T sensor feature and a
                        // liquid-cooled model that should have gauges.
                        bool AllowTemp = aHardwareConfig.CanUseThisFeature(aLTTC.LastModel, aHardwareConfig.FeatureEnum.OnboardDeltaTempSensors) && aHardwareConfig.ModelIsALiquidCoolThatShouldHaveGauges(aLTTC.LastModel.iModel);
                        oDlg.SetTemperatureTabAvailable(AllowTemp);
                        if (AllowTemp)
                        {
                            double LastDT = oDO.UILastDeltaTInF;
                            if (UseSI)
                            {
                                // Converts a temperature difference, not an absolute temperature,
                                // so only the 5/9 scale applies and no 32° offset: a stored 18 °F
                                // difference shows as 10 °C.
                                LastDT = (5.0 / 9.0) * LastDT;
                            }
                            oDlg.TargetDeltaT = LastDT;
                            oDlg.HeatCapacity = oDO.UILastHeatCapacity;
                            oDlg.Efficiency = oDO.UILastEfficiency;
                        }
                        // Runs after the gateway tab choice, so a saved tab name takes precedence
                        // over it.
                        if (!String.IsNullOrEmpty(oDO.UILastTab))
                        {
                            oDlg.SetCurrentTab(oDO.UILastTab);
                        }

                        DialogResult diagRes = oDlg.ShowDialog(owner);
                        if (diagRes == DialogResult.OK)
                        {
                            double DT = oDlg.TargetDeltaT;
                            if (UseSI)
                            {
                                // Inverse of the display conversion: 10 °C entered is stored as 18
                                // °F.
                                DT = (9.0 / 5.0) * DT;
                            }
                            oDO.UILastDeltaTInF = DT;
                            oDO.UILastHeatCapacity = oDlg.HeatCapacity;
                            oDO.UILastEfficiency = oDlg.Efficiency;
                            oDO.UILastTab = oDlg.CurrentTabName;
                            // Settings are saved before the load is applied, so they are kept even
                            // if applying the load fails afterwards.
                            LoadbankDetails.SaveDetails(oDO);

                            LoadBankUI.Dialogs.LoadSelectionPopupObject oSSPO = oDlg.GetResult();

                            // Logs the accepted switch selection as a SoftIOBitMask value.
                            Console.WriteLine(DateTime.Now.ToString() + " ::: PickSwitches() Accepted Switches " + ((SoftIOBitMask)oSSPO.QueuedIO).ToString());
                            ApplyLoadFromPopup(owner, myMsgBox, connection, oSSPO);
                        }
                        oDlg.Dispose();
                    }
                    else if (connection is SigmaTCPThreadConnection aSTC)
                    {
                        oDlg.SetSwitchTabAvailable(false);

                        // Sigma units allow the temperature tab only with Modbus map version 5 or
                        // later and at least one reported sensor.
                        bool AllowTemp = aSTC.LastVersion.ModbusMapVersion >= 5;
                        bool AllowSetPoint = (aSTC.LastGlobalPayload.SensorCount > 0);
                        bool AllowTempTab = (AllowTemp && AllowSetPoint);
                        oDlg.SetTemperatureTabAvailable(AllowTempTab);
                        if (AllowTempTab)
                        {
                            double LastDT = oDO.UILastDeltaTInF;
                            if (UseSI)
                            {
                                LastDT = (5.0 / 9.0) * LastDT;
                            }

                            oDlg.TargetDeltaT = LastDT;
                            oDlg.HeatCapacity = oDO.UILastHeatCapacity;
                            oDlg.Efficiency = oDO.UILastEfficiency;
                        }

                        if (!String.IsNullOrEmpty(oDO.UILastTab))
                        {
                            oDlg.SetCurrentTab(oDO.UILastTab);
                        }

                        DialogResult diagRes = oDlg.ShowDialog(owner);
                        if (diagRes == DialogResult.OK)
                        {
                            double DT = oDlg.TargetDeltaT;
                            if (UseSI)
                            {
                                DT = (9.0 / 5.0) * DT;
                            }
                            oDO.UILastDeltaTInF = DT;
                            oDO.UILastHeatCapacity = oDlg.HeatCapacity;
                            oDO.UILastEfficiency = oDlg.Efficiency;
                            oDO.UILastTab = oDlg.CurrentTabName;
                            LoadbankDetails.SaveDetails(oDO);

                            var oSSPO = oDlg.GetResult();
                            PowerTriangle oLastCapacity = aSTC.ProduceOperatingCapacity();
                            // Targets are built at the unit's current system voltage, unless the
                            // unit belongs to a real group, in which case the group's rated
                            // voltage is used.
                            double RealV = oLastCapacity.SystemVolts;

                            Groups.GroupObject oGO = Groups.GetGroupInfoFromLoadbank(connection);
                            if (oGO.isRealGroup) 
                                RealV = oGO.RatedVoltage;

                            // Reactive targets are taken as magnitudes; whether each is inductive
                            // or capacitive is carried by which triangle it goes into.
                            double RealRL = Math.Abs(oSSPO.TargetKVARl);
                            double RealRC = Math.Abs(oSSPO.TargetKVARc);
                            // Each target is turned from kW or kVAR into W or VAR and built as its
                            // own triangle at RealV and the last frequency. It is then passed
                            // through DerateValues with the unit's present system volts, and the
                            // derated KW and KVAR are what reach TriggerSetLoad.
                            var NewPTri = PowerTriangle.CreateFromWAndVAR(RealV, oLastCapacity.Frequency, (oSSPO.TargetKW * 1000), 0).DerateValues(oLastCapacity.SystemVolts); ;
                            var NewPTriL = PowerTriangle.CreateFromWAndVAR(RealV, oLastCapacity.Frequency, 0, (RealRL * 1000)).DerateValues(oLastCapacity.SystemVolts); ;
                            var NewPTriC = PowerTriangle.CreateFromWAndVAR(RealV, oLastCapacity.Frequency, 0, (RealRC * 1000)).DerateValues(oLastCapacity.SystemVolts); ;
                            Console.WriteLine(DateTime.Now.ToString() + " ::: PickSwitches() Accepted Load: {0:0.0#} kW, {1:0.0#} kVARl, {2:0.0#} kVARc", oSSPO.TargetKW, RealRL, RealRC);
                            // The placeholder slots keep the targets as entered, before derating:
                            // index 0 kW, 1 inductive kVAR, 2 capacitive kVAR.
                            aSTC.aryPlaceHolderPower[0] = oSSPO.TargetKW;
                            aSTC.aryPlaceHolderPower[1] = RealRL;
                            aSTC.aryPlaceHolderPower[2] = RealRC;

                            aSTC.TriggerSetLoad(NewPTri.KW, NewPTriL.KVAR, NewPTriC.KVAR);
                            // The syslog report uses one triangle built from the targets before
                            // derating, with net reactive power; 30 kVARl and 10 kVARc give a net
                            // of 20,000 VAR.
                            if (SendIndividualSwitchFlips) 
                            {
                                var CurrV = aSTC.LastGlobalPayload.OperatingVolts;
                                var CurrFreq = oLastCapacity.Frequency;
                                double LastOpKW = (NewPTri.KW * 1000);
                                double TargetKW = (oSSPO.TargetKW * 1000);
                                double Net = (RealRL - RealRC) * 1000;
                                PowerTriangle newTri = PowerTriangle.CreateFromWAndVAR(RealV, CurrFreq, TargetKW, Net);
                                SendSwitchResultsToSysLog(aSTC, newTri);
                            }
                        }
                    }
                    // Disposes the dialog for every connection kind, including one that matched
                    // neither branch.
                    oDlg.Dispose();
                }
            }
        }
        #endregion

        #region "Loadbank Load Picking"
        /// <summary>
        /// Only PriorityNickname changes the ordering in MyLoadbankOrdering.Compare; Balanced and
        /// PriorityCapacity sort the same way there.
        /// </summary>
        public enum LoadSharingAlgorithm
        {
            Balanced,
            PriorityCapacity,
            PriorityNickname
        }
        /// <summary>
        /// A negative result from Compare places x before y, and because the later keys are
        /// negated, larger units rank first.
        /// </summary>
        public class MyLoadbankOrdering : IComparer<aTCPThread>
        {
            private LoadSharingAlgorithm sortInstructionLSA = LoadSharingAlgorithm.Balanced;
            /// <summary>
            /// Group whose rated voltage is used to derate capacities; when null, capacities are
            /// compared without derating.
            /// </summary>
            private Groups.GroupObject theGo = null;

            public MyLoadbankOrdering() { }
            public MyLoadbankOrdering(LoadSharingAlgorithm LSA, Groups.GroupObject GO) 
            {
                sortInstructionLSA = LSA;
                theGo = GO;
            }

            /// <summary>
            /// Returns an empty string for a loadbank without a config and for any other connection
            /// type, so such units compare equal on serial number.
            /// </summary>
            private static string GetSN(aTCPThread con)
            {
                string SN = "";

                if (con is LoadbankTCPThreadConnection aLTTC)
                {
                    SN = (aLTTC.LastConfig?.RxSerialNumber ?? "");
                }
                else if (con is SigmaTCPThreadConnection aSTC)
                {
                    SN = aSTC.SerialNumber;
                }

                return SN;
            }

            /// <summary>
            /// A NaN DeratedVoltage means no derating. A loadbank's capacity comes from its
            /// hardware config at the current tap position with the present switch enable states,
            /// the last flag being true when the UseOB1 bit is clear. A Sigma unit reports its
            /// operating capacity, or zero when it has no payload yet.
            /// </summary>
            private static PowerTriangle GetDeratedCapacity(aTCPThread con, double DeratedVoltage)
            {
                PowerTriangle ReturnResult = PowerTriangle.CreateFromWAndVAR(0, 0, 0, 0);

                if (con is LoadbankTCPThreadConnection aLTTC)
                {
                    aHardwareConfig eachConfig = aLTTC.LastHardwareConfig;
                    SwitchEnableStates[] theSwitches = aLTTC.GetSwitchEnableStates();
                    bool useOB1 = aLTTC.LastPayload.IO.IsSet(SoftIOBitMask.UseOB1);
                    int eachTapPosition = LoadbankDetails.GetCurrentTapPosition(aLTTC);
                    ReturnResult = eachConfig.GetComputedTapPositionCapacity(eachTapPosition, theSwitches, (useOB1 == false));
                }
                else if (con is SigmaTCPThreadConnection aSTC)
                {
                    if (aSTC.LastGlobalPayload != null)
                    {
                        ReturnResult = aSTC.ProduceOperatingCapacity();
                    }
                }

                PowerTriangle eachCustomCap = (double.IsNaN(DeratedVoltage) ? ReturnResult : ReturnResult.DerateValues(DeratedVoltage));
                return eachCustomCap;
            }
            /// <summary>
            /// For a loadbank, finds the step with the smallest positive VA at the current tap
            /// position. The search starts from the first step, and any positive step replaces a
            /// zero-VA start: steps of 0, 50 and 25 VA give 0, then 50, then 25. With no positive
            /// step the first step is returned, and with no steps, zero. A Sigma unit reports its
            /// minimum step directly from the global payload.
            /// </summary>
            private static PowerTriangle GetSmallestStep(aTCPThread con)
            {
                PowerTriangle ReturnResult = PowerTriangle.CreateFromWAndVAR(0, 0, 0, 0);
                if (con is LoadbankTCPThreadConnection aLTTC)
                {
                    aHardwareConfig eachConfig = aLTTC.LastHardwareConfig;
                    SwitchEnableStates[] theSwitches = aLTTC.GetSwitchEnableStates();
                    int eachTapPosition = LoadbankDetails.GetCurrentTapPosition(aLTTC);
                    bool useOB1 = aLTTC.LastPayload.IO.IsSet(SoftIOBitMask.UseOB1);
                    PowerTriangle[] theSteps = eachConfig.GetTapPositionPowerValues(eachTapPosition, theSwitches, (useOB1 == false));
                    if (theSteps.Length > 0)
                    {
                        ReturnResult = theSteps[0];
                        for (int i = 0; i < theSteps.Length; i++)
                        {
                            PowerTriangle eachTri = theSteps[i];
                            if (eachTri.VA > 0)
                            {
                                if ((ReturnResult.VA == 0) || (eachTri.VA < ReturnResult.VA))
                                {
                                    ReturnResult = eachTri;
                                }
                            }
                        }
                    }
                }
                else if (con is SigmaTCPThreadConnection aSTC)
                {
                    var SFP = aSTC?.LastGlobalPayload;
                    if (SFP != null)
                    { 
                        ReturnResult = PowerTriangle.CreateFromWAndVAR(SFP.NominalVolts, SFP.NominalFrequency, SFP.MinimumStepWatts, SFP.MinimumStepVAR);
                    }
                }

                return ReturnResult;
            }
            private static int CompareNickname(aTCPThread x, aTCPThread y)
            {
                int iDiffNickname = 0;
                string xNick = LoadbankDetails.GetObjectFromConnection(x).Nickname;
                string yNick = LoadbankDetails.GetObjectFromConnection(y).Nickname;


                // Units with a nickname rank before those without, so an x without one returns 1.
                if (string.IsNullOrEmpty(xNick) && !string.IsNullOrEmpty(yNick))
                {
                    iDiffNickname = 1;
                }
                else if (!string.IsNullOrEmpty(xNick) && string.IsNullOrEmpty(yNick))
                {
                    iDiffNickname = -1;
                }
                else
                {
                    // Reached when both have a nickname or neither does. This is a
                    // culture-sensitive comparison; a null nickname sorts first.
                    iDiffNickname = string.Compare(xNick, yNick);
                }

                return iDiffNickname;
            }
            private static int CompareSerialNumber(aTCPThread x, aTCPThread y)
            {
                string SN_X = GetSN(x);
                string SN_Y = GetSN(y);
                return SN_X.CompareTo(SN_Y);
            }

            /// <summary>
            /// Compares apparent power in kVA after the optional derating.
            /// </summary>
            private static int CompareCapacity(aTCPThread x, aTCPThread y, double DeratedVoltage)
            {
                PowerTriangle LBX = GetDeratedCapacity(x, DeratedVoltage);
                PowerTriangle LBY = GetDeratedCapacity(y, DeratedVoltage);
                return LBX.KVA.CompareTo(LBY.KVA);
            }
            private static int CompareResolutionSteps(aTCPThread x, aTCPThread y)
            {
                int iDiffSteps = 0;

                PowerTriangle LBX_Smallest = GetSmallestStep(x);
                PowerTriangle LBY_Smallest = GetSmallestStep(y);
                iDiffSteps = LBX_Smallest.KVA.CompareTo(LBY_Smallest.KVA);
                
                return iDiffSteps;
            }
            /// <summary>
            /// Ties fall through in order: nickname (only for PriorityNickname), capacity, smallest
            /// step, serial number. The last three are negated, so the larger value comes first: a
            /// 200 kVA unit precedes a 150 kVA one, and between equal capacities the unit with the
            /// coarser smallest step comes first.
            /// </summary>
            public int Compare(aTCPThread x, aTCPThread y)
            {
                int iDiff = 0;
                if (sortInstructionLSA == LoadSharingAlgorithm.PriorityNickname)
                {
                    iDiff = CompareNickname(x, y);
                }
                if (iDiff == 0) 
                {
                    // Capacity is derated to the group's rated voltage when a group was given;
                    // otherwise NaN skips derating.
                    iDiff = (CompareCapacity(x, y, (theGo?.RatedVoltage ?? double.NaN)) * -1);
                }
                if (iDiff == 0)
                {
                    iDiff = (CompareResolutionSteps(x, y) * -1);
                }
                if (iDiff == 0)
                {
                    iDiff = (CompareSerialNumber(x, y) * -1);
                }
                return iDiff;
            }
        }
        #endregion
    }
}
