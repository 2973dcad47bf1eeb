/*
 * Builds and refreshes the sensor gauges and hardware controls of a model-specific loadbank
 * dialog. One of three builders lays out radial gauges for either a Sigma global connection or a
 * LoadbankTCPThreadConnection sensor config. Each builder stores a SensorGaugeTag per sensor index
 * in arySensorGaugeTags, and each holder control keeps its tag in Tag. Update_UISensorGauges later
 * reads those tags by the same index to recolour alarms, move needles, relabel tank headers and
 * copy values into dtBaseSensors rows, so a builder must run before updates find any gauges. The
 * master contactor and louver handlers disable their controls, send a command over the connection,
 * re-read the payload and pump messages for a short pause before re-enabling. Clicking any gauge
 * opens a popup that shows its value, good range and alarm state.
 */
using System;
using System.Windows.Forms;

using RxMS.CustomControls;
using RxMS.Dialogs;

using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;

using Velterex.SigmaAPI;

using C1.Win.C1Gauge;

using System.Web;

using LoadBankUI.Gauges;

namespace LoadBankUI.Dialogs
{
    public partial class dlgModelSpecificCommands : dlgRxBase
    {
        /// <summary>
        /// Pairs each reading in lsv with the config item at the same index in lsc.Sensors. Only
        /// configured sensors whose index has a built tag are refreshed: alarm colour, high range
        /// band, needle, tank header and table row. Values past the end of lsc.Sensors get a null
        /// item and are skipped. RetVal is set false on every path shown, so callers always get
        /// false.
        /// </summary>
        private bool Update_UISensorGauges(LoadbankSensorConfig lsc, LoadbankSensorValues lsv)
        {
            bool RetVal = false;

            if ((lsc != null) && (lsv != null))
            {
                // Nothing is touched unless the config reports TestMatches; otherwise the gauges
                // keep their last drawn state.
                if (lsc.TestMatches == true)
                {
                    RetVal = false;


                    // The loop bound comes from the values array, not the sensor config. This is
                    // why the bounds check below is needed before indexing lsc.Sensors.
                    for (int i = 0; i < lsv.Values.Length; i++)
                    {

                        LoadbankSensorConfigItem sci;
                        if (i < lsc.Sensors.Length)
                        {
                            sci = lsc.Sensors[i];
                        }
                        else
                        {
                            sci = null;
                        }
                        double Actual = lsv.Values[i];

                        // Simple Tests for valid Sensor
                        if ((sci != null) && ((sci.SensorType == SupportedSensorType.NotConfigured) == false))
                        {
                            // Slots are filled only where a builder created a gauge, so indexes
                            // without a gauge are passed over here.
                            if (arySensorGaugeTags[i] != null)
                            {
                                var sensorGaugeTag = arySensorGaugeTags[i];
                                // The tag's config item is replaced on every update, so the alarm
                                // check here and in PopupSensorValue use the latest config rather
                                // than the one captured at build time.
                                sensorGaugeTag.SCI = sci;
                                if (sensorGaugeTag.oHolderG != null)
                                {
                                    // The alternate low is set up only by the LC builders for the
                                    // flow gauge at index 0. For example, with
                                    // UseAlternateAlarmLow true and AlternateAlarmLow 4, a reading
                                    // is compared against 4 instead of sci.AlarmLow.
                                    double alarmLowThresh = (sensorGaugeTag.UseAlternateAlarmLow)
                                        ? sensorGaugeTag.AlternateAlarmLow
                                        : sci.AlarmLow;

                                    bool red = sci.ThisValueIsInAlarm(Actual, alarmLowThresh);

                                    // Color.Empty clears the explicit colour, so the holder falls
                                    // back to its default background once the value leaves alarm.
                                    sensorGaugeTag.oHolderG.BackColor = red ? System.Drawing.Color.Red : System.Drawing.Color.Empty;
                                }
                                if (sensorGaugeTag.oRangeHigh != null)
                                {
                                    var SensorSource = "";
                                    // LOW and HIGH are seeds handed to MassageValues. The sciHIGH
                                    // and sciLOW initialisers only satisfy definite assignment; as
                                    // out arguments they are overwritten by the call.
                                    var LOW = -200D;
                                    var HIGH = 1000.0D;

                                    var sciHIGH = LOW;
                                    var sciLOW = HIGH;


                                    GaugeBuilder.MassageValues(sensorGaugeTag, LOW, HIGH, out SensorSource, out LOW, out HIGH, out sciHIGH, out sciLOW);
                                    // The high band's end is taken from whatever MassageValues
                                    // writes into its final out argument in this call.
                                    sensorGaugeTag.oRangeHigh.To = sciLOW;
                                }

                                // The needle is moved before the table copy below, because the row
                                // is filled from oGauge.Value rather than from Actual.
                                sensorGaugeTag.UpdateValue(Actual);

                                // A gauge counts as a tank sensor if its config item is
                                // TankPressure, or else if its Sigma sensor is TankPressure or
                                // TankTemperature.
                                var isTankSensor = false;
                                if ((sensorGaugeTag.SCI != null) && (sensorGaugeTag.SCI.SensorType == SupportedSensorType.TankPressure))
                                {
                                    isTankSensor = true;
                                }
                                else if ((sensorGaugeTag.sss != null) && ((sensorGaugeTag.sss.SensorType == SigmaSensorType.TankPressure) || (sensorGaugeTag.sss.SensorType == SigmaSensorType.TankTemperature)))
                                {
                                    isTankSensor = true;
                                }

                                if (isTankSensor)
                                {
                                    // The suffix is shown when the reading is above
                                    // OPTION_EmptyTankValue. For example, a threshold of 5 and a
                                    // reading of 7 gives "Tank 1 *Empty Pipe*", while a reading of
                                    // 5 gives plain "Tank 1". Temperature names such as "Tank1
                                    // Temp Max" match neither prefix, so only pressure gauges
                                    // change the headers.
                                    var presumedETV = (Actual > OPTION_EmptyTankValue);
                                    // The header is matched on the display name, which the
                                    // global build gives a " Max" suffix.
                                    if (sensorGaugeTag.NiceName.StartsWith("Tank1 Pressure"))
                                    {
                                        SetHeader(gbWaterCooledVessel1, "Tank 1" + ((presumedETV) ? " *Empty Pipe*" : ""));
                                    }
                                    else if (sensorGaugeTag.NiceName.StartsWith("Tank2 Pressure"))
                                    {
                                        SetHeader(gbWaterCooledVessel2, "Tank 2" + ((presumedETV) ? " *Empty Pipe*" : ""));
                                    }

                                }

                                // Table rows are matched to sensors by their SensorIDX. Writing
                                // only on change avoids raising a row-change notification on
                                // every tick for an unchanged value.
                                foreach (System.Data.DataRow dr in dtBaseSensors.Select("SensorIDX = " + i))
                                {
                                    // dr["Value"] holds either a boxed double or DBNull.
                                    // double.Equals(object) is false for DBNull, so a fresh row is
                                    // written on its first update.
                                    if (sensorGaugeTag.oGauge.Value.Equals(dr["Value"]) == false)
                                    {
                                        dr["Value"] = sensorGaugeTag.oGauge.Value;
                                    }
                                }


                            }
                        }
                    }
                }
            }

            // Callers receive the RetVal set above, which no branch in this method changes from
            // false.
            return RetVal;

        }


