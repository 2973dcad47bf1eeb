/*
 * Moves a loadbank configuration between the connection object lttc and the dialog's controls, in
 * both directions. LoadUI_From_LoadBank takes lttc's last config, model, hardware config and
 * sensor config and puts them into the controls. It then enables or shows control groups by config
 * version and model features. SaveFromOK builds a new LoadbankConfig from the controls with
 * CreateLBCFromUI and checks it. If the config parses, SaveFromOK sends the config, then the
 * switch-value storage, then (when supported) the sensor config, all with socket style switched
 * off, and then reads config and model data back. Both directions touch the loadbank data only
 * when lttc's last config parsed with Success.
 */
using System;
using System.Windows.Forms;
using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using RxMS.Dialogs;
using RxMS.CustomControls;
using System.Collections.Generic;
using System.Text;
using LoadBankUI.Dialogs;
using System.Threading;

namespace LoadBankUI
{
    public partial class dlgLoadBankConfig : dlgRxBase
    {
        /// <summary>
        /// This function makes the UI match the loadbank's last read config
        /// </summary>
        public void LoadUI_From_LoadBank()
        {
            // Set before any control is written and cleared as the last step, so every assignment
            // below runs with the flag true.
            AutomatedSystemIsMakingChanges = true;


            string strIPAddress = "";
            // The IP label uses a local copy of lttc; a null connection or null IPAddressString
            // leaves the label text empty after the prefix.
            aTCPThread ltcpd = lttc;
            if (ltcpd != null)
            {
                strIPAddress = ltcpd.IPAddressString ?? "";
            }

            string strLBCVersion = "";

            string strForRxSerialNumber = "";
            string strForMACAddress = "";
            // These defaults reach the controls whenever there is no successfully parsed config:
            // log interval 300, every number 0, every string empty, and every version-gated group
            // disabled.
            ushort uiLogIntervalSeconds = 300;
            bool isOneTwoOrMore = false;
            uint utSlaveMode = 0;
            string strChildSerialNumber = "";
            bool isThreePointOneOrMore = false;//includes Power and Timings
            uint utPowerMeter = 0;
            uint utZone1MS_On = 0;
            uint utZone1MS_Off = 0;
            uint utZone2MS_On = 0;
            uint utZone2MS_Off = 0;
            uint utZone1_CoilCount = 0;
            bool isThreePointFourOrMore = false;
            uint utAmpLimit = 0;
            var isFivePointZeroOrMore = false;
            ushort us_UARTBaud = 0;
            ushort us_UARTStopBits = 0;

            ushort us_OverVoltPercent = 0;
            ushort us_KWLimit = 0;
            ushort us_OverPowerPercent = 0;
            ushort us_AlarmsDontReturnLoad = 0;

            bool model_has_CANBus = false;
            bool model_has_Sensors = false;
            bool isElevenPointThreeOrMore = false;

            // One slot per alarm input; all four stay 0 unless a valid config fills them.
            ushort[] usAlarmConfigArray = new ushort[4];

            // The whole block runs only when the last config exists and parsed with Success;
            // otherwise the defaults above are shown.
            if ((lttc != null) && (lttc.LastConfig != null) && (lttc.LastConfig.ValidParse == ValidParseEnum.Success))
            {
                var lc = lttc.LastConfig;
                var lmd = lttc.LastModel;
                var khwc = lttc.LastHardwareConfig;

                model_has_CANBus = lmd.supportsCANBusPortConfig;
                // The sensors tab needs two things: the model must allow the PeripheralConfig
                // feature, and the model must have a sensor config.
                model_has_Sensors = (aHardwareConfig.CanUseThisFeature(lmd,aHardwareConfig.FeatureEnum.PeripheralConfig) && aHardwareConfig.ModelHasASensorConfig((SupportedHWConfigs)lmd.iModel));
                

                // Thresholds are compared against ConfigVersion. For example, version 5 enables
                // slave settings (>=3), coil timings and power meter (>=4), but not max current
                // (>=6) or the serial port (>=7).
                isOneTwoOrMore = lc.ConfigVersion >= 3u;
                isThreePointOneOrMore = lc.ConfigVersion >= 4u;
                isThreePointFourOrMore = lc.ConfigVersion >= 6u;
                isFivePointZeroOrMore = lc.ConfigVersion >= 7u;

                strLBCVersion = lc.ConfigVersion.ToString();
                // The label reads as the version number plus the board generation in brackets,
                // e.g. "7, [X]" for board generation string X.
                strLBCVersion += ", [" + lttc.LastModel.BoardGenerationString+"]";
                strForRxSerialNumber = lc.RxSerialNumber;
                strForMACAddress = lc.MAC;
                uiLogIntervalSeconds = lc.LogInterval;
                utSlaveMode = lc.SlaveMode;
                strChildSerialNumber = lc.SlaveSerialNumber;
                utPowerMeter = lc.MeterChoice;
                utZone1MS_On = lc.Zone1_ON_MS;
                utZone1MS_Off = lc.Zone1_OFF_MS;
                utZone2MS_On = lc.Zone2_ON_MS;
                utZone2MS_Off = lc.Zone2_OFF_MS;
                
                utZone1_CoilCount = lc.Zone1_CoilCount;
                utAmpLimit = lc.AmpLimit;
                us_UARTBaud = lc.UARTBaud;
                us_UARTStopBits = lc.UARTStopBits;

                us_OverVoltPercent = lc.OverVoltPercent;
                us_KWLimit = lc.KWLimit;
                us_OverPowerPercent = lc.OverPowerPercent;
                us_AlarmsDontReturnLoad = lc.AlarmsDontReturnLoad;

                // The alarm tab needs config version 11 or higher and a hardware config whose
                // alarm config comes from the LBC.
                isElevenPointThreeOrMore = ((lc.ConfigVersion >= 11u) && (khwc.AlarmConfigComesFrom == ValueComesFrom.LBC));

                usAlarmConfigArray[0] = lc.AlarmConfig1;
                usAlarmConfigArray[1] = lc.AlarmConfig2;
                usAlarmConfigArray[2] = lc.AlarmConfig3;
                usAlarmConfigArray[3] = lc.AlarmConfig4;

                
                string[] overrideNames = new string[0];
                // The names returned here become per-sensor labels in the tree; fewer names than
                // sensors simply leaves later sensors unlabeled.
                overrideNames = abaseSensorStruct.GetSensorConfigNames(khwc.HWConfig, khwc.Name);

                SetSenorsUIFromConfig(lttc.LastSensorConfig,overrideNames);
                
               

                // Tap and name values come from the loadbank's last arbitrary storage only when
                // the hardware config says switch values come from AS; otherwise an IgnoreTheABS
                // built from the hardware name is used.
                TapAndNameStorage ASwitchStorage = 
                    (khwc.SwitchValuesComesFrom == ValueComesFrom.AS)?
                    TapAndNameStorage.FromArbitraryStorage(lttc.LastArbitraryStorage):
                    new IgnoreTheABS(khwc.Name);

                // This model carries the storage, meter choice, limits and alarm config into
                // SelectLoadbankModelFrom, so the model selection reflects what the loadbank
                // reported.
                CustomPreBuiltModel firstModel = new CustomPreBuiltModel((SupportedHWConfigs)lc.Model, ASwitchStorage, (PowerMeterTypeEnum)lc.MeterChoice, 0);
                firstModel.AmpLimit = lc.AmpLimit;
                firstModel.KWLimit = lc.KWLimit;
                firstModel.OverVoltagePercent = lc.OverVoltPercent;
                firstModel.OverPowerPercent = lc.OverPowerPercent;
                firstModel.AlarmsDontReturnLoad = lc.AlarmsDontReturnLoad;
                firstModel.lbc.AlarmConfig1 = lc.AlarmConfig1;
                firstModel.lbc.AlarmConfig2 = lc.AlarmConfig2;
                firstModel.lbc.AlarmConfig3 = lc.AlarmConfig3;
                firstModel.lbc.AlarmConfig4 = lc.AlarmConfig4;
                SelectLoadbankModelFrom(firstModel);


                TapAndNameStorage noStorage = null;
                // The second model has no storage but holds the full last config object, which
                // SetUIToMatch receives.
                CustomPreBuiltModel drawingStorage = new CustomPreBuiltModel((SupportedHWConfigs)lc.Model, noStorage, 0, 0);
                drawingStorage.lbc = lc;

                SetUIToMatch(drawingStorage);
            }

            // From here on the code runs whether or not a valid config was found, writing either
            // the loadbank values or the defaults.
            lbIPAddress.Text = "IP Address: " + strIPAddress;
            lbLoadbankConfig.Text = "Loadbank Config Version: " + strLBCVersion;
            tbRxSerialNumber.Text = strForRxSerialNumber;
            tbMACAddress.Text = strForMACAddress;
            tbLogIntervalSeconds.Text = uiLogIntervalSeconds.ToString();
            UINT2DDL(ddlSlaveMode, utSlaveMode);
            tbChildSerialNumber.Text = strChildSerialNumber;

            // The stored numeric choices are cast to their enums before being selected in the
            // drop-downs.
            SetVal(ddlPowerMeter, (PowerMeterTypeEnum)utPowerMeter);
            tbZone1MS_On.Text = utZone1MS_On.ToString();
            tbZone1MS_Off.Text = utZone1MS_Off.ToString();
            tbZone2MS_On.Text = utZone2MS_On.ToString();
            tbZone2MS_Off.Text = utZone2MS_Off.ToString();
            UINT2DDL(ddlZoneCoilCount, utZone1_CoilCount);

            tbMaxCurrentValue.Text = utAmpLimit.ToString();

            SetVal(ddlBaudRate_COMA, (UARTBaudRateEnum)us_UARTBaud);
            SetVal(ddlStopBits_COMA, (UARTStopBitsEnum)us_UARTStopBits);

            tbOverVoltPercent.Text = us_OverVoltPercent.ToString();
            tbKWLimt.Text = us_KWLimit.ToString();
            tbOverPowerPercent.Text = us_OverPowerPercent.ToString();
            // Any nonzero stored value shows as checked; saving writes back 1 or 0.
            cbAlarmsDontReturnLoad.Checked = (us_AlarmsDontReturnLoad != 0);

            Set_uiAC(ddlAlarmType1, ddlAlarmPolarity1, usAlarmConfigArray[0]);
            Set_uiAC(ddlAlarmType2, ddlAlarmPolarity2, usAlarmConfigArray[1]);
            Set_uiAC(ddlAlarmType3, ddlAlarmPolarity3, usAlarmConfigArray[2]);
            Set_uiAC(ddlAlarmType4, ddlAlarmPolarity4, usAlarmConfigArray[3]);

            cE(gbRxSerialNumber, strSNTitle);
            // Older configs keep these groups visible but disabled, whereas the CAN bus group
            // below is hidden entirely when unsupported.
            gbSlaveSettings.Enabled = isOneTwoOrMore;
            gbCoilTimings.Enabled = isThreePointOneOrMore;
            gbPowerMeter.Enabled = isThreePointOneOrMore;
            gbMaxCurrentValue.Enabled = isThreePointFourOrMore;
            gbSerialPort.Enabled = isFivePointZeroOrMore;

            gbCANBus.Visible = model_has_CANBus;

            // Tab state follows the two feature flags computed above, both false when no valid
            // config was read.
            tac.DecideTabState(tabAlarmConfig, isElevenPointThreeOrMore);
            tac.DecideTabState(tabSensors, model_has_Sensors);

            AutomatedSystemIsMakingChanges = false;
        
        }




