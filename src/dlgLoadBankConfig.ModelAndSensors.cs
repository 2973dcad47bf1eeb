/*
 * Maps a picked prebuilt load bank model onto the configuration dialog, reacts to changes in the
 * model tree, colours controls whose values differ from their baselines, and edits the sensor
 * configuration tree through a child dialog. When a model node is selected, the BeforeSelect
 * handler may ask to reset the sensor tree or cancel the change. The AfterSelect handler then runs
 * SetUIToMatch, which fills the switch, limit and alarm fields and sets the tab states, and then
 * ColorizeUIForNonDefaultItems. SetUIToMatch raises AutomatedSystemIsMakingChanges while it fills
 * fields, so the change handlers it triggers skip colouring until it finishes. _lastPickedCM and
 * the connected unit's last config, model and sensor data are the baselines for the comparisons.
 */
namespace LoadBankUI
{
    using RxMS.CustomControls;
    using RxMS.Loadbank;
    using RxMS.Loadbank.Extracted;
    using System;
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.Linq;
    using System.Resources;
    using System.Text;
    using System.Web;
    using System.Windows.Forms;
    using LoadBankUI.Dialogs;
    using static RxMS.Loadbank.aHardwareConfig;
    using static RxMS.Loadbank.SwitchEnableStates;
    using static LoadBankUI.Nodes.LoadbankDetails;
    public partial class dlgLoadBankConfig : dlgRxBase
    {
        /// <summary>
        /// A null model falls back to INVALID_CONFIG, the LPM_TIPPLER_SHUNT meter, zero amp and kW
        /// limits, the class-wide over-voltage percent and four zero alarm configs, so clearing the
        /// tree selection still leaves a consistent form.
        /// </summary>
        private void SetUIToMatch(CustomPreBuiltModel cmPassedIn)
        {
            // Capacity updates stay off until every field is filled, and UpdateCapacityLabel then
            // runs once. The automation flag makes ColorizeUIForNonDefaultItems a no-op for every
            // change event that the cE, SetVal and Set_uiAC calls below raise.
            AllowedToUpdateCap = false;
            AutomatedSystemIsMakingChanges = true;

            // ColorizeUIForNonDefaultItems compares the power meter against this model, so it must
            // be stored before any control changes.
            _lastPickedCM = cmPassedIn;

            StringBuilder sbInfo = new StringBuilder("");

            SupportedHWConfigs passedInModelNumber = SupportedHWConfigs.INVALID_CONFIG;
            TapAndNameStorage pickedABS = null;
            PowerMeterTypeEnum ePowerMeterTypePassedIn = PowerMeterTypeEnum.LPM_TIPPLER_SHUNT;
            uint uiAmpLimit = 0;
            uint uiKWLimit = 0;
            uint uiOverVoltPercent = aHardwareConfig.ui16OverVoltPercent;
            ushort uiOverPowerPercent = 0;
            ushort uiAlarmsDontReturnLoad = 0;
            // These stay zero unless the model sets FLAG_PayAttentionToAlarmConfig, so the alarm
            // drop-downs are reset rather than left from the previous model.
            ushort[] arrayAlarmsConfigs = new ushort[4];
            bool bContainsOHPU = false;
            if (cmPassedIn != null)
            {
                passedInModelNumber = cmPassedIn.Model;
                pickedABS = cmPassedIn.ABS;
                ePowerMeterTypePassedIn = cmPassedIn.PowerMeter;
                uiAmpLimit = cmPassedIn.AmpLimit;
                uiOverVoltPercent = cmPassedIn.OverVoltagePercent;
                uiKWLimit = cmPassedIn.KWLimit;
                uiOverPowerPercent = cmPassedIn.OverPowerPercent;
                uiAlarmsDontReturnLoad = cmPassedIn.AlarmsDontReturnLoad;
                if (cmPassedIn.FLAG_PayAttentionToAlarmConfig)
                {
                    arrayAlarmsConfigs[0] = cmPassedIn.lbc.AlarmConfig1;
                    arrayAlarmsConfigs[1] = cmPassedIn.lbc.AlarmConfig2;
                    arrayAlarmsConfigs[2] = cmPassedIn.lbc.AlarmConfig3;
                    arrayAlarmsConfigs[3] = cmPassedIn.lbc.AlarmConfig4;
                }
            }

            // The enum value is used directly as the hardware config index, and INVALID_CONFIG
            // goes through the same lookup.
            int theModelIndex = (int)passedInModelNumber;
            aHardwareConfig theConfig = aHardwareConfig.GetAConfigFromModelIndex(theModelIndex);
            TapAndNameStorage defaultABSToUse = theConfig.tnsDefaultType;

            SetVal(ddlPowerMeter, ePowerMeterTypePassedIn);
            cE(tbMaxCurrentValue, uiAmpLimit.ToString());
            cE(tbOverVoltPercent, uiOverVoltPercent.ToString());
            cE(tbKWLimt, uiKWLimit.ToString());
            cE(tbOverPowerPercent, uiOverPowerPercent.ToString());
            // Any nonzero value checks the box; only 0 leaves it clear.
            cbAlarmsDontReturnLoad.Checked = (uiAlarmsDontReturnLoad != 0x0000);
            Set_uiAC(ddlAlarmType1, ddlAlarmPolarity1, arrayAlarmsConfigs[0]);
            Set_uiAC(ddlAlarmType2, ddlAlarmPolarity2, arrayAlarmsConfigs[1]);
            Set_uiAC(ddlAlarmType3, ddlAlarmPolarity3, arrayAlarmsConfigs[2]);
            Set_uiAC(ddlAlarmType4, ddlAlarmPolarity4, arrayAlarmsConfigs[3]);

            // This is a check about configoptions that can have many, many options.
            if (theConfig.SwitchValuesComesFrom == ValueComesFrom.DataFromARBITRARYSTORAGE)
            {
                // With no connection all three values come through as null, and the checks below
                // use null-tolerant tests, so this branch still runs.
                LoadbankConfig lc = lttc?.LastConfig;
                LoadbankModelData lmd = lttc?.LastModel;
                TapAndNameStorage tnsLCFromArbitraryStorage = TapAndNameStorage.FromArbitraryStorage(lttc?.LastArbitraryStorage);
                TapAndNameStorage tnsToUse = defaultABSToUse;
                // Without a config the model counts as 0, so this is true then only when the
                // selected model index is itself 0.
                bool bLCFromLocalAPPIsAvailable = ((lc != null) ? lc.Model : 0) == theModelIndex;
                bool bAPPSentABS = (pickedABS != null);
                // The unit's stored taps are usable only when the marker and checksum are good and
                // their byte type matches the storage type of the model's default.
                bool bLCLocalABSAvailable = (tnsLCFromArbitraryStorage?.MarkerAndChecksumGood == true && tnsLCFromArbitraryStorage.StoredInBytesType == defaultABSToUse.StorageType);

                // Precedence: storage carried by the picked model first, then the unit's own
                // storage when its model matches, else the model default with every tap's values
                // emptied in place.
                if (bAPPSentABS)
                {
                    //  If the APP sends an ABS, use it, but..
                    tnsToUse = pickedABS;
                }
                else if (bLCFromLocalAPPIsAvailable & !bAPPSentABS & bLCLocalABSAvailable)
                {
                    //  test to see if it is a match for the model.
                    tnsToUse = tnsLCFromArbitraryStorage;
                }
                else
                {
                    // Check on a load bank, for whatever reason, the LoadbankConfig returned by TalkToController is bad(Yes, this is wierd!)  
                    // Check on a load bank, for whatever reason, the ABS stored on the unit is not something this specific APP/DLL supports.
                    // restore to a new blank
                    tnsToUse = defaultABSToUse;
                    for (int i = 0; i < tnsToUse.TheTaps.Count; ++i)
                    {
                        tnsToUse.TheTaps[i].Values.Clear();
                    }

                    // A null storage here leads to OK being disabled below.
                    if (theConfig.BaseModelCannotBeSelected)
                    {
                        tnsToUse = null; // return a new blank
                    }
                }
                
                // When the ECU sits on the gateway, the taps are rebuilt from the connected unit's
                // hardware config, tap positions 0 and 1, in a copy of whatever storage was picked
                // above; a null storage stays null.
                if (lmd?.isECUOnGateway == true && tnsToUse != null)
                {
                    // remap
                    PowerTriangle[] pt0 = lttc.LastHardwareConfig.GetTapPositionPowerValues(0);
                    // lttc cannot be null here, because lmd was read from it and is non-null.
                    PowerTriangle[] pt1 = lttc.LastHardwareConfig.GetTapPositionPowerValues(1);
                    TapDefinitionDouble tapDouble0 = TapDefinitionDouble.CreateKWTapFromPowerSteps(pt0);
                    TapDefinitionDouble tapDouble1 = TapDefinitionDouble.CreateKWTapFromPowerSteps(pt1);
                    // Only the model name, storage type and the kW/kVAR flags carry over. The
                    // result always holds exactly two taps, built from positions 0 and 1, whatever
                    // tap count the picked storage had.
                    tnsToUse = new TapAndNameStorage(tnsToUse.LoadbankModelName) { StorageType = tnsToUse.StorageType, storeKW = tnsToUse.storeKW, storeKVAR = tnsToUse.storeKVAR };
                    tnsToUse.TheTaps.Clear();
                    tnsToUse.TheTaps.Add(tapDouble0);
                    tnsToUse.TheTaps.Add(tapDouble1);
                }
                
                // AfterSelect enables OK before calling this method, so this later disable is the
                // one that takes effect.
                if(tnsToUse == null)
                {
                    btOK.Enabled = false;
                }
                
                // The storage may be null here, either for a base model that cannot be selected or
                // for an empty pick.
                FillInFromTapNameAndStorage(tnsToUse, passedInModelNumber);
            }
            else
            {
                // Fetch the local data.

                int ctp = GetCurrentTapPosition(lttc);
                // If the current tap position yields no power steps, position 0 is tried. If that
                // is also empty, nothing is added to the text and the fallback message below is
                // shown.
                PowerTriangle[] pts = theConfig.GetTapPositionPowerValuesBase(ctp);
                // if the CTP is bad OR no have the no switches text config
                if (pts.Length == 0)
                {
                    pts = theConfig.GetTapPositionPowerValuesBase(0);
                }
                if (pts.Length != 0)
                {
                    // The header uses the first step's system volts and frequency. Each following
                    // line is numbered from 1 and gives VA, then W and VAR.
                    double sv = pts[0].SystemVolts;
                    double f = pts[0].Frequency;
                    sbInfo.AppendFormat("{0} @ {1}", UNITS.DoubleToSIUnit(sv, 0, "V", 2), UNITS.DoubleToSIUnit(f, 0, "Hz", 1));
                    sbInfo.AppendLine();
                }
                for (int i = 0; i < pts.Length; ++i)
                {
                    PowerTriangle pt = pts[i];
                    sbInfo.AppendFormat("({0}) ", i + 1);
                    sbInfo.AppendFormat("[{0}] => ", UNITS.DoubleToSIUnit(pt.VA, 0, "VA", 2));
                    sbInfo.AppendFormat("{0} / ", UNITS.DoubleToSIUnit(pt.W, 0, "W", 2));
                    sbInfo.AppendFormat("{0}", UNITS.DoubleToSIUnit(pt.VAR, 0, "VAR", 2));
                    sbInfo.AppendLine();
                }
                // Models whose switch values do not come from arbitrary storage get the switch UI
                // filled with no storage at all.
                FillInFromTapNameAndStorage(null, passedInModelNumber);
            }

            // Only the non-arbitrary-storage branch writes to sbInfo, so arbitrary-storage models
            // always show this message. The sub-model hint is left out for INVALID_CONFIG,
            // EASY_TEST and the three custom configs.
            if (sbInfo.Length == 0)
            {
                sbInfo.AppendLine("No available switches to show.");
                if (SupportedHWConfigs.INVALID_CONFIG != passedInModelNumber && SupportedHWConfigs.EASY_TEST != passedInModelNumber &&
                    SupportedHWConfigs.CUSTOM_CONFIG_1 != passedInModelNumber && SupportedHWConfigs.CUSTOM_CONFIG_2 != passedInModelNumber && SupportedHWConfigs.CUSTOM_CONFIG_3 != passedInModelNumber)
                {
                    sbInfo.AppendLine("Please check for sub-models.");
                }
            }

            // re-enable updates
            AllowedToUpdateCap = true;
            UpdateCapacityLabel();
            bool bConfigShowsSensorsAreSupported = false;
            bool bConfigShowsAlarmConfigIsAllowed = false;
            bool bIPAddressSupportsSensors = false;
            bool bLCVersionShowsItUses85Config = false;

            // A temporary model record takes the unit's firmware version and board generation but
            // the selected model index. The feature check therefore asks whether this unit could
            // back sensors for the chosen model, not for the model it currently reports.
            if (lttc?.SocketConnected == true)
            {
                LoadbankConfig lc = lttc.LastConfig;
                LoadbankModelData mdTemp = new LoadbankModelData();
                mdTemp.Version = lttc.LastModel.Version;
                mdTemp.oVersion.ParseVersion(mdTemp.Version);
                mdTemp.iModel = theModelIndex;
                mdTemp._BoardGeneration = lttc.LastModel._BoardGeneration;
                
                bIPAddressSupportsSensors = aHardwareConfig.CanUseThisFeature(mdTemp, aHardwareConfig.FeatureEnum.ANY_LOADBANK_THAT_BACKS_COPA_AND_SENSORS);
                bLCVersionShowsItUses85Config = (lc.ConfigVersion >= 11);
            }
            // Both conditions must hold, so when disconnected the sensors tab is always decided as
            // unsupported and the alarm tab as not allowed.
            bConfigShowsSensorsAreSupported = (bIPAddressSupportsSensors & aHardwareConfig.ModelHasASensorConfig(passedInModelNumber));
            bConfigShowsAlarmConfigIsAllowed = bLCVersionShowsItUses85Config && (theConfig.AlarmConfigComesFrom == ValueComesFrom.DataFromLOADBANKCONFIG);
            // bShowAlarm2 stays false here, so alarm group 2 is always yellow with its info label
            // shown. Alarm group 4 looks normal only for the LOAD_BANK_100KVA_100PF_LC20 model
            // when alarm config is allowed. Both groups stay enabled either way.
            bool bShowAlarm2 = false, bShowAlarm4 = false;
            if (passedInModelNumber == SupportedHWConfigs.LOAD_BANK_100KVA_100PF_LC20)
            {
                bShowAlarm4 = bConfigShowsAlarmConfigIsAllowed;
            }

            gbAlarm2.Enabled = true;
            cBC(gbAlarm2, bShowAlarm2 ? Color.Empty : Color.Yellow);
            lblAlarm2Info.Visible = !bShowAlarm2;
            gbAlarm4.Enabled = true;
            cBC(gbAlarm4, bShowAlarm4 ? Color.Empty : Color.Yellow);
            lblAlarm4Info.Visible = !bShowAlarm4;

            // These five models show the naming-convention label; every other model hides it.
            switch (passedInModelNumber)
            {
                case SupportedHWConfigs.DALLATIA_UPS_HEC_PSC3:
                case SupportedHWConfigs.TORRETEC_MAYFAIR:
                case SupportedHWConfigs.LOAD_BANK_100KVA_100PF_LC20:
                case SupportedHWConfigs.LOAD_BANK_660KVA_80_PF:
                case SupportedHWConfigs.LOAD_BANK_660KVA_100_PF:
                    bContainsOHPU = true;
                    break;
            }
            lblVelterexNamingConvention.Visible = bContainsOHPU;

            // Tab state is decided after the flags above are computed, so it is only correct once
            // both checks have run.
            tac.DecideTabState(tabAlarmConfig, bConfigShowsAlarmConfigIsAllowed);
            tac.DecideTabState(tabSensors, bConfigShowsSensorsAreSupported);

            cE(lblModelInfo, sbInfo.ToString());

            // From here on, control changes are coloured again. AfterSelect relies on this to
            // colour the form right after this call.
            AutomatedSystemIsMakingChanges = false;
        }