        /// <summary>
        /// The handlers call this with false before a hardware command and with true after it.
        /// Application.DoEvents runs during the pause loops, so without this guard a second click
        /// could start another command before the first finishes. lastEnabledState records the most
        /// recent setting.
        /// </summary>
        void SetControlsEnableState(bool EnableState)
        {
            lastEnabledState = EnableState;
            oocbMasterContactor.Enabled = EnableState;
            oocbLouver.Enabled = EnableState;
            btLouverStop.Enabled = EnableState;
        }

        /// <summary>
        /// ReEngageSensorConfig also closes the dialog through this handler via PerformClick, so
        /// both paths end with DialogResult.OK.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btLocateUnit_Click(object sender, EventArgs e)
        {
            Nodes.LocateUnit(this, myMsgBox, theLoadbank);
        }

        /// <summary>
        /// Opens the alarm details dialog for the current connection only, with non-tripped alarms
        /// hidden and temperature nodes expanded. A LoadbankTCPThreadConnection is added to aryLBs,
        /// and the clear button is offered only when its fault clear comes from the LAN page. A
        /// SigmaTCPThreadConnection is added to arySigmas and never gets the clear button. Any
        /// other connection type opens the dialog with both lists empty.
        /// </summary>
        private void btAlarmsAll_Click(object sender, EventArgs e)
        {
            var ltc = theLoadbank;
            if (ltc != null)
            {
                var etalarms = new dlgAlarmDetails
                {
                    ShowNonTrippedAlarms = false,
                    ExpandNodesWhenMinimal = true,
                    ExpandRemoteTempNodes = true,
                    ShowAllTemperatureDevices = true
                };
                var showClearAlarmsButton = false;

                var lttc = ltc as LoadbankTCPThreadConnection;
                if (lttc != null)
                {
                    etalarms.aryLBs.Add(lttc);
                    showClearAlarmsButton =
                        (lttc.LastHardwareConfig.FaultClearComesFrom == ValueComesFrom.LAN_Page)
                        ? true
                        : false;
                }

                var sttc = ltc as SigmaTCPThreadConnection;
                if (sttc != null)
                {
                    etalarms.arySigmas.Add(sttc);
                }

                etalarms.ShowClearAlarmsButton = showClearAlarmsButton;
                var result = etalarms.ShowDialog(this);
            }
        }

        /// <summary>
        /// Each tick refreshes the whole dialog from the loadbank, which is how gauge updates reach
        /// the screen periodically.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            UpdateUIBasedOnLoadbank();
        }

        /// <summary>
        /// Shows a time picker seeded with inSeconds and, when tsMax is given, capped at that span.
        /// outSeconds is always assigned from the picker, even on cancel, so callers must check the
        /// return value, which is true only for DialogResult.OK.
        /// </summary>
        public static bool DoTimePickerSeconds(IWin32Window owner, TimeSpan? tsMax, uint inSeconds, out uint outSeconds)
        {
            bool RetVal = false;
            var thisForm = UITheme.TimePicker();
            thisForm.Seconds = inSeconds;
            if (tsMax != null)
            {
                thisForm.tsUserMax = tsMax.Value;
            }
            var dr = thisForm.ShowDialog(owner);

            // Seconds is read before Dispose, because the form's state should not be used once it
            // is disposed.
            outSeconds = thisForm.Seconds;
            thisForm.Dispose();
            thisForm = null;

            RetVal = (dr == DialogResult.OK) ? true : false;
            return RetVal;
        }