        /// <summary>
        /// Rebuilds the sensor tree with a "Sensors" root and ten child nodes; a null lsc leaves
        /// the existing tree as it is, but UpdateUISensorsModified is still called.
        /// </summary>
        private void SetSenorsUIFromConfig(LoadbankSensorConfig lsc, string[] aryOverrideNames)
        {
            if (lsc != null)
            {
                bool lsctest = lsc.TestMatches;
                TreeNode tnSensorsHead = new TreeNode("Sensors");

                for (int i = 0; i < 10; i++)//setup the 10 sensors with their Tag object set to something.
                {
                    // Labels are built up in parts. For i = 2 with override name "Inlet" and a
                    // valid sensor, the label is "03]  [Inlet].[Type].A[1.0 - 5.0]", using the
                    // sensor's type and alarm limits.
                    string strSensorNumber = (i + 1).ToString().PadLeft(2, '0');
                    string strSensorType = strSensorNumber + "]  ";

                    // A null or short aryOverrideNames array just leaves the bracketed name out
                    // for the remaining sensors.
                    if (i < (aryOverrideNames?.Length ?? 0))
                    {                        
                        strSensorType += ("[" + aryOverrideNames[(i)] + "].");
                    }

                    object oTagObj = null;

                    // Nodes past the end of lsc.Sensors keep a null Tag. CreateSensorConfigFromUI
                    // skips null tags, so those slots keep the blank config's defaults.
                    if (i < lsc.Sensors.Length)//available enough elements with structs in them.
                    {
                        LoadbankSensorConfigItem lsciItem = lsc.Sensors[i].Clone();
                        // An entry that fails isProbablyAValidSensor is replaced by a default
                        // item. The tag therefore always holds an item, but its alarm range is not
                        // shown.
                        if(!lsciItem.isProbablyAValidSensor)
                        {
                            lsciItem = new LoadbankSensorConfigItem();
                        }
                        
                        oTagObj = lsciItem;

                        strSensorType += ("[" + lsciItem.SensorType.ToString() + "]");
                        if(lsciItem.isProbablyAValidSensor)
                        {
                            strSensorType += string.Format(".A[{0:0.0} - {1:0.0}]", lsciItem.AlarmLow, lsciItem.AlarmHigh);
                        }
                        
                    }

                    TreeNode oSensorNode = new TreeNode(strSensorType);
                    oSensorNode.Tag = oTagObj;

                    tnSensorsHead.Nodes.Add(oSensorNode);
                }
                // The old tree is cleared only after the new root is fully built, and selection is
                // reset so no stale item stays selected.
                tvSensors.Nodes.Clear();
                tvSensors.Nodes.Add(tnSensorsHead);

                tnSensorsHead.ExpandAll();
                tvSensors.SelectedNode = null;
            }

            UpdateUISensorsModified();
        }

