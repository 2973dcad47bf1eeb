/*
 * Lets the user edit a loadbank configuration on this dialog and writes it to the connected unit
 * through lttc. Mouse-down handlers on text boxes open the text prompt myIB or the numeric prompt
 * myNIB. The entered value is limited, rounded and written back into the box. Text changes then
 * re-run UpdateCapacityLabel, which builds storage from the boxes and sums the power of each tap.
 * FillInFromTapNameAndStorage works the other way: it fills the switch, tap and name boxes from a
 * TapAndNameStorage and enables or colours them by hardware model. btOK_Click_old checks the
 * selections, puts the connection into synchronous mode, sends the config, switch storage and
 * optional sensor config in that order, reads them back, and then restores asynchronous mode.
 */
using LoadBankUI.Dialogs;
using RxMS.Dialogs;
using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LoadBankUI
{
    public partial class dlgLoadBankConfig : dlgRxBase
    {
        #region Main Setup / Fill In

        /// <summary>
        /// Collects every validation problem into one message. Only when all checks pass does it
        /// send the settings and close the dialog with OK. Otherwise the dialog stays open and
        /// shows the collected messages in a "Failed To Save" box.
        /// </summary>
        private void btOK_Click_old(object sender, EventArgs e)
        {
            var strBulkResultsString = "";
            SupportedHWConfigs UI_model = GetSelectedModelAsENUM();
            var UI_device = GetVal(ddlPowerMeter, PowerMeterTypeEnum.None);
            var UI_baud = GetVal(ddlBaudRate_COMA, UARTBaudRateEnum.Auto);
            var UI_stop_bits = GetVal(ddlStopBits_COMA, UARTStopBitsEnum.None);

            // Enum.IsDefined is false for any numeric value with no named member, so each flag
            // catches a dropdown value that is not one of the enum's listed options.
            var isPowerDefined = Enum.IsDefined(typeof(PowerMeterTypeEnum), UI_device);
            var isBaudDefined = Enum.IsDefined(typeof(UARTBaudRateEnum), UI_baud);
            var isStopDefined = Enum.IsDefined(typeof(UARTStopBitsEnum), UI_stop_bits);
            // A model value of -1 counts as no model chosen.
            var isFINALModelSelected = (int)UI_model != -1;

            // Each failed check appends its own line, so several problems are reported together in
            // one box.
            if (!isFINALModelSelected)
            {
                strBulkResultsString += "Need to select a valid/supported Model Type.\r\n";
            }
            if (!isPowerDefined)
            {
                strBulkResultsString += "Need to select a valid/supported Power Meter Type.\r\n";
            }
            if (!isBaudDefined)
            {
                strBulkResultsString += "Need to select a valid/supported Baud Rate.\r\n";
            }
            if (!isStopDefined)
            {
                strBulkResultsString += "Need to select a valid/supported Stops Bits.\r\n";
            }
            // A save needs a parsed config already read from the unit, a chosen model, a defined
            // power meter and defined baud and stop bits.
            var okToSave = (lttc != null && lttc.LastConfig != null && lttc.LastConfig.ValidParse== ValidParseEnum.Valid) &&
                (isFINALModelSelected && isPowerDefined && isBaudDefined && isStopDefined);

            if (okToSave)
            {
                var strBulkConfigString = "";
                // The last config read from the unit is passed in as the base for the values taken
                // from the UI. The out string is not read again in this method.
                var toSave = CreateLBCFromUI(lttc.LastConfig, out strBulkConfigString);
                var isValid = toSave.ValidParse == ValidParseEnum.Valid;
                // The model stored in the built config picks the hardware entry. That entry
                // decides below whether switch values are taken from the UI and which name is
                // logged.
                var confForModel = aHardwareConfig.GetAConfigFromModelIndex(toSave.Model);

                if (isValid)
                {
                    // The connection stays synchronous for the whole send and read-back sequence.
                    // It is set back to asynchronous at the end of this branch whether
                    // SetLoadbankConfig succeeded or failed, and this still runs after Close() on
                    // the success path.
                    lttc.SetSocketStyle(isASync: false);
                    Thread.Sleep(10);
                    Thread.Sleep(10);
                    Thread.Sleep(10);
                    // Lets the UI process pending messages before the blocking calls that follow.
                    Application.DoEvents();
                    var rsReturnedSetLoadbankConfig = ResultStatus.NoError;
                    var rsReturnedSetStorageSetSwitchValues = ResultStatus.NoError;
                    // Starts as an error value and keeps it when the sensor step is skipped for
                    // models without that feature.
                    var rsReturnedSetPeriphSensorConfig = ResultStatus.UnknownError_Negative10;
                    rsReturnedSetLoadbankConfig = lttc.SetLoadbankConfig(toSave);
                    Console.WriteLine($"{DateTime.Now.ToString()} ::: SetLoadbankConfig(Model={toSave.Model.ToString()}) = {rsReturnedSetLoadbankConfig.ToString()}");
                    // OperationCancelled is handled like NoError here: the switch storage and
                    // sensor steps still run and the dialog closes with OK.
                    if (rsReturnedSetLoadbankConfig == ResultStatus.NoError || rsReturnedSetLoadbankConfig == ResultStatus.OperationCancelled)
                    {
                        var sb = new StringBuilder("");
                        sb.AppendLine();
                        sb.AppendLine("Configs have been sent down to loadbank.");
                        sb.AppendFormat("(Set Config Result: {0})", rsReturnedSetLoadbankConfig).AppendLine();

                        Thread.Sleep(10);
                        var loadbankName = confForModel.Name;

                        // The default storage has every byte set to 0xff. Only models whose switch
                        // values come from the UI replace it with storage built from the text
                        // boxes, so every other model is sent the 0xff-filled block.
                        var stsToUse = new ArbitraryStorage();
                        stsToUse.WipeData(0xff);
                        if (confForModel.SwitchValuesComesFrom == ValueComesFrom.UI)
                        {
                            stsToUse = CreateStorageFromUI(confForModel);
                            // The log line uses the model name typed into the built storage
                            // instead of the hardware entry's name.
                            loadbankName = ((TapAndNameStorage)stsToUse).LoadbankModelName;
                        }
                        rsReturnedSetStorageSetSwitchValues = lttc.SetArbitraryStorage(stsToUse);
                        Console.WriteLine(DateTime.Now.ToString() + " ::: SetArbitraryStorage(" + stsToUse?.StoredInBytesType.ToString() + ", '" + loadbankName + "') = " + rsReturnedSetStorageSetSwitchValues.ToString());
                        sb.AppendFormat("(Set SwitchValues Result: {0})", rsReturnedSetStorageSetSwitchValues).AppendLine();

                        Thread.Sleep(10);
                        var lbStr = new ArbitraryStorage();
                        var rsReturnedGetArbatraryStorage = lttc.GetArbitraryStorage(out lbStr);

                        var lsc_obj_to_save = abaseSensorStruct.BlankConfig();
                        // Feature support is checked against lttc.LastModel, the model last read
                        // from the unit, not against toSave.Model.
                        var canUseSensorConfigs = aHardwareConfig.CanUseThisFeature(lttc.LastModel, aHardwareConfig.FeatureEnum.UseSensorConfigPayloads);
                        if (canUseSensorConfigs)
                        {
                            lsc_obj_to_save = CreateSensorConfigFromUI();
                            // The version is set to 0 before sending.
                            lsc_obj_to_save.Version = 0;
                            rsReturnedSetPeriphSensorConfig = lttc.SetPeriphSensorConfig(lttc._sockASYNC, lsc_obj_to_save);
                            // Retries only once, after 200 ms. The second result is the one
                            // reported.
                            if (rsReturnedSetPeriphSensorConfig != ResultStatus.NoError)
                            {
                                Thread.Sleep(200);
                                Console.WriteLine($"{DateTime.Now.ToString()} ::: Retry SetPeriphSensorConfig() from {rsReturnedSetPeriphSensorConfig.ToString()}");
                                rsReturnedSetPeriphSensorConfig = lttc.SetPeriphSensorConfig(lttc._sockASYNC, lsc_obj_to_save);
                            }
                            sb.AppendFormat("(Set SensorConfig Result: {0})", rsReturnedSetPeriphSensorConfig).AppendLine();

                            Thread.Sleep(10);
                        }

                        sb.AppendLine().AppendLine();
                        sb.AppendLine("Please reboot to apply changes.");

                        // The summary lists each step's result, for example "(Set Config Result:
                        // NoError)", followed by a reboot reminder.
                        myMsgBox.ShowDialog(this, sb.ToString(), "Saving...", ok: false, error: false);

                        //Verify:
                        LoadbankModelData lmsd_tempReadBack = new LoadbankModelData();
                        // The read-back overwrites toSave with the unit's stored config. Failures
                        // here are only written to the console, and the dialog still closes with
                        // OK.
                        var rsReturnedGetLoadbankConfig = lttc.GetLoadbankConfig(out toSave);
                        var rsReturnedGetModelData = lttc.GetModelData(out lmsd_tempReadBack);
                        if (rsReturnedGetLoadbankConfig != ResultStatus.NoError || rsReturnedGetModelData != ResultStatus.NoError)
                        {
                            Console.WriteLine($"{DateTime.Now.ToString()} ::: rsReturnedGetLoadbankConfig = {rsReturnedGetLoadbankConfig.ToString()}, rsReturnedGetModelData = {rsReturnedGetModelData.ToString()}");
                        }

                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        // Produces text such as "Could not save config." then "Result is: [n]
                        // Name" on the next line, with the numeric and named status.
                        strBulkResultsString += string.Format("Could not save config.{0}Result is: [{1}] {2}{0}", Environment.NewLine, (int)rsReturnedSetLoadbankConfig, rsReturnedSetLoadbankConfig);
                    }
                    lttc.SetSocketStyle(isASync: true);
                    Thread.Sleep(10);
                }
                else
                {
                    // Reached when the config built from the UI does not parse as Valid.
                    strBulkResultsString += string.Format("Could not save config.{0}MAC Address does not appear to be valid.{0}", Environment.NewLine);
                }
            }// End working
            // Any message collected above shows the failure box.
            if (!string.IsNullOrEmpty(strBulkResultsString))
            {
                myMsgBox.ShowDialog(this, strBulkResultsString, "Failed To Save", ok: false, error: true);
            }
        }

        #region Prompters

        /// <summary>
        /// Returns the prompt's own result, or Cancel when tb is null. An OK with empty input and
        /// AcceptEmptyValue false leaves the box unchanged but still returns OK.
        /// </summary>
        private System.Windows.Forms.DialogResult StringPrompt(TextBox tb, string strMessage, string strTitle, bool AcceptEmptyValue, int MaxLength = 16)
        {
            var res = System.Windows.Forms.DialogResult.Cancel;
            if (tb != null)
            {
                var strCurrentValue = tb.Text ?? "";
                myIB.MaxLength = tb.MaxLength;
                // The MaxLength argument is the limit the prompt ends up with. It defaults to 16
                // when the caller passes none.
                myIB.MaxLength = MaxLength;
                res = myIB.ShowDialog(this, strMessage, strTitle, strCurrentValue, false);
                if (res == System.Windows.Forms.DialogResult.OK)
                {
                    var strInput = myIB.strResponse;
                    var okToSet = AcceptEmptyValue || !string.IsNullOrEmpty(strInput);
                    if (okToSet)
                    {
                        tb.Text = strInput;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Whole numbers only (the prompt takes no decimal point), clamped to [MinValue, MaxValue].
        /// With 2..3600, "1" becomes "2" and "5000" becomes "3600". Input uint.TryParse rejects
        /// writes "0", which is not clamped.
        /// </summary>
        private void NumericTimePrompt(TextBox tb, string strTitle, string strMessage, uint MaxValue, uint MinValue)
        {
            var strCurrentValue = tb?.Text ?? "";
            myNIB.AllowDash = false;
            myNIB.AllowDecimal = false;
            var res = myNIB.ShowDialog(this, strMessage, strTitle, strCurrentValue, showBlanks: false);
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                var strInput = myNIB.strResponse;
                uint dataIn = 0;
                if (tb!=null && !string.IsNullOrEmpty(strInput))
                {
                    if(uint.TryParse(strInput, out dataIn))
                    {
                        dataIn = Math.Min(dataIn, MaxValue);
                        dataIn = Math.Max(dataIn, MinValue);
                    }
                    // Runs only when the answer is non-empty, so an OK with an empty answer leaves
                    // the box as it was.
                    tb.Text = dataIn.ToString() ?? "";
                }
            }
            // Clears any selection and puts the caret at the start. The null-conditional call also
            // handles a missing sender.
            tb?.Select(0, 0);
        }

        /// <summary>
        /// Takes decimal numbers but no dash, so negatives cannot be typed. On OK the value is
        /// raised to at least 0, lowered to at most 6553.5 when DoMaxValueCheck is set, and rounded
        /// to two places. For example, "7000.456" becomes 6553.5 with the check and 7000.46 without
        /// it.
        /// </summary>
        private void NumericSwitchPrompt(TextBox tb, string strTitle, string strMessage, bool DoMaxValueCheck = true)
        {
            var strCurrentValue = tb?.Text ?? "";
            double dataIn = 0;
            double MaxValue = 6553.5;
            double MinValue = 0;
            myNIB.AllowDash = false;
            myNIB.AllowDecimal = true;
            var res = myNIB.ShowDialog(this, strMessage, strTitle, strCurrentValue, showBlanks: false);
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                var strInput = myNIB.strResponse;
                if (tb != null && !string.IsNullOrEmpty(strInput))
                {
                    if (double.TryParse(strInput, out dataIn))
                    {
                        dataIn = Math.Max(dataIn, MinValue);
                        if (DoMaxValueCheck)
                        {
                            dataIn = Math.Min(dataIn, MaxValue);
                        }
                    }
                }
                // Sits outside the parse checks, so an OK with an empty or unparseable answer
                // writes "0" into the box.
                tb.Text = Math.Round(dataIn, 2).ToString();
            }
            tb?.Select(0, 0);
        }

        #endregion Prompters

        #endregion Main Setup / Fill In

        #region Event Methods

        #region Config Line Items
        private void btEditMAC_Click(object sender, EventArgs e)
        {
            // Uses the box's own MaxLength as the limit and does not accept an empty address.
            StringPrompt(tbMACAddress, "Set MAC Address", "MAC Address", false, tbMACAddress.MaxLength);
        }

        private void tbSerialNumber_MouseDown(object sender, MouseEventArgs e)
        {
            StringPrompt(tbRxSerialNumber, "Set " + strSNTitle, strSNTitle, false);
        }

        private void tbChildSerialNumber_MouseDown(object sender, MouseEventArgs e)
        {
            // Unlike the main serial number, the child serial number may be set to empty.
            StringPrompt(tbChildSerialNumber, "Set Child " + strSNTitle, strSNTitle, true);
        }

        private void tbLoadbankModelName_MouseDown(object sender, MouseEventArgs e)
        {
            StringPrompt(tbLoadbankModelName, "Set Loadbank Model Name", "Model Name", false);
        }

        /// <summary>
        /// The message names the text of the box's parent control, for example "Set kW for"
        /// followed by that group's title.
        /// </summary>
        private void SwitchSetting_MouseDown_KW(object sender, MouseEventArgs e)
        {
            var tb = sender as TextBox;
            var strMessage = "Set " + "kW" + " for " + tb?.Parent?.Text;
            NumericSwitchPrompt(tb, "kW", strMessage);
        }

        /// <summary>
        /// Both change handlers hand off to UpdateCapacityLabel, which returns at once unless
        /// updates are allowed and none is already running.
        /// </summary>
        private void SwitchSetting_TextChanged(object sender, EventArgs e)
        {
            UpdateCapacityLabel();
        }

        private void TapVoltageFrequency_TextChanged(object sender, EventArgs e)
        {
            UpdateCapacityLabel();
        }
        /// <summary>
        /// Formats one tap as volts and hertz rounded to whole numbers, then VA, W and VAR via
        /// UNITS.DoubleToSIUnit. For example, 479.6 V at 60 Hz starts "480V@60Hz [".
        /// </summary>
        private static string PowerTriangleAsTapString(PowerTriangle pt)
        {
            var sb = new StringBuilder("");//RxMS.Loadbank.PowerTriangle
            sb.AppendFormat("{0:0}V@{1:0}Hz ", pt.SystemVolts, pt.Frequency);
            sb.AppendFormat("[{0}] => ", UNITS.DoubleToSIUnit(pt.VA, 0, "VA", 2, true));
            sb.AppendFormat("{0} / ", UNITS.DoubleToSIUnit(pt.W, 0, "W", 2, true));
            sb.AppendFormat("{0}", UNITS.DoubleToSIUnit(pt.VAR, 0, "VAR", 2, true));
            return sb.ToString();
        }
        /// <summary>
        /// The AlreadyUpdating flag makes a call that arrives while one is running return without
        /// work. AllowedToUpdateCap gates the update as a whole.
        /// </summary>
        private void UpdateCapacityLabel()
        {
            if (AllowedToUpdateCap && !AlreadyUpdating)
            {
                AlreadyUpdating = true;
                var strCap = "";
                var UI_model = GetSelectedModelAsENUM();
                var confForModel = aHardwareConfig.GetAConfigFromModelIndex((int)UI_model);
                // For models whose switch values come from the UI, the label shows one summed line
                // per tap built from the current box values. Other models show the model's own
                // computed capacity for tap position 0.
                if (confForModel.SwitchValuesComesFrom == ValueComesFrom.UI)
                {
                    var tempStorage = CreateStorageFromUI(confForModel);
                    var tempTaps = tempStorage.TheTaps;
                    for (var i = 0; i < tempTaps.Count; i++)
                    {
                        var tapDef = tempTaps[i];
                        var volts = tapDef.Voltage;
                        var freq = tapDef.Frequency;

                        // Each tap starts from a triangle with zero power at that tap's voltage
                        // and frequency.
                        var powerTrianger = new PowerTriangle(0, 0, volts, freq);
                        for (var j = 0; j < tapDef.Values.Count; j++)
                        {
                            var tempPair = tapDef.Values[j];
                            var t_w = tempPair.W_Value;
                            var t_var = tempPair.VAR_Value;
                            // Each switch's W and VAR pair becomes a triangle at the tap's voltage
                            // and frequency, and is added to the running total with the
                            // PowerTriangle + operator.
                            var forTri = PowerTriangle.CreateFromWAndVAR(volts, freq, t_w, t_var);
                            if (powerTrianger == null)
                            {
                                powerTrianger = forTri;
                            }
                            else
                            {
                                powerTrianger += forTri;
                            }
                        }
                        if (powerTrianger != null)
                        {
                            // One line per tap, so a two-tap storage gives a two-line label.
                            strCap += PowerTriangleAsTapString(powerTrianger) + "\r\n";
                        }
                        else
                        {
                            strCap += "";
                        }
                    }
                }
                else
                {
                    var forTri = confForModel.GetComputedTapPositionCapacityBase(0);
                    strCap = PowerTriangleAsTapString(forTri) + "\r\n";
                }
                cE(lblCapacity, strCap);
                AlreadyUpdating = false;
            }
        }

        private void ZoneCoilMS_MouseDown_KW(object sender, MouseEventArgs e)
        {
            var tb = sender as TextBox;
            var strTitle = "Time in Milliseconds (Max: " + MaxCoilTimingsValue.ToString() + ")";
            var strMessage = "Set millisecond timing for " + tb?.Parent?.Text;

            // Milliseconds from 0 up to MaxCoilTimingsValue, whole numbers only.
            NumericTimePrompt(tb, strTitle, strMessage, MaxCoilTimingsValue, MinValue: 0);
        }

        private void tbMaxCurrentValue_MouseDown(object sender, MouseEventArgs e)
        {
            var tb = sender as TextBox;
            var strMessage = "Set " + "Amps" + " for " + tb?.Parent?.Text;
            // Amps, kW limits, percentages and tap volts or hertz are bounded only below at 0,
            // with no upper limit.
            NumericSwitchPrompt(tb, "Amps", strMessage, DoMaxValueCheck: false);
        }

        private void tbKWLimt_MouseDown(object sender, MouseEventArgs e)
        {
            var tb = sender as TextBox;
            var strMessage = "Set " + "kW" + " for " + tb?.Parent?.Text;
            NumericSwitchPrompt(tb, "kW", strMessage, DoMaxValueCheck: false);
        }

        private void tbOverVoltPercent_MouseDown(object sender, MouseEventArgs e)
        {
            var tb = sender as TextBox;
            // The hint tells the user that "5" means 5 percent, not 0.05.
            var strMessage = "Set " + "%" + " for " + tb?.Parent?.Text + "\r\n(\"5\" is 5%)";
            NumericSwitchPrompt(tb, "%", strMessage, DoMaxValueCheck: false);
        }

        private void tbOverPowerPercent_MouseDown(object sender, MouseEventArgs e)
        {
            var tb = sender as TextBox;
            var strMessage = "Set " + "%" + " for " + tb?.Parent?.Text + "\r\n(\"5\" is 5%)";
            NumericSwitchPrompt(tb, "%", strMessage, DoMaxValueCheck: false);
        }

        /// <summary>
        /// Finds which of the four tap boxes raised the event. Any other sender is prompted with
        /// "Tap" and the unit "-?-".
        /// </summary>
        private void TapVoltageFrequency_MouseDown(object sender, MouseEventArgs e)
        {
            var tb = sender as TextBox;
            var strTap = "Tap";
            var strUnit = "-?-";
            if (tb == tbTap0Voltage)
            {
                strTap = "Tap 0";
                strUnit = "Volts";
            }
            else if (tb == tbTap1Voltage)
            {
                strTap = "Tap 1";
                strUnit = "Volts";
            }
            else if (tb == tbTap0Frequency)
            {
                strTap = "Tap 0";
                strUnit = "Hz";
            }
            else if (tb == tbTap1Frequency)
            {
                strTap = "Tap 1";
                strUnit = "Hz";
            }
            var strMessage = "Set " + strUnit + " for " + strTap;
            NumericSwitchPrompt(tb, strUnit, strMessage, DoMaxValueCheck: false);
        }

        private void tbLogIntervalSeconds_MouseDown(object sender, MouseEventArgs e)
        {
            var tb = sender as TextBox;
            uint tempMin = 2;
            uint tempMax = 3600;
            var strTitle = "Time in Seconds (Max: " + tempMax.ToString() + ", Min: " + tempMin.ToString() + ")";
            var strMessage = "Set Seconds timing for " + tb?.Parent?.Text;

            // Log interval in whole seconds from 2 to 3600.
            NumericTimePrompt(tb, strTitle, strMessage, tempMax, tempMin);
        }

        #endregion Config Line Items

        #region Local Updates

        /// <summary>
        /// Fills in UI form TextBox values from TapAndNameStorage and a SupportedHWConfigs
        /// </summary>
        /// <param name="tns">Must directly match TYPE in switch on SupportedHWConfigs param</param>
        /// <param name="sHWC">Must directly match TYPE from TapAndNameStorage param</param>
        private void FillInFromTapNameAndStorage(TapAndNameStorage tns, SupportedHWConfigs sHWC)
        {
            Console.WriteLine("FillInFromTapNameAndStorage() for " + sHWC.ToString());
            // The model's hardware entry supplies the name label. The model value itself decides
            // below which switch groups are highlighted, how many A boxes are editable, and
            // whether anything may be edited.
            var confForModel = aHardwareConfig.GetAConfigFromModelIndex((int)sHWC);
            cE(lblModelName, confForModel.Name ?? "");
            bool t_canChangeValues = true;
            bool t_canChangeTap = true;
            bool t_canChangeName = true;
            string t_strMessage = "Please ensure correct values";
            Color UserAllowColor = Color.AliceBlue;
            // Holds one background colour per switch position for both the A and B rows. Entries
            // left unset stay at the default Color value.
            var t_col = new Color[16];

            // Each of these models marks specific switch positions with the highlight colour. The
            // same index is coloured in both rows at the end.
            if (sHWC == SupportedHWConfigs.ThreePhaseLoadbank_LL_New)
            {
                t_col[0] = UserAllowColor;
                t_col[1] = UserAllowColor;
            }
            if (sHWC == SupportedHWConfigs.ThreePhaseLoadbank_UCLA_New)
            {
                t_col[2] = UserAllowColor;
                t_col[3] = UserAllowColor;
            }
            if (sHWC == SupportedHWConfigs.USMC_XLR_200_460)
            {
                t_col[0] = UserAllowColor;
                t_col[1] = UserAllowColor;
                t_col[2] = UserAllowColor;
            }
            if (sHWC == SupportedHWConfigs.USMC_XLR_120_240)
            {
                t_col[0] = UserAllowColor;
                t_col[1] = UserAllowColor;
                t_col[2] = UserAllowColor;
            }
            if (sHWC == SupportedHWConfigs.USMC_XLR_400HZ)
            {
                t_col[0] = UserAllowColor;
                t_col[1] = UserAllowColor;
                t_col[2] = UserAllowColor;
            }

            // By default every A and B box may be editable. The two DPS-based models limit the
            // editable A boxes to their unlocked switch count.
            var maxSwapWidgetsAA = tbStepsA.Length;
            var maxSwapWidgetsAB = tbStepsB.Length;

            if (sHWC == SupportedHWConfigs.SinglePhaseLoadbank_1M_DualVolt_USMC)
            {
                maxSwapWidgetsAA = HardwareConfigs.DPSPatternSingleTapConfig.ModelUnLockedSwitchesA;
            }
            if (sHWC == SupportedHWConfigs.USMC_1M_UsesDPS)
            {
                maxSwapWidgetsAA = HardwareConfigs.DPSPattern1MConfig.ModelUnLockedSwitchesA;
            }
            // LC units and the ECU gateway lock the switch values, taps and name. Only the warning
            // text differs between them.
            if (sHWC == SupportedHWConfigs.PreLC_60HzNominal ||
                sHWC == SupportedHWConfigs.LC_7200_60HzNominal)
            {
                t_canChangeValues = false;
                t_canChangeTap = false;
                t_canChangeName = false;
                t_strMessage = "LC Units require fixed values";
            }
            if (sHWC == SupportedHWConfigs.ECUGateway)
            {
                t_canChangeValues = false;
                t_canChangeTap = false;
                t_canChangeName = false;
                t_strMessage = "ECU Gateway values come from ECU";
            }

            // Every switch box is reset to "0" and the name is cleared first, so no values from an
            // earlier model remain, even when tns is null.
            foreach (var t in tbStepsA)
            {
                cE(t, "0");
            }
            foreach (var t in tbStepsB)
            {
                cE(t, "0");
            }
            cE(tbLoadbankModelName, "");
            cE(lblSwitchWarning, t_strMessage);

            if (tns != null)
            {
                var baseColor = BackColor;
                // A boxes past the editable count are disabled and take the form's background
                // colour. B boxes only have their enabled state set.
                for (var i = 0; i < tbStepsA.Length; i++)
                {
                    tbStepsA[i].Enabled = i < maxSwapWidgetsAA && t_canChangeValues;
                    cBC(tbStepsA[i], i < maxSwapWidgetsAA ? Color.White : baseColor);
                }
                for (var i = 0; i < tbStepsB.Length; i++)
                {
                    tbStepsB[i].Enabled = i < maxSwapWidgetsAB && t_canChangeValues;
                }
                tbLoadbankModelName.Enabled = t_canChangeName;
                tbTap0Voltage.Enabled = t_canChangeTap;
                tbTap0Frequency.Enabled = t_canChangeTap;
                tbTap1Voltage.Enabled = t_canChangeTap;
                tbTap1Frequency.Enabled = t_canChangeTap;

                gbSwitchSettings.Visible = true;

                cE(tbLoadbankModelName, tns.LoadbankModelName);

                // These defaults are what the tap boxes show when the storage holds too few taps
                // or a storage type not handled below.
                string strTap0Volts = "480";
                string strTap0Freq = "60";
                string strTap1Volts = "240";
                string strTap1Freq = "60";
                var BGColor0 = tbTap0Voltage.Parent.BackColor;
                var BGColor1 = tbTap1Voltage.Parent.BackColor;
                // A tap missing from the storage turns its voltage and frequency boxes white.
                // Present taps take their panel's background colour.
                if (tns.TheTaps.Count < 2)
                {
                    BGColor1 = Color.White;
                }
                if (tns.TheTaps.Count < 1)
                {
                    BGColor0 = Color.White;
                }

                cBC(tbTap0Voltage, BGColor0);
                cBC(tbTap0Frequency, BGColor0);
                cBC(tbTap1Voltage, BGColor1);
                cBC(tbTap1Frequency, BGColor1);

                // Single-tap storage types hide the second tap panel, the divider line and every B
                // switch box.
                if (tns.StorageType == ArbitraryStorageTypeEnum.TypeSingleTapWPairs ||
                    tns.StorageType == ArbitraryStorageTypeEnum.TypeSingleTapWPairs_AndElapsedTime ||
                    tns.StorageType == ArbitraryStorageTypeEnum.TypeSingleTapWPairs_AndECUGateway)
                {
                    if (tns.TheTaps.Count > 0)
                    {
                        strTap0Volts = tns.TheTaps[0].dVoltage.ToString() ?? "";
                        strTap0Freq = tns.TheTaps[0].dFrequency.ToString() ?? "";
                    }
                    tbTap0Voltage.BackColor = BGColor0;
                    lblHorizontalLine.Visible = false;
                    pnTap1.Visible = false;
                    var indexOfKW = 0;
                    var strUnit = "kW";
                    // kVAR is shown only when the storage holds kVAR and not kW. Index 1 of each
                    // GetKValue pair is then read instead of index 0.
                    if (tns.storeKVAR && !tns.storeKW)
                    {
                        strUnit = "kVAR";
                        indexOfKW = 1;
                    }
                    cE(lblSwitchSettingsUnit, strUnit);

                    // Switch boxes at positions at or beyond SwitchesPerTap are hidden and
                    // disabled.
                    var maxSwitch = tns.SwitchesPerTap;

                    var dt0 = tns.TheTaps.Count > 0 ? tns.TheTaps[0] : null;

                    for (var i = 0; i < tbStepsA.Length; i++)
                    {
                        if (i < maxSwitch)
                        {
                            // A missing tap gives 0.0 for every box.
                            var v = dt0?.GetKValue(i)[indexOfKW] ?? 0.0;
                            cE(tbStepsA[i], v.ToString() ?? "");
                            tbStepsA[i].Parent.Enabled = true;
                            tbStepsA[i].Parent.Visible = true;
                        }
                        else
                        {
                            tbStepsA[i].Parent.Enabled = false;
                            tbStepsA[i].Parent.Visible = false;
                        }
                    }
                    for (var i = 0; i < tbStepsB.Length; i++)
                    {
                        tbStepsB[i].Parent.Enabled = false;
                        tbStepsB[i].Parent.Visible = false;
                    }
                }
                else if (tns.StorageType == ArbitraryStorageTypeEnum.TypeDoubleTapWPairs ||
                    tns.StorageType == ArbitraryStorageTypeEnum.TypeTripleTapWPairs ||
                    tns.StorageType == ArbitraryStorageTypeEnum.TypeDoubleTapWPairs_AndElapsedTime ||
                    tns.StorageType == ArbitraryStorageTypeEnum.TypeTripleTapWPairs_AndECUGateway ||
                    tns.StorageType == ArbitraryStorageTypeEnum.TypeDoubleTapWPairs_AndECUGateway)
                {
                    if (tns.TheTaps.Count > 0)
                    {
                        strTap0Volts = tns.TheTaps[0].dVoltage.ToString() ?? "";
                        strTap0Freq = tns.TheTaps[0].dFrequency.ToString() ?? "";
                    }
                    if (tns.TheTaps.Count > 1)
                    {
                        strTap1Volts = tns.TheTaps[1].dVoltage.ToString() ?? "";
                        strTap1Freq = tns.TheTaps[1].dFrequency.ToString() ?? "";
                    }
                    lblHorizontalLine.Visible = tns.TheTaps.Count > 1;
                    pnTap1.Visible = tns.TheTaps.Count > 1;

                    var indexOfKW = 0;
                    var strUnit = "kW";
                    if (tns.storeKVAR && !tns.storeKW)
                    {
                        strUnit = "kVAR";
                        indexOfKW = 1;
                    }
                    cE(lblSwitchSettingsUnit, strUnit);

                    var maxSwitch = tns.SwitchesPerTap;

                    var dt0 = tns.TheTaps.Count > 0 ? tns.TheTaps[0] : null;
                    var dt1 = tns.TheTaps.Count > 1 ? tns.TheTaps[1] : null;

                    for (var i = 0; i < tbStepsA.Length; i++)
                    {
                        if (i < maxSwitch)
                        {
                            var v = dt0?.GetKValue(i)[indexOfKW] ?? 0.0;
                            cE(tbStepsA[i], v.ToString() ?? "");
                            tbStepsA[i].Parent.Enabled = true;
                            tbStepsA[i].Parent.Visible = true;
                        }
                        else
                        {
                            tbStepsA[i].Parent.Enabled = false;
                            tbStepsA[i].Parent.Visible = false;
                        }
                    }

                    for (var i = 0; i < tbStepsB.Length; i++)
                    {
                        if (i < maxSwitch)
                        {
                            var v = dt1?.GetKValue(i)[indexOfKW] ?? 0.0;
                            cE(tbStepsB[i], v.ToString() ?? "");
                            tbStepsB[i].Parent.Enabled = true;
                            tbStepsB[i].Parent.Visible = true;
                        }
                        else
                        {
                            tbStepsB[i].Parent.Enabled = false;
                            tbStepsB[i].Parent.Visible = false;
                        }
                    }
                }
                // Written after both branches, so tap values outside either branch's type list
                // keep the 480/60/240/60 defaults.
                cE(tbTap0Voltage, strTap0Volts);
                cE(tbTap0Frequency, strTap0Freq);
                cE(tbTap1Voltage, strTap1Volts);
                cE(tbTap1Frequency, strTap1Freq);
            }
            else
            {
                // Without storage the switch group is hidden and the first two switch positions
                // are marked red.
                t_col[0] = Color.Red;
                t_col[1] = Color.Red;
                gbSwitchSettings.Visible = false;
            }

            // Both rows have 16 group boxes, matching the 16 colour entries, so index i colours
            // switch i in the A row and the B row.
            var wigsA = new System.Windows.Forms.GroupBox[] { gbSwitch1, gbSwitch2, gbSwitch3, gbSwitch4, gbSwitch5, gbSwitch6, gbSwitch7, gbSwitch8, gbSwitch9, gbSwitch10, gbSwitch11, gbSwitch12, gbSwitch13, gbSwitch14, gbSwitch15, gbSwitch16 };
            var wigsB = new System.Windows.Forms.GroupBox[] { gbSwitchB1, gbSwitchB2, gbSwitchB3, gbSwitchB4, gbSwitchB5, gbSwitchB6, gbSwitchB7, gbSwitchB8, gbSwitchB9, gbSwitchB10, gbSwitchB11, gbSwitchB12, gbSwitchB13, gbSwitchB14, gbSwitchB15, gbSwitchB16 };

            for (var i = 0; i < t_col.Length; i++)
            {
                if (i < wigsA.Length)
                {
                    cBC(wigsA[i], t_col[i]);
                }
                if (i < wigsB.Length)
                {
                    cBC(wigsB[i], t_col[i]);
                }
            }
        }

        #endregion Local Updates

        #endregion Event Methods
    }
}