        /// <summary>
        /// Prompts for a non-negative decimal and writes it back to tb rounded to two places. The
        /// dash is disabled, so negatives cannot be typed, and the response is clamped at 0. For
        /// example, "3.14159" becomes "3.14". When tb is set but the response is empty, D stays 0;
        /// when parsing fails, TryParse sets D to 0. Either way the box then shows "0".
        /// </summary>
        private static void NumericSwitchPrompt(IWin32Window owner, TextBox tb, string strTitle, string strMessage)
        {
            var thisForm = UITheme.NumericInputBox();

            // Setting for how you want the numbers to be written.
            float numMin = 0.0F;
            // Positive infinity means no upper limit, so the high clamp below is skipped with
            // these settings.
            float numMax = float.PositiveInfinity;
            string str = (tb != null) ? tb.Text : "";

            thisForm.AllowDash = false;
            thisForm.AllowDecimal = true;

            //
            // Show dialog box.
            //
            DialogResult dr = thisForm.ShowDialog(owner, strMessage, strTitle, str, false);
            if (dr == DialogResult.OK)
            {
                var strNumResponse = thisForm.strResponse;
                double D = 0.0;
                if ((tb != null) && ((strNumResponse ?? "").Length > 0))
                {
                    if (double.TryParse(strNumResponse, out D) == true)
                    {
                        // A parsed -1 would become 0 here. Math.Max keeps any value already at or
                        // above numMin.
                        D = Math.Max(D, numMin); // Low clamp
                        if (float.IsPositiveInfinity(numMax) == false)
                            D = (float)Math.Min(D, numMax); // Hi clamp
                    }
                }
                tb.Text = Math.Round(D, 2).ToString();
            }

            thisForm.Dispose();

            if (tb != null)
            {
                // Select(0, 0) puts the caret at the start with no text highlighted after the
                // write.
                tb.Select(0, 0);
            }
        }

        /// <summary>
        /// Acts only on a LoadbankTCPThreadConnection; for any other connection type the call does
        /// nothing. The new extended-IO word is computed from the current state plus this one
        /// change and then sent. The payload is re-read afterwards, and the loop waits about 1.1
        /// seconds (11 × 100 ms) while DoEvents keeps the form painting and its timer running, so
        /// the display can pick up the new state.
        /// </summary>
        private void SetMasterContactor(bool On)
        {

            var ltc = theLoadbank as RxMS.Loadbank.LoadbankTCPThreadConnection;
            if (ltc != null)
            {

                // The button's state is set to null before the command is sent, so it is not left
                // showing a stale value while the command is in flight.
                oocbMasterContactor.SetControlState(null);
                var output2 = ltc.ComputeIO2ForChange(aHardwareConfig.ModelSpecificActionEnum.SET_MasterContactor, On);
                ResultStatus Result = ltc.SetEXTIOState(output2);

                // update local shadow
                LoadbankPayloadData lpd;
                ltc.GetPayloadData(out lpd);

                // Pause about a second and update the display
                for (var i = 0; i < 11; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                }
            }
        }
        /// <summary>
        /// Controls are disabled around the blocking call so that clicks processed during its
        /// DoEvents pause cannot start a second command.
        /// </summary>
        private void oocbMasterContactor_ClickOff(object sender, EventArgs e)
        {
            SetControlsEnableState(false);
            SetMasterContactor(false);
            SetControlsEnableState(true);
        }

        /// <summary>
        /// Same bracketing as the off handler, so the two cannot interleave.
        /// </summary>
        private void oocbMasterContactor_ClickOn(object sender, EventArgs e)
        {
            SetControlsEnableState(false);
            SetMasterContactor(true);
            SetControlsEnableState(true);
        }

        /// <summary>
        /// Sends the louver command with the saved DPS_Louver_Seconds as its timer and then
        /// re-reads the payload. The pause is 3 × 100 ms, about 0.3 seconds, with DoEvents letting
        /// the display repaint. Other connection types do nothing.
        /// </summary>
        private void SetLouverState(bool Open)
        {
            var ltc = theLoadbank as RxMS.Loadbank.LoadbankTCPThreadConnection;
            if (ltc != null)
            {
                // The timer comes from the setting that btSetLouverTime_Click edits, so a change
                // there applies to the next open or close.
                var seconds = SettingsHandler.ModelSpecific.DPS_Louver_Seconds;
                var Result = ltc.SetLouverWithTimer(Open, seconds);

                // update local shadow
                LoadbankPayloadData lpd;
                ltc.GetPayloadData(out lpd);

                // Pause briefly and update the display
                var Loops = 3;

                for (var i = 0; i < Loops; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                }
            }
        }


        /// <summary>
        /// Disables the controls for the whole command and pause, as the contactor handlers do.
        /// </summary>
        private void oocbLouver_ClickOff(object sender, EventArgs e)
        {
            SetControlsEnableState(false);
            SetLouverState(false);
            SetControlsEnableState(true);
        }

        private void oocbLouver_ClickOn(object sender, EventArgs e)
        {
            SetControlsEnableState(false);
            SetLouverState(true);
            SetControlsEnableState(true);
        }