        /// <summary>
        /// Formats six lines of detail (type, conf, safety, units, range, alarm) for one sensor
        /// item; null produces an empty detail text.
        /// </summary>
        private void SetSensorsUIForItem(LoadbankSensorConfigItem lsci)
        {
            string strDetailString = "";
            if (lsci != null)
            {
                strDetailString += (string.Format("Type: [{0}]\r\n", lsci.SensorType));
                strDetailString += (string.Format("Conf: [{0}]\r\n", lsci.subsensortype));
                strDetailString += (string.Format("Safety: [{0}]\r\n", lsci.safety));
                strDetailString += (string.Format("Units: [{0}]\r\n", abaseSensorStruct.Unit4Type(lsci.SensorType)));
                strDetailString += (string.Format("Range: [{0:0.0} to {1:0.0}]\r\n", lsci.RangeLow, lsci.RangeHigh));
                strDetailString += (string.Format("Alarm: [{0:0.0} to {1:0.0}]\r\n", lsci.AlarmLow, lsci.AlarmHigh));
            }

            uE(tbSensorConfigItemDetail, strDetailString);
        }


        /// <summary>
        /// Builds the tap and name storage from the controls. The hardware config's default storage
        /// type decides how many step boxes are read (8 per range for double-tap types, 16
        /// otherwise) and which factory is called. A type matching no branch returns the name-only
        /// JustNameStorage.
        /// </summary>
        private TapAndNameStorage CreateStorageFromUI(aHardwareConfig ahwc)
        {
            TapAndNameStorage retVal = new JustNameStorage("");
            int lenInBytes = 16;
            string mname = tbLoadbankModelName.Text.Trim();
            // The name is trimmed and cut to 16 characters, e.g. a typed "ABCDEFGHIJKLMNOPQR"
            // becomes "ABCDEFGHIJKLMNOP". An empty result falls back to the model name for the
            // hardware config.
            mname = mname.Substring(0, Math.Min(lenInBytes, mname.Length));
            if (string.IsNullOrEmpty(mname))
            {
                mname = aHardwareConfig.GetModelNameFromSupportedHWConfigs(ahwc.HWConfig);
            }
            retVal.LoadbankModelName = (mname);


            // These are the fallback values for the two taps' leading numbers. Each one is
            // replaced only when its text box parses as a double.
            double r0KW = 480;
            double r0KVAR = 60;
            double r1KW = 240;
            double r1KVAR = 60;

            double dtryParsingOutput = 0;

            if (double.TryParse(this.tbTap0Voltage.Text, out dtryParsingOutput))
            {
                r0KW = dtryParsingOutput;
            }

            if (double.TryParse(this.tbTap0Frequency.Text, out dtryParsingOutput))
            {
                r0KVAR = dtryParsingOutput;
            }

            if (double.TryParse(this.tbTap1Voltage.Text, out dtryParsingOutput))
            {
                r1KW = dtryParsingOutput;
            }

            if (double.TryParse(this.tbTap1Frequency.Text, out dtryParsingOutput))
            {
                r1KVAR = dtryParsingOutput;
            }

            var rangeA = new List<double>();
            var rangeB = new List<double>();

            // An unparseable or empty step box adds NaN rather than being skipped, so list index i
            // always matches box i. For example, an empty third box gives rangeA[2] = NaN, and box
            // 4 still lands at index 3.
            double flVal = double.NaN;
            foreach (var tb in this.tbStepsA)
            {
                rangeA.Add(double.TryParse(tb.Text.Trim(), out flVal) ? flVal : double.NaN);
            }

            foreach (var tb in this.tbStepsB)
            {
                rangeB.Add(double.TryParse(tb.Text.Trim(), out flVal) ? flVal : double.NaN);
            }


            var rangeAtaps = new List<double>();
            var rangeBtaps = new List<double>();

            TapAndNameStorage DefaultARangeType = ahwc.tnsDefaultType;

            if (DefaultARangeType.StorageType == ArbitraryStorageTypeEnum.DoubleTap_KW)
            {
                int tapCount = 8;
                // GetRange throws ArgumentException if tbStepsA or tbStepsB has fewer boxes than
                // tapCount, so these collections must hold at least 16 boxes for the single-tap
                // and resolution branches.
                rangeAtaps.AddRange(rangeA.GetRange(0, tapCount));
                rangeBtaps.AddRange(rangeB.GetRange(0, tapCount));

                retVal = TapAndNameStorage.Create_DoubleKWTapAndNameStorage(retVal.LoadbankModelName,
                ahwc.HWConfig, r0KW, r0KVAR, rangeAtaps.ToArray(), r1KW, r1KVAR, rangeBtaps.ToArray());
            }
            else if (DefaultARangeType.StorageType == ArbitraryStorageTypeEnum.SingleTap_KW)
            {
                int tapCount = 16;

                rangeAtaps.AddRange(rangeA.GetRange(0, tapCount));

                retVal = TapAndNameStorage.Create_SingleKWTapAndNameStorage(retVal.LoadbankModelName,
                ahwc.HWConfig, r0KW, r0KVAR, rangeAtaps.ToArray());
            }
            else if (DefaultARangeType.StorageType == ArbitraryStorageTypeEnum.SingleTap_KVAR)
            {
                int tapCount = 16;

                rangeAtaps.AddRange(rangeA.GetRange(0, tapCount));

                retVal = TapAndNameStorage.Create_SingleKVARTapAndNameStorage(retVal.LoadbankModelName,
                ahwc.HWConfig, r0KW, r0KVAR, rangeAtaps.ToArray());
            }
            else if (DefaultARangeType.StorageType == ArbitraryStorageTypeEnum.DoubleTap_KVAR)
            {
                int tapCount = 8;
                rangeAtaps.AddRange(rangeA.GetRange(0, tapCount));
                rangeBtaps.AddRange(rangeB.GetRange(0, tapCount));

                retVal = TapAndNameStorage.Create_DoubleKVARTapAndNameStorage(retVal.LoadbankModelName,
                ahwc.HWConfig, r0KW, r0KVAR, rangeAtaps.ToArray(), r1KW, r1KVAR, rangeBtaps.ToArray());
            }
            else if (DefaultARangeType.StorageType == ArbitraryStorageTypeEnum.ResolutionDoubleTap_KW)
            {
                int tapCount = 16;
                double resolution = 1;
                rangeAtaps.AddRange(rangeA.GetRange(0, tapCount));
                rangeBtaps.AddRange(rangeB.GetRange(0, tapCount));
                // The resolution value passed to the factory is NaN, not the 1 assigned at
                // declaration.
                resolution = Double.NaN;
                retVal = TapAndNameStorage.Create_ResolutionDoubleKWTapAndNameStorage(retVal.LoadbankModelName,
                ahwc.HWConfig, resolution,
                r0KW, r0KVAR, rangeAtaps.ToArray(), r1KW, r1KVAR, rangeBtaps.ToArray());
            }

            else if (DefaultARangeType.StorageType == ArbitraryStorageTypeEnum.SingleTap_Labels)
            {
                int tapCount = 16;
                rangeAtaps.AddRange(rangeA.GetRange(0, tapCount));

                // The labels variants use the From... factories, which take no hardware config and
                // are given the storage format explicitly.
                retVal = TapAndNameStorage.FromSingleTapKWSwitches(retVal.LoadbankModelName,
                r0KW, r0KVAR, rangeAtaps.ToArray(), ValueStorageFormatEnum.RangeAInStoredInBytes);
            }
            else if (DefaultARangeType.StorageType == ArbitraryStorageTypeEnum.DoubleTap_Labels__KW)
            {
                int tapCount = 8;
                rangeAtaps.AddRange(rangeA.GetRange(0, tapCount));
                rangeBtaps.AddRange(rangeB.GetRange(0, tapCount));

                retVal = TapAndNameStorage.FromDefinedDoubleTapKWSwitches(retVal.LoadbankModelName,
                r0KW, r0KVAR, rangeAtaps.ToArray(), r1KW, r1KVAR, rangeBtaps.ToArray(), ValueStorageFormatEnum.RangeAInStoredInBytes);
            }
            else if (DefaultARangeType.StorageType == ArbitraryStorageTypeEnum.DoubleTap_Labels__KVAR)
            {
                int tapCount = 8;
                rangeAtaps.AddRange(rangeA.GetRange(0, tapCount));
                rangeBtaps.AddRange(rangeB.GetRange(0, tapCount));

                // Uses the same factory as the KW labels branch; only the RangeBInStoredInBytes
                // format distinguishes the KVAR variant.
                retVal = TapAndNameStorage.FromDefinedDoubleTapKWSwitches(retVal.LoadbankModelName,
                r0KW, r0KVAR, rangeAtaps.ToArray(), r1KW, r1KVAR, rangeBtaps.ToArray(), ValueStorageFormatEnum.RangeBInStoredInBytes);
            }


            return retVal;
        }