        // Event handlers
        private void tvModelListing_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Selections made while the dialog is first loading never prompt about sensors.
            if (FLAG_DoneDoingInitialLoad == false) return;
            CustomPreBuiltModel cmOld = tvModelListing.SelectedNode?.Tag as CustomPreBuiltModel;
            CustomPreBuiltModel cmNew = e.Node?.Tag as CustomPreBuiltModel;

            // A node without a model tag counts as INVALID_CONFIG for the sensor checks below.
            SupportedHWConfigs oldModel = (cmOld != null) ? cmOld.Model : SupportedHWConfigs.INVALID_CONFIG;
            SupportedHWConfigs newModel = (cmNew != null) ? cmNew.Model : SupportedHWConfigs.INVALID_CONFIG;

            string strNewSensorConfigOptions = "\r\n";
            CustomPreBuiltModel newCM = null;
            bool bAboutToDoAChangeOfSensors = false;
            bool bOldModelHasASensorConfig = aHardwareConfig.ModelHasASensorConfig(oldModel);
            bool bNewModelHasASensorConfig = aHardwareConfig.ModelHasASensorConfig(newModel);

            // Determine what (if any) changes need to occur regarding the config of lbSensors.
            if (bOldModelHasASensorConfig && !bNewModelHasASensorConfig)
            {
                //  Moving To A non-LC series
                strNewSensorConfigOptions += "Leaving the LiquidCooled models will force a disabled sensor config.\r\n";
                strNewSensorConfigOptions += "Any existing sensor configurations will be wiped out.\r\n";

                newCM = null;
                bAboutToDoAChangeOfSensors = true;
            }
            else if (!bOldModelHasASensorConfig && bNewModelHasASensorConfig)
            {
                //  Moving To an LC model
                strNewSensorConfigOptions += "Selecting a LiquidCooled model will force a default sensor config.\r\n";
                newCM = cmNew;
                bAboutToDoAChangeOfSensors = true;
            }
            else if (bOldModelHasASensorConfig && bNewModelHasASensorConfig)
            {
                //  Moving Between LC SERIES
                string strOldModelName = cmOld?.ABS?.LoadbankModelName ?? "";
                // A missing ABS compares as an empty string, so two sensor models that both lack
                // an ABS are treated as the same and do not prompt.
                string strNewModelName = cmNew?.ABS?.LoadbankModelName ?? "";
                if (strOldModelName != strNewModelName)
                {
                    strNewSensorConfigOptions += "Selecting a LiquidCooled model will force a default sensor config.\r\n";
                    newCM = cmNew;
                    bAboutToDoAChangeOfSensors = true;
                }
            }
            if (bAboutToDoAChangeOfSensors)
            {
                strNewSensorConfigOptions += "\r\nContinue?";
                DialogResult dr = myMsgBox.ShowDialog(this, strNewSensorConfigOptions, "Sensor Config Change",
                                                        true, true);
                // OK replaces the sensor tree before the new node is selected. Cancel sets
                // e.Cancel, which keeps the old node selected, so AfterSelect and SetUIToMatch do
                // not run.
                if (dr == DialogResult.OK)
                {
                    FillInDummiedUpSensorsTree(newCM);
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
        }
        private void tvModelListing_AfterSelect(object sender, TreeViewEventArgs e)
        {
            CustomPreBuiltModel cm = e.Node?.Tag as CustomPreBuiltModel;
            // Only tagged nodes enable OK, and SetUIToMatch may still disable it when the model
            // yields no tap storage.
            btOK.Enabled = (cm != null);
            SetUIToMatch(cm);
            if (ChangingLoadbankModelForcesSwitchTab)
            {
                colorTabControl1.SelectedTab = tabSwitches;
            }
            // Runs after SetUIToMatch has cleared the automation flag, so the new model's values
            // are compared against the freshly stored _lastPickedCM.
            ColorizeUIForNonDefaultItems();
        }

        //  Special labels
        private void lblMainDivderLine_Paint(object sender, PaintEventArgs e)
        {
            // The label serves as a divider, and its border is drawn in blue over its display
            // rectangle.
            ControlPaint.DrawBorder(e.Graphics, lblMainDivderLine.DisplayRectangle, Color.Blue, ButtonBorderStyle.Solid);
        }

        // Quick Setup Controls.
        private void btQuickInitialSet_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult = StringPrompt(tbRxSerialNumber, "Set " + strSNTitle, strSNTitle, false, 16);
            if (dlgResult == DialogResult.OK)
            {
                // These two MAC values are cleared so that the prompt opens empty instead of
                // showing them.
                if (tbMACAddress.Text.Equals("000000000000") || tbMACAddress.Text.Equals("0123456789AB"))
                {
                    tbMACAddress.Text = "";
                }
                dlgResult = StringPrompt(tbMACAddress, "Set MAC Address", "MAC Address", false, tbMACAddress.MaxLength);
                if (dlgResult == DialogResult.OK)
                {
                    // The model information in QuickSetup is mostly fake.
                    SupportedHWConfigs model = GetSelectedModelAsENUM();

                    // Runs only when both prompts return OK. It always selects
                    // EUROLAB_LIQUID_COOLED_60_400 with IgnoreTheABS, the tippler-shunt meter and
                    // 0, whatever model is currently selected.
                    SelectLoadbankModelFrom(new CustomPreBuiltModel(SupportedHWConfigs.EUROLAB_LIQUID_COOLED_60_400,
                                                                            new IgnoreTheABS(), PowerMeterTypeEnum.LPM_TIPPLER_SHUNT, 0));
                }
            }
        }