        /// <summary>
        /// Sends the same louver call as a close but with a zero-second timer, then re-reads the
        /// payload and pauses about 0.3 seconds. The controls stay disabled from the start of the
        /// handler to its end, including when the connection is not a LoadbankTCPThreadConnection.
        /// </summary>
        private void btLouverStop_Click(object sender, EventArgs e)
        {
            SetControlsEnableState(false);

            var ltc = theLoadbank as RxMS.Loadbank.LoadbankTCPThreadConnection;
            if (ltc != null)
            {
                var seconds = 0u;
                var Result = ltc.SetLouverWithTimer(false, seconds);

                // update local shadow
                LoadbankPayloadData lpd;
                ltc.GetPayloadData(out lpd);

                // Pause briefly and update the display
                var Loops = 3;

                for (var i = 0; i < Loops; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                }
            }

            SetControlsEnableState(true);
        }

        /// <summary>
        /// Lets the user pick a louver time capped at 5 minutes (300 seconds). On OK it saves the
        /// setting, autosaves the cluster and shows the new time in the label; on cancel the
        /// setting and the label stay unchanged.
        /// </summary>
        private void btSetLouverTime_Click(object sender, EventArgs e)
        {
            uint valU = 0;
            var tsMax = TimeSpan.FromMinutes(5.0);
            if (DoTimePickerSeconds(this, tsMax, SettingsHandler.ModelSpecific.DPS_Louver_Seconds, out valU) == true)
            {
                SettingsHandler.ModelSpecific.DPS_Louver_Seconds = valU;
                Nodes.AutoSaveCluster();
                lblLouverTime.Text = UITheme.TimeSpanToString(TimeSpan.FromSeconds(SettingsHandler.ModelSpecific.DPS_Louver_Seconds), false);
            }
        }