        /// <summary>
        /// Copies each tree node's tag into the matching Sensors slot of a new config. It reads
        /// Nodes[0] directly, so the tree must already have its root, and Sensors must have room
        /// for every child node.
        /// </summary>
        LoadbankSensorConfig CreateSensorConfigFromUI()
        {
            LoadbankSensorConfig retVal = new LoadbankSensorConfig();
            retVal.Test = 0x98765432;

            var tvNodesCollection = this.tvSensors.Nodes[0].Nodes;

            for (int i = 0; i < tvNodesCollection.Count; i++)
            {
                var tvSensorItem = tvNodesCollection[i];

                LoadbankSensorConfigItem lsci = tvSensorItem.Tag as LoadbankSensorConfigItem;

                if (lsci != null)
                {
                    retVal.Sensors[i] = lsci;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Starts from a clone of the last config, so fields with no control keep their last-read
        /// values. ValidParse is reset to NotChecked and becomes Success only when all five checks
        /// below pass; each failure adds one line to strParseErrors.
        /// </summary>
        LoadbankConfig CreateLBCFromUI(LoadbankConfig LastConfig, out string strParseErrors)
        {
            var lc = LastConfig.Clone();

            lc.ValidParse = ValidParseEnum.NotChecked;

            var eModel = GetSelectedModelAsENUM();
            var ahwc = aHardwareConfig.GetAConfigFromModelIndex((int)eModel);

            lc.Model = (int)eModel;
            lc.RxSerialNumber = tbRxSerialNumber.Text.Trim();
            // The MAC result is kept for the validity check instead of aborting, so all problems
            // are reported together.
            bool mac_check = lc.SetMAC(tbMACAddress.Text.Trim());
            lc.LogInterval = (ushort)TB2UINT(this.tbLogIntervalSeconds, 300);
            lc.SlaveMode = (byte)this.ddlSlaveMode.SelectedIndex;
            lc.SlaveSerialNumber = this.tbChildSerialNumber.Text.Trim();

            // With no selection, GetVal falls back to -1, which narrows to 255 here.
            // Enum.IsDefined below then flags it unless the enum defines that number.
            lc.MeterChoice = (byte)GetVal<PowerMeterTypeEnum>(ddlPowerMeter, unchecked((PowerMeterTypeEnum)(-1)));
            lc.Zone1_ON_MS = (ushort)TB2UINT(this.tbZone1MS_On, 0);
            lc.Zone1_OFF_MS = (ushort)TB2UINT(this.tbZone1MS_Off, 0);
            lc.Zone2_ON_MS = (ushort)TB2UINT(this.tbZone2MS_On, 0);
            lc.Zone2_OFF_MS = (ushort)TB2UINT(this.tbZone2MS_Off, 0);
            lc.Zone1_CoilCount = (byte)this.ddlZoneCoilCount.SelectedIndex;

            lc.AmpLimit = (ushort)TB2UINT(this.tbMaxCurrentValue, 0);

            lc.UARTBaud = (ushort)GetVal<UARTBaudRateEnum>(ddlBaudRate_COMA, unchecked((UARTBaudRateEnum)(-1)));
            lc.UARTStopBits = (ushort)GetVal<UARTStopBitsEnum>(ddlStopBits_COMA, unchecked((UARTStopBitsEnum)(-1)));

            // The low-flow fields are always overwritten with these fixed values, whatever the
            // last config held.
            lc.LowFlow_ModeEnable = 0;
            lc.LowFlow_MinGPM = 40;
            lc.LowFlow_SwitchMask = 0xFFFF;

            // When a limit box does not parse, the selected model's hardware config supplies the
            // default.
            lc.OverVoltPercent = (ushort)TB2UINT(this.tbOverVoltPercent, ahwc.OverVoltagePercent);
            lc.KWLimit = (ushort)TB2UINT(this.tbKWLimt, ahwc.KWLimit);
            lc.OverPowerPercent = (ushort)TB2UINT(this.tbOverPowerPercent, ahwc.OverPowerPercent);

            lc.AlarmsDontReturnLoad = (ushort)(this.cbAlarmsDontReturnLoad.Checked ? 1 : 0);

            lc.AlarmConfig1 = Get_uiAC(ddlAlarmType1, ddlAlarmPolarity1);
            lc.AlarmConfig2 = Get_uiAC(ddlAlarmType2, ddlAlarmPolarity2);
            lc.AlarmConfig3 = Get_uiAC(ddlAlarmType3, ddlAlarmPolarity3);
            lc.AlarmConfig4 = Get_uiAC(ddlAlarmType4, ddlAlarmPolarity4);




            bool valid_power_meter_choice = Enum.IsDefined(typeof(PowerMeterTypeEnum), (int)lc.MeterChoice);
            bool valid_uarBaudRate_Choice = Enum.IsDefined(typeof(UARTBaudRateEnum), (int)lc.UARTBaud);
            bool valid_uarStopBits_Choice = Enum.IsDefined(typeof(UARTStopBitsEnum), (int)lc.UARTStopBits);
            // A model enum value of -1 is treated as no model selected.
            bool valid_model_choice = !((int)eModel == (int)(-1));

            strParseErrors = "";

            if (mac_check == false)
            {
                strParseErrors += "MAC Address does not appear to be valid.\r\n";
            }

            if (valid_model_choice == false)
            {
                strParseErrors += "Need to select a valid/supported Model Type.\r\n";
            }

            if (valid_power_meter_choice == false)
            {

                strParseErrors += "Need to select a valid/supported Power Meter Type.\r\n";
            }

            if (valid_uarBaudRate_Choice == false)
            {
                strParseErrors += "Need to select a valid/supported Baud Rate.\r\n";
            }

            if (valid_uarStopBits_Choice == false)
            {
                strParseErrors += "Need to select a valid/supported Stops Bits.\r\n";
            }

            // Success requires every check; any single failure leaves ValidParse at NotChecked.
            if (mac_check && valid_power_meter_choice && valid_uarBaudRate_Choice && valid_uarStopBits_Choice && valid_model_choice)
            {
                lc.ValidParse = ValidParseEnum.Success;
            }

            return lc;
        }

        /// <summary>
        /// This function reads the UI to construct a loadbank config
        /// Returns false if there are any errors/warnings
        /// </summary>
        bool SaveFromOK()
        {
            // Returns true only after the config has been accepted and the summary shown. It
            // returns false without any message when there is no successfully parsed last config.
            bool retVal = false;
            string strAllErrors = "";

            if ((lttc != null) && (lttc.LastConfig != null) && (lttc.LastConfig.ValidParse == ValidParseEnum.Success))
            {
                LoadbankConfig ChosenConfig = new LoadbankConfig();
                // When the model's switch values do not come from AS, this wiped blank storage
                // (filled with 255) is what gets sent.
                ArbitraryStorage TapAndNameStorageForThisBoard = new ArbitraryStorage();
                LoadbankSensorConfig InitializedSensorConfig = abaseSensorStruct.BlankConfig();
                string strParseErrors = "";
                ChosenConfig = CreateLBCFromUI(lttc.LastConfig, out strParseErrors);

                strAllErrors += strParseErrors;

                bool lbcConfigParsedOkay = (ChosenConfig.ValidParse == ValidParseEnum.Success);

                if (lbcConfigParsedOkay)
                {
                    var ahwc = aHardwareConfig.GetAConfigFromModelIndex(ChosenConfig.Model);
                    string strThisModelName = ahwc.Name;

                    bool lbc_can_use_sensor_config = aHardwareConfig.CanUseThisFeature(lttc.LastModel, aHardwareConfig.FeatureEnum.PeripheralConfig);

                    TapAndNameStorageForThisBoard.WipeData(255);
                    if (ahwc.SwitchValuesComesFrom == ValueComesFrom.AS)
                    {
                        TapAndNameStorage tnsFromUI = CreateStorageFromUI(ahwc);
                        TapAndNameStorageForThisBoard = tnsFromUI;
                        strThisModelName = tnsFromUI.LoadbankModelName;
                    }




                    ResultStatus rsSSConfigResult = ResultStatus.NoErrorsFound;
                    ResultStatus rsSSSwitchValuesResult = ResultStatus.NoErrorsFound;
                    // The sensor result starts at a value that is replaced only when the sensor
                    // step runs.
                    ResultStatus rsSPSensorConfigResult = unchecked((ResultStatus)(-10));

                    // Socket style is set to false for the whole send sequence and set back to
                    // true after either outcome of the config send.
                    lttc.SetSocketStyle(false);
                    Thread.Sleep(10);
                    Thread.Sleep(10);
                    Thread.Sleep(10);

                    Application.DoEvents();
                    rsSSConfigResult = lttc.SetLoadbankConfig(ChosenConfig);
                    Console.WriteLine(DateTime.Now + " ::: " +
                        "SetLoadbankConfig(Model=" + ChosenConfig.Model + ") = " +
                        rsSSConfigResult);
                    // The sequence continues when the config send returns NoErrorsFound or the raw
                    // value -100; any other result skips all later sends.
                    if (((int)rsSSConfigResult == -100) || (rsSSConfigResult == ResultStatus.NoErrorsFound))
                    {
                        StringBuilder sbFinalStatus = new StringBuilder("");
                        sbFinalStatus.AppendLine();
                        sbFinalStatus.AppendLine("Configs have been sent down to loadbank.");
                        sbFinalStatus.AppendFormat("(Set Config Result: {0})", rsSSConfigResult).AppendLine();

                        Thread.Sleep(10);
                        // The switch-value storage is sent whatever its outcome. The result is
                        // only logged and added to the summary, so it never stops the save.
                        rsSSSwitchValuesResult = lttc.SetArbitraryStorage(TapAndNameStorageForThisBoard);

                        Console.WriteLine(DateTime.Now + " ::: " +
                          "SetArbitraryStorage(" + (TapAndNameStorageForThisBoard?.StoredInBytesType).ToString() + ", '" + strThisModelName + "') = " +
                          rsSSSwitchValuesResult);


                        sbFinalStatus.AppendFormat("(Set SwitchValues Result: {0})", rsSSSwitchValuesResult).AppendLine();



                        Thread.Sleep(10);

                        var firstMagicPattern = new ArbitraryStorage();
                        var rsFirstPatternPull = lttc.GetArbitraryStorage(out firstMagicPattern);


                        // Sensor config is sent only when the last model supports
                        // PeripheralConfig, with Version set to 0. A failure gets exactly one
                        // retry after a 200 ms pause.
                        if (lbc_can_use_sensor_config)
                        {
                            InitializedSensorConfig = CreateSensorConfigFromUI();
                            InitializedSensorConfig.Version = 0;
                            rsSPSensorConfigResult = lttc.SetPeriphSensorConfig(lttc._sockASYNC,InitializedSensorConfig);

                            if (rsSPSensorConfigResult != ResultStatus.NoErrorsFound)
                            {
                                Thread.Sleep(200);
                                Console.WriteLine(DateTime.Now + " ::: " +
                                    "Retry SetPeriphSensorConfig() from " + rsSPSensorConfigResult);
                                rsSPSensorConfigResult = lttc.SetPeriphSensorConfig(lttc._sockASYNC, InitializedSensorConfig);
                            }

                            sbFinalStatus.AppendFormat("(Set SensorConfig Result: {0})", rsSPSensorConfigResult).AppendLine();
                            Thread.Sleep(10);
                        }

                        // Config and model data are read back after the sends. A failure on either
                        // read is written to the console and does not affect the return value.
                        var testlc = new LoadbankConfig();
                        var testLMD = new LoadbankModelData();
                        var rsReturnedGetLoadbankConfig = lttc.GetLoadbankConfig(out testlc);
                        var rsReturnedGetModelData = lttc.GetModelData(out testLMD);

                        if (rsReturnedGetLoadbankConfig != ResultStatus.NoErrorsFound ||
                            rsReturnedGetModelData != ResultStatus.NoErrorsFound)
                        {
                            Console.WriteLine(DateTime.Now + " ::: " +
                                "rsReturnedGetLoadbankConfig = " + rsReturnedGetLoadbankConfig +
                                ", rsReturnedGetModelData = " + rsReturnedGetModelData);
                        }


                        sbFinalStatus.AppendLine().AppendLine();
                        sbFinalStatus.AppendLine("Please reboot to apply changes.");

                        // The summary lists each step's result and asks for a reboot. retVal is
                        // true even if the switch-value or sensor send failed.
                        myMsgBox.ShowDialog(this, sbFinalStatus.ToString(), "Saving...", false, false);

                        retVal = true;
                    }
                    else
                    {
                        // The message includes both the numeric and named result, e.g. "Result is:
                        // [-3] Name" for a result of -3.
                        strAllErrors += string.Format("Could not save config.{0}Result is: [{1}] {2}{3}", Environment.NewLine, (int)rsSSConfigResult, rsSSConfigResult, Environment.NewLine);
                    }


                    lttc.SetSocketStyle(true);
                    Thread.Sleep(10);
                }
            }


            // Parse errors and send errors are collected into one dialog. It appears even when the
            // config send succeeded, if parse text was produced.
            if (!string.IsNullOrEmpty(strAllErrors))
            {
                myMsgBox.ShowDialog(this, strAllErrors, "Failed To Save", false, true);
            }

            return retVal;
        }


        #region Event Handlers
        //Called if btOKClicked...and then performs a SaveFromOK() check.

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// On false the dialog stays open so the user can correct the inputs; only a successful
        /// save sets OK and closes.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            bool retVal = SaveFromOK();
            if (retVal)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        #endregion
    }
}