        // As the user changes things to be non-standard, we colorize those items.
        private void ddlPowerMeter_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }
        private void tbZone1MS_Off_TextChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }
        private void tbZone1MS_On_TextChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }
        private void tbZone2MS_Off_TextChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }
        private void tbZone2MS_On_TextChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }
        private void ddlZoneCoilCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }
        private void tbLogIntervalSeconds_TextChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
            // TB2UINT is given 300 as its fallback here, so text it cannot read is shown as that
            // interval.
            lblLogIntervalTime.Text = UITheme.TimeSpanToString(TimeSpan.FromSeconds(TB2UINT(tbLogIntervalSeconds, 300)), false);
        }
        private void tbMaxCurrentValue_TextChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }
        private void ddlBaudRate_COMA_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }
        private void ddlStopBits_COMA_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }
        private void gbHiddenFields_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // In debug builds only, a double-click toggles the hidden fields group on and off.
            if (Program.isDebug)
            {
                gbHiddenFields.Enabled = !gbHiddenFields.Enabled;
            }
        }
        private void ddlAlarmType1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }

        private void ddlAlarmType2_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }

        private void ddlAlarmType3_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }

        private void ddlAlarmType4_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }

        private void ddlAlarmPolarity1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }

        private void ddlAlarmPolarity2_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }

        private void ddlAlarmPolarity3_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }

        private void ddlAlarmPolarity4_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColorizeUIForNonDefaultItems();
        }
        /// <summary>
        /// Compares each control against its baseline and colours what differs: Lime for changed,
        /// Red for an invalid selection. A new Color() equals Color.Empty, so an untouched colour
        /// means the control's normal back colour. The whole method does nothing while
        /// AutomatedSystemIsMakingChanges is set.
        /// </summary>
        private void ColorizeUIForNonDefaultItems()
        {
            if (AutomatedSystemIsMakingChanges == false)
            {
                Color ddlPMColor = new Color();
                Color ddlBaudRateColor = new Color();
                Color ddlStopBitsColor = new Color();
                Color? OtherTabColor = null;
                Color ddlAC1 = new Color();
                Color ddlAC2 = new Color();
                Color ddlAC3 = new Color();
                Color ddlAC4 = new Color();
                bool bPowerMeterIsDifferentFromDefault = false;
                bool bGenericSwitchModelIsDifferentFromDefault = false;
                bool bLogIntervalIsDifferentFromDefault = false;
                bool bMaxAmpsIsDifferentFromDefault = false;
                bool bSerialPortIsDifferentFromDefault = false;
                bool bAlarmConfigIsDifferentFromDefault = false;
                CustomPreBuiltModel cmLast = _lastPickedCM;
                
                // Comparisons with the possibly set values.
                PowerMeterTypeEnum epmtStored = GetVal<PowerMeterTypeEnum>(ddlPowerMeter, PowerMeterTypeEnum.INVALID);
                // The power meter baseline is the last picked model's meter, or LPM_TIPPLER_SHUNT
                // when none was picked. An INVALID selection is then turned red whichever baseline
                // applied.
                if (cmLast != null)
                {
                    if (epmtStored != cmLast.PowerMeter)
                    {
                        bPowerMeterIsDifferentFromDefault = true;
                        ddlPMColor = Color.Lime;
                    }
                }
                else
                {
                    if (epmtStored != PowerMeterTypeEnum.LPM_TIPPLER_SHUNT)
                    {
                        bPowerMeterIsDifferentFromDefault = true;
                        ddlPMColor = Color.Lime;
                    }
                }
                if (epmtStored == PowerMeterTypeEnum.INVALID)
                {
                    ddlPMColor = Color.Red;
                }

                // Each value is cast to ushort before the compare. For example, 65536 becomes 0
                // and counts as default, and for the log interval 65836 becomes 300 and counts as
                // unchanged.
                if ((ushort)TB2UINT(tbZone1MS_Off, 0) != 0x0000) { bGenericSwitchModelIsDifferentFromDefault = true; }
                if ((ushort)TB2UINT(tbZone1MS_On, 0) != 0x0000) { bGenericSwitchModelIsDifferentFromDefault = true; }
                if ((ushort)TB2UINT(tbZone2MS_Off, 0) != 0x0000) { bGenericSwitchModelIsDifferentFromDefault = true; }
                if ((ushort)TB2UINT(tbZone2MS_On, 0) != 0x0000) { bGenericSwitchModelIsDifferentFromDefault = true; }
                // Any coil count other than the first entry marks the coil timings as changed.
                if (ddlZoneCoilCount.SelectedIndex != 0) { bGenericSwitchModelIsDifferentFromDefault = true; }

                // The log interval default is 300 seconds. Unreadable text gives 0 here, so it
                // always counts as changed.
                if ((ushort)TB2UINT(tbLogIntervalSeconds, 0) != 300) { bLogIntervalIsDifferentFromDefault = true; }
                if ((ushort)TB2UINT(tbMaxCurrentValue, 0) != 0x0000) { bMaxAmpsIsDifferentFromDefault = true; }
                UARTBaudRateEnum ebr = GetVal<UARTBaudRateEnum>(ddlBaudRate_COMA, UARTBaudRateEnum.INVALID);
                UARTStopBitsEnum esb = GetVal<UARTStopBitsEnum>(ddlStopBits_COMA, UARTStopBitsEnum.INVALID);

                // Serial defaults are 2400 baud and one stop bit, and INVALID differs from both.
                // An invalid pick therefore always enters the block below, where it is turned red.
                if (ebr != UARTBaudRateEnum.UART_2400_BAUD) { bSerialPortIsDifferentFromDefault = true; ddlBaudRateColor = Color.Lime; }
                if (esb != UARTStopBitsEnum.STOP_BIT_ONE) { bSerialPortIsDifferentFromDefault = true; ddlStopBitsColor = Color.Lime; }

                bAlarmConfigIsDifferentFromDefault = false;
                // Alarm configs are compared against the connected unit's last config, not the
                // picked model. With no connection, no alarm group is ever coloured.
                LoadbankTCPThreadConnection getFrom = LoadBank;
                if (getFrom != null)
                {
                    LoadbankConfig lc = getFrom.LastConfig;
                    ushort ac1 = Get_uiAC(ddlAlarmType1, ddlAlarmPolarity1);
                    ushort ac2 = Get_uiAC(ddlAlarmType2, ddlAlarmPolarity2);
                    ushort ac3 = Get_uiAC(ddlAlarmType3, ddlAlarmPolarity3);
                    ushort ac4 = Get_uiAC(ddlAlarmType4, ddlAlarmPolarity4);
                    if (ac1 != lc.AlarmConfig1) { bAlarmConfigIsDifferentFromDefault = true; ddlAC1 = Color.Lime; }
                    if (ac2 != lc.AlarmConfig2) { bAlarmConfigIsDifferentFromDefault = true; ddlAC2 = Color.Lime; }
                    if (ac3 != lc.AlarmConfig3) { bAlarmConfigIsDifferentFromDefault = true; ddlAC3 = Color.Lime; }
                    if (ac4 != lc.AlarmConfig4) { bAlarmConfigIsDifferentFromDefault = true; ddlAC4 = Color.Lime; }
                }

                // The Other tab turns Lime for any changed log interval, amp limit or serial
                // setting, and Red when either serial selection is invalid.
                if (bLogIntervalIsDifferentFromDefault | bMaxAmpsIsDifferentFromDefault | bSerialPortIsDifferentFromDefault)
                {
                    OtherTabColor = Color.Lime;
                    if (ebr == UARTBaudRateEnum.INVALID)
                    {
                        ddlBaudRateColor = Color.Red;
                        OtherTabColor = ddlBaudRateColor;
                    }
                    if (esb == UARTStopBitsEnum.INVALID)
                    {
                        ddlStopBitsColor = Color.Red;
                        OtherTabColor = ddlStopBitsColor;
                    }
                }

                cBC(gbPowerMeter, ddlPMColor);
                cBC(gbLogInterval, bLogIntervalIsDifferentFromDefault ? Color.Lime : Color.Empty);
                cBC(gbMaxCurrentValue, bMaxAmpsIsDifferentFromDefault ? Color.Lime : Color.Empty);
                cBC(gbUARTBaudRate, ddlBaudRateColor);
                cBC(gbUARTStopBits, ddlStopBitsColor);

                cBC(gbAlarmType1, ddlAC1);
                cBC(gbAlarmPolarity1, ddlAC1);
                cBC(gbAlarmType2, ddlAC2);
                cBC(gbAlarmPolarity2, ddlAC2);
                cBC(gbAlarmType3, ddlAC3);
                cBC(gbAlarmPolarity3, ddlAC3);
                cBC(gbAlarmType4, ddlAC4);
                cBC(gbAlarmPolarity4, ddlAC4);

                lblAlarmsDifferenceState.Visible = bAlarmConfigIsDifferentFromDefault;

                bool tcol = false;
                // Each cBC call reports whether a header colour actually changed, so the tab
                // control is refreshed only when one did.
                bool b1 = cBC(colorTabControl1, tabCoilTimings, (bGenericSwitchModelIsDifferentFromDefault) ? Color.Lime : (Color?)null);
                bool b2 = cBC(colorTabControl1, tabOther, OtherTabColor);
                bool b3 = cBC(colorTabControl1, tabAlarmConfig, (bAlarmConfigIsDifferentFromDefault) ? Color.Lime : (Color?)null);
                if ((b1 || b2 || b3) == true)
                {
                    tcol = true;
                }
                if (tcol == true)
                {
                    colorTabControl1.Refresh();
                }

                bool bShowNonDefaultValues = false;
                // The label text is rebuilt on every pass. It is only shown when at least one
                // category differs, and each category adds one line.
                bShowNonDefaultValues |= bPowerMeterIsDifferentFromDefault |
                                                bLogIntervalIsDifferentFromDefault |
                                                bMaxAmpsIsDifferentFromDefault;
                bShowNonDefaultValues |= bGenericSwitchModelIsDifferentFromDefault;
                bShowNonDefaultValues |= bSerialPortIsDifferentFromDefault;
                bShowNonDefaultValues |= bAlarmConfigIsDifferentFromDefault;
                string strNonDefaultValues = "Unit has modified values:\r\n";
                if (bPowerMeterIsDifferentFromDefault) { strNonDefaultValues += "Power Meter\r\n"; }
                if (bLogIntervalIsDifferentFromDefault) { strNonDefaultValues += "Log Interval\r\n"; }
                if (bMaxAmpsIsDifferentFromDefault) { strNonDefaultValues += "Max Amps\r\n"; }
                if (bGenericSwitchModelIsDifferentFromDefault) { strNonDefaultValues += "Coil Timings\r\n"; }
                if (bSerialPortIsDifferentFromDefault) { strNonDefaultValues += "Serial Port\r\n"; }
                if (bAlarmConfigIsDifferentFromDefault) { strNonDefaultValues += "Alarm Config\r\n"; }
                lblNonDefaultValues.Visible = bShowNonDefaultValues;

                cBC(lblNonDefaultValues, Color.Lime);
                cE(lblNonDefaultValues, strNonDefaultValues);
            }
        }

        public static void cE(Control c, string E)
        {
            // sets the text in a control only if the current text is different.
            if (c != null && c.Text != E) { c.Text = E; }
        }
        /// <summary>
        /// The back colour is written only when it differs, and a null control is ignored.
        /// </summary>
        public static void cBC(Control c, Color bc)
        {
            if (c != null && c.BackColor != bc) { c.BackColor = bc; }
        }
        /// <summary>
        /// A null colour means the control's TabHeaderBackColor. The compare uses that effective
        /// colour, so clearing a header that is already default returns false and leaves it alone.
        /// </summary>
        public static bool cBC(ColorTabControl ctc, TabPage tp, Color? hbc)
        {
            bool bChanged = false;
            if (ctc != null && tp != null)
            {
                if (ctc.GetTabHeaderColor(tp) != (hbc ?? ctc.TabHeaderBackColor))
                {
                    ctc.AddTabHeaderColor(tp, hbc);
                    bChanged = true;
                }
            }
            return bChanged;
        }

        // Sensors
        private void tvSensors_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditSensorConfigItem();
        }
        private void tvSensors_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
        }

        /// <summary>
        /// Every selection is recorded, including nodes without a sensor item, because
        /// EditSensorConfigItem works from these two fields rather than the tree's current
        /// selection.
        /// </summary>
        private void tvSensors_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode tn = e.Node;
            LoadbankSensorConfigItem LSCI = tn?.Tag as LoadbankSensorConfigItem;
            lastSelectedSensorNode = tn;
            lastSelectedLSCI = LSCI;
            if (LSCI != null)
            {
                // Literally translate from Config to UI.
                SetSensorsUIForItem(LSCI);
            }
            else
            {
                // Show textual info about ALL node items.
                string strTreeText = "";
                // Only the root node lists its children's items; any other node without an item
                // shows empty detail text.
                TreeNode tnFirst = tvSensors.Nodes[0];
                if (tnFirst == tn)
                {
                    foreach (TreeNode cn in tnFirst.Nodes)
                    {
                        LoadbankSensorConfigItem cLSCI = cn.Tag as LoadbankSensorConfigItem;
                        if (cLSCI != null)
                        {
                            strTreeText += cLSCI.ToString() + "\r\n";
                        }
                    }
                }
                uE(tbSensorConfigItemDetail, (strTreeText));
            }
        }
        /// <summary>
        /// Works only when the last selected node carries a sensor item. The number is the node's
        /// position among the root's children, plus one, padded to two digits: position 0 gives
        /// "01". A node that is not a direct child of the root gives -1 and so "00".
        /// </summary>
        private void EditSensorConfigItem()
        {
            LoadbankSensorConfigItem LSCI = lastSelectedLSCI;
            TreeNode tn = lastSelectedSensorNode;
            if (LSCI != null && tn != null)
            {
                int iTreeNodeIndex = tvSensors.Nodes[0].Nodes.IndexOf(tn);
                string dialogTitle = (iTreeNodeIndex + 1).ToString().PadLeft(2, '0');
                dlgSensorConfigItem dlgSCI = new dlgSensorConfigItem();
                dlgSCI.StartPosition = FormStartPosition.CenterParent;
                dlgSCI.LoadedLSCI = LSCI;
                dlgSCI.SectionText = "Settings: " + dialogTitle;
                DialogResult dr = dlgSCI.ShowDialog(this);
                if (dr == DialogResult.OK)
                {
                    LoadbankSensorConfigItem newLSCI = dlgSCI.GetSensorItemFromUI();
                    // The node text becomes "01]  [type]", with "[subtype]" appended only when the
                    // item reports a probably valid sensor.
                    string strTagForTreeNode = string.Format("{0}]  [{1}]", dialogTitle, newLSCI.SensorType);
                    if (newLSCI.isProbablyAValidSensor)
                    {
                        strTagForTreeNode += string.Format("[{0}]", newLSCI.subsensortype);
                    }
                    tn.Tag = newLSCI;
                    tn.Text = strTagForTreeNode;
                    // So that the in-middle fields get contextually updated.
                    SetSensorsUIForItem(newLSCI);
                    UpdateUISensorsModified();
                }
                // The dialog is disposed whether or not OK was pressed, and the node is reselected
                // so the tree keeps pointing at the edited item.
                dlgSCI.Dispose();
                tvSensors.SelectedNode = tn;
            }
        }
        private void UpdateUISensorsModified()
        {
            // The config built from the UI is compared with the unit's last sensor config. A
            // difference shows the label and turns the Sensors tab header Lime; a match clears the
            // header colour.
            bool bSensorConfigSame = LoadbankSensorConfig.isSame(CreateSensorConfigFromUI(), lttc.LastSensorConfig);
            lblSensorsDifferenceState.Visible = !bSensorConfigSame;
            colorTabControl1.AddTabHeaderColor(tabSensors, (!bSensorConfigSame) ? Color.Lime : (Color?)null);
            colorTabControl1.Refresh();
        }

        /// <summary>
        /// The prompt lists every non-empty sensor name numbered by its slot, so skipped empty
        /// slots leave gaps: a name in slot 3 is listed as "3] ...". The message alignment is
        /// switched to MiddleLeft only for this prompt and then restored. On OK, the config and
        /// names are applied together.
        /// </summary>
        private void LoadAConfigByName(SupportedHWConfigs model, string strConfigName)
        {
            LoadbankSensorConfig dummySensorConfig = abaseSensorStruct.GetPreBuiltSensorConfig(model, strConfigName);
            string[] strNames = abaseSensorStruct.GetSensorConfigNames(model, strConfigName);
            string strText = "";
            strText += "\r\n" + "Load the Sensor Config for " + strConfigName + ":\r\n\r\n";
            for (int i = 0; i < strNames.Length; ++i)
            {
                if (strNames[i] != "")
                {
                    string n = (i + 1).ToString() + "] " + strNames[i];
                    strText += "   " + n + "\r\n";
                }
            }
            strText += "\r\n";
            ContentAlignment originalAlignment = myMsgBox.MessageAlignment;
            myMsgBox.MessageAlignment = ContentAlignment.MiddleLeft;
            DialogResult dr = myMsgBox.ShowDialog(this, strText, "Load Sensor Config: " + strConfigName, true, false);
            myMsgBox.MessageAlignment = originalAlignment;
            if (dr == DialogResult.OK)
            {
                SetSenorsUIFromConfig(dummySensorConfig, strNames);
            }
        }

        private void btSensorsEditConfigItem_Click(object sender, EventArgs e)
        {
            EditSensorConfigItem();
        }
        private void btSensorsDefaultLC20_Click(object sender, EventArgs e)
        {
            // Both default buttons load under ANY_LIQUID_COOLED and differ only in the config name
            // passed in.
            LoadAConfigByName(SupportedHWConfigs.ANY_LIQUID_COOLED, "LC20");
        }
        private void btSensorsDefaultLC20_720KW_Click(object sender, EventArgs e)
        {
            LoadAConfigByName(SupportedHWConfigs.ANY_LIQUID_COOLED, "LC20_720KW");
        }
    }
}