        /// <summary>
        /// Lays out eight Sigma global sensors by fixed index. Indexes 0 and 1 go side by side in
        /// the widened system flow group, 2 goes to the inlet group and 3 to the outlet group.
        /// Indexes 4 and 6 (pressure) sit on the right and 5 and 7 (temperature) on the left of
        /// vessels 1 and 2. Tags here carry the Sigma sensor in sss, and NiceName comes from the
        /// fixed list that the tank header matching relies on.
        /// </summary>
        private void Build_SigmaGlobal_Gauges()
        {
            gbWaterCooledVessel1.Visible = true;
            gbWaterCooledVessel2.Visible = true;

            // The group is made wide enough for two 200-pixel gauges side by side, and
            // BringToFront keeps it above neighbouring groups it may now overlap.
            gbWaterCooledSystemFlow.Width = 414;
            gbWaterCooledSystemFlow.BringToFront();
            gbWaterCooledSystemFlow.Text = "System Flow (Min/Max)";

            // The offset equals the gauge width, so a shifted holder moves from Left 6 to 206 and
            // sits just right of its partner.
            var horizontalOffset = 200;

            var tagNames = new string[] {
                "Flow Min", "Flow Max", "Inlet Temp Max", "Outlet Temp Max", "Tank1 Pressure Max", "Tank1 Temp Max", "Tank2 Pressure Max", "Tank2 Temp Max"
            };

            var sttc = theLoadbank as SigmaTCPThreadConnection;
            if (sttc != null)
            {
                var sss = sttc.LastGlobalSensors;
                var ary = sss.Sensors; // no linq

                for (var i = 0; i < 8; i++)
                {
                    var singleSensor = ary[i];
                    var sensorGaugeTag = new Gauges.SensorGaugeTag()
                    {
                        SensorIndex = i,
                        sss = singleSensor,
                        UseSIUnits = UseSIUnits,
                        ShrinkTotalRange = true
                    };
                    if (i < tagNames.Length)
                    {
                        sensorGaugeTag.NiceName = tagNames[i];
                    }
                    // The holder's Tag points back at its tag object, which is how
                    // c1RadialGauge1_ItemClick finds the sensor from e.Container.
                    sensorGaugeTag.oHolderG = new C1.Win.C1Gauge.C1Gauge()
                    {
                        TabIndex = 0,
                        Size = new System.Drawing.Size(200, 200),
                        Location = new System.Drawing.Point(6, 26),
                        Tag = sensorGaugeTag
                    };

                    // A sensor not flagged ValueIsOk starts its gauge at NaN rather than at a
                    // stale or invalid reading.
                    var val = (singleSensor.ValueIsOk) ? singleSensor.Value : double.NaN;
                    if (i == 0)
                    {
                        sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialGaugeFlow(sensorGaugeTag, val);
                        gbWaterCooledSystemFlow.Controls.Add(sensorGaugeTag.oHolderG);
                    }
                    else if (i == 1)
                    {
                        sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialGaugeFlow(sensorGaugeTag, val);
                        sensorGaugeTag.oHolderG.Left += horizontalOffset;
                        gbWaterCooledSystemFlow.Controls.Add(sensorGaugeTag.oHolderG);
                    }
                    else if (i == 2)
                    {
                        sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialGaugeTemperature(sensorGaugeTag, val);
                        gbWaterCooledInlet.Controls.Add(sensorGaugeTag.oHolderG);
                    }
                    else if (i == 3)
                    {
                        sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialGaugeTemperature(sensorGaugeTag, val);
                        gbWaterCooledOutlet.Controls.Add(sensorGaugeTag.oHolderG);
                    }
                    else if (i == 4)
                    {
                        sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialRight(sensorGaugeTag, val);
                        sensorGaugeTag.oHolderG.Left += horizontalOffset;
                        gbWaterCooledVessel1.Controls.Add(sensorGaugeTag.oHolderG);
                    }
                    else if (i == 5)
                    {
                        sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialLeft(sensorGaugeTag, val);
                        gbWaterCooledVessel1.Controls.Add(sensorGaugeTag.oHolderG);
                    }
                    else if (i == 6)
                    {
                        sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialRight(sensorGaugeTag, val);
                        sensorGaugeTag.oHolderG.Left += horizontalOffset;
                        gbWaterCooledVessel2.Controls.Add(sensorGaugeTag.oHolderG);
                    }
                    else if (i == 7)
                    {
                        sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialLeft(sensorGaugeTag, val);
                        gbWaterCooledVessel2.Controls.Add(sensorGaugeTag.oHolderG);
                    }

                    // Wiring, adding the gauge and storing the tag happen only when a factory
                    // returned a gauge; otherwise this index's slot in arySensorGaugeTags is not
                    // written.
                    if (sensorGaugeTag.oGauge != null) // it is null when the computer just starts up and doesnt know jack shit
                    {
                        // Every gauge shares one click handler, which tells sensors apart by the
                        // holder's Tag.
                        sensorGaugeTag.oGauge.ItemClick += new C1.Win.C1Gauge.ItemEventHandler(c1RadialGauge1_ItemClick);
                        sensorGaugeTag.oHolderG.Gauges.Add(sensorGaugeTag.oGauge);

                        arySensorGaugeTags[i] = sensorGaugeTag;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one gauge per configured sensor of a LoadbankTCPThreadConnection, provided its
        /// config passes TestMatches, and shows only vessel 1. Index 0 is flow, 1 and 2 are the
        /// left and right gauges of vessel 1, 3 is inlet and 4 is outlet. Higher indexes reach no
        /// factory call. Names come from the hardware config and apply only where the names array
        /// is long enough.
        /// </summary>
        private void Build_LC35_Gauges()
        {
            gbWaterCooledVessel1.Visible = true;
            gbWaterCooledVessel2.Visible = false;

            var horizontalOffset = 200;

            var ltc = theLoadbank as RxMS.Loadbank.LoadbankTCPThreadConnection;
            if (ltc != null)
            {
                var sensorvalues = ltc.LastSensorValues;
                var sensorconfig = ltc.LastSensorConfig;
                var lbconfig = ltc.LastConfig;

                if (sensorconfig.TestMatches == true)
                {
                    var names = RxMS.Loadbank.abaseSensorStruct.GetSensorConfigNames(ltc.LastHardwareConfig.HWConfig, ltc.LastHardwareConfig.Name);

                    for (int i = 0; i < sensorconfig.Sensors.Length; i++)
                    {

                        var sci = sensorconfig.Sensors[i];

                        var sensorGaugeTag = new Gauges.SensorGaugeTag()
                        {
                            SensorIndex = i,
                            SCI = sci,
                            UseSIUnits = UseSIUnits,
                            ShrinkTotalRange = true
                        };
                        if (i < names.Length)
                        {
                            sensorGaugeTag.NiceName = names[i];
                        }

                        sensorGaugeTag.oHolderG = new C1.Win.C1Gauge.C1Gauge()
                        {
                            TabIndex = 0,
                            Size = new System.Drawing.Size(200, 200),
                            Location = new System.Drawing.Point(6, 26),
                            Tag = sensorGaugeTag
                        };

                        if (i == 0)
                        {
                            // The alternate flow threshold is set up only when the config says low
                            // flow makes sense and the FLOW_RATE_DETECTED bit is set in the last
                            // payload. UseAlternateAlarmLow then follows LowFlow_ModeEnable being
                            // nonzero. For example, ModeEnable 1 with LowFlow_MinGPM 4 makes the
                            // flow gauge alarm against 4.
                            var isFlowRateAlarmArmed = (ltc.LastPayload.IO.IsSet(SoftIOBitMask.FLOW_RATE_DETECTED));
                            var lowFlowMakesSense = lbconfig.LowFlowMakesSense();
                            if ((lowFlowMakesSense == true) && (isFlowRateAlarmArmed == true))
                            {
                                sensorGaugeTag.UseAlternateAlarmLow = (lbconfig.LowFlow_ModeEnable != 0);
                                sensorGaugeTag.AlternateAlarmLow = lbconfig.LowFlow_MinGPM;
                            }
                            // The gauge is seeded from the stored values at the same index, so the
                            // values array is read at every index present in the sensor config.
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialGaugeFlow(sensorGaugeTag, sensorvalues.Values[i]);
                            gbWaterCooledSystemFlow.Controls.Add(sensorGaugeTag.oHolderG);
                        }
                        else if (i == 1)
                        {
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialLeft(sensorGaugeTag, sensorvalues.Values[i]);
                            gbWaterCooledVessel1.Controls.Add(sensorGaugeTag.oHolderG);
                        }
                        else if (i == 2)
                        {
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialRight(sensorGaugeTag, sensorvalues.Values[i]);
                            sensorGaugeTag.oHolderG.Left += horizontalOffset;
                            gbWaterCooledVessel1.Controls.Add(sensorGaugeTag.oHolderG);
                        }
                        else if (i == 3)
                        {
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialGaugeTemperature(sensorGaugeTag, sensorvalues.Values[i]);
                            gbWaterCooledInlet.Controls.Add(sensorGaugeTag.oHolderG);
                        }
                        else if (i == 4)
                        {
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialGaugeTemperature(sensorGaugeTag, sensorvalues.Values[i]);
                            gbWaterCooledOutlet.Controls.Add(sensorGaugeTag.oHolderG);
                        }

                        // As in the Sigma builder, only an index with a created gauge is wired to
                        // the click handler and stored for updates.
                        if (sensorGaugeTag.oGauge != null) // it is null when the computer just starts up and doesnt know jack shit
                        {
                            sensorGaugeTag.oGauge.ItemClick += new C1.Win.C1Gauge.ItemEventHandler(c1RadialGauge1_ItemClick);
                            sensorGaugeTag.oHolderG.Gauges.Add(sensorGaugeTag.oGauge);

                            arySensorGaugeTags[i] = sensorGaugeTag;
                        }

                    }
                }
            }
            else
            {
                var sttc = theLoadbank as SigmaTCPThreadConnection;
                if (sttc != null)
                {
                }
            }
        }
        /// <summary>
        /// Same flow as the LC35 builder, but both vessels are shown. Index 0 is flow, 1 and 2 go
        /// to vessel 1 and 3 and 4 to vessel 2 (left and right), 5 is inlet and 6 is outlet.
        /// Indexes above toMaxFirstTemp are directed to the extra tab.
        /// </summary>
        private void Build_LC20_Gauges()
        {
            gbWaterCooledVessel1.Visible = true;
            gbWaterCooledVessel2.Visible = true;

            // deltaLine is the left margin that the extra tab's row position starts at and returns
            // to after each wrap.
            var deltaLine = 3;

            var horizontalOffset = 200;
            var verticalOffset = 205;
            var toMaxFirstTemp = 6; // zero based; e.g. 0..6

            // hOffset and vOffset track a running row and column position on tabDummy for gauges
            // past index 6.
            TabPage xTP = tabDummy;
            int hOffset = deltaLine;
            int vOffset = toMaxFirstTemp;

            var ltc = theLoadbank as RxMS.Loadbank.LoadbankTCPThreadConnection;
            if (ltc != null)
            {
                var sensorvalues = ltc.LastSensorValues;
                var sensorconfig = ltc.LastSensorConfig;
                var lbconfig = ltc.LastConfig;

                if (sensorconfig.TestMatches == true)
                {
                    var names = RxMS.Loadbank.abaseSensorStruct.GetSensorConfigNames(ltc.LastHardwareConfig.HWConfig, ltc.LastHardwareConfig.Name);

                    // Uses the same names lookup and TestMatches guard as the LC35 builder.
                    for (int i = 0; i < sensorconfig.Sensors.Length; i++)
                    {

                        var sci = sensorconfig.Sensors[i];

                        var sensorGaugeTag = new Gauges.SensorGaugeTag()
                        {
                            SensorIndex = i,
                            SCI = sci,
                            UseSIUnits = UseSIUnits,
                            ShrinkTotalRange = true
                        };
                        if (i < names.Length)
                        {
                            sensorGaugeTag.NiceName = names[i];
                        }

                        sensorGaugeTag.oHolderG = new C1.Win.C1Gauge.C1Gauge()
                        {
                            TabIndex = 0,
                            Size = new System.Drawing.Size(200, 200),
                            Location = new System.Drawing.Point(6, 26),
                            Tag = sensorGaugeTag
                        };

                        if (i == 0)
                        {
                            // Same alternate low setup as the LC35 flow gauge, based on the config
                            // and the FLOW_RATE_DETECTED bit.
                            var isFlowRateAlarmArmed = (ltc.LastPayload.IO.IsSet(SoftIOBitMask.FLOW_RATE_DETECTED));
                            var lowFlowMakesSense = lbconfig.LowFlowMakesSense();
                            if ((lowFlowMakesSense == true) && (isFlowRateAlarmArmed == true))
                            {
                                sensorGaugeTag.UseAlternateAlarmLow = (lbconfig.LowFlow_ModeEnable != 0);
                                sensorGaugeTag.AlternateAlarmLow = lbconfig.LowFlow_MinGPM;
                            }
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialGaugeFlow(sensorGaugeTag, sensorvalues.Values[i]);
                            gbWaterCooledSystemFlow.Controls.Add(sensorGaugeTag.oHolderG);
                        }
                        else if (i == 1)
                        {
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialLeft(sensorGaugeTag, sensorvalues.Values[i]);
                            gbWaterCooledVessel1.Controls.Add(sensorGaugeTag.oHolderG);
                        }
                        else if (i == 2)
                        {
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialRight(sensorGaugeTag, sensorvalues.Values[i]);
                            sensorGaugeTag.oHolderG.Left += horizontalOffset;
                            gbWaterCooledVessel1.Controls.Add(sensorGaugeTag.oHolderG);
                        }
                        else if (i == 3)
                        {
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialLeft(sensorGaugeTag, sensorvalues.Values[i]);
                            gbWaterCooledVessel2.Controls.Add(sensorGaugeTag.oHolderG);
                        }
                        else if (i == 4)
                        {
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialRight(sensorGaugeTag, sensorvalues.Values[i]);
                            sensorGaugeTag.oHolderG.Left += horizontalOffset;
                            gbWaterCooledVessel2.Controls.Add(sensorGaugeTag.oHolderG);
                        }
                        else if (i == 5)
                        {
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialGaugeTemperature(sensorGaugeTag, sensorvalues.Values[i]);
                            gbWaterCooledInlet.Controls.Add(sensorGaugeTag.oHolderG);
                        }
                        else if (i == 6)
                        {
                            sensorGaugeTag.oGauge = GaugeBuilder.CreateRadialGaugeTemperature(sensorGaugeTag, sensorvalues.Values[i]);
                            gbWaterCooledOutlet.Controls.Add(sensorGaugeTag.oHolderG);
                        }

                        if (sensorGaugeTag.oGauge != null) // it is null when the computer just starts up and doesnt know jack shit
                        {
                            sensorGaugeTag.oGauge.ItemClick += new C1.Win.C1Gauge.ItemEventHandler(c1RadialGauge1_ItemClick);
                            sensorGaugeTag.oHolderG.Gauges.Add(sensorGaugeTag.oGauge);

                            arySensorGaugeTags[i] = sensorGaugeTag;

                            // Put any further gauges on the extra tab
                            if (i > toMaxFirstTemp)
                            {
                                // Each extra holder advances hOffset by its width, and the row
                                // wraps once hOffset passes the tab width minus 200. With a tab
                                // 800 wide: 3 → 203 → 403 → 603, which is over 600, so hOffset
                                // resets to 3 and vOffset grows by 205.
                                xTP.Controls.Add(sensorGaugeTag.oHolderG);
                                hOffset += sensorGaugeTag.oHolderG.Width;
                                if (hOffset > (xTP.Width - 200))
                                {
                                    vOffset += (verticalOffset);
                                    hOffset = (deltaLine);
                                }
                            }
                        }

                    }
                }
            }
            else
            {
                var sttc = theLoadbank as SigmaTCPThreadConnection;
                if (sttc != null)
                {
                }
            }
        }

        /// <summary>
        /// Builds and shows a popup for one gauge: its name, the clicked value in display units,
        /// the good range from MassageValues (seeded -20 to 100) and an alarm line. The alarm test
        /// uses ValFromReadings, not valInCorrectUnit. A config item is tested with the same
        /// alternate low rule as the update loop. A Sigma sensor instead uses extrema from its
        /// type, with inclusive bounds: for extrema [0, 50], a reading of 50 is alarmed.
        /// </summary>
        void PopupSensorValue(Gauges.SensorGaugeTag sgc, double valInCorrectUnit)
        {
            var sci = sgc?.SCI;
            var actualVal = sgc.ValFromReadings;

            double LOW = -20.0D, HIGH = 100.0D, sciLOW = LOW, sciHIGH = HIGH;
            string SensorSource = "";
            Gauges.GaugeBuilder.MassageValues(sgc, LOW, HIGH, out SensorSource, out LOW, out HIGH, out sciLOW, out sciHIGH);

            var strMsg = "\r\n\r\n";
            strMsg += string.Format("[{0}]\r\n", sgc.NiceName);
            strMsg += string.Format("Value: {0:0.00##} {1}\r\n", valInCorrectUnit, SensorSource);
            // Doubled braces print literal braces, and 0.0## keeps one to three decimals. For
            // example, the output is "Good if inside: {-20.0 to 100.0}" followed by the unit text
            // from SensorSource.
            strMsg += string.Format("Good if inside: {{{0:0.0##} to {1:0.0##}}} {2}\r\n\r\n", sciLOW, sciHIGH, SensorSource);

            var isInAlarm = false;
            if (sci != null)
            {
                var alarmLowThresh = (sgc.UseAlternateAlarmLow) ? sgc.AlternateAlarmLow : sci.AlarmLow;
                isInAlarm = sci.ThisValueIsInAlarm(actualVal, alarmLowThresh);
            }
            else if (sgc?.sss != null)
            {
                var extrema = SigmaSingleSensor.GetAlarmLowHighFromType(sgc?.sss, sciLOW, sciHIGH);
                if ((actualVal <= extrema[0]) || (actualVal >= extrema[1]))
                {
                    isInAlarm = true;
                }
            }

            if (isInAlarm)
            {
                strMsg += " *** Alarmed ***\r\n";
            }

            // isInAlarm is passed to the message box along with the text, so an alarmed sensor's
            // popup gets the alarm flag.
            myMsgBox.ShowDialog(this, strMsg, sgc.NiceName, false, isInAlarm);
        }

        /// <summary>
        /// Recovers the tag from the holder's Tag set at build time and writes a timestamped line
        /// with the item, value and config item to the console. It then opens the popup with the
        /// gauge's current value.
        /// </summary>
        private void c1RadialGauge1_ItemClick(object sender, C1.Win.C1Gauge.ItemEventArgs e)
        {
            var container = e.Container?.Tag as Gauges.SensorGaugeTag;
            var val = e.Gauge.Value;
            Console.WriteLine(DateTime.Now.ToString() + " ::: [" + e.Item?.ToString() + "] (" + val.ToString() + ") " + container?.SCI);

            PopupSensorValue(container, val);
        }

        /// <summary>
        /// Runs only when the connection exists, its socket is connected and its last sensor config
        /// passes TestMatches and parsed as YES; otherwise it returns without any message. After
        /// the user confirms, it opens a second socket, writes the current config back to the
        /// loadbank, requests a peripheral refresh and waits about 300 ms. It then closes the
        /// dialog with OK after setting the reopen flag. Any failure along the way is shown as an
        /// error box rather than propagated.
        /// </summary>
        void ReEngageSensorConfig(RxMS.Loadbank.LoadbankTCPThreadConnection lttc)
        {
            try
            {
                var lsc = lttc?.LastSensorConfig;
                if ((lttc != null) && (lttc.SocketConnected) && (lsc != null) && (lsc.TestMatches == true) && (lsc.ValidParse == ValidParseEnum.YES))
                {
                    DialogResult dr = DialogResult.OK;
                    dr = myMsgBox.ShowDialog(this,
                        "\r\n" +
                        "Refresh Sensors on the loadbanks?" +
                        "\r\n",
                        "Refresh Sensors", true, false);

                    if (dr == DialogResult.OK)
                    {
                        // The using statement has no braces, so the socket's scope is the
                        // following if/else, and the socket is disposed when that statement ends.
                        // A null socket falls to the else branch and throws.
                        using (System.Net.Sockets.Socket s = lttc.GiveMeAnotherSocket(true))
                        if ((s != null) && (s.Connected == true))
                        {
                            var rs = lttc.SetPeriphSensorConfig(s, lsc); // send on a local llevel, but get the response
                            s.Close();

                            if (rs != ResultStatus.SUCCESS)
                            {
                                // Throwing inside the try sends a failed status to the catch
                                // below, which reports it together with the ResultStatus name.
                                throw new Exception("SetPeriphSensorConfig() returned " + rs.ToString());
                            }
                        }
                        else
                        {
                            throw new Exception("Could not connect new socket");
                        }

                        // Signal main loadbank threads to asynch call SF + RRPC
                        lttc.SetRequest_RefreshPeripheralConfig();

                        // Give it ~300 milliseconds to reload smartfusion+RRPC
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(100);
                        // The flag must be set before PerformClick, because that click closes the
                        // form.
                        FLAG_ReOpenThisWhenItCloses = true;
                        btOK.PerformClick();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message includes the exception's type name, for example "[System.Exception]
                // Could not connect new socket".
                var strMsg = "\r\n" +
                    "Problem with Sensor Config:\r\n" +
                    "[" + ex.GetType()?.ToString() + "] " + ex.Message + "\r\n";

                myMsgBox.ShowDialog(this, strMsg, "Error!", false, true);
            }
        }

        /// <summary>
        /// The button is disabled while the refresh runs, so the message box and DoEvents pauses
        /// cannot start a second refresh. Because ReEngageSensorConfig catches its own exceptions,
        /// the button is re-enabled afterwards. A connection of another type reaches
        /// ReEngageSensorConfig as null and nothing is done.
        /// </summary>
        private void btForceLBToRefreshSensorConfig_Click(object sender, EventArgs e)
        {
            btForceLBToRefreshSensorConfig.Enabled = false;
            var lttc = theLoadbank as RxMS.Loadbank.LoadbankTCPThreadConnection;
            ReEngageSensorConfig(lttc);
            btForceLBToRefreshSensorConfig.Enabled = true;
        }

        /// <summary>
        /// Creates the schema for the sensor table whose rows Update_UISensorGauges matches on
        /// SensorIDX. Each row's SensorIDX must therefore be the sensor's array index for its Value
        /// cell to update.
        /// </summary>
        static System.Data.DataTable CreateSensorTable()
        {
            // This static flag is set false right before it is tested below, so every call marks
            // both minimum columns as hidden.
            ShowSensorMinimums = false;

            // Create table programmatically.
            var dtChecks = new System.Data.DataTable("Sensor");

            var theColumn = dtChecks.Columns.Add("SensorIDX", typeof(int));
            theColumn.ColumnMapping = System.Data.MappingType.Hidden;

            // The two sensor type columns hold enum values, so a row can carry either kind of
            // sensor; both columns are hidden below.
            theColumn = dtChecks.Columns.Add("SupportedSensorType", typeof(RxMS.Loadbank.SupportedSensorType));

            theColumn = dtChecks.Columns.Add("SigmaSensorType", typeof(Velterex.SigmaAPI.SigmaSensorType));

            theColumn = dtChecks.Columns.Add("Sensor", typeof(string));

            theColumn = dtChecks.Columns.Add("Safety Min", typeof(Double));
            theColumn = dtChecks.Columns.Add("Safety Max", typeof(Double));

            theColumn = dtChecks.Columns.Add("User Min", typeof(Double));
            theColumn = dtChecks.Columns.Add("User Max", typeof(Double));

            // Value is the only column the update loop writes, and only when the gauge's value
            // differs from the stored cell.
            theColumn = dtChecks.Columns.Add("Value", typeof(Double));

            dtChecks.Columns["SupportedSensorType"].ColumnMapping = System.Data.MappingType.Hidden;
            dtChecks.Columns["SigmaSensorType"].ColumnMapping = System.Data.MappingType.Hidden;

            if (ShowSensorMinimums == false)
            {
                dtChecks.Columns["Safety Min"].ColumnMapping = System.Data.MappingType.Hidden;
                dtChecks.Columns["User Min"].ColumnMapping = System.Data.MappingType.Hidden;
            }

            return dtChecks;
        }
    }
}
