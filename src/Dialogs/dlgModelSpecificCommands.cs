/*
 * Builds a dialog of model-specific controls for one connected load bank. On load it themes the
 * controls and binds a read-only sensor grid to a DataTable. It then builds gauges and fills the
 * table from the connection's last reported data. Each step branches on whether theLoadbank is a
 * LoadbankTCPThreadConnection, using the LC20/LC35 hardware name, or a SigmaTCPThreadConnection,
 * using the Modbus map version and global sensors. The caller must set theLoadbank before Load
 * fires, since the gauge build and both table builds read it. Gauges are built before the table,
 * and the table builds skip any sensor index whose entry in arySensorGaugeTags is null.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using Velterex.SigmaAPI;

using RxMS.CustomControls;
using RxMS.Dialogs;

using LoadBankUI.Gauges;

namespace LoadBankUI.Dialogs
{
    public partial class dlgModelSpecificCommands : dlgRxBase
    {
        private static bool ShowSensorMinimums = false;
        MsgBox myMsgBox = UITheme.MessageBox();
        NumericInputBox myNIB = UITheme.NumericInputBox();

        TabOrderHelper tac = null;
        /// <summary>
        /// Read once from the settings when the dialog is constructed; the sensor table builds
        /// instead use the UseSIUnits flag of each sensor's own gauge tag.
        /// </summary>
        bool UseSIUnits = SettingsHandler.Main.UseSIUnits;
        bool lastEnabledState = true;
        public dlgModelSpecificCommands()
        {
            // Runs before theming so that the controls ThemeControlDialog walks already exist.
            InitializeComponent();
            UITheme.ThemeControlDialog(this, true);
        }

        /// <summary>
        /// Null until Load calls CreateSensorTable, so both DoTheSensorTableBuild overloads must
        /// only run after that point.
        /// </summary>
        DataTable dtBaseSensors = null;
        /// <summary>
        /// Set only by the LoadbankTCPThreadConnection table build. It holds the prebuilt default
        /// config whose limits fill the Safety Min and Safety Max columns.
        /// </summary>
        LoadbankSensorConfig lscDefault = null;

        /// <summary>
        /// Order matters here: the grid is bound, then gauges are built, then sensor rows are
        /// added, then the one-time setup and UI refresh run. The timer is started last.
        /// </summary>
        private void dlgModelSpecificCommands_Load(object sender, EventArgs e)
        {
            oocbMasterContactor.SetControlState(null);
            oocbLouver.SetControlState(null);
            UITheme.PrepAlarmButton(btAlarmsAll, btAlarmsAll_Click);
            // Clicking anywhere on the alarms group box runs the same handler as the alarms
            // button.
            gbAlarms2.Click += btAlarmsAll_Click;
            btLocateUnit.Visible = false;
            btSigmaScan.Visible = false;

            tac = new TabOrderHelper(this.colorTabControl1, true);
            // The setting is a count of seconds, turned into a TimeSpan before UITheme formats it
            // for the label.
            lblLouverTime.Text = UITheme.TimeSpanToString(
                TimeSpan.FromSeconds(SettingsHandler.ModelSpecific.DPS_Louver_Seconds), false);
            // This button is shown only to users elevated enough for the UserSwitchDisables task.
            btForceLBToRefreshSensorConfig.Visible = Program.UserState.AmIElevatedEnoughForThis(TaskEnum.UserSwitchDisables);

            dtBaseSensors = CreateSensorTable();
            DataGridView dgvX = dgvSensorAdjustListing;
            UITheme.SetDoubleBufferState(dgvX, true);
            // Numeric cells show at least one and at most two decimals: 12 shows as "12.0", 12.3
            // as "12.3" and 12.345 as "12.35".
            dgvX.DefaultCellStyle.Format = "0.0#";
            dgvX.DefaultCellStyle.Padding = new Padding(5, 2, 5, 2);
            dgvX.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvX.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // The grid's columns come from the DataTable, so the column names used below
            // ("Sensor", "Value", "Safety Min" and the rest) must match those CreateSensorTable
            // defines.
            dgvX.DataSource = dtBaseSensors;
            dgvX.Columns["Sensor"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            UITheme.AssignColumnHeaderColors(dgvX, new string[] { "Value" }, UITheme.Colors.OnBoardMeterReadingsHeader, null);
            UITheme.AssignColumnHeaderColors(dgvX, new string[] { "Sensor" }, Color.Gold, null);
            UITheme.AssignColumnHeaderColors(dgvX, new string[] { "Safety Min", "Safety Max" }, null, null);
            UITheme.AssignColumnHeaderColors(dgvX, new string[] { "User Min", "User Max" }, Color.SkyBlue, null);
            // Every column is read-only and unsortable, so rows stay in the order the table builds
            // add them, which is ascending sensor index.
            foreach (DataGridViewColumn oo in dgvSensorAdjustListing.Columns)
            {
                oo.ReadOnly = true;
                oo.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            this.c1Gauge4.Visible = false;
            this.c1Gauge5.Visible = false;
            // Runs before the table build because the table builds look up arySensorGaugeTags by
            // sensor index.
            DoTheGaugeBuild();

            LoadbankTCPThreadConnection ltcp = this.theLoadbank as LoadbankTCPThreadConnection;
            if (ltcp != null)
            {
                bool isEmu = ltcp.LastModel.isEmulator;
                bool isSim = ltcp.LastModel.isSimulator;
                // isAP is always false here, so the operating-voltage box appears only for an
                // emulator or simulator whose payload reports support for operating voltage.
                bool isAP = false;
                if ((isEmu || isSim || isAP) && ltcp.LastPayload.supportsOperatingVoltage)
                {
                    this.gbOperatingVolts.Visible = true;
                    // The reported operating voltage is cast to ushort before it is shown.
                    this.tbOperatingVolts.Text = ((ushort)ltcp.LastPayload.OperatingVoltage).ToString() ?? "";
                }
                DoTheSensorTableBuild(ltcp);
            }
            else
            {
                // A Sigma connection gets its sensor rows but never the operating-voltage box. If
                // theLoadbank is neither connection type, or is null, no rows are added.
                SigmaTCPThreadConnection stcp = this.theLoadbank as SigmaTCPThreadConnection;
                if (stcp != null)
                {
                    DoTheSensorTableBuild(stcp);
                }
            }

            CheckOnOneTimeAndEmulatorSetup();
            UpdateUIBasedOnLoadbank();
            // Enabled only after the table and UI are set up, so the first tick sees a fully built
            // dialog.
            timer1.Enabled = true;
        }

        /// <summary>
        /// Adds one grid row per Sigma global sensor whose type is available and whose index has a
        /// gauge tag. Its safety limits come from GetAlarmLowHighFromType with 32.0 and 120.0 as
        /// arguments, and its user limits start equal to those safety limits. This overload sets
        /// the SigmaSensorType column and leaves SupportedSensorType empty.
        /// </summary>
        private void DoTheSensorTableBuild(SigmaTCPThreadConnection sttc)
        {
            SigmaSensors SS = sttc.LastGlobalSensors;
            SigmaSingleSensor[] sensors = SS.Sensors;

            for (int i = 0; i < sensors.Length; i++)
            {
                SigmaSingleSensor sss = sensors[i];
                // The sensor index i also indexes arySensorGaugeTags; a sensor with no gauge gets
                // no row.
                SensorGaugeTag sgt = i < arySensorGaugeTags.Length ? this.arySensorGaugeTags[i] : null;
                if (sss != null && sss.SensorType != SigmaSensorType.NotAvailable && sgt != null)
                {
                    // The returned array holds the low limit at index 0 and the high limit at
                    // index 1.
                    double[] aryAlarmLowHigh = SigmaSingleSensor.GetAlarmLowHighFromType(sss, 32.0d, 120.0d);
                    double val = sss.Value;
                    double alarmLow = aryAlarmLowHigh[0];
                    double alarmHigh = aryAlarmLowHigh[1];
                    double alarmLowUser = alarmLow;
                    double alarmHighUser = alarmHigh;
                    // The value and all four limits go through the same conversion, so one row
                    // never mixes unit systems.
                    if(sgt.UseSIUnits)
                    {
                        val    = sss.ToSIValue(val);
                        alarmLow = sss.ToSIValue(alarmLow);
                        alarmHigh = sss.ToSIValue(alarmHigh);
                        alarmLowUser = sss.ToSIValue(alarmLowUser);
                        alarmHighUser = sss.ToSIValue(alarmHighUser);
                    }
                    DataRow dr = dtBaseSensors.NewRow();
                    // SensorIDX keeps the index shared by the sensors array and
                    // arySensorGaugeTags, so a grid row can be traced back to its sensor.
                    dr["SensorIDX"] = i;
                    dr["SigmaSensorType"] = sss.SensorType;
                    dr["Sensor"] = sgt.NiceName;
                    dr["Safety Min"] = alarmLow;
                    dr["Safety Max"] = alarmHigh;
                    dr["User Min"] = alarmLowUser;
                    dr["User Max"] = alarmHighUser;
                    dr["Value"] = val;

                    dtBaseSensors.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Adds grid rows for a load bank connection, but only when the unit's sensor config
        /// reports TestMatches. Otherwise the table stays empty. The loop runs over the reported
        /// values, and each index is bounds-checked against the unit's config, the default config
        /// and the gauge tags.
        /// </summary>
        private void DoTheSensorTableBuild(LoadbankTCPThreadConnection lttc)
        {
            // The default config is chosen by the model number, cast to SupportedHWConfigs,
            // together with the hardware config name.
            this.lscDefault = abaseSensorStruct.GetPreBuiltSensorConfig(
                (SupportedHWConfigs)lttc.LastModel.iModel, lttc.LastHardwareConfig.Name);

            LoadbankSensorConfig sensorConfig = lttc.LastSensorConfig;
            LoadbankSensorValues sensorValues = lttc.LastSensorValues;
            if (sensorConfig.TestMatches)
            {
                for (int i = 0; i < sensorValues.Values.Length; i++)
                {
                    LoadbankSensorConfigItem sensor = i < sensorConfig.Sensors.Length ? sensorConfig.Sensors[i] : null;
                    // Safety limits come from the prebuilt default config for this model and
                    // hardware name, while the user limits come from what the unit reports. A
                    // sensor with no default or no gauge gets no row.
                    LoadbankSensorConfigItem idealSensor = i < lscDefault.Sensors.Length ? lscDefault.Sensors[i] : null;
                    double val = sensorValues.Values[i];
                    SensorGaugeTag sgt = i < arySensorGaugeTags.Length ? this.arySensorGaugeTags[i] : null;

                    if (sensor != null && sensor.SensorType != SupportedSensorType.NotConfigured && idealSensor != null && sgt != null)
                    {
                        // Safety limits come from the default config and user limits from the
                        // unit's own config. If the unit reports a low alarm of 40 against a
                        // default of 32, the row shows Safety Min 32 and User Min 40, both
                        // converted to SI when the tag asks for it.
                        double alarmLow = idealSensor.AlarmLow;
                        double alarmHigh = idealSensor.AlarmHigh;
                        double alarmLowUser = sensor.AlarmLow;
                        double alarmHighUser = sensor.AlarmHigh;
                        if (sgt.UseSIUnits)
                        {
                            val = sensor.ToSIValue(val);
                            alarmLow = sensor.ToSIValue(alarmLow);
                            alarmHigh = sensor.ToSIValue(alarmHigh);
                            alarmLowUser = sensor.ToSIValue(alarmLowUser);
                            alarmHighUser = sensor.ToSIValue(alarmHighUser);
                        }
                        DataRow dr = dtBaseSensors.NewRow();
                        dr["SensorIDX"] = i;
                        // The type written here is taken from the default config, not from the
                        // unit's own config item.
                        dr["SupportedSensorType"] = idealSensor.SensorType;
                        dr["Sensor"] = sgt.NiceName;
                        dr["Value"] = val;
                        dr["Safety Min"] = alarmLow;
                        dr["Safety Max"] = alarmHigh;
                        dr["User Min"] = alarmLowUser;
                        dr["User Max"] = alarmHighUser;

                        dtBaseSensors.Rows.Add(dr);
                    }
                }
            }
        }

        /// <summary>
        /// Set by the code that opens the dialog; Load casts it to the two connection types to pick
        /// every model-specific branch.
        /// </summary>
        public aTCPThread theLoadbank = null;
        double OPTION_EmptyTankValue = 350.0d;
        public bool FLAG_ReOpenThisWhenItCloses = false;
        bool BusyDoingSigmaTask = false;
        public int SigmaChildDisplayStyle = 2;
        public string SigmaChildLBMarker = "00:00:00:00:00:65";
        /// <summary>
        /// Holds a fixed ten entries, so a sensor at index 10 or above fails the bounds check and
        /// never gets a grid row.
        /// </summary>
        SensorGaugeTag[] arySensorGaugeTags = new SensorGaugeTag[10];

        /// <summary>
        /// Clears all five water-cooled group boxes before building, so a rebuild does not stack
        /// gauges on old ones, then calls at most one builder. LC20 is checked first, then LC35,
        /// then Sigma. If no case matches, the boxes stay empty.
        /// </summary>
        private void DoTheGaugeBuild()
        {
            this.gbWaterCooledVessel1.Visible = true;
            this.gbWaterCooledVessel2.Visible = true;

            this.gbWaterCooledSystemFlow.Controls.Clear();
            this.gbWaterCooledVessel1.Controls.Clear();
            this.gbWaterCooledVessel2.Controls.Clear();
            this.gbWaterCooledInlet.Controls.Clear();
            this.gbWaterCooledOutlet.Controls.Clear();

            bool showLC20 = false;
            bool showLC35 = false;
            bool showSigma = false;

            LoadbankTCPThreadConnection ltcp = this.theLoadbank as LoadbankTCPThreadConnection;
            if (ltcp != null)
            {
                // Hardware-name prefixes are only checked for models that
                // ModelIsALiquidCoolThatShouldHaveGauges accepts.
                if (aHardwareConfig.ModelIsALiquidCoolThatShouldHaveGauges(ltcp.LastModel.iModel))
                {
                    // Both prefix checks run, but the if-else chain below gives LC20 precedence if
                    // both flags are set.
                    if (ltcp.LastHardwareConfig.Name.StartsWith("LC20"))
                        showLC20 = true;
                    if (ltcp.LastHardwareConfig.Name.StartsWith("LC35"))
                        showLC35 = true;
                }
            }
            else
            {
                SigmaTCPThreadConnection stcp = this.theLoadbank as SigmaTCPThreadConnection;
                if (stcp != null)
                {
                    SigmaVersion Ver = stcp.LastVersion;
                    SigmaFullPayload sfp = stcp.LastGlobalPayload;

                    // Sigma gauges are built only when the unit's Modbus map version is 5 or
                    // higher; older maps get no gauges.
                    if (Ver.ModbusMapVersion >= 5)
                    {
                        int sensorCount = sfp.SensorCount;
                        showSigma = true;
                    }
                }
            }

            // Exactly one builder runs, in the order LC20, LC35, then Sigma.
            if (showLC20)
                Build_LC20_Gauges();
            else if (showLC35)
                Build_LC35_Gauges();
            else if (showSigma)
                Build_SigmaGlobal_Gauges();
            else
            {
            }
        }

        /// <summary>
        /// Load puts both on/off boxes into their starting state by calling SetControlState(null).
        /// </summary>
        private LoadBankUI.CustomControls.OnOffControlBox oocbMasterContactor;
        private LoadBankUI.CustomControls.OnOffControlBox oocbLouver;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btLocateUnit;
        private RxMS.CustomControls.BorderedGroupBox gbAlarms2;
        private System.Windows.Forms.Button btAlarmsAll;
        private RxMS.CustomControls.BorderedGroupBox gbLoadbankInfo;
        private System.Windows.Forms.TextBox tbLoadbankInfo;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox tbEI_Value;
        private System.Windows.Forms.Button btLouverStop;
        private RxMS.CustomControls.BorderedGroupBox gbLouverTime;
        private System.Windows.Forms.Button btSetLouverTime;
        private System.Windows.Forms.Label lblLouverTime;
        private System.Windows.Forms.Button btSigmaScan;
        private RxMS.CustomControls.ColorTabControl colorTabControl1;
        private System.Windows.Forms.TabPage tabDPS;
        private System.Windows.Forms.TabPage tabVelterexWaterCooled;
        private System.Windows.Forms.TabPage tabDummy;
        private System.Windows.Forms.TabPage tabSigmaGateway;
        private RxMS.CustomControls.BorderedGroupBox gbSigmaGatewayInfo;
        private System.Windows.Forms.TextBox tbSigmaGatewayInfo;
        private System.Windows.Forms.Button btSigmaSetOperatingMatch;
        private System.Windows.Forms.Label lblSigmaSetOperating;
        private RxMS.CustomControls.BorderedGroupBox gbSigmaOperatingTAP;
        private System.Windows.Forms.TextBox tbSigmaOperatingVoltage;
        private System.Windows.Forms.Label lblLargeValue1;
        private RxMS.CustomControls.BorderedGroupBox gbWaterCooledVessel2;
        private RxMS.CustomControls.BorderedGroupBox gbWaterCooledVessel1;
        private C1.Win.C1Gauge.C1Gauge c1Gauge4;
        private C1.Win.C1Gauge.C1RadialGauge c1RadialGauge4;
        private C1.Win.C1Gauge.C1Gauge c1Gauge5;
        private C1.Win.C1Gauge.C1RadialGauge c1RadialGauge5;
        private RxMS.CustomControls.BorderedGroupBox gbWaterCooledInlet;
        private System.Windows.Forms.Label lblLargeValue3;
        private System.Windows.Forms.Label lblLargeValue2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button btSigmaSetOperatingManual;
        private RxMS.CustomControls.BorderedGroupBox gbLargePower;
        private RxMS.CustomControls.BorderedGroupBox gbLargeVoltage;
        private RxMS.CustomControls.BorderedGroupBox gbLargeAmps;
        private RxMS.CustomControls.BorderedGroupBox gbWaterCooledOutlet;
        private RxMS.CustomControls.BorderedGroupBox gbWaterCooledSystemFlow;
        private System.Windows.Forms.TabPage tabOhmMeter;
        private System.Windows.Forms.Button btMeasureOff;
        private System.Windows.Forms.Button btMeasureCA;
        private System.Windows.Forms.Button btMeasureBC;
        private System.Windows.Forms.Button btMeasureAB;
        private RxMS.CustomControls.BorderedGroupBox borderedGroupBox1;
        private System.Windows.Forms.PictureBox pbOhmMeterOverVoltage;
        private System.Windows.Forms.Label lblOhmsMeterOverVoltage;
        private RxMS.CustomControls.BorderedGroupBox gbExtendedInputs;
        private System.Windows.Forms.Button btSetSigmaOperating480;
        private System.Windows.Forms.Button btSetSigmaOperating240;
        private System.Windows.Forms.Button btSigmaSetMode3P;
        private RxMS.CustomControls.BorderedGroupBox gbSigmaChildInfo;
        private System.Windows.Forms.TextBox tbSigmaChildInfo;
        private RxMS.CustomControls.BorderedGroupBox gbOhmInformation;
        private System.Windows.Forms.TextBox tbOhmInformation;
        private RxMS.CustomControls.BorderedGroupBox gbPowerTriple;
        private System.Windows.Forms.Label lblPowerTriple;
        private RxMS.CustomControls.BorderedGroupBox gbAmpsTriple;
        private System.Windows.Forms.Label lblAmpsTriple;
        private RxMS.CustomControls.BorderedGroupBox gbVoltageTriple;
        private System.Windows.Forms.Label lblVoltageTriple;
        private RxMS.CustomControls.BorderedGroupBox gbPowerFactor;
        private System.Windows.Forms.Label lblPowerFactor;
        private RxMS.CustomControls.BorderedGroupBox gbFrequency;
        private System.Windows.Forms.Label lblFrequency;
        /// <summary>
        /// Its visibility is set in Load from the user's elevation, not fixed at design time.
        /// </summary>
        private System.Windows.Forms.Button btForceLBToRefreshSensorConfig;
        private System.Windows.Forms.TabPage tabEmuConfig;
        private RxMS.CustomControls.BorderedGroupBox gbEmulatorSettings;
        private System.Windows.Forms.CheckBox cbEmulatorRemoteTemperature;
        private RxMS.CustomControls.BorderedGroupBox gbEmulatorFanPower;
        private System.Windows.Forms.Label lblEmulatorFanPowerKVAR;
        private System.Windows.Forms.Label lblEmulatorFanPowerKW;
        private RxMS.CustomControls.BorderedGroupBox gbEmulatorInputVoltage;
        private System.Windows.Forms.Label lblEmulatorNominvalVolts;
        private RxMS.CustomControls.BorderedGroupBox gbEmulatorRMSFudge;
        private System.Windows.Forms.CheckBox cbEmulator_useRMSFudge;
        private System.Windows.Forms.Button btSetEmulatorRMSWobble;
        private System.Windows.Forms.TextBox tbEmulator_RMSFudge;
        private System.Windows.Forms.Label lblRestartCause;
        /// <summary>
        /// Hidden unless Load finds an emulator or simulator connection that supports operating
        /// voltage.
        /// </summary>
        private RxMS.CustomControls.BorderedGroupBox gbOperatingVolts;
        private System.Windows.Forms.TextBox tbOperatingVolts;
        private System.Windows.Forms.Button btSetOperatingVolts;
        private System.Windows.Forms.Button btSigmaRefreshChildren;
        private System.Windows.Forms.Label lblModbusDeviceID;
        private System.Windows.Forms.Button btShedLoad;
        private System.Windows.Forms.Button btPickLoad;
        private System.Windows.Forms.TabPage tabSensorsTable;
        private RxMS.CustomControls.BorderedGroupBox gbSensorsAdjustListing;
        /// <summary>
        /// Bound to dtBaseSensors in Load; its rows follow the table's rows, and every column is
        /// made read-only there.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvSensorAdjustListing;
        private System.Windows.Forms.Button btSensorAdjustSelected;
        private System.ComponentModel.IContainer components = null;
    }
}
