/*
 * Rebuilds the model-specific commands dialog from the connection held in theLoadbank.
 * UpdateUIBasedOnLoadbank starts every enable flag at false and every display string at a default.
 * It then fills them in one of two branches, depending on whether the connection is a
 * LoadbankTCPThreadConnection or a SigmaTCPThreadConnection, reading the payload, model,
 * configuration, sensor and child data cached on that connection. A few controls are updated
 * inside those branches, but most flags and strings are applied to controls and tabs in one pass
 * at the end. Update_UISensorGauges(SigmaSensors) is called from the Sigma branch to push gateway
 * sensor readings into the gauge tags, the tank captions and the dtBaseSensors table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using RxMS.Loadbank;

using Velterex.SigmaAPI;

namespace LoadBankUI.Dialogs
{
    public partial class dlgModelSpecificCommands : dlgRxBase
    {
        #region  UI UPDATE ROUTINES

        /// <summary>
        /// Refreshes the dialog from the connected loadbank: description text, readings,
        /// extended inputs, louver and contactor controls, sensors, ohm meter and gateway tabs.
        /// </summary>
        private void UpdateUIBasedOnLoadbank()
        {

            //
            // Initial States. [can be changed as the Loadbank Attributes are processed]
            //

            bool enableAllCommandsPresent = false;
            // These flags are only changed inside the non-null branch below. With no connection,
            // every one stays false, and the final pass hides or disables the controls and tabs
            // they gate.
            bool enableExtractedCommands = false;
            bool enablePagingCommand = false;

            bool enableOperationalCommands = false;
            bool enableLouverTiming = false;

            bool enableMasterContactorCommand = false;

            bool enableDPSCommands = false;
            bool enableOhmsMeterDPSCommands = false;

            bool enableSigmaSpecificCommands = false;
            bool enableSigmaScan = false;

            bool enableLouverCommand = false;

            bool enableVelterexWaterCooledSensors = false;
            bool containSensors = false;
            bool containLocateUnitFlag = false;
            bool containSensorCommands = false;
            bool enableSensorCommandsAllowed = false;

            bool enableSigmaGateway = false;

            bool containEmu = false;

            // Stays zero unless a branch reads alarms. Zero has no OhmMeterAtOverVoltage bit, so
            // the final pass leaves the three measure buttons enabled and hides the over-voltage
            // picture and label.
            uint currentAlarmBits = 0;


            //
            // Clear all Strings
            //___ text string to put into the text box

            string strExtendedInputsFrameTitle = "Extended Inputs";
            // Empty unless the TCP branch decodes extended inputs. It is compared with
            // tbEI_Value.Text before being passed to uE, so the change log only fires on a real
            // difference.
            string strExtendedInputs = "";

            string strLoadbankInfo = "";

            // Only the Sigma branch appends to this. For a TCP loadbank the gateway group box is
            // passed "Gateway Info: " with nothing after it.
            string strSigmaGatewayFrameTitle = "";
            string strSigmaGateway = "";

            string strSigmaChildrenFrameTitle = "Child Info";
            string strSigmaChildren = "";

            string strSystemFlowFrameTitle = "System Flow";

            string strOhmInformation = "";

            // These titles hold for normal loadbanks. The ohm meter block further down replaces
            // them, so the same three large displays show resistance and test position instead.
            string strLargePowerTitle = "Power (Watts)";
            string strLargePower = "";
            string strLargeVoltageTitle = "Voltage";
            string strLargeVAR = "";
            string strLargeVoltage = "";
            string strLargeAmpsTitle = "Current";
            string strLargeAmps = "";

            string strPowerTriple = "";
            string strVoltageTriple = "";
            string strAmpsTriple = "";

            string strFrequency = "";
            string strPowerFactor = "";

            //
            // Extract String data for reuse
            // Here is where the variables above get values
            //

            RxMS.Loadbank.Extracted.aTCPThread AnyValidLoadbank = theLoadbank;

            // theLoadbank is read once into a local, and every later check uses that copy. A null
            // connection skips straight to the console message, then still runs the final pass
            // with all defaults.
            if (AnyValidLoadbank != null)
            {

                //
                // Final Result - Logic of what to enable
                //

                enableAllCommandsPresent = (AnyValidLoadbank != null && AnyValidLoadbank.SocketConnected);

                // Group and detail lookups happen before the type check, so both branches share
                // them. RL_Dtl is dereferenced at once, so GetObjectFromConnection must return an
                // object for any non-null connection.
                Nodes.Groups.GroupObject GrpInfo = Nodes.Groups.GetGroupInfoFromLoadbank(AnyValidLoadbank);
                Nodes.LoadbankDetails.DetailObject RL_Dtl = Nodes.LoadbankDetails.GetObjectFromConnection(AnyValidLoadbank);
                string Nickname = RL_Dtl.Nickname;


                // Dispatches on the runtime type. For a non-null connection of any other type,
                // neither branch runs, and only the alarm section is updated with zero bits.
                if (AnyValidLoadbank is LoadbankTCPThreadConnection)
                {

                    LoadbankTCPThreadConnection tcpLoadbank = AnyValidLoadbank as LoadbankTCPThreadConnection;

                    // Set even when the socket is down, so the master contactor control stays
                    // visible. Whether it is enabled still depends on lastEnabledState and on
                    // enableMasterContactorCommand, which is only set when connected.
                    enableOperationalCommands = true;

                    //
                    // Louver Stop and Timing
                    //

                    enableLouverTiming = true;

                    // Snapshots of the last payload, hardware config, model and config cached on
                    // the connection. lmd is dereferenced right after without a null check, so
                    // LastModel must be populated before this runs.
                    LoadbankPayloadData lpd = (AnyValidLoadbank as LoadbankTCPThreadConnection)?.LastPayload;
                    aHardwareConfig ahwc = (AnyValidLoadbank as LoadbankTCPThreadConnection)?.LastHardwareConfig;
                    LoadbankModelData lmd = (AnyValidLoadbank as LoadbankTCPThreadConnection)?.LastModel;
                    LoadbankConfig lc = (AnyValidLoadbank as LoadbankTCPThreadConnection)?.LastConfig;

                    //
                    // Bank Specific Description Text
                    //

                    if (lmd.isEmulator)
                    {

                        // For an emulator, the emulator tab opens only when the model supports
                        // ZeroValuesIfClosedOff. The ohms models below force containEmu back to
                        // false even then.
                        containEmu = lmd.supportsFeature(aHardwareConfig.FeatureEnum.ZeroValuesIfClosedOff);

                    }

                    // Either DPS model opens the DPS tab through enableDPSCommands at the end.
                    if (lmd.iModel == (int)SupportedHWConfigs.DPSVelterexSEL) { enableDPSCommands = true; }
                    if (lmd.iModel == (int)SupportedHWConfigs.DPSJalrorelSEL) { enableDPSCommands = true; }

                    // Liquid-cooled models with gauges open the water-cooled and sensor table
                    // tabs. The gauge refresh further down also needs the Gauges feature to be
                    // usable on this model.
                    if (aHardwareConfig.ModelIsALiquidCoolThatShouldHaveGauges(lmd.iModel))
                    {

                        containSensorCommands = true;

                    }

                    // OhmsMeter alone turns on the ohm meter tab and UI. OhmsSensor and
                    // AlvadexElectroLoadbank only clear containEmu, and all three are excluded
                    // from the capacity text below.
                    if (lmd.iModel == (int)SupportedHWConfigs.OhmsMeter)
                    {

                        enableOhmsMeterDPSCommands = true;
                        containEmu = false;

                    }
                    else if (lmd.iModel == (int)SupportedHWConfigs.OhmsSensor)
                    {

                        containEmu = false;

                    }
                    else if (lmd.iModel == (int)SupportedHWConfigs.AlvadexElectroLoadbank)
                    {

                        containEmu = false;

                    }


                    //
                    // Gather Text if connected
                    //

                    if (enableAllCommandsPresent)
                    {

                        // Each info entry is a caption line followed by an indented value line,
                        // all joined with CRLF so the multi-line text box shows one item per line.
                        strLoadbankInfo += $"Model:\r\n   [{ahwc.Name}]\r\n";
                        strLoadbankInfo += $"Serial:\r\n   {lmd.SerialNumber}\r\n";

                        if (!string.IsNullOrEmpty(Nickname)) { strLoadbankInfo += $"Nickname:\r\n   \"{Nickname}\"\r\n"; }


                        // The negation of this flag is passed both to the capacity computation and
                        // to GetAlarmed further down, so both use the same switching state.
                        bool IsSwitchingOperational = lpd.IO.IsSet(SoftIOBitMask.IsSwitchingOperational);

                        SwitchEnableStates[] switchEnables = tcpLoadbank.GetSwitchEnableStates();
                        int iCurrentTap = Nodes.LoadbankDetails.GetCurrentTapPosition(tcpLoadbank);

                        // Capacity is computed for the tap position reported in the loadbank
                        // details, using the current switch enables.
                        PowerTriangle ptCurrentTap = ahwc.GetComputedTapPositionCapacity(iCurrentTap, switchEnables, !IsSwitchingOperational);
                        double RatedVolts = ptCurrentTap.SystemVolts;

                        if (GrpInfo.isRealGroup)
                        {
                            strLoadbankInfo += $"Group:\r\n   [{GrpInfo.GroupName}]\r\n";
                            // A real group's rated voltage replaces the tap's system volts, and
                            // the group name is added to the info text.
                            RatedVolts = GrpInfo.RatedVoltage;
                        }
                        else
                        {
                            // Without a real group, the operating voltage comes from
                            // GetMyNoGroupOperatingVoltage. So in this branch RatedVolts ends up
                            // set by one of these two sources.
                            RatedVolts = Nodes.LoadBanks.GetMyNoGroupOperatingVoltage(tcpLoadbank, RL_Dtl);
                        }


                        if (tcpLoadbank.LastModel.isECUOnGateway)
                        {

                            // For an ECU on a gateway, the nameplates decide from RatedVolts
                            // whether the second mode applies. If it does, the tap is forced to 1
                            // and the capacity is recomputed for that tap.
                            bool am1 = tcpLoadbank.LastNamePlates.isSecondMode(RatedVolts);

                            if (am1)
                            {

                                iCurrentTap = 1;

                                ptCurrentTap = ahwc.GetComputedTapPositionCapacity(iCurrentTap, switchEnables, !IsSwitchingOperational);

                            }

                        }


                        // Derates the tap capacity to RatedVolts. This derated triangle supplies
                        // the W and VAR lines of the capacity text.
                        PowerTriangle ptCurrent = ptCurrentTap.DerateValues(RatedVolts, Double.NaN);

                        //
                        // Power Display
                        //

                        if (lmd.iModel != (int)SupportedHWConfigs.OhmsMeter
                            && lmd.iModel != (int)SupportedHWConfigs.OhmsSensor
                            && lmd.iModel != (int)SupportedHWConfigs.AlvadexElectroLoadbank
                            )
                        {

                            string strSIUnit = "";
                            double dblSIValue = 0;

                            // RatedVolts is printed with format "0", so 479.6 is shown as
                            // "Capacity @ 480 V:".
                            strLoadbankInfo += $"Capacity @ {RatedVolts:0} V:\r\n";

                            // A zero AmpLimit means no limit line is added. A nonzero one goes
                            // through ConvUnit and is shown with an "A" suffix after the returned
                            // SI prefix.
                            if (tcpLoadbank.LastConfig.AmpLimit != (ushort)0)
                            {

                                UNITS.ConvUnit((double)tcpLoadbank.LastConfig.AmpLimit
                                    , 0
                                    , out strSIUnit
                                    , out dblSIValue);

                                strLoadbankInfo += $" ({dblSIValue} {strSIUnit}{"A"} Limit)\r\n";

                            }

                            // Same rule for KWLimit: zero prints nothing. It is passed to ConvUnit
                            // with 1 rather than 0 as the second argument, and the result is shown
                            // with a "W" suffix.
                            if (tcpLoadbank.LastConfig.KWLimit != (ushort)0)
                            {

                                UNITS.ConvUnit((double)tcpLoadbank.LastConfig.KWLimit
                                    , 1
                                    , out strSIUnit
                                    , out dblSIValue);

                                strLoadbankInfo += $" ({dblSIValue} {strSIUnit}{"W"} Limit)\r\n";

                            }

                            // strSIUnit and dblSIValue are reused as out parameters for each
                            // conversion, so each line prints the result of the ConvUnit call just
                            // before it.
                            UNITS.ConvUnit(ptCurrent.W
                                , 0
                                , out strSIUnit
                                , out dblSIValue);

                            // Format "0.0#" keeps one to two decimals: 3 prints as "3.0" and 0.5
                            // as "0.5".
                            strLoadbankInfo += $"   {dblSIValue:0.0#} {strSIUnit}{"W"}\r\n";

                            UNITS.ConvUnit(ptCurrent.VAR
                                , 0
                                , out strSIUnit
                                , out dblSIValue);

                            strLoadbankInfo += $"   {dblSIValue:0.0#} {strSIUnit}{"VAR"}\r\n";

                        }


                        //
                        // Alarms!!
                        //___ for all loadbank types

                        currentAlarmBits = lpd.Alarms;

                        //
                        // Extended Inputs
                        //

                        SupportedHWConfigs HWType = ahwc.HWConfig;

                        // Extended inputs are decoded only when the payload says it supports them.
                        // The same flag later controls whether tbEI_Value is visible.
                        enableExtractedCommands = lpd.supportsExtendedInputs;

                        //
                        // Bank Commands
                        //

                        enablePagingCommand = lmd.supportsPagingCommand;

                        // Master contactor, louver and locate-unit handling are turned on only
                        // when the hardware config says each one is controlled from IntelliTune.
                        enableMasterContactorCommand = (ahwc.MasterContactorControlComesFrom == ValueComesFrom.IntelliTune);
                        enableLouverCommand = (ahwc.LouverControlComesFrom == ValueComesFrom.IntelliTune);
                        containLocateUnitFlag = (ahwc.FaultClearComesFrom == ValueComesFrom.IntelliTune);


                        //
                        // Some final computed values
                        //

                        strLargePower = UNITS.DoubleToSIUnit(lpd.TotalWatts / 1000, 1, "W", 0, 2, allowScaleUpForceUnitOutput: true);
                        strLargeVAR = UNITS.DoubleToSIUnit(lpd.TotalVAR, 0, "VAR", 0, 2, allowScaleUpForceUnitOutput: true);

                        strLargeVoltage = UNITS.DoubleToSIUnit(lpd.AverageVoltage, 0, "V", 0, 2, allowScaleUpForceUnitOutput: true);
                        strLargeAmps = UNITS.DoubleToSIUnit(lpd.AverageCurrent, 0, "A", 0, 2, allowScaleUpForceUnitOutput: true);

                        // Each phase value is formatted with an empty unit string, so the triple
                        // label shows three numbers separated by " / ".
                        strVoltageTriple = string.Format("{0} / {1} / {2}"
                            , UNITS.DoubleToSIUnit(lpd.VoltsAB, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lpd.VoltsBC, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lpd.VoltsCA, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            );

                        strAmpsTriple = string.Format("{0} / {1} / {2}"
                            , UNITS.DoubleToSIUnit(lpd.CurrentA, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lpd.CurrentB, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lpd.CurrentC, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            );

                        // The power triple is ordered VA / W / VAR, each divided by 1000 and
                        // passed with 1 as the second argument.
                        strPowerTriple = string.Format("{0} / {1} / {2}"
                            , UNITS.DoubleToSIUnit(lpd.TotalVA / 1000, 1, "VA", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lpd.TotalWatts / 1000, 1, "W", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lpd.TotalVAR / 1000, 1, "VAR", 0, 2, allowScaleUpForceUnitOutput: true)
                            );

                        // Frequency is passed with 1 as the fourth argument, where the other
                        // readings pass 0.
                        strFrequency = UNITS.DoubleToSIUnit(lpd.Frequency, 0, "", 1, 2, allowScaleUpForceUnitOutput: true);
                        // Power factor uses "0.0#", so 0.95 prints as "0.95" and 1 prints as
                        // "1.0".
                        strPowerFactor = string.Format("{0:0.0#}", lpd.TotalPowerFactor);

                        // Stays null unless one of the two DPS models is decoded below. Null
                        // leaves the louver display at "  -?-  " with both buttons NotActive.
                        bool? louverOpenQ = null;

                        if (enableExtractedCommands)
                        {

                            // The grouped binary text is built before the sentinel check, but it
                            // is only shown when there is a real reading.
                            string hex = string.Join(" ", LoadbankPayloadData.SplitInParts(lpd.BinaryStringExtendedInputsBinary, 8));
                            // uint.MaxValue is treated as "no reading", and only the placeholder
                            // text is shown.
                            if (lpd.ExtendedInputsBits == uint.MaxValue)
                            {

                                strExtendedInputs = "(No readings!)";

                            }
                            else
                            {

                                // X8 pads the raw bits to eight hex digits, so a value of 42
                                // begins "0x0000002A = ", followed by the grouped binary text.
                                strExtendedInputs = string.Format("0x{0:X8} = {1}"
                                    , lpd.ExtendedInputsBits
                                    , hex);

                                if (HWType == SupportedHWConfigs.DPSVelterexSEL)
                                {

                                    // For DPSVelterexSEL, the set bits are listed one per line by
                                    // enum name. This is also the only model that sets the
                                    // water-cooled flag used for the louver timing controls.
                                    strExtendedInputs += "\r\n" + aHardwareConfig.ValueToEnumString<HardwareConfigs.DPSVelterexSELBits>(lpd.ExtendedInputsBits, "\r\n");

                                    // The louver-closed bit is tested with mask equality, so only
                                    // an exact match of that enum value counts; its inverse becomes
                                    // louverOpenQ, which drives the Open/Closed text and button
                                    // states further down.
                                    bool b = ((lpd.ExtendedInputsBits & (uint)HardwareConfigs.DPSVelterexSELBits.LouverClosed) == (uint)HardwareConfigs.DPSVelterexSELBits.LouverClosed);
                                    louverOpenQ = !b;

                                    enableVelterexWaterCooledSensors = true;

                                }
                                else if (HWType == SupportedHWConfigs.DPSJalrorelSEL)
                                {

                                    strExtendedInputs += "\r\n" + aHardwareConfig.ValueToEnumString<HardwareConfigs.DPSJalrorelSELBits>(lpd.ExtendedInputsBits, "\r\n");

                                    // Same louver-closed test as above, but against the
                                    // DPSJalrorelSEL bit layout. This model does not set the
                                    // water-cooled flag.
                                    bool b = ((lpd.ExtendedInputsBits & (uint)HardwareConfigs.DPSJalrorelSELBits.LouverClosed) == (uint)HardwareConfigs.DPSJalrorelSELBits.LouverClosed);
                                    louverOpenQ = !b;

                                }
                                else if (HWType == SupportedHWConfigs.OhmsMeter)
                                {

                                    // The ohm meter lists its named bits but produces no louver
                                    // state.
                                    strExtendedInputs += "\r\n" + aHardwareConfig.ValueToEnumString<HardwareConfigs.OhmsMeterBits>(lpd.ExtendedInputsBits, "\r\n");

                                }
                                else if (HWType == SupportedHWConfigs.LiquidCooledClosedLoop)
                                {

                                    // The three liquid-cooled hardware types share one lookup,
                                    // which joins its entries with ", " instead of line breaks.
                                    string strText = HardwareConfigs.VelterexGenerics.ExtendedInputsLookup(ahwc, lpd.ExtendedInputsBits, ", ");

                                    strExtendedInputs += "\r\n" + strText;

                                }
                                else if (HWType == SupportedHWConfigs.LiquidCooledOpenLoop)
                                {

                                    string strText = HardwareConfigs.VelterexGenerics.ExtendedInputsLookup(ahwc, lpd.ExtendedInputsBits, ", ");

                                    strExtendedInputs += "\r\n" + strText;

                                }
                                else if (HWType == SupportedHWConfigs.LiquidCooledFlushing)
                                {

                                    string strText = HardwareConfigs.VelterexGenerics.ExtendedInputsLookup(ahwc, lpd.ExtendedInputsBits, ", ");

                                    strExtendedInputs += "\r\n" + strText;

                                }


                            }

                        }


                        //
                        // Master Contactor Command
                        //

                        if (enableMasterContactorCommand && oocbMasterContactor.Enabled)
                        {

                            // oocbMasterContactor.Enabled here is the value left by the previous
                            // refresh, because it is only reassigned in the final pass. The first
                            // call after a state change therefore acts on the old enabled state.
                            System.Nullable<bool> mcState = tcpLoadbank.GetMasterContactorState();

                            oocbMasterContactor.SetControlState(mcState);

                        }

                        //
                        // Louver Command
                        //

                        if (enableLouverCommand && oocbLouver.Enabled)
                        {

                            // Like the master contactor, this reads oocbLouver.Enabled from the
                            // previous refresh before the final pass reassigns it.
                            aHardwareConfig.LouverBitState louverBitState = tcpLoadbank.GetLouverControlState();

                            // Defaults used when louverOpenQ is null: an unknown marker, the
                            // default colour and both buttons NotActive.
                            string strValue = "  -?-  ";
                            Color colorValue = default(Color);
                            UITheme.ButtonState stateOpen = UITheme.ButtonState.NotActive;
                            UITheme.ButtonState stateClosed = UITheme.ButtonState.NotActive;

                            if (louverOpenQ != null)
                            {

                                strValue = (louverOpenQ == true ? "Open" : "Closed");
                                colorValue = (louverOpenQ == true ? oocbLouver.cOne : oocbLouver.cZero);

                                stateOpen = (louverOpenQ == true ? UITheme.ButtonState.Set : UITheme.ButtonState.NotSet);
                                stateClosed = (louverOpenQ == false ? UITheme.ButtonState.Set : UITheme.ButtonState.NotSet);

                            }

                            // Any non-Idle control state overrides the open/closed text with
                            // "Working..." and disables both buttons. The colour picked from
                            // louverOpenQ is kept.
                            if (louverBitState != aHardwareConfig.LouverBitState.Idle)
                            {

                                strValue = "Working...";

                                stateOpen = UITheme.ButtonState.Disabled;
                                stateClosed = UITheme.ButtonState.Disabled;

                            }


                            // All four louver display values are applied in one call after both
                            // checks above have had their say.
                            oocbLouver.FullSet(strValue, colorValue, stateOpen, stateClosed);

                        }


                        //
                        // Gauges and Stuff
                        //

                        if (containSensorCommands
                            && aHardwareConfig.CanUseThisFeature(lmd, aHardwareConfig.FeatureEnum.Gauges)
                            )
                        {

                            // The sensor config and values are read from the connection's last
                            // snapshots and passed to the other Update_UISensorGauges overload.
                            LoadbankSensorValues lsv = tcpLoadbank.LastSensorValues;
                            LoadbankSensorConfig lsc = tcpLoadbank.LastSensorConfig;

                            Update_UISensorGauges(lsc, lsv);
                            CheckOnColorsOfSensorTable();

                            // GetAlarmed takes the sensor values, the loadbank config and the
                            // inverted switching flag. containSensors records whether it returned
                            // any entries.
                            int[] aryAlarms = lsc.GetAlarmed(lsv, lc, !IsSwitchingOperational);
                            containSensors = aryAlarms.Length > 0;

                            // The sensor adjust button can only become visible when the current
                            // user is elevated enough for UserAdjustSensorConfig, and the final
                            // pass also requires it to already be enabled.
                            enableSensorCommandsAllowed = Program.UserState.AmIElevatedEnoughForThis(TaskEnum.UserAdjustSensorConfig);

                        }


                        //
                        // Ohm meter UI
                        //

                        if (enableOhmsMeterDPSCommands)
                        {

                            string strValueOhm = "";
                            string strValueOhmPosition = "";
                            string strValueOhmDescriptor = "";

                            // One capacity line is added per voltage in this list, so a valid
                            // reading produces eight lines after the resistance line.
                            double[] volts = { 480, 415, 400, 277, 240, 208, 200, 120 };

                            // Position and resistance are only shown for a fully parsed payload.
                            // Otherwise both large values stay empty.
                            if (lpd.ValidParse == ValidParseEnum.Full)
                            {

                                // The payload's IO value is cast to ThreePhaseTestPosition and
                                // turned into its position name for the middle large display.
                                strValueOhmPosition = ThreePhaseTest.GetTestPositionName((ThreePhaseTestPosition)lpd.IO);


                                // On this model VoltsAB is printed as the resistance. A value
                                // above the configured cold-test maximum is shown as "*OPEN*", and
                                // no per-voltage lines are added.
                                if (lpd.VoltsAB <= SettingsHandler.ThreePhaseTests.ColdTest_Max_ValidOhmsMeterReading)
                                {

                                    strValueOhm = lpd.VoltsAB.ToString("0.00##");

                                    strOhmInformation += $"Resistance: {strValueOhm} Ohms \r\n";

                                    foreach (double dblVolt in volts)
                                    {

                                        // Each line is built from a PowerTriangle made from half
                                        // of VoltsAB, zero, the listed voltage and 60. Its W and
                                        // SystemAmps values are printed.
                                        PowerTriangle ptVolts = new PowerTriangle(lpd.VoltsAB / 2, 0, dblVolt, 60);

                                        string strSIUnit = "";
                                        double dblSIValue = Double.NaN;

                                        UNITS.ConvUnit(ptVolts.W
                                            , 0
                                            , out strSIUnit
                                            , out dblSIValue);

                                        // Watts go through ConvUnit for an SI prefix and are
                                        // printed with up to three decimals. Amps use "0.0#".
                                        strOhmInformation += $"\t @{dblVolt}V = {dblSIValue:0.###} {strSIUnit}W [{ptVolts.SystemAmps:0.0#}amps]\r\n";

                                    }


                                }
                                else
                                {

                                    strValueOhm = "*OPEN*";

                                }

                            }
                            else if (HWType == SupportedHWConfigs.OhmsMeter)
                            {

                                // When the parse is not full on an OhmsMeter, its named
                                // extended-input bits are appended to the extended inputs text.
                                strExtendedInputs += "\r\n" + aHardwareConfig.ValueToEnumString<HardwareConfigs.OhmsMeterBits>(lpd.ExtendedInputsBits, "\r\n");

                            }


                            // The three large displays are reused: power shows resistance, voltage
                            // shows test position, and the amps display and VAR text are blanked.
                            strLargePowerTitle = "Resistance (Ohms)";
                            strLargeVoltageTitle = "Position";
                            strLargeAmpsTitle = "";
                            strLargePower = strValueOhm;
                            strLargeVAR = "";
                            strLargeVoltage = strValueOhmPosition;
                            strLargeAmps = "";

                        }

                    } // end if (enableAllCommandsPresent)

                } // END if (AnyValidLoadbank is LoadbankTCPThreadConnection)
                else if (AnyValidLoadbank is SigmaTCPThreadConnection)
                {

                    // The Sigma branch sets its own flags. Louver timing is off, so the louver
                    // stop button and timing group stay hidden for gateways.
                    SigmaTCPThreadConnection sctc = AnyValidLoadbank as SigmaTCPThreadConnection;

                    enableOperationalCommands = true;
                    enableLouverTiming = false;
                    enableSigmaGateway = true;

                    //
                    // Final parts of this command
                    //

                    if (enableAllCommandsPresent)
                    {

                        // Scan, extended-input visibility and paging are only turned on while the
                        // socket is connected.
                        enableSigmaScan = true;
                        enableExtractedCommands = true;
                        enablePagingCommand = sctc.LastVersion.supportsPaging;
                        // Sigma-specific operating buttons are shown only when the global payload
                        // does not carry the DisableModbusWriteFromNetwork status flag.
                        enableSigmaSpecificCommands = !sctc.LastGlobalPayload.StatusCheck(SigmaStatusFlags.DisableModbusWriteFromNetwork);

                        // All large and triple readings in this branch come from the last global
                        // payload.
                        SigmaFullPayload lastPay = sctc.LastGlobalPayload;

                        strLargePower = UNITS.DoubleToSIUnit(lastPay.TotalWatts, 0, "W", 0, 2, allowScaleUpForceUnitOutput: true);
                        strLargeVAR = UNITS.DoubleToSIUnit(lastPay.TotalVAR, 0, "VAR", 0, 2, allowScaleUpForceUnitOutput: true);
                        strLargeVoltage = UNITS.DoubleToSIUnit(lastPay.AverageVoltage, 0, "V", 0, 2, allowScaleUpForceUnitOutput: true);
                        strLargeAmps = UNITS.DoubleToSIUnit(lastPay.AverageCurrent, 0, "A", 0, 2, allowScaleUpForceUnitOutput: true);

                        strVoltageTriple = string.Format("{0} / {1} / {2}"
                            , UNITS.DoubleToSIUnit(lastPay.VoltsAB, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lastPay.VoltsBC, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lastPay.VoltsCA, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            );

                        strAmpsTriple = string.Format("{0} / {1} / {2}"
                            , UNITS.DoubleToSIUnit(lastPay.CurrentA, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lastPay.CurrentB, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lastPay.CurrentC, 0, "", 0, 2, allowScaleUpForceUnitOutput: true)
                            );

                        strPowerTriple = string.Format("{0} / {1} / {2}"
                            , UNITS.DoubleToSIUnit(lastPay.TotalVA / 1000, 1, "VA", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lastPay.TotalWatts / 1000, 1, "W", 0, 2, allowScaleUpForceUnitOutput: true)
                            , UNITS.DoubleToSIUnit(lastPay.TotalVAR / 1000, 1, "VAR", 0, 2, allowScaleUpForceUnitOutput: true)
                            );

                        strFrequency = UNITS.DoubleToSIUnit(lastPay.Frequency, 0, "", 1, 2, allowScaleUpForceUnitOutput: true);
                        strPowerFactor = string.Format("{0:0.0#}", lastPay.TotalPowerFactor);

                        //
                        // Bring in the UI
                        //
                        strLoadbankInfo += $"Model:\r\n   [{sctc.ModelName}]\r\n";
                        strLoadbankInfo += $"Serial:\r\n   {sctc.SerialNumber}\r\n";

                        if (!string.IsNullOrEmpty(Nickname)) { strLoadbankInfo += $"Nickname:\r\n   \"{Nickname}\"\r\n"; }


                        // Gateway capacity comes from ProduceOperatingCapacity. Unlike the TCP
                        // branch there is no no-group fallback, so without a real group the
                        // computed system volts are kept.
                        PowerTriangle ptCurrentTap = sctc.ProduceOperatingCapacity();
                        double RatedVolts = ptCurrentTap.SystemVolts;

                        if (GrpInfo.isRealGroup)
                        {
                            strLoadbankInfo += $"Group:\r\n   [{GrpInfo.GroupName}]\r\n";
                            // A real group's rated voltage replaces the computed system volts
                            // before derating.
                            RatedVolts = GrpInfo.RatedVoltage;
                        }

                        // The derated W and VAR values go into the capacity text, using the same
                        // ConvUnit and "0.0#" formatting as the TCP branch.
                        PowerTriangle ptCurrent = ptCurrentTap.DerateValues(RatedVolts, Double.NaN);

                        strLoadbankInfo += "Capacity:\r\n";

                        string strSIUnit = "";
                        double dblSIValue = 0;

                        UNITS.ConvUnit(ptCurrent.W
                            , 0
                            , out strSIUnit
                            , out dblSIValue);

                        strLoadbankInfo += $"   {dblSIValue:0.0#} {strSIUnit}{"W"}\r\n";

                        UNITS.ConvUnit(ptCurrent.VAR
                            , 0
                            , out strSIUnit
                            , out dblSIValue);

                        strLoadbankInfo += $"   {dblSIValue:0.0#} {strSIUnit}{"VAR"}\r\n";

                        SigmaVersion lastVer = sctc.LastVersion;

                        bool modeALoad = (sctc.LastLoadSync.LoadAcceptReject == 0);
                        bool modeBLoad = (sctc.LastLoadSync.LoadAcceptSync == 0);

                        // The frame title shows the gateway software version and the Modbus map
                        // version.
                        strSigmaGatewayFrameTitle += $"Ver {lastVer.vGatewaySoftwareVersion} [Map {lastVer.ModbusMapVersion}] ";
                        // From map version 4 the vendor ID is appended. The doubled braces in the
                        // interpolated string print literal braces, so an ID X shows as "{X}".
                        if (lastVer.ModbusMapVersion >= 4) { strSigmaGatewayFrameTitle += $" {{{lastVer.strVendorID}}}"; }

                        //
                        // Handle Gateway Accounting 
                        //

                        strSigmaGateway += $"{sctc.LastGlobalPayload.eToString(false)}\r\n";

                        // The device-ID label is shown only when a Modbus device information
                        // response has been cached.
                        RxMS.Modbus.ReadDeviceInformationResponsePDU rdi = sctc.LastModbusDeviceID;

                        this.lblModbusDeviceID.Visible = (rdi != null);

                        if (rdi != null)
                        {

                            string strVendorID = "";
                            // Only vendor name, product code and major/minor revision objects are
                            // kept, in the order the response lists them, one per line.
                            foreach (var devInfo in rdi.aryDeviceInfoObjects)
                            {

                                bool isVendor = (devInfo.ObjectID == RxMS.Modbus.DeviceInfoObject.ObjectIDEnum.VendorName);
                                bool isProd = (devInfo.ObjectID == RxMS.Modbus.DeviceInfoObject.ObjectIDEnum.ProductCode);
                                bool isMajorMinorRev = (devInfo.ObjectID == RxMS.Modbus.DeviceInfoObject.ObjectIDEnum.MajorMinorRevision);

                                if (isVendor || isProd || isMajorMinorRev)
                                {

                                    strVendorID += $"{devInfo.Value}\r\n";

                                }

                            }

                            // Trim removes the trailing CRLF left by the last collected entry.
                            uE(lblModbusDeviceID, strVendorID.Trim());

                        }


                        // Style 2 lists every fully parsed child, each followed by a separator
                        // row. The title counts all children, including those not parsed.
                        if (SigmaChildDisplayStyle == 2)
                        {

                            SigmaFullPayload[] sctClients = sctc.LastChildren;

                            strSigmaChildrenFrameTitle = $"Child Count: {sctClients.Length}";

                            foreach (SigmaFullPayload ss in sctClients)
                            {

                                if (ss.ValidParse == ValidParseEnum.Full)
                                {

                                    strSigmaChildren += ss.eToString(isChild: true) + "\r\n";
                                    strSigmaChildren += "##########################################\r\n";

                                }

                            }

                        }
                        else if (SigmaChildDisplayStyle == 3)
                        {

                            // Style 3 shows only the child whose MACColons matches
                            // SigmaChildLBMarker. The loop stops at the first match.
                            strSigmaChildrenFrameTitle = $"Child Info [{SigmaChildLBMarker}]";

                            bool found = false;
                            SigmaFullPayload[] sctClients = sctc.LastChildren;
                            foreach (SigmaFullPayload ss in sctClients)
                            {

                                if (ss.MACColons == SigmaChildLBMarker)
                                {

                                    strSigmaChildren += ss.eToString(isChild: true) + "\r\n";
                                    found = true;

                                    break;

                                }

                            }

                            // With no matching child, only a separator row is shown.
                            if (!found)
                            {

                                strSigmaChildren += "##########################################\r\n";

                            }

                        }
                        else if (SigmaChildDisplayStyle == 0)
                        {

                            // Style 0 shows the primary loadbank. Any other style value leaves the
                            // children text empty under the default "Child Info" title.
                            strSigmaChildrenFrameTitle = "Primary Child Info";

                            SigmaFullPayload ss = sctc.LastPrimaryLB;

                            strSigmaChildren += ss.eToString(false) + "\r\n";

                        }


                        // Gateway alarms collapse to the single Alarms bit. A null payload
                        // compares unequal to true, so it gives zero.
                        currentAlarmBits = (uint)(
                            (sctc?.LastGlobalPayload?.isAlarmsOrFaulted == true)
                            ? (uint)SoftAlarmBitMask.Alarms : (uint)0
                            );

                        // Any latched alarm also raises the Alarms bit, even when the live payload
                        // reports none.
                        if (sctc.LastLatchedAlarms != 0)
                        {

                            currentAlarmBits = currentAlarmBits.SetBitState(
                                SoftAlarmBitMask.Alarms, true);

                        }


                        // Gateway sensors are handled only from Modbus map version 5 on, and only
                        // when the payload reports at least one sensor.
                        bool hasSensors = sctc.LastVersion.ModbusMapVersion >= 5;
                        int sensorCount = sctc.LastGlobalPayload.SensorCount;

                        if (hasSensors && sensorCount > 0)
                        {

                            containSensorCommands = true;

                        }

                        if (containSensorCommands)
                        {

                            strSystemFlowFrameTitle = "System Flow (Max/Min)";

                            SigmaSensors ss = sctc.LastGlobalSensors;

                            // Every control in the system flow group is made visible before the
                            // gauges are filled.
                            foreach (Control ctrl in gbWaterCooledSystemFlow.Controls)
                            {

                                ctrl.Visible = true;

                            }

                            // Gateway sensor values are pushed into the gauges and the table, then
                            // the table colours are rechecked.
                            Update_UISensorGauges(ss);
                            CheckOnColorsOfSensorTable();

                        }

                    }

                }

                // The alarm section is updated for every non-null connection type, using whatever
                // bits the branch collected, or zero.
                UITheme.UpdateAlarmSection(btAlarmsAll, currentAlarmBits);

            } // end if (AnyValidLoadbank != null)
            else
            {
                // Logged with the old method name. The code below still runs, so all controls fall
                // back to their defaults.
                Console.WriteLine($"{DateTime.Now.ToString()} ::: dlgModelSpecificCommands.SetupUIBasedOnLoadbank() no valid connection?");
            }


            // Both change logs compare against the controls' current text before uE is called with
            // the new values below. Moving them after those calls would compare against the new
            // values.
            if (tbLoadbankInfo.Text != strLoadbankInfo)
            {
                Console.WriteLine($"{DateTime.Now.ToString()} ::: dlgModelSpecificCommands.SetupUIBasedOnLoadbank({(AnyValidLoadbank?.SocketConnected ?? false)})"
                    + $" changing text => {strLoadbankInfo}");
            }
            if (tbEI_Value.Text != strExtendedInputs)
            {
                Console.WriteLine($"{DateTime.Now.ToString()} ::: dlgModelSpecificCommands::{nameof(tbEI_Value)} changed() => {strExtendedInputs}");
            }

            // From here on, the collected flags and strings are applied to the controls,
            // regardless of which branch produced them.
            uE(tbLoadbankInfo, strLoadbankInfo);

            // The locate button follows the paging flag, which comes from the model on TCP
            // loadbanks and from the version on gateways.
            btLocateUnit.Visible = enablePagingCommand;

            oocbMasterContactor.Visible = enableOperationalCommands;
            // lastEnabledState gates all the master contactor enable and button-visibility
            // settings, so a dialog-wide disable overrides the per-model flags.
            oocbMasterContactor.Enabled = (this.lastEnabledState && enableMasterContactorCommand);
            oocbMasterContactor.VisibleOffButton = (this.lastEnabledState && enableMasterContactorCommand);
            oocbMasterContactor.VisibleOnButton = (this.lastEnabledState && enableMasterContactorCommand);

            // The louver stop and timing controls need both the water-cooled flag, set only for
            // the DPSVelterexSEL model, and a TCP loadbank.
            btLouverStop.Visible = (this.lastEnabledState && enableVelterexWaterCooledSensors && enableLouverTiming);
            gbLouverTime.Visible = (this.lastEnabledState && enableVelterexWaterCooledSensors && enableLouverTiming);

            // The louver control is enabled only when control comes from IntelliTune. Its buttons
            // are only visible when the water-cooled flag is set.
            oocbLouver.Enabled = (this.lastEnabledState && enableLouverCommand);
            oocbLouver.VisibleOffButton = (this.lastEnabledState && enableVelterexWaterCooledSensors);
            oocbLouver.VisibleOnButton = (this.lastEnabledState && enableVelterexWaterCooledSensors);

            uE(gbExtendedInputs, strExtendedInputsFrameTitle);
            tbEI_Value.Visible = enableExtractedCommands;

            uE(gbSigmaGatewayInfo, $"Gateway Info: {strSigmaGatewayFrameTitle}");
            // The extended inputs text is passed to uE even when tbEI_Value was hidden just above.
            uE(tbEI_Value, strExtendedInputs);
            uE(tbSigmaGatewayInfo, strSigmaGateway.Trim());
            uE(tbSigmaChildInfo, strSigmaChildren.Trim());

            uE(gbSigmaChildInfo, strSigmaChildrenFrameTitle);


            // The ohm meter over-voltage alarm bit disables all three measure buttons and shows
            // the warning picture and label.
            bool wetResist = currentAlarmBits.IsSet(SoftAlarmBitMask.OhmMeterAtOverVoltage);
            btMeasureAB.Enabled = !wetResist;
            btMeasureBC.Enabled = !wetResist;
            btMeasureCA.Enabled = !wetResist;
            pbOhmMeterOverVoltage.Visible = wetResist;
            lblOhmsMeterOverVoltage.Visible = wetResist;

            uE(tbOhmInformation, strOhmInformation);

            // Shed and pick load are hidden only for the OhmsMeter model.
            btShedLoad.Visible = !enableOhmsMeterDPSCommands;
            btPickLoad.Visible = !enableOhmsMeterDPSCommands;


            uE(gbLargePower, strLargePowerTitle);
            uE(gbLargeVoltage, strLargeVoltageTitle);
            uE(gbLargeAmps, strLargeAmpsTitle);

            // The first large value is always centred with a 3D border before its text is set.
            lblLargeValue1.TextAlign = ContentAlignment.MiddleCenter;
            lblLargeValue1.BorderStyle = BorderStyle.Fixed3D;

            uE(lblLargeValue1, strLargePower);
            uE(lblLargeValue2, strLargeVoltage);
            uE(lblLargeValue3, strLargeAmps);

            uE(lblVoltageTriple, strVoltageTriple);
            uE(lblAmpsTriple, strAmpsTriple);
            uE(lblPowerTriple, strPowerTriple);
            uE(lblFrequency, strFrequency);
            uE(lblPowerFactor, strPowerFactor);

            // These five buttons are shown by enableSigmaSpecificCommands and disabled while
            // BusyDoingSigmaTask is set. Visibility and enabled state are decided separately.
            Button[] aryButtons = { btSigmaSetMode3P, btSigmaSetOperatingMatch, btSigmaSetOperatingManual, btSetSigmaOperating480, btSetSigmaOperating240 };

            foreach (Button tsb in aryButtons)
            {

                tsb.Visible = enableSigmaSpecificCommands;

            }

            tbSigmaOperatingVoltage.Visible = enableSigmaSpecificCommands;
            gbSigmaOperatingTAP.Enabled = enableSigmaSpecificCommands;

            // Scan is visible only on a connected gateway, but is disabled while a Sigma task is
            // running. The refresh-children button is hidden outright during a task.
            btSigmaScan.Enabled = !BusyDoingSigmaTask;
            btSigmaScan.Visible = enableSigmaScan;
            btSigmaRefreshChildren.Visible = !BusyDoingSigmaTask;

            foreach (Button tsb in aryButtons)
            {

                tsb.Enabled = !BusyDoingSigmaTask;

            }


            // Depends on the button's current Enabled state, so it only shows when something else
            // has enabled it and the user has the needed elevation.
            btSensorAdjustSelected.Visible = (btSensorAdjustSelected.Enabled && enableSensorCommandsAllowed);

            // The alarms button needs a connected socket, whatever the connection type.
            btAlarmsAll.Visible = enableAllCommandsPresent;


            //
            // Close or Open Tabs?
            //

            tac.DecideTabState(tabDPS, enableDPSCommands);
            // The water-cooled and sensor table tabs share one flag, so they always open or close
            // together.
            tac.DecideTabState(tabVelterexWaterCooled, containSensorCommands);
            tac.DecideTabState(tabSensorsTable, containSensorCommands);
            tac.DecideTabState(tabSigmaGateway, enableSigmaGateway);
            tac.DecideTabState(tabOhmMeter, enableOhmsMeterDPSCommands);
            tac.DecideTabState(tabEmuConfig, containEmu);

            //
            // Dummy Injection
            //

            if (colorTabControl1.TabPages.Count == 1)
            {

                // When colorTabControl1 holds a single page, tabDummy is passed to uE with an
                // empty string.
                uE(tabDummy, "");

            }

        }

        /// <summary>
        /// Pushes the gateway sensor readings into the gauges, the tank captions and the sensor table.
        /// </summary>
        /// <param name="ss"></param>
        /// <returns></returns>
        private bool Update_UISensorGauges(SigmaSensors ss)
        {

            // Returned at the end of the method.
            bool ExistingDataIssue = false;

            if (ss != null)
            {

                // The tank checks below index entries 6 and 7 directly, so the sensor array needs
                // at least eight entries.
                SigmaSingleSensor[] sss = ss.Sensors;

                // If either of entries 6 or 7 has a sensor type, the second vessel group box is
                // shown.
                bool tankOnePresent = (sss[6].SensorType != SigmaSensorType.NotAvailable);
                bool tankTwoPresent = (sss[7].SensorType != SigmaSensorType.NotAvailable);

                gbWaterCooledVessel2.Visible = (tankOnePresent || tankTwoPresent);

                // Each array index is also the gauge tag index and the SensorIDX used to find
                // table rows, so all three must line up.
                for (int i = 0; i < sss.Length; i++)
                {
                    SigmaSingleSensor sss1 = sss[i];


                    double theValue = sss1.Value;

                    // A missing sensor is passed to the gauge as NaN. Because any comparison with
                    // NaN is false, such a sensor never gets the empty-pipe caption.
                    if (sss1.SensorType == SigmaSensorType.NotAvailable)
                    {

                        theValue = double.NaN;

                    }

                    // A null tag skips both the gauge update and the table update for that index.
                    LoadBankUI.Gauges.SensorGaugeTag mt = arySensorGaugeTags[i];

                    if (mt != null)
                    {

                        mt.UpdateValue(theValue);

                        bool isFlowOrTankSensor = false;


                        // A flow sensor can be recognised by the tag's sensor config. Otherwise
                        // the tag's gateway sensor type is checked for flow rate or tank pressure.
                        if (mt.SCI != null && mt.SCI.SensorType == SupportedSensorType.FlowRateStandard
                            )
                        {

                            isFlowOrTankSensor = true;

                        }
                        else if (mt.sss != null && (mt.sss.SensorType == SigmaSensorType.FlowRateStandard || mt.sss.SensorType == SigmaSensorType.TankPressure))
                        {

                            isFlowOrTankSensor = true;

                        }


                        if (isFlowOrTankSensor)
                        {

                            // A reading above OPTION_EmptyTankValue marks the vessel as an empty
                            // pipe. For example, any value greater than that option adds " *Empty
                            // Pipe*" to the caption.
                            bool vesselEmpty = theValue > OPTION_EmptyTankValue;

                            //
                            // Label Updates
                            //

                            if (mt.NiceName.StartsWith("Tank1 Pressure"))
                            {

                                // The tank caption is chosen by the tag's NiceName prefix. Names
                                // matching neither prefix leave both captions unchanged.
                                uE(gbWaterCooledVessel1, $"Tank 1{(vesselEmpty ? " *Empty Pipe*" : "")}");


                            }
                            else if (mt.NiceName.StartsWith("Tank2 Pressure"))
                            {

                                uE(gbWaterCooledVessel2, $"Tank 2{(vesselEmpty ? " *Empty Pipe*" : "")}");


                            }

                        }


                        //
                        // Updating the table.
                        //

                        foreach (DataRow dr in dtBaseSensors.Select("SensorIDX = " + i))
                        {


                            // Compares the boxed gauge value with the cell using object Equals, so
                            // a row is only written when the value differs, including when the
                            // types differ.
                            if (!mt.oGauge.Value.Equals(dr["Value"]))
                            {

                                dr["Value"] = mt.oGauge.Value;

                            }

                        }

                    }

                }

            }

            // The gauges, captions and table have all been updated before this returns.
            return ExistingDataIssue;

        }

        #endregion

    }

}
