namespace LoadBankUI.Dialogs {
    public partial class dlgModelSpecificCommands : dlgRxBase {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            C1.Win.C1Gauge.C1GaugeCapCircle c1GaugeCapCircle1 = new C1.Win.C1Gauge.C1GaugeCapCircle();
            C1.Win.C1Gauge.C1GaugeCapCircle c1GaugeCapCircle2 = new C1.Win.C1Gauge.C1GaugeCapCircle();
            C1.Win.C1Gauge.C1GaugeSegment c1GaugeSegment1 = new C1.Win.C1Gauge.C1GaugeSegment();
            C1.Win.C1Gauge.C1GaugeSegment c1GaugeSegment2 = new C1.Win.C1Gauge.C1GaugeSegment();
            C1.Win.C1Gauge.C1GaugeRange c1GaugeRange1 = new C1.Win.C1Gauge.C1GaugeRange();
            C1.Win.C1Gauge.C1GaugeMarks c1GaugeMarks1 = new C1.Win.C1Gauge.C1GaugeMarks();
            C1.Win.C1Gauge.C1GaugeMarks c1GaugeMarks2 = new C1.Win.C1Gauge.C1GaugeMarks();
            C1.Win.C1Gauge.C1GaugeLabels c1GaugeLabels1 = new C1.Win.C1Gauge.C1GaugeLabels();
            C1.Win.C1Gauge.C1GaugeSector c1GaugeSector1 = new C1.Win.C1Gauge.C1GaugeSector();
            C1.Win.C1Gauge.C1GaugeSector c1GaugeSector2 = new C1.Win.C1Gauge.C1GaugeSector();
            C1.Win.C1Gauge.C1GaugeSector c1GaugeSector3 = new C1.Win.C1Gauge.C1GaugeSector();
            C1.Win.C1Gauge.C1GaugeSector c1GaugeSector4 = new C1.Win.C1Gauge.C1GaugeSector();
            C1.Win.C1Gauge.C1GaugeSector c1GaugeSector5 = new C1.Win.C1Gauge.C1GaugeSector();
            C1.Win.C1Gauge.C1GaugeCapCircle c1GaugeCapCircle3 = new C1.Win.C1Gauge.C1GaugeCapCircle();
            C1.Win.C1Gauge.C1GaugeCapCircle c1GaugeCapCircle4 = new C1.Win.C1Gauge.C1GaugeCapCircle();
            C1.Win.C1Gauge.C1GaugeSegment c1GaugeSegment3 = new C1.Win.C1Gauge.C1GaugeSegment();
            C1.Win.C1Gauge.C1GaugeSegment c1GaugeSegment4 = new C1.Win.C1Gauge.C1GaugeSegment();
            C1.Win.C1Gauge.C1GaugeRange c1GaugeRange2 = new C1.Win.C1Gauge.C1GaugeRange();
            C1.Win.C1Gauge.C1GaugeMarks c1GaugeMarks3 = new C1.Win.C1Gauge.C1GaugeMarks();
            C1.Win.C1Gauge.C1GaugeMarks c1GaugeMarks4 = new C1.Win.C1Gauge.C1GaugeMarks();
            C1.Win.C1Gauge.C1GaugeLabels c1GaugeLabels2 = new C1.Win.C1Gauge.C1GaugeLabels();
            C1.Win.C1Gauge.C1GaugeSector c1GaugeSector6 = new C1.Win.C1Gauge.C1GaugeSector();
            C1.Win.C1Gauge.C1GaugeSector c1GaugeSector7 = new C1.Win.C1Gauge.C1GaugeSector();
            C1.Win.C1Gauge.C1GaugeSector c1GaugeSector8 = new C1.Win.C1Gauge.C1GaugeSector();
            C1.Win.C1Gauge.C1GaugeSector c1GaugeSector9 = new C1.Win.C1Gauge.C1GaugeSector();
            C1.Win.C1Gauge.C1GaugeSector c1GaugeSector10 = new C1.Win.C1Gauge.C1GaugeSector();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgModelSpecificCommands));
            this.oocbMasterContactor = new LoadBankUI.CustomControls.OnOffControlBox();
            this.oocbLouver = new LoadBankUI.CustomControls.OnOffControlBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btLocateUnit = new System.Windows.Forms.Button();
            this.gbAlarms2 = new RxMS.CustomControls.BorderedGroupBox();
            this.btAlarmsAll = new System.Windows.Forms.Button();
            this.gbLoadbankInfo = new RxMS.CustomControls.BorderedGroupBox();
            this.tbLoadbankInfo = new System.Windows.Forms.TextBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.gbExtendedInputs = new RxMS.CustomControls.BorderedGroupBox();
            this.tbEI_Value = new System.Windows.Forms.TextBox();
            this.btLouverStop = new System.Windows.Forms.Button();
            this.gbLouverTime = new RxMS.CustomControls.BorderedGroupBox();
            this.btSetLouverTime = new System.Windows.Forms.Button();
            this.lblLouverTime = new System.Windows.Forms.Label();
            this.btSigmaScan = new System.Windows.Forms.Button();
            this.colorTabControl1 = new RxMS.CustomControls.ColorTabControl();
            this.tabDPS = new System.Windows.Forms.TabPage();
            this.tabVelterexWaterCooled = new System.Windows.Forms.TabPage();
            this.btForceLBToRefreshSensorConfig = new System.Windows.Forms.Button();
            this.gbWaterCooledSystemFlow = new RxMS.CustomControls.BorderedGroupBox();
            this.gbWaterCooledOutlet = new RxMS.CustomControls.BorderedGroupBox();
            this.gbWaterCooledInlet = new RxMS.CustomControls.BorderedGroupBox();
            this.gbWaterCooledVessel2 = new RxMS.CustomControls.BorderedGroupBox();
            this.gbWaterCooledVessel1 = new RxMS.CustomControls.BorderedGroupBox();
            this.c1Gauge4 = new C1.Win.C1Gauge.C1Gauge();
            this.c1RadialGauge4 = new C1.Win.C1Gauge.C1RadialGauge();
            this.c1Gauge5 = new C1.Win.C1Gauge.C1Gauge();
            this.c1RadialGauge5 = new C1.Win.C1Gauge.C1RadialGauge();
            this.tabSensorsTable = new System.Windows.Forms.TabPage();
            this.btSensorAdjustSelected = new System.Windows.Forms.Button();
            this.gbSensorsAdjustListing = new RxMS.CustomControls.BorderedGroupBox();
            this.dgvSensorAdjustListing = new System.Windows.Forms.DataGridView();
            this.tabSigmaGateway = new System.Windows.Forms.TabPage();
            this.lblModbusDeviceID = new System.Windows.Forms.Label();
            this.btSigmaRefreshChildren = new System.Windows.Forms.Button();
            this.gbSigmaChildInfo = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSigmaChildInfo = new System.Windows.Forms.TextBox();
            this.btSigmaSetMode3P = new System.Windows.Forms.Button();
            this.gbSigmaOperatingTAP = new RxMS.CustomControls.BorderedGroupBox();
            this.btSetSigmaOperating240 = new System.Windows.Forms.Button();
            this.btSetSigmaOperating480 = new System.Windows.Forms.Button();
            this.btSigmaSetOperatingManual = new System.Windows.Forms.Button();
            this.tbSigmaOperatingVoltage = new System.Windows.Forms.TextBox();
            this.btSigmaSetOperatingMatch = new System.Windows.Forms.Button();
            this.lblSigmaSetOperating = new System.Windows.Forms.Label();
            this.gbSigmaGatewayInfo = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSigmaGatewayInfo = new System.Windows.Forms.TextBox();
            this.tabOhmMeter = new System.Windows.Forms.TabPage();
            this.gbOhmInformation = new RxMS.CustomControls.BorderedGroupBox();
            this.tbOhmInformation = new System.Windows.Forms.TextBox();
            this.lblOhmsMeterOverVoltage = new System.Windows.Forms.Label();
            this.pbOhmMeterOverVoltage = new System.Windows.Forms.PictureBox();
            this.borderedGroupBox1 = new RxMS.CustomControls.BorderedGroupBox();
            this.btMeasureOff = new System.Windows.Forms.Button();
            this.btMeasureAB = new System.Windows.Forms.Button();
            this.btMeasureCA = new System.Windows.Forms.Button();
            this.btMeasureBC = new System.Windows.Forms.Button();
            this.tabDummy = new System.Windows.Forms.TabPage();
            this.gbOperatingVolts = new RxMS.CustomControls.BorderedGroupBox();
            this.tbOperatingVolts = new System.Windows.Forms.TextBox();
            this.btSetOperatingVolts = new System.Windows.Forms.Button();
            this.gbPowerFactor = new RxMS.CustomControls.BorderedGroupBox();
            this.lblPowerFactor = new System.Windows.Forms.Label();
            this.gbFrequency = new RxMS.CustomControls.BorderedGroupBox();
            this.lblFrequency = new System.Windows.Forms.Label();
            this.gbPowerTriple = new RxMS.CustomControls.BorderedGroupBox();
            this.lblPowerTriple = new System.Windows.Forms.Label();
            this.gbAmpsTriple = new RxMS.CustomControls.BorderedGroupBox();
            this.lblAmpsTriple = new System.Windows.Forms.Label();
            this.gbVoltageTriple = new RxMS.CustomControls.BorderedGroupBox();
            this.lblVoltageTriple = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tabEmuConfig = new System.Windows.Forms.TabPage();
            this.gbEmulatorSettings = new RxMS.CustomControls.BorderedGroupBox();
            this.cbEmulatorRemoteTemperature = new System.Windows.Forms.CheckBox();
            this.gbEmulatorFanPower = new RxMS.CustomControls.BorderedGroupBox();
            this.lblEmulatorFanPowerKVAR = new System.Windows.Forms.Label();
            this.lblEmulatorFanPowerKW = new System.Windows.Forms.Label();
            this.gbEmulatorInputVoltage = new RxMS.CustomControls.BorderedGroupBox();
            this.lblEmulatorNominvalVolts = new System.Windows.Forms.Label();
            this.gbEmulatorRMSFudge = new RxMS.CustomControls.BorderedGroupBox();
            this.cbEmulator_useRMSFudge = new System.Windows.Forms.CheckBox();
            this.btSetEmulatorRMSWobble = new System.Windows.Forms.Button();
            this.tbEmulator_RMSFudge = new System.Windows.Forms.TextBox();
            this.lblRestartCause = new System.Windows.Forms.Label();
            this.lblLargeValue1 = new System.Windows.Forms.Label();
            this.lblLargeValue2 = new System.Windows.Forms.Label();
            this.lblLargeValue3 = new System.Windows.Forms.Label();
            this.gbLargePower = new RxMS.CustomControls.BorderedGroupBox();
            this.gbLargeVoltage = new RxMS.CustomControls.BorderedGroupBox();
            this.gbLargeAmps = new RxMS.CustomControls.BorderedGroupBox();
            this.btShedLoad = new System.Windows.Forms.Button();
            this.btPickLoad = new System.Windows.Forms.Button();
            this.gbAlarms2.SuspendLayout();
            this.gbLoadbankInfo.SuspendLayout();
            this.gbExtendedInputs.SuspendLayout();
            this.gbLouverTime.SuspendLayout();
            this.colorTabControl1.SuspendLayout();
            this.tabDPS.SuspendLayout();
            this.tabVelterexWaterCooled.SuspendLayout();
            this.gbWaterCooledVessel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Gauge4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Gauge5)).BeginInit();
            this.tabSensorsTable.SuspendLayout();
            this.gbSensorsAdjustListing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSensorAdjustListing)).BeginInit();
            this.tabSigmaGateway.SuspendLayout();
            this.gbSigmaChildInfo.SuspendLayout();
            this.gbSigmaOperatingTAP.SuspendLayout();
            this.gbSigmaGatewayInfo.SuspendLayout();
            this.tabOhmMeter.SuspendLayout();
            this.gbOhmInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbOhmMeterOverVoltage)).BeginInit();
            this.borderedGroupBox1.SuspendLayout();
            this.tabDummy.SuspendLayout();
            this.gbOperatingVolts.SuspendLayout();
            this.gbPowerFactor.SuspendLayout();
            this.gbFrequency.SuspendLayout();
            this.gbPowerTriple.SuspendLayout();
            this.gbAmpsTriple.SuspendLayout();
            this.gbVoltageTriple.SuspendLayout();
            this.tabEmuConfig.SuspendLayout();
            this.gbEmulatorSettings.SuspendLayout();
            this.gbEmulatorFanPower.SuspendLayout();
            this.gbEmulatorInputVoltage.SuspendLayout();
            this.gbEmulatorRMSFudge.SuspendLayout();
            this.gbLargePower.SuspendLayout();
            this.gbLargeVoltage.SuspendLayout();
            this.gbLargeAmps.SuspendLayout();
            this.SuspendLayout();
            // 
            // oocbMasterContactor
            // 
            this.oocbMasterContactor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.oocbMasterContactor.BoxFont = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.oocbMasterContactor.EnableOffButton = true;
            this.oocbMasterContactor.EnableOnButton = true;
            this.oocbMasterContactor.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.oocbMasterContactor.Location = new System.Drawing.Point(9, 6);
            this.oocbMasterContactor.Name = "oocbMasterContactor";
            this.oocbMasterContactor.Size = new System.Drawing.Size(220, 92);
            this.oocbMasterContactor.StateColor = System.Drawing.SystemColors.ControlText;
            this.oocbMasterContactor.StateValue = "---";
            this.oocbMasterContactor.TabIndex = 0;
            this.oocbMasterContactor.TextOffButton = "Off";
            this.oocbMasterContactor.TextOnButton = "On";
            this.oocbMasterContactor.Title = "Main Disconnect";
            this.oocbMasterContactor.VisibleOffButton = false;
            this.oocbMasterContactor.VisibleOnButton = false;
            this.oocbMasterContactor.ClickOn += new System.EventHandler(this.oocbMasterContactor_ClickOn);
            this.oocbMasterContactor.ClickOff += new System.EventHandler(this.oocbMasterContactor_ClickOff);
            // 
            // oocbLouver
            // 
            this.oocbLouver.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.oocbLouver.BoxFont = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.oocbLouver.EnableOffButton = true;
            this.oocbLouver.EnableOnButton = true;
            this.oocbLouver.Location = new System.Drawing.Point(9, 105);
            this.oocbLouver.Name = "oocbLouver";
            this.oocbLouver.Size = new System.Drawing.Size(220, 103);
            this.oocbLouver.StateColor = System.Drawing.SystemColors.ControlText;
            this.oocbLouver.StateValue = "---";
            this.oocbLouver.TabIndex = 1;
            this.oocbLouver.TextOffButton = "Close";
            this.oocbLouver.TextOnButton = "Open";
            this.oocbLouver.Title = "Louver";
            this.oocbLouver.VisibleOffButton = false;
            this.oocbLouver.VisibleOnButton = false;
            this.oocbLouver.ClickOn += new System.EventHandler(this.oocbLouver_ClickOn);
            this.oocbLouver.ClickOff += new System.EventHandler(this.oocbLouver_ClickOff);
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.Location = new System.Drawing.Point(1076, 590);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(100, 50);
            this.btOK.TabIndex = 10;
            this.btOK.Text = "Done";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btLocateUnit
            // 
            this.btLocateUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btLocateUnit.Location = new System.Drawing.Point(915, 590);
            this.btLocateUnit.Margin = new System.Windows.Forms.Padding(0);
            this.btLocateUnit.Name = "btLocateUnit";
            this.btLocateUnit.Size = new System.Drawing.Size(100, 50);
            this.btLocateUnit.TabIndex = 46;
            this.btLocateUnit.Text = "Locate\r\nUnit";
            this.btLocateUnit.UseVisualStyleBackColor = true;
            this.btLocateUnit.Visible = false;
            this.btLocateUnit.Click += new System.EventHandler(this.btLocateUnit_Click);
            // 
            // gbAlarms2
            // 
            this.gbAlarms2.BorderColor = System.Drawing.Color.Black;
            this.gbAlarms2.BorderRadius = 5F;
            this.gbAlarms2.BorderWidth = 2;
            this.gbAlarms2.Controls.Add(this.btAlarmsAll);
            this.gbAlarms2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbAlarms2.LabelIndent = 10;
            this.gbAlarms2.Location = new System.Drawing.Point(915, 513);
            this.gbAlarms2.Name = "gbAlarms2";
            this.gbAlarms2.Size = new System.Drawing.Size(100, 74);
            this.gbAlarms2.TabIndex = 51;
            this.gbAlarms2.TabStop = false;
            this.gbAlarms2.Text = "Alarms";
            // 
            // btAlarmsAll
            // 
            this.btAlarmsAll.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAlarmsAll.Location = new System.Drawing.Point(25, 21);
            this.btAlarmsAll.Margin = new System.Windows.Forms.Padding(0);
            this.btAlarmsAll.Name = "btAlarmsAll";
            this.btAlarmsAll.Size = new System.Drawing.Size(50, 50);
            this.btAlarmsAll.TabIndex = 18;
            this.btAlarmsAll.Text = "AA";
            this.btAlarmsAll.UseVisualStyleBackColor = true;
            // 
            // gbLoadbankInfo
            // 
            this.gbLoadbankInfo.BorderColor = System.Drawing.Color.Black;
            this.gbLoadbankInfo.BorderRadius = 5F;
            this.gbLoadbankInfo.BorderWidth = 2;
            this.gbLoadbankInfo.Controls.Add(this.tbLoadbankInfo);
            this.gbLoadbankInfo.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbLoadbankInfo.LabelIndent = 10;
            this.gbLoadbankInfo.Location = new System.Drawing.Point(915, 130);
            this.gbLoadbankInfo.Name = "gbLoadbankInfo";
            this.gbLoadbankInfo.Padding = new System.Windows.Forms.Padding(4);
            this.gbLoadbankInfo.Size = new System.Drawing.Size(261, 276);
            this.gbLoadbankInfo.TabIndex = 52;
            this.gbLoadbankInfo.TabStop = false;
            this.gbLoadbankInfo.Text = "Loadbank ID";
            // 
            // tbLoadbankInfo
            // 
            this.tbLoadbankInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbLoadbankInfo.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbLoadbankInfo.Location = new System.Drawing.Point(4, 24);
            this.tbLoadbankInfo.Multiline = true;
            this.tbLoadbankInfo.Name = "tbLoadbankInfo";
            this.tbLoadbankInfo.ReadOnly = true;
            this.tbLoadbankInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbLoadbankInfo.Size = new System.Drawing.Size(253, 248);
            this.tbLoadbankInfo.TabIndex = 0;
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // gbExtendedInputs
            // 
            this.gbExtendedInputs.BorderColor = System.Drawing.Color.Black;
            this.gbExtendedInputs.BorderRadius = 5F;
            this.gbExtendedInputs.BorderWidth = 2;
            this.gbExtendedInputs.Controls.Add(this.tbEI_Value);
            this.gbExtendedInputs.LabelIndent = 10;
            this.gbExtendedInputs.Location = new System.Drawing.Point(235, 6);
            this.gbExtendedInputs.Name = "gbExtendedInputs";
            this.gbExtendedInputs.Padding = new System.Windows.Forms.Padding(4);
            this.gbExtendedInputs.Size = new System.Drawing.Size(597, 359);
            this.gbExtendedInputs.TabIndex = 53;
            this.gbExtendedInputs.TabStop = false;
            this.gbExtendedInputs.Text = "Extended Inputs";
            // 
            // tbEI_Value
            // 
            this.tbEI_Value.BackColor = System.Drawing.Color.White;
            this.tbEI_Value.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbEI_Value.Location = new System.Drawing.Point(4, 24);
            this.tbEI_Value.Multiline = true;
            this.tbEI_Value.Name = "tbEI_Value";
            this.tbEI_Value.ReadOnly = true;
            this.tbEI_Value.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbEI_Value.Size = new System.Drawing.Size(589, 331);
            this.tbEI_Value.TabIndex = 2;
            // 
            // btLouverStop
            // 
            this.btLouverStop.Location = new System.Drawing.Point(9, 214);
            this.btLouverStop.Name = "btLouverStop";
            this.btLouverStop.Size = new System.Drawing.Size(100, 50);
            this.btLouverStop.TabIndex = 54;
            this.btLouverStop.Text = "Stop";
            this.btLouverStop.UseVisualStyleBackColor = true;
            this.btLouverStop.Visible = false;
            this.btLouverStop.Click += new System.EventHandler(this.btLouverStop_Click);
            // 
            // gbLouverTime
            // 
            this.gbLouverTime.BorderColor = System.Drawing.Color.Black;
            this.gbLouverTime.BorderRadius = 5F;
            this.gbLouverTime.BorderWidth = 2;
            this.gbLouverTime.Controls.Add(this.btSetLouverTime);
            this.gbLouverTime.Controls.Add(this.lblLouverTime);
            this.gbLouverTime.LabelIndent = 10;
            this.gbLouverTime.Location = new System.Drawing.Point(9, 295);
            this.gbLouverTime.Name = "gbLouverTime";
            this.gbLouverTime.Size = new System.Drawing.Size(225, 70);
            this.gbLouverTime.TabIndex = 59;
            this.gbLouverTime.TabStop = false;
            this.gbLouverTime.Text = "Louver Power Time";
            // 
            // btSetLouverTime
            // 
            this.btSetLouverTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSetLouverTime.Location = new System.Drawing.Point(169, 14);
            this.btSetLouverTime.Name = "btSetLouverTime";
            this.btSetLouverTime.Size = new System.Drawing.Size(50, 50);
            this.btSetLouverTime.TabIndex = 57;
            this.btSetLouverTime.Text = "Set";
            this.btSetLouverTime.UseVisualStyleBackColor = true;
            this.btSetLouverTime.Click += new System.EventHandler(this.btSetLouverTime_Click);
            // 
            // lblLouverTime
            // 
            this.lblLouverTime.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLouverTime.Location = new System.Drawing.Point(6, 23);
            this.lblLouverTime.Name = "lblLouverTime";
            this.lblLouverTime.Size = new System.Drawing.Size(157, 40);
            this.lblLouverTime.TabIndex = 56;
            this.lblLouverTime.Text = "xxM yyS";
            this.lblLouverTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btSigmaScan
            // 
            this.btSigmaScan.Location = new System.Drawing.Point(523, 251);
            this.btSigmaScan.Margin = new System.Windows.Forms.Padding(0);
            this.btSigmaScan.Name = "btSigmaScan";
            this.btSigmaScan.Size = new System.Drawing.Size(100, 50);
            this.btSigmaScan.TabIndex = 60;
            this.btSigmaScan.Text = "Sigma Scan";
            this.btSigmaScan.UseVisualStyleBackColor = true;
            this.btSigmaScan.Visible = false;
            this.btSigmaScan.Click += new System.EventHandler(this.btSigmaScan_Click);
            // 
            // colorTabControl1
            // 
            this.colorTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colorTabControl1.Controls.Add(this.tabDPS);
            this.colorTabControl1.Controls.Add(this.tabVelterexWaterCooled);
            this.colorTabControl1.Controls.Add(this.tabSensorsTable);
            this.colorTabControl1.Controls.Add(this.tabSigmaGateway);
            this.colorTabControl1.Controls.Add(this.tabOhmMeter);
            this.colorTabControl1.Controls.Add(this.tabDummy);
            this.colorTabControl1.Controls.Add(this.tabEmuConfig);
            this.colorTabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.colorTabControl1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colorTabControl1.ItemSize = new System.Drawing.Size(150, 25);
            this.colorTabControl1.Location = new System.Drawing.Point(4, 109);
            this.colorTabControl1.Name = "colorTabControl1";
            this.colorTabControl1.SelectedIndex = 0;
            this.colorTabControl1.Size = new System.Drawing.Size(905, 531);
            this.colorTabControl1.TabHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.colorTabControl1.TabHeaderForeColor = System.Drawing.Color.Black;
            this.colorTabControl1.TabHeaderSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.colorTabControl1.TabHeaderSelectedForeColor = System.Drawing.Color.Black;
            this.colorTabControl1.TabIndex = 61;
            this.colorTabControl1.TabPageBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            // 
            // tabDPS
            // 
            this.tabDPS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabDPS.Controls.Add(this.oocbMasterContactor);
            this.tabDPS.Controls.Add(this.gbExtendedInputs);
            this.tabDPS.Controls.Add(this.oocbLouver);
            this.tabDPS.Controls.Add(this.gbLouverTime);
            this.tabDPS.Controls.Add(this.btLouverStop);
            this.tabDPS.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabDPS.Location = new System.Drawing.Point(4, 29);
            this.tabDPS.Name = "tabDPS";
            this.tabDPS.Padding = new System.Windows.Forms.Padding(3);
            this.tabDPS.Size = new System.Drawing.Size(897, 498);
            this.tabDPS.TabIndex = 1;
            this.tabDPS.Text = " DPS ";
            // 
            // tabVelterexWaterCooled
            // 
            this.tabVelterexWaterCooled.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabVelterexWaterCooled.Controls.Add(this.btForceLBToRefreshSensorConfig);
            this.tabVelterexWaterCooled.Controls.Add(this.gbWaterCooledSystemFlow);
            this.tabVelterexWaterCooled.Controls.Add(this.gbWaterCooledOutlet);
            this.tabVelterexWaterCooled.Controls.Add(this.gbWaterCooledInlet);
            this.tabVelterexWaterCooled.Controls.Add(this.gbWaterCooledVessel2);
            this.tabVelterexWaterCooled.Controls.Add(this.gbWaterCooledVessel1);
            this.tabVelterexWaterCooled.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabVelterexWaterCooled.Location = new System.Drawing.Point(4, 29);
            this.tabVelterexWaterCooled.Name = "tabVelterexWaterCooled";
            this.tabVelterexWaterCooled.Padding = new System.Windows.Forms.Padding(3);
            this.tabVelterexWaterCooled.Size = new System.Drawing.Size(897, 498);
            this.tabVelterexWaterCooled.TabIndex = 2;
            this.tabVelterexWaterCooled.Text = " Liquid Cooled    ";
            // 
            // btForceLBToRefreshSensorConfig
            // 
            this.btForceLBToRefreshSensorConfig.Location = new System.Drawing.Point(230, 16);
            this.btForceLBToRefreshSensorConfig.Margin = new System.Windows.Forms.Padding(0);
            this.btForceLBToRefreshSensorConfig.Name = "btForceLBToRefreshSensorConfig";
            this.btForceLBToRefreshSensorConfig.Size = new System.Drawing.Size(100, 50);
            this.btForceLBToRefreshSensorConfig.TabIndex = 64;
            this.btForceLBToRefreshSensorConfig.Text = "Refresh\r\nSensors";
            this.btForceLBToRefreshSensorConfig.UseVisualStyleBackColor = true;
            this.btForceLBToRefreshSensorConfig.Click += new System.EventHandler(this.btForceLBToRefreshSensorConfig_Click);
            // 
            // gbWaterCooledSystemFlow
            // 
            this.gbWaterCooledSystemFlow.BorderColor = System.Drawing.Color.Black;
            this.gbWaterCooledSystemFlow.BorderRadius = 5F;
            this.gbWaterCooledSystemFlow.BorderWidth = 3;
            this.gbWaterCooledSystemFlow.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbWaterCooledSystemFlow.LabelIndent = 10;
            this.gbWaterCooledSystemFlow.Location = new System.Drawing.Point(3, 9);
            this.gbWaterCooledSystemFlow.Margin = new System.Windows.Forms.Padding(0);
            this.gbWaterCooledSystemFlow.Name = "gbWaterCooledSystemFlow";
            this.gbWaterCooledSystemFlow.Size = new System.Drawing.Size(214, 235);
            this.gbWaterCooledSystemFlow.TabIndex = 63;
            this.gbWaterCooledSystemFlow.TabStop = false;
            this.gbWaterCooledSystemFlow.Text = "System Flow";
            // 
            // gbWaterCooledOutlet
            // 
            this.gbWaterCooledOutlet.BorderColor = System.Drawing.Color.Black;
            this.gbWaterCooledOutlet.BorderRadius = 5F;
            this.gbWaterCooledOutlet.BorderWidth = 3;
            this.gbWaterCooledOutlet.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbWaterCooledOutlet.LabelIndent = 10;
            this.gbWaterCooledOutlet.Location = new System.Drawing.Point(230, 244);
            this.gbWaterCooledOutlet.Margin = new System.Windows.Forms.Padding(0);
            this.gbWaterCooledOutlet.Name = "gbWaterCooledOutlet";
            this.gbWaterCooledOutlet.Size = new System.Drawing.Size(214, 235);
            this.gbWaterCooledOutlet.TabIndex = 62;
            this.gbWaterCooledOutlet.TabStop = false;
            this.gbWaterCooledOutlet.Text = "Outlet";
            // 
            // gbWaterCooledInlet
            // 
            this.gbWaterCooledInlet.BorderColor = System.Drawing.Color.Black;
            this.gbWaterCooledInlet.BorderRadius = 5F;
            this.gbWaterCooledInlet.BorderWidth = 3;
            this.gbWaterCooledInlet.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbWaterCooledInlet.LabelIndent = 10;
            this.gbWaterCooledInlet.Location = new System.Drawing.Point(3, 244);
            this.gbWaterCooledInlet.Margin = new System.Windows.Forms.Padding(0);
            this.gbWaterCooledInlet.Name = "gbWaterCooledInlet";
            this.gbWaterCooledInlet.Size = new System.Drawing.Size(214, 235);
            this.gbWaterCooledInlet.TabIndex = 58;
            this.gbWaterCooledInlet.TabStop = false;
            this.gbWaterCooledInlet.Text = "Inlet";
            // 
            // gbWaterCooledVessel2
            // 
            this.gbWaterCooledVessel2.BorderColor = System.Drawing.Color.Black;
            this.gbWaterCooledVessel2.BorderRadius = 5F;
            this.gbWaterCooledVessel2.BorderWidth = 3;
            this.gbWaterCooledVessel2.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbWaterCooledVessel2.LabelIndent = 10;
            this.gbWaterCooledVessel2.Location = new System.Drawing.Point(472, 244);
            this.gbWaterCooledVessel2.Margin = new System.Windows.Forms.Padding(0);
            this.gbWaterCooledVessel2.Name = "gbWaterCooledVessel2";
            this.gbWaterCooledVessel2.Size = new System.Drawing.Size(414, 235);
            this.gbWaterCooledVessel2.TabIndex = 56;
            this.gbWaterCooledVessel2.TabStop = false;
            this.gbWaterCooledVessel2.Text = "Tank2";
            // 
            // gbWaterCooledVessel1
            // 
            this.gbWaterCooledVessel1.BorderColor = System.Drawing.Color.Black;
            this.gbWaterCooledVessel1.BorderRadius = 5F;
            this.gbWaterCooledVessel1.BorderWidth = 3;
            this.gbWaterCooledVessel1.Controls.Add(this.c1Gauge4);
            this.gbWaterCooledVessel1.Controls.Add(this.c1Gauge5);
            this.gbWaterCooledVessel1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbWaterCooledVessel1.LabelIndent = 10;
            this.gbWaterCooledVessel1.Location = new System.Drawing.Point(472, 9);
            this.gbWaterCooledVessel1.Margin = new System.Windows.Forms.Padding(0);
            this.gbWaterCooledVessel1.Name = "gbWaterCooledVessel1";
            this.gbWaterCooledVessel1.Size = new System.Drawing.Size(414, 235);
            this.gbWaterCooledVessel1.TabIndex = 55;
            this.gbWaterCooledVessel1.TabStop = false;
            this.gbWaterCooledVessel1.Text = "Tank1";
            // 
            // c1Gauge4
            // 
            this.c1Gauge4.Gauges.AddRange(new C1.Win.C1Gauge.C1GaugeBase[] {
            this.c1RadialGauge4});
            this.c1Gauge4.Location = new System.Drawing.Point(6, 26);
            this.c1Gauge4.Name = "c1Gauge4";
            this.c1Gauge4.Size = new System.Drawing.Size(200, 200);
            this.c1Gauge4.TabIndex = 3;
            this.c1Gauge4.ViewTag = ((long)(834817667876098526));
            // 
            // c1RadialGauge4
            // 
            this.c1RadialGauge4.Cap.Border.Color = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.c1RadialGauge4.Cap.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            this.c1RadialGauge4.Cap.Filling.Color = System.Drawing.Color.White;
            this.c1RadialGauge4.Cap.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(207)))), ((int)(((byte)(217)))));
            this.c1RadialGauge4.Cap.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeCapCircle1.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeCapCircle1.Filling.Color = System.Drawing.Color.Red;
            c1GaugeCapCircle1.Filling.Color2 = System.Drawing.Color.Blue;
            c1GaugeCapCircle1.Radius = 4.5D;
            c1GaugeCapCircle2.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeCapCircle2.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(220)))), ((int)(((byte)(231)))));
            c1GaugeCapCircle2.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(214)))), ((int)(((byte)(225)))));
            c1GaugeCapCircle2.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeCapCircle2.Radius = 4.25D;
            this.c1RadialGauge4.Cap.MoreCircles.AddRange(new C1.Win.C1Gauge.C1GaugeCapCircle[] {
            c1GaugeCapCircle1,
            c1GaugeCapCircle2});
            this.c1RadialGauge4.Cap.Radius = 8D;
            this.c1RadialGauge4.Cap.Shadow.Color = System.Drawing.Color.FromArgb(((int)(((byte)(73)))), ((int)(((byte)(80)))), ((int)(((byte)(89)))));
            this.c1RadialGauge4.Cap.Shadow.Opacity = 0.4D;
            this.c1RadialGauge4.Cap.Shadow.Visible = true;
            c1GaugeSegment1.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeSegment1.Clippings.AddRange(new C1.Win.C1Gauge.C1GaugeClipping[] {
            new C1.Win.C1Gauge.C1GaugeClipping("Face", C1.Win.C1Gauge.C1GaugeClipOperation.Intersect, 1D)});
            c1GaugeSegment1.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSegment1.Filling.Color = System.Drawing.Color.Transparent;
            c1GaugeSegment1.Filling.Color2 = System.Drawing.Color.White;
            c1GaugeSegment1.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeSegment1.HitTestable = false;
            c1GaugeSegment1.InnerRadius = 140D;
            c1GaugeSegment1.StartAngle = -90D;
            c1GaugeSegment1.SweepAngle = 150D;
            c1GaugeSegment2.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeSegment2.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSegment2.Filling.Color = System.Drawing.Color.Transparent;
            c1GaugeSegment2.Filling.Color2 = System.Drawing.Color.White;
            c1GaugeSegment2.Filling.Opacity = 0.1D;
            c1GaugeSegment2.Filling.Opacity2 = 0.4D;
            c1GaugeSegment2.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeSegment2.HitTestable = false;
            c1GaugeSegment2.InnerRadius = 15D;
            c1GaugeSegment2.OuterRadius = 4D;
            c1GaugeSegment2.StartAngle = -110D;
            c1GaugeSegment2.SweepAngle = 180D;
            this.c1RadialGauge4.CoverShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] {
            c1GaugeSegment1,
            c1GaugeSegment2});
            c1GaugeRange1.Alignment = C1.Win.C1Gauge.C1GaugeAlignment.In;
            c1GaugeRange1.AntiAliasing = C1.Win.C1Gauge.C1GaugeRangeAntiAliasing.All;
            c1GaugeRange1.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeRange1.Location = 72D;
            c1GaugeRange1.ValueColors.AddRange(new C1.Win.C1Gauge.C1GaugeValueColor[] {
            new C1.Win.C1Gauge.C1GaugeValueColor(0D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(221)))), ((int)(((byte)(225))))), 1D, ((long)(685810748701544861))),
            new C1.Win.C1Gauge.C1GaugeValueColor(30D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(151)))), ((int)(((byte)(181))))), 1D, ((long)(646408383518178919))),
            new C1.Win.C1Gauge.C1GaugeValueColor(60D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(151)))), ((int)(((byte)(181))))), 1D, ((long)(644438052407375485))),
            new C1.Win.C1Gauge.C1GaugeValueColor(60D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(133)))), ((int)(((byte)(62))))), 1D, ((long)(644719527623749849))),
            new C1.Win.C1Gauge.C1GaugeValueColor(70D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(99)))), ((int)(((byte)(42))))), 1D, ((long)(646689859674567049))),
            new C1.Win.C1Gauge.C1GaugeValueColor(80D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(99)))), ((int)(((byte)(42))))), 1D, ((long)(645001003190904276))),
            new C1.Win.C1Gauge.C1GaugeValueColor(80D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(230)))), ((int)(((byte)(156))))), 1D, ((long)(645282479933345926))),
            new C1.Win.C1Gauge.C1GaugeValueColor(90D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(164)))), ((int)(((byte)(32))))), 1D, ((long)(646971334896531733))),
            new C1.Win.C1Gauge.C1GaugeValueColor(100D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(164)))), ((int)(((byte)(32))))), 1D, ((long)(645563955232075001))),
            new C1.Win.C1Gauge.C1GaugeValueColor(100D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(100)))), ((int)(((byte)(62))))), 1D, ((long)(645845430697773625))),
            new C1.Win.C1Gauge.C1GaugeValueColor(110D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(38)))), ((int)(((byte)(32))))), 1D, ((long)(647252810247523796))),
            new C1.Win.C1Gauge.C1GaugeValueColor(120D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(38)))), ((int)(((byte)(32))))), 1D, ((long)(646126906011193540)))});
            c1GaugeRange1.ViewTag = ((long)(685247798748123549));
            c1GaugeRange1.Width = 8D;
            c1GaugeMarks1.Alignment = C1.Win.C1Gauge.C1GaugeAlignment.In;
            c1GaugeMarks1.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeMarks1.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(92)))));
            c1GaugeMarks1.Interval = 20D;
            c1GaugeMarks1.Length = 10D;
            c1GaugeMarks1.Location = 72D;
            c1GaugeMarks1.ViewTag = ((long)(647248702895735084));
            c1GaugeMarks1.Width = 1.5D;
            c1GaugeMarks2.Alignment = C1.Win.C1Gauge.C1GaugeAlignment.In;
            c1GaugeMarks2.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeMarks2.Filling.Color = System.Drawing.Color.White;
            c1GaugeMarks2.Interval = 5D;
            c1GaugeMarks2.Length = 8D;
            c1GaugeMarks2.Location = 72D;
            c1GaugeMarks2.ViewTag = ((long)(647811652849166397));
            c1GaugeMarks2.Width = 1D;
            c1GaugeLabels1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            c1GaugeLabels1.FontSize = 7D;
            c1GaugeLabels1.Interval = 20D;
            c1GaugeLabels1.Location = 88D;
            c1GaugeLabels1.ViewTag = ((long)(648374602802587709));
            this.c1RadialGauge4.Decorators.AddRange(new C1.Win.C1Gauge.C1GaugeDecorator[] {
            c1GaugeRange1,
            c1GaugeMarks1,
            c1GaugeMarks2,
            c1GaugeLabels1});
            c1GaugeSector1.Border.Color = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(92)))));
            c1GaugeSector1.CenterRadius = 17D;
            c1GaugeSector1.CornerRadius = 14D;
            c1GaugeSector1.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSector1.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            c1GaugeSector1.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(159)))), ((int)(((byte)(166)))));
            c1GaugeSector1.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeSector1.HitTestable = false;
            c1GaugeSector1.InnerRadius = -22D;
            c1GaugeSector1.OuterRadius = 102D;
            c1GaugeSector1.StartAngle = -90D;
            c1GaugeSector1.SweepAngle = 90D;
            c1GaugeSector2.Border.Color = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(158)))), ((int)(((byte)(166)))));
            c1GaugeSector2.Border.Thickness = 0.5D;
            c1GaugeSector2.CenterRadius = 15D;
            c1GaugeSector2.CornerRadius = 12D;
            c1GaugeSector2.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSector2.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(128)))), ((int)(((byte)(159)))));
            c1GaugeSector2.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(158)))), ((int)(((byte)(166)))));
            c1GaugeSector2.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeSector2.HitTestable = false;
            c1GaugeSector2.StartAngle = -90D;
            c1GaugeSector2.SweepAngle = 90D;
            c1GaugeSector3.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeSector3.CenterRadius = 13.5D;
            c1GaugeSector3.CornerRadius = 10D;
            c1GaugeSector3.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSector3.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(207)))), ((int)(((byte)(217)))));
            c1GaugeSector3.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            c1GaugeSector3.HitTestable = false;
            c1GaugeSector3.InnerRadius = -18.5D;
            c1GaugeSector3.OuterRadius = 98.5D;
            c1GaugeSector3.StartAngle = -90D;
            c1GaugeSector3.SweepAngle = 90D;
            c1GaugeSector4.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeSector4.CenterRadius = 11D;
            c1GaugeSector4.CornerRadius = 8D;
            c1GaugeSector4.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSector4.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(84)))), ((int)(((byte)(83)))));
            c1GaugeSector4.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(240)))), ((int)(((byte)(241)))));
            c1GaugeSector4.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeSector4.HitTestable = false;
            c1GaugeSector4.InnerRadius = -16D;
            c1GaugeSector4.OuterRadius = 96D;
            c1GaugeSector4.StartAngle = -90D;
            c1GaugeSector4.SweepAngle = 90D;
            c1GaugeSector5.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeSector5.CenterRadius = 10.5D;
            c1GaugeSector5.CornerRadius = 7.5D;
            c1GaugeSector5.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSector5.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(244)))), ((int)(((byte)(245)))));
            c1GaugeSector5.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(212)))), ((int)(((byte)(221)))));
            c1GaugeSector5.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.RadialInner;
            c1GaugeSector5.HitTestable = false;
            c1GaugeSector5.InnerRadius = -15.5D;
            c1GaugeSector5.Name = "Face";
            c1GaugeSector5.OuterRadius = 95.5D;
            c1GaugeSector5.StartAngle = -90D;
            c1GaugeSector5.SweepAngle = 90D;
            this.c1RadialGauge4.FaceShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] {
            c1GaugeSector1,
            c1GaugeSector2,
            c1GaugeSector3,
            c1GaugeSector4,
            c1GaugeSector5});
            this.c1RadialGauge4.Maximum = 120D;
            this.c1RadialGauge4.Name = "c1RadialGauge4";
            this.c1RadialGauge4.Pointer.Border.Color = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(240)))), ((int)(((byte)(90)))), ((int)(((byte)(40)))));
            this.c1RadialGauge4.Pointer.CustomShape.EndRadius = 1D;
            this.c1RadialGauge4.Pointer.CustomShape.EndWidth = 2D;
            this.c1RadialGauge4.Pointer.CustomShape.StartRadius = 2D;
            this.c1RadialGauge4.Pointer.CustomShape.StartWidth = 7D;
            this.c1RadialGauge4.Pointer.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            this.c1RadialGauge4.Pointer.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(90)))), ((int)(((byte)(40)))));
            this.c1RadialGauge4.Pointer.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(207)))), ((int)(((byte)(153)))));
            this.c1RadialGauge4.Pointer.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.BackwardDiagonal;
            this.c1RadialGauge4.Pointer.Offset = -13D;
            this.c1RadialGauge4.Pointer.Shadow.Color = System.Drawing.Color.FromArgb(((int)(((byte)(73)))), ((int)(((byte)(80)))), ((int)(((byte)(89)))));
            this.c1RadialGauge4.Pointer.Shadow.Opacity = 0.4D;
            this.c1RadialGauge4.Pointer.Shadow.Visible = true;
            this.c1RadialGauge4.Pointer.Shape = C1.Win.C1Gauge.C1GaugePointerShape.Custom;
            this.c1RadialGauge4.Pointer.Value = 25D;
            this.c1RadialGauge4.PointerOriginX = 0.8D;
            this.c1RadialGauge4.PointerOriginY = 0.8D;
            this.c1RadialGauge4.Radius = 0.76D;
            this.c1RadialGauge4.StartAngle = -90D;
            this.c1RadialGauge4.SweepAngle = 90D;
            this.c1RadialGauge4.Viewport.AspectPinX = 0.5D;
            this.c1RadialGauge4.Viewport.AspectPinY = 0.5D;
            this.c1RadialGauge4.Viewport.AspectRatio = 1D;
            this.c1RadialGauge4.ViewTag = ((long)(639930353501108013));
            // 
            // c1Gauge5
            // 
            this.c1Gauge5.Gauges.AddRange(new C1.Win.C1Gauge.C1GaugeBase[] {
            this.c1RadialGauge5});
            this.c1Gauge5.Location = new System.Drawing.Point(206, 26);
            this.c1Gauge5.Name = "c1Gauge5";
            this.c1Gauge5.Size = new System.Drawing.Size(200, 200);
            this.c1Gauge5.TabIndex = 4;
            this.c1Gauge5.ViewTag = ((long)(877883339630700929));
            // 
            // c1RadialGauge5
            // 
            this.c1RadialGauge5.Cap.Border.Color = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.c1RadialGauge5.Cap.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            this.c1RadialGauge5.Cap.Filling.Color = System.Drawing.Color.White;
            this.c1RadialGauge5.Cap.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(207)))), ((int)(((byte)(217)))));
            this.c1RadialGauge5.Cap.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeCapCircle3.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeCapCircle3.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(207)))), ((int)(((byte)(217)))));
            c1GaugeCapCircle3.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            c1GaugeCapCircle3.Radius = 4.5D;
            c1GaugeCapCircle4.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeCapCircle4.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(220)))), ((int)(((byte)(231)))));
            c1GaugeCapCircle4.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(214)))), ((int)(((byte)(225)))));
            c1GaugeCapCircle4.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeCapCircle4.Radius = 4.25D;
            this.c1RadialGauge5.Cap.MoreCircles.AddRange(new C1.Win.C1Gauge.C1GaugeCapCircle[] {
            c1GaugeCapCircle3,
            c1GaugeCapCircle4});
            this.c1RadialGauge5.Cap.Radius = 8D;
            this.c1RadialGauge5.Cap.Shadow.Color = System.Drawing.Color.FromArgb(((int)(((byte)(73)))), ((int)(((byte)(80)))), ((int)(((byte)(89)))));
            this.c1RadialGauge5.Cap.Shadow.Opacity = 0.4D;
            this.c1RadialGauge5.Cap.Shadow.Visible = true;
            c1GaugeSegment3.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeSegment3.Clippings.AddRange(new C1.Win.C1Gauge.C1GaugeClipping[] {
            new C1.Win.C1Gauge.C1GaugeClipping("Face", C1.Win.C1Gauge.C1GaugeClipOperation.Intersect, 1D)});
            c1GaugeSegment3.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSegment3.Filling.Color = System.Drawing.Color.Transparent;
            c1GaugeSegment3.Filling.Color2 = System.Drawing.Color.White;
            c1GaugeSegment3.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeSegment3.HitTestable = false;
            c1GaugeSegment3.InnerRadius = 130D;
            c1GaugeSegment3.StartAngle = -90D;
            c1GaugeSegment3.SweepAngle = 160D;
            c1GaugeSegment4.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeSegment4.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSegment4.Filling.Color = System.Drawing.Color.Transparent;
            c1GaugeSegment4.Filling.Color2 = System.Drawing.Color.White;
            c1GaugeSegment4.Filling.Opacity = 0.1D;
            c1GaugeSegment4.Filling.Opacity2 = 0.4D;
            c1GaugeSegment4.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeSegment4.HitTestable = false;
            c1GaugeSegment4.InnerRadius = 15D;
            c1GaugeSegment4.OuterRadius = 4D;
            c1GaugeSegment4.StartAngle = -110D;
            c1GaugeSegment4.SweepAngle = 180D;
            this.c1RadialGauge5.CoverShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] {
            c1GaugeSegment3,
            c1GaugeSegment4});
            c1GaugeRange2.Alignment = C1.Win.C1Gauge.C1GaugeAlignment.In;
            c1GaugeRange2.AntiAliasing = C1.Win.C1Gauge.C1GaugeRangeAntiAliasing.All;
            c1GaugeRange2.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeRange2.Location = 71D;
            c1GaugeRange2.ValueColors.AddRange(new C1.Win.C1Gauge.C1GaugeValueColor[] {
            new C1.Win.C1Gauge.C1GaugeValueColor(0D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(221)))), ((int)(((byte)(225))))), 1D, ((long)(685810748701544861))),
            new C1.Win.C1Gauge.C1GaugeValueColor(30D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(151)))), ((int)(((byte)(181))))), 1D, ((long)(646408383518178919))),
            new C1.Win.C1Gauge.C1GaugeValueColor(60D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(151)))), ((int)(((byte)(181))))), 1D, ((long)(644438052407375485))),
            new C1.Win.C1Gauge.C1GaugeValueColor(60D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(133)))), ((int)(((byte)(62))))), 1D, ((long)(644719527623749849))),
            new C1.Win.C1Gauge.C1GaugeValueColor(70D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(99)))), ((int)(((byte)(42))))), 1D, ((long)(646689859674567049))),
            new C1.Win.C1Gauge.C1GaugeValueColor(80D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(99)))), ((int)(((byte)(42))))), 1D, ((long)(645001003190904276))),
            new C1.Win.C1Gauge.C1GaugeValueColor(80D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(230)))), ((int)(((byte)(156))))), 1D, ((long)(645282479933345926))),
            new C1.Win.C1Gauge.C1GaugeValueColor(90D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(164)))), ((int)(((byte)(32))))), 1D, ((long)(646971334896531733))),
            new C1.Win.C1Gauge.C1GaugeValueColor(100D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(164)))), ((int)(((byte)(32))))), 1D, ((long)(645563955232075001))),
            new C1.Win.C1Gauge.C1GaugeValueColor(100D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(100)))), ((int)(((byte)(62))))), 1D, ((long)(645845430697773625))),
            new C1.Win.C1Gauge.C1GaugeValueColor(110D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(38)))), ((int)(((byte)(32))))), 1D, ((long)(647252810247523796))),
            new C1.Win.C1Gauge.C1GaugeValueColor(120D, -1, System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(38)))), ((int)(((byte)(32))))), 1D, ((long)(646126906011193540)))});
            c1GaugeRange2.ViewTag = ((long)(685247798748123549));
            c1GaugeRange2.Width = 8D;
            c1GaugeMarks3.Alignment = C1.Win.C1Gauge.C1GaugeAlignment.In;
            c1GaugeMarks3.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeMarks3.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(92)))));
            c1GaugeMarks3.Interval = 20D;
            c1GaugeMarks3.Length = 10D;
            c1GaugeMarks3.Location = 71D;
            c1GaugeMarks3.ViewTag = ((long)(647248702895735084));
            c1GaugeMarks3.Width = 1.5D;
            c1GaugeMarks4.Alignment = C1.Win.C1Gauge.C1GaugeAlignment.In;
            c1GaugeMarks4.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeMarks4.Filling.Color = System.Drawing.Color.White;
            c1GaugeMarks4.Interval = 5D;
            c1GaugeMarks4.Length = 8D;
            c1GaugeMarks4.Location = 71D;
            c1GaugeMarks4.ViewTag = ((long)(647811652849166397));
            c1GaugeMarks4.Width = 1D;
            c1GaugeLabels2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            c1GaugeLabels2.FontSize = 7D;
            c1GaugeLabels2.Interval = 20D;
            c1GaugeLabels2.Location = 88D;
            c1GaugeLabels2.ViewTag = ((long)(648374602802587709));
            this.c1RadialGauge5.Decorators.AddRange(new C1.Win.C1Gauge.C1GaugeDecorator[] {
            c1GaugeRange2,
            c1GaugeMarks3,
            c1GaugeMarks4,
            c1GaugeLabels2});
            c1GaugeSector6.Border.Color = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(92)))));
            c1GaugeSector6.CenterRadius = 17D;
            c1GaugeSector6.CornerRadius = 14D;
            c1GaugeSector6.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSector6.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            c1GaugeSector6.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(159)))), ((int)(((byte)(166)))));
            c1GaugeSector6.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeSector6.HitTestable = false;
            c1GaugeSector6.InnerRadius = -22D;
            c1GaugeSector6.OuterRadius = 102D;
            c1GaugeSector6.SweepAngle = 90D;
            c1GaugeSector7.Border.Color = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(158)))), ((int)(((byte)(166)))));
            c1GaugeSector7.Border.Thickness = 0.5D;
            c1GaugeSector7.CenterRadius = 15D;
            c1GaugeSector7.CornerRadius = 12D;
            c1GaugeSector7.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSector7.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(129)))), ((int)(((byte)(128)))), ((int)(((byte)(159)))));
            c1GaugeSector7.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(158)))), ((int)(((byte)(166)))));
            c1GaugeSector7.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeSector7.HitTestable = false;
            c1GaugeSector7.SweepAngle = 90D;
            c1GaugeSector8.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeSector8.CenterRadius = 13.5D;
            c1GaugeSector8.CornerRadius = 10D;
            c1GaugeSector8.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSector8.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(207)))), ((int)(((byte)(217)))));
            c1GaugeSector8.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            c1GaugeSector8.HitTestable = false;
            c1GaugeSector8.InnerRadius = -18.5D;
            c1GaugeSector8.OuterRadius = 98.5D;
            c1GaugeSector8.SweepAngle = 90D;
            c1GaugeSector9.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeSector9.CenterRadius = 11D;
            c1GaugeSector9.CornerRadius = 8D;
            c1GaugeSector9.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSector9.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(84)))), ((int)(((byte)(83)))));
            c1GaugeSector9.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(240)))), ((int)(((byte)(241)))));
            c1GaugeSector9.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.Vertical;
            c1GaugeSector9.HitTestable = false;
            c1GaugeSector9.InnerRadius = -16D;
            c1GaugeSector9.OuterRadius = 96D;
            c1GaugeSector9.SweepAngle = 90D;
            c1GaugeSector10.Border.LineStyle = C1.Win.C1Gauge.C1GaugeBorderStyle.None;
            c1GaugeSector10.CenterRadius = 10.5D;
            c1GaugeSector10.CornerRadius = 7.5D;
            c1GaugeSector10.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            c1GaugeSector10.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(244)))), ((int)(((byte)(245)))));
            c1GaugeSector10.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(212)))), ((int)(((byte)(221)))));
            c1GaugeSector10.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.RadialInner;
            c1GaugeSector10.HitTestable = false;
            c1GaugeSector10.InnerRadius = -15.5D;
            c1GaugeSector10.Name = "Face";
            c1GaugeSector10.OuterRadius = 95.5D;
            c1GaugeSector10.SweepAngle = 90D;
            this.c1RadialGauge5.FaceShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] {
            c1GaugeSector6,
            c1GaugeSector7,
            c1GaugeSector8,
            c1GaugeSector9,
            c1GaugeSector10});
            this.c1RadialGauge5.Maximum = 120D;
            this.c1RadialGauge5.Name = "c1RadialGauge5";
            this.c1RadialGauge5.Pointer.Border.Color = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(240)))), ((int)(((byte)(90)))), ((int)(((byte)(40)))));
            this.c1RadialGauge5.Pointer.CustomShape.EndRadius = 1D;
            this.c1RadialGauge5.Pointer.CustomShape.EndWidth = 2D;
            this.c1RadialGauge5.Pointer.CustomShape.StartRadius = 2D;
            this.c1RadialGauge5.Pointer.CustomShape.StartWidth = 7D;
            this.c1RadialGauge5.Pointer.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.Gradient;
            this.c1RadialGauge5.Pointer.Filling.Color = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(90)))), ((int)(((byte)(40)))));
            this.c1RadialGauge5.Pointer.Filling.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(207)))), ((int)(((byte)(153)))));
            this.c1RadialGauge5.Pointer.Gradient.Direction = C1.Win.C1Gauge.C1GaugeGradientDirection.BackwardDiagonal;
            this.c1RadialGauge5.Pointer.Length = 88D;
            this.c1RadialGauge5.Pointer.Offset = -13D;
            this.c1RadialGauge5.Pointer.Shadow.Color = System.Drawing.Color.FromArgb(((int)(((byte)(73)))), ((int)(((byte)(80)))), ((int)(((byte)(89)))));
            this.c1RadialGauge5.Pointer.Shadow.Opacity = 0.4D;
            this.c1RadialGauge5.Pointer.Shadow.Visible = true;
            this.c1RadialGauge5.Pointer.Shape = C1.Win.C1Gauge.C1GaugePointerShape.Custom;
            this.c1RadialGauge5.Pointer.Value = 25D;
            this.c1RadialGauge5.PointerOriginX = 0.2D;
            this.c1RadialGauge5.PointerOriginY = 0.8D;
            this.c1RadialGauge5.Radius = 0.76D;
            this.c1RadialGauge5.StartAngle = 0D;
            this.c1RadialGauge5.SweepAngle = 90D;
            this.c1RadialGauge5.Viewport.AspectPinX = 0.5D;
            this.c1RadialGauge5.Viewport.AspectPinY = 0.5D;
            this.c1RadialGauge5.Viewport.AspectRatio = 1D;
            this.c1RadialGauge5.ViewTag = ((long)(639930353501108013));
            // 
            // tabSensorsTable
            // 
            this.tabSensorsTable.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabSensorsTable.Controls.Add(this.btSensorAdjustSelected);
            this.tabSensorsTable.Controls.Add(this.gbSensorsAdjustListing);
            this.tabSensorsTable.Location = new System.Drawing.Point(4, 29);
            this.tabSensorsTable.Name = "tabSensorsTable";
            this.tabSensorsTable.Padding = new System.Windows.Forms.Padding(3);
            this.tabSensorsTable.Size = new System.Drawing.Size(897, 498);
            this.tabSensorsTable.TabIndex = 7;
            this.tabSensorsTable.Text = " Sensor Table    ";
            // 
            // btSensorAdjustSelected
            // 
            this.btSensorAdjustSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btSensorAdjustSelected.Location = new System.Drawing.Point(3, 445);
            this.btSensorAdjustSelected.Margin = new System.Windows.Forms.Padding(0);
            this.btSensorAdjustSelected.Name = "btSensorAdjustSelected";
            this.btSensorAdjustSelected.Size = new System.Drawing.Size(200, 50);
            this.btSensorAdjustSelected.TabIndex = 57;
            this.btSensorAdjustSelected.Text = "Adjust Outlet\r\nTemperature";
            this.btSensorAdjustSelected.UseVisualStyleBackColor = true;
            this.btSensorAdjustSelected.Click += new System.EventHandler(this.btSensorAdjustSelected_Click);
            // 
            // gbSensorsAdjustListing
            // 
            this.gbSensorsAdjustListing.BorderColor = System.Drawing.Color.Black;
            this.gbSensorsAdjustListing.BorderRadius = 5F;
            this.gbSensorsAdjustListing.BorderWidth = 2;
            this.gbSensorsAdjustListing.Controls.Add(this.dgvSensorAdjustListing);
            this.gbSensorsAdjustListing.LabelIndent = 10;
            this.gbSensorsAdjustListing.Location = new System.Drawing.Point(6, 6);
            this.gbSensorsAdjustListing.Name = "gbSensorsAdjustListing";
            this.gbSensorsAdjustListing.Padding = new System.Windows.Forms.Padding(4);
            this.gbSensorsAdjustListing.Size = new System.Drawing.Size(885, 332);
            this.gbSensorsAdjustListing.TabIndex = 54;
            this.gbSensorsAdjustListing.TabStop = false;
            this.gbSensorsAdjustListing.Text = "Sensors";
            // 
            // dgvSensorAdjustListing
            // 
            this.dgvSensorAdjustListing.AllowUserToAddRows = false;
            this.dgvSensorAdjustListing.AllowUserToDeleteRows = false;
            this.dgvSensorAdjustListing.AllowUserToResizeColumns = false;
            this.dgvSensorAdjustListing.AllowUserToResizeRows = false;
            this.dgvSensorAdjustListing.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvSensorAdjustListing.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvSensorAdjustListing.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSensorAdjustListing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSensorAdjustListing.EnableHeadersVisualStyles = false;
            this.dgvSensorAdjustListing.Location = new System.Drawing.Point(4, 24);
            this.dgvSensorAdjustListing.MultiSelect = false;
            this.dgvSensorAdjustListing.Name = "dgvSensorAdjustListing";
            this.dgvSensorAdjustListing.ReadOnly = true;
            this.dgvSensorAdjustListing.Size = new System.Drawing.Size(877, 304);
            this.dgvSensorAdjustListing.TabIndex = 0;
            // 
            // tabSigmaGateway
            // 
            this.tabSigmaGateway.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabSigmaGateway.Controls.Add(this.lblModbusDeviceID);
            this.tabSigmaGateway.Controls.Add(this.btSigmaRefreshChildren);
            this.tabSigmaGateway.Controls.Add(this.gbSigmaChildInfo);
            this.tabSigmaGateway.Controls.Add(this.btSigmaSetMode3P);
            this.tabSigmaGateway.Controls.Add(this.gbSigmaOperatingTAP);
            this.tabSigmaGateway.Controls.Add(this.btSigmaScan);
            this.tabSigmaGateway.Controls.Add(this.gbSigmaGatewayInfo);
            this.tabSigmaGateway.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabSigmaGateway.Location = new System.Drawing.Point(4, 29);
            this.tabSigmaGateway.Name = "tabSigmaGateway";
            this.tabSigmaGateway.Size = new System.Drawing.Size(897, 498);
            this.tabSigmaGateway.TabIndex = 4;
            this.tabSigmaGateway.Text = " Sigma ";
            // 
            // lblModbusDeviceID
            // 
            this.lblModbusDeviceID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblModbusDeviceID.Location = new System.Drawing.Point(523, 120);
            this.lblModbusDeviceID.Name = "lblModbusDeviceID";
            this.lblModbusDeviceID.Size = new System.Drawing.Size(320, 68);
            this.lblModbusDeviceID.TabIndex = 69;
            this.lblModbusDeviceID.Text = "...\r\n...\r\n...";
            this.lblModbusDeviceID.Visible = false;
            // 
            // btSigmaRefreshChildren
            // 
            this.btSigmaRefreshChildren.Location = new System.Drawing.Point(523, 301);
            this.btSigmaRefreshChildren.Margin = new System.Windows.Forms.Padding(0);
            this.btSigmaRefreshChildren.Name = "btSigmaRefreshChildren";
            this.btSigmaRefreshChildren.Size = new System.Drawing.Size(100, 50);
            this.btSigmaRefreshChildren.TabIndex = 68;
            this.btSigmaRefreshChildren.Text = "Refresh Children";
            this.btSigmaRefreshChildren.UseVisualStyleBackColor = true;
            this.btSigmaRefreshChildren.Visible = false;
            this.btSigmaRefreshChildren.Click += new System.EventHandler(this.btSigmaRefreshChildren_Click);
            // 
            // gbSigmaChildInfo
            // 
            this.gbSigmaChildInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbSigmaChildInfo.BorderColor = System.Drawing.Color.Black;
            this.gbSigmaChildInfo.BorderRadius = 5F;
            this.gbSigmaChildInfo.BorderWidth = 2;
            this.gbSigmaChildInfo.Controls.Add(this.tbSigmaChildInfo);
            this.gbSigmaChildInfo.LabelIndent = 10;
            this.gbSigmaChildInfo.Location = new System.Drawing.Point(3, 242);
            this.gbSigmaChildInfo.Name = "gbSigmaChildInfo";
            this.gbSigmaChildInfo.Padding = new System.Windows.Forms.Padding(4);
            this.gbSigmaChildInfo.Size = new System.Drawing.Size(514, 250);
            this.gbSigmaChildInfo.TabIndex = 67;
            this.gbSigmaChildInfo.TabStop = false;
            this.gbSigmaChildInfo.Text = "Child Info";
            // 
            // tbSigmaChildInfo
            // 
            this.tbSigmaChildInfo.BackColor = System.Drawing.Color.White;
            this.tbSigmaChildInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSigmaChildInfo.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbSigmaChildInfo.Location = new System.Drawing.Point(4, 24);
            this.tbSigmaChildInfo.Multiline = true;
            this.tbSigmaChildInfo.Name = "tbSigmaChildInfo";
            this.tbSigmaChildInfo.ReadOnly = true;
            this.tbSigmaChildInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbSigmaChildInfo.Size = new System.Drawing.Size(506, 222);
            this.tbSigmaChildInfo.TabIndex = 2;
            // 
            // btSigmaSetMode3P
            // 
            this.btSigmaSetMode3P.Location = new System.Drawing.Point(632, 251);
            this.btSigmaSetMode3P.Margin = new System.Windows.Forms.Padding(0);
            this.btSigmaSetMode3P.Name = "btSigmaSetMode3P";
            this.btSigmaSetMode3P.Size = new System.Drawing.Size(150, 50);
            this.btSigmaSetMode3P.TabIndex = 66;
            this.btSigmaSetMode3P.Text = "Force 3P Connection";
            this.btSigmaSetMode3P.UseVisualStyleBackColor = true;
            this.btSigmaSetMode3P.Visible = false;
            this.btSigmaSetMode3P.Click += new System.EventHandler(this.btSigmaSetMode3P_Click);
            // 
            // gbSigmaOperatingTAP
            // 
            this.gbSigmaOperatingTAP.BorderColor = System.Drawing.Color.Black;
            this.gbSigmaOperatingTAP.BorderRadius = 5F;
            this.gbSigmaOperatingTAP.BorderWidth = 2;
            this.gbSigmaOperatingTAP.Controls.Add(this.btSetSigmaOperating240);
            this.gbSigmaOperatingTAP.Controls.Add(this.btSetSigmaOperating480);
            this.gbSigmaOperatingTAP.Controls.Add(this.btSigmaSetOperatingManual);
            this.gbSigmaOperatingTAP.Controls.Add(this.tbSigmaOperatingVoltage);
            this.gbSigmaOperatingTAP.Controls.Add(this.btSigmaSetOperatingMatch);
            this.gbSigmaOperatingTAP.Controls.Add(this.lblSigmaSetOperating);
            this.gbSigmaOperatingTAP.LabelIndent = 10;
            this.gbSigmaOperatingTAP.Location = new System.Drawing.Point(523, 3);
            this.gbSigmaOperatingTAP.Name = "gbSigmaOperatingTAP";
            this.gbSigmaOperatingTAP.Size = new System.Drawing.Size(320, 114);
            this.gbSigmaOperatingTAP.TabIndex = 63;
            this.gbSigmaOperatingTAP.TabStop = false;
            this.gbSigmaOperatingTAP.Text = "Operating";
            // 
            // btSetSigmaOperating240
            // 
            this.btSetSigmaOperating240.Location = new System.Drawing.Point(263, 23);
            this.btSetSigmaOperating240.Margin = new System.Windows.Forms.Padding(0);
            this.btSetSigmaOperating240.Name = "btSetSigmaOperating240";
            this.btSetSigmaOperating240.Size = new System.Drawing.Size(50, 50);
            this.btSetSigmaOperating240.TabIndex = 65;
            this.btSetSigmaOperating240.Text = "240";
            this.btSetSigmaOperating240.UseVisualStyleBackColor = true;
            this.btSetSigmaOperating240.Visible = false;
            this.btSetSigmaOperating240.Click += new System.EventHandler(this.btSetSigmaOperating240_Click);
            // 
            // btSetSigmaOperating480
            // 
            this.btSetSigmaOperating480.Location = new System.Drawing.Point(213, 23);
            this.btSetSigmaOperating480.Margin = new System.Windows.Forms.Padding(0);
            this.btSetSigmaOperating480.Name = "btSetSigmaOperating480";
            this.btSetSigmaOperating480.Size = new System.Drawing.Size(50, 50);
            this.btSetSigmaOperating480.TabIndex = 64;
            this.btSetSigmaOperating480.Text = "480";
            this.btSetSigmaOperating480.UseVisualStyleBackColor = true;
            this.btSetSigmaOperating480.Visible = false;
            this.btSetSigmaOperating480.Click += new System.EventHandler(this.btSetSigmaOperating480_Click);
            // 
            // btSigmaSetOperatingManual
            // 
            this.btSigmaSetOperatingManual.Location = new System.Drawing.Point(6, 59);
            this.btSigmaSetOperatingManual.Margin = new System.Windows.Forms.Padding(0);
            this.btSigmaSetOperatingManual.Name = "btSigmaSetOperatingManual";
            this.btSigmaSetOperatingManual.Size = new System.Drawing.Size(100, 50);
            this.btSigmaSetOperatingManual.TabIndex = 64;
            this.btSigmaSetOperatingManual.Text = "Manual";
            this.btSigmaSetOperatingManual.UseVisualStyleBackColor = true;
            this.btSigmaSetOperatingManual.Visible = false;
            this.btSigmaSetOperatingManual.Click += new System.EventHandler(this.btSigmaSetOperatingManual_Click);
            // 
            // tbSigmaOperatingVoltage
            // 
            this.tbSigmaOperatingVoltage.BackColor = System.Drawing.Color.White;
            this.tbSigmaOperatingVoltage.Location = new System.Drawing.Point(6, 29);
            this.tbSigmaOperatingVoltage.Name = "tbSigmaOperatingVoltage";
            this.tbSigmaOperatingVoltage.ReadOnly = true;
            this.tbSigmaOperatingVoltage.Size = new System.Drawing.Size(100, 27);
            this.tbSigmaOperatingVoltage.TabIndex = 63;
            this.tbSigmaOperatingVoltage.Text = "240";
            this.tbSigmaOperatingVoltage.Visible = false;
            this.tbSigmaOperatingVoltage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbSigmaOperatingVoltage_MouseDown);
            // 
            // btSigmaSetOperatingMatch
            // 
            this.btSigmaSetOperatingMatch.Location = new System.Drawing.Point(110, 23);
            this.btSigmaSetOperatingMatch.Margin = new System.Windows.Forms.Padding(0);
            this.btSigmaSetOperatingMatch.Name = "btSigmaSetOperatingMatch";
            this.btSigmaSetOperatingMatch.Size = new System.Drawing.Size(100, 50);
            this.btSigmaSetOperatingMatch.TabIndex = 61;
            this.btSigmaSetOperatingMatch.Text = "Match OP=NOM";
            this.btSigmaSetOperatingMatch.UseVisualStyleBackColor = true;
            this.btSigmaSetOperatingMatch.Visible = false;
            this.btSigmaSetOperatingMatch.Click += new System.EventHandler(this.btSigmaSetOperatingMatch_Click);
            // 
            // lblSigmaSetOperating
            // 
            this.lblSigmaSetOperating.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSigmaSetOperating.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSigmaSetOperating.Location = new System.Drawing.Point(110, 23);
            this.lblSigmaSetOperating.Name = "lblSigmaSetOperating";
            this.lblSigmaSetOperating.Size = new System.Drawing.Size(100, 50);
            this.lblSigmaSetOperating.TabIndex = 62;
            this.lblSigmaSetOperating.Text = "Cannot set with load on";
            this.lblSigmaSetOperating.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbSigmaGatewayInfo
            // 
            this.gbSigmaGatewayInfo.BorderColor = System.Drawing.Color.Black;
            this.gbSigmaGatewayInfo.BorderRadius = 5F;
            this.gbSigmaGatewayInfo.BorderWidth = 2;
            this.gbSigmaGatewayInfo.Controls.Add(this.tbSigmaGatewayInfo);
            this.gbSigmaGatewayInfo.LabelIndent = 10;
            this.gbSigmaGatewayInfo.Location = new System.Drawing.Point(3, 3);
            this.gbSigmaGatewayInfo.Name = "gbSigmaGatewayInfo";
            this.gbSigmaGatewayInfo.Padding = new System.Windows.Forms.Padding(4);
            this.gbSigmaGatewayInfo.Size = new System.Drawing.Size(514, 233);
            this.gbSigmaGatewayInfo.TabIndex = 54;
            this.gbSigmaGatewayInfo.TabStop = false;
            this.gbSigmaGatewayInfo.Text = "Gateway Info";
            // 
            // tbSigmaGatewayInfo
            // 
            this.tbSigmaGatewayInfo.BackColor = System.Drawing.Color.White;
            this.tbSigmaGatewayInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSigmaGatewayInfo.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbSigmaGatewayInfo.Location = new System.Drawing.Point(4, 24);
            this.tbSigmaGatewayInfo.Multiline = true;
            this.tbSigmaGatewayInfo.Name = "tbSigmaGatewayInfo";
            this.tbSigmaGatewayInfo.ReadOnly = true;
            this.tbSigmaGatewayInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbSigmaGatewayInfo.Size = new System.Drawing.Size(506, 205);
            this.tbSigmaGatewayInfo.TabIndex = 2;
            this.tbSigmaGatewayInfo.Text = resources.GetString("tbSigmaGatewayInfo.Text");
            // 
            // tabOhmMeter
            // 
            this.tabOhmMeter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabOhmMeter.Controls.Add(this.gbOhmInformation);
            this.tabOhmMeter.Controls.Add(this.lblOhmsMeterOverVoltage);
            this.tabOhmMeter.Controls.Add(this.pbOhmMeterOverVoltage);
            this.tabOhmMeter.Controls.Add(this.borderedGroupBox1);
            this.tabOhmMeter.Location = new System.Drawing.Point(4, 29);
            this.tabOhmMeter.Name = "tabOhmMeter";
            this.tabOhmMeter.Size = new System.Drawing.Size(897, 498);
            this.tabOhmMeter.TabIndex = 5;
            this.tabOhmMeter.Text = "Ohm";
            // 
            // gbOhmInformation
            // 
            this.gbOhmInformation.BorderColor = System.Drawing.Color.Black;
            this.gbOhmInformation.BorderRadius = 5F;
            this.gbOhmInformation.BorderWidth = 2;
            this.gbOhmInformation.Controls.Add(this.tbOhmInformation);
            this.gbOhmInformation.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbOhmInformation.LabelIndent = 10;
            this.gbOhmInformation.Location = new System.Drawing.Point(186, 3);
            this.gbOhmInformation.Name = "gbOhmInformation";
            this.gbOhmInformation.Padding = new System.Windows.Forms.Padding(4);
            this.gbOhmInformation.Size = new System.Drawing.Size(637, 256);
            this.gbOhmInformation.TabIndex = 89;
            this.gbOhmInformation.TabStop = false;
            this.gbOhmInformation.Text = "Information";
            // 
            // tbOhmInformation
            // 
            this.tbOhmInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbOhmInformation.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbOhmInformation.Location = new System.Drawing.Point(4, 24);
            this.tbOhmInformation.Multiline = true;
            this.tbOhmInformation.Name = "tbOhmInformation";
            this.tbOhmInformation.ReadOnly = true;
            this.tbOhmInformation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbOhmInformation.Size = new System.Drawing.Size(629, 228);
            this.tbOhmInformation.TabIndex = 0;
            // 
            // lblOhmsMeterOverVoltage
            // 
            this.lblOhmsMeterOverVoltage.BackColor = System.Drawing.Color.Red;
            this.lblOhmsMeterOverVoltage.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOhmsMeterOverVoltage.Location = new System.Drawing.Point(289, 274);
            this.lblOhmsMeterOverVoltage.Name = "lblOhmsMeterOverVoltage";
            this.lblOhmsMeterOverVoltage.Size = new System.Drawing.Size(215, 96);
            this.lblOhmsMeterOverVoltage.TabIndex = 88;
            this.lblOhmsMeterOverVoltage.Text = "Voltage detected!";
            this.lblOhmsMeterOverVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOhmsMeterOverVoltage.Visible = false;
            // 
            // pbOhmMeterOverVoltage
            // 
            this.pbOhmMeterOverVoltage.BackgroundImage = global::LoadBankUI.Properties.Resources.LED_STATE_RED_128;
            this.pbOhmMeterOverVoltage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbOhmMeterOverVoltage.Location = new System.Drawing.Point(186, 274);
            this.pbOhmMeterOverVoltage.Name = "pbOhmMeterOverVoltage";
            this.pbOhmMeterOverVoltage.Size = new System.Drawing.Size(96, 96);
            this.pbOhmMeterOverVoltage.TabIndex = 87;
            this.pbOhmMeterOverVoltage.TabStop = false;
            this.pbOhmMeterOverVoltage.Visible = false;
            // 
            // borderedGroupBox1
            // 
            this.borderedGroupBox1.BorderColor = System.Drawing.Color.Black;
            this.borderedGroupBox1.BorderRadius = 5F;
            this.borderedGroupBox1.BorderWidth = 2;
            this.borderedGroupBox1.Controls.Add(this.btMeasureOff);
            this.borderedGroupBox1.Controls.Add(this.btMeasureAB);
            this.borderedGroupBox1.Controls.Add(this.btMeasureCA);
            this.borderedGroupBox1.Controls.Add(this.btMeasureBC);
            this.borderedGroupBox1.LabelIndent = 10;
            this.borderedGroupBox1.Location = new System.Drawing.Point(4, 3);
            this.borderedGroupBox1.Name = "borderedGroupBox1";
            this.borderedGroupBox1.Size = new System.Drawing.Size(176, 256);
            this.borderedGroupBox1.TabIndex = 86;
            this.borderedGroupBox1.TabStop = false;
            this.borderedGroupBox1.Text = "Select Position";
            // 
            // btMeasureOff
            // 
            this.btMeasureOff.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btMeasureOff.Location = new System.Drawing.Point(12, 194);
            this.btMeasureOff.Name = "btMeasureOff";
            this.btMeasureOff.Size = new System.Drawing.Size(150, 50);
            this.btMeasureOff.TabIndex = 85;
            this.btMeasureOff.Text = "Off";
            this.btMeasureOff.UseVisualStyleBackColor = true;
            this.btMeasureOff.Click += new System.EventHandler(this.btMeasureOff_Click);
            // 
            // btMeasureAB
            // 
            this.btMeasureAB.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btMeasureAB.Location = new System.Drawing.Point(12, 26);
            this.btMeasureAB.Name = "btMeasureAB";
            this.btMeasureAB.Size = new System.Drawing.Size(150, 50);
            this.btMeasureAB.TabIndex = 82;
            this.btMeasureAB.Text = "A-B";
            this.btMeasureAB.UseVisualStyleBackColor = true;
            this.btMeasureAB.Click += new System.EventHandler(this.btMeasureAB_Click);
            // 
            // btMeasureCA
            // 
            this.btMeasureCA.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btMeasureCA.Location = new System.Drawing.Point(12, 138);
            this.btMeasureCA.Name = "btMeasureCA";
            this.btMeasureCA.Size = new System.Drawing.Size(150, 50);
            this.btMeasureCA.TabIndex = 84;
            this.btMeasureCA.Text = "C-A";
            this.btMeasureCA.UseVisualStyleBackColor = true;
            this.btMeasureCA.Click += new System.EventHandler(this.btMeasureCA_Click);
            // 
            // btMeasureBC
            // 
            this.btMeasureBC.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btMeasureBC.Location = new System.Drawing.Point(12, 82);
            this.btMeasureBC.Name = "btMeasureBC";
            this.btMeasureBC.Size = new System.Drawing.Size(150, 50);
            this.btMeasureBC.TabIndex = 83;
            this.btMeasureBC.Text = "B-C";
            this.btMeasureBC.UseVisualStyleBackColor = true;
            this.btMeasureBC.Click += new System.EventHandler(this.btMeasureBC_Click);
            // 
            // tabDummy
            // 
            this.tabDummy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabDummy.Controls.Add(this.gbOperatingVolts);
            this.tabDummy.Controls.Add(this.gbPowerFactor);
            this.tabDummy.Controls.Add(this.gbFrequency);
            this.tabDummy.Controls.Add(this.gbPowerTriple);
            this.tabDummy.Controls.Add(this.gbAmpsTriple);
            this.tabDummy.Controls.Add(this.gbVoltageTriple);
            this.tabDummy.Controls.Add(this.textBox1);
            this.tabDummy.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabDummy.Location = new System.Drawing.Point(4, 29);
            this.tabDummy.Name = "tabDummy";
            this.tabDummy.Padding = new System.Windows.Forms.Padding(3);
            this.tabDummy.Size = new System.Drawing.Size(897, 498);
            this.tabDummy.TabIndex = 3;
            this.tabDummy.Text = " Details";
            // 
            // gbOperatingVolts
            // 
            this.gbOperatingVolts.BorderColor = System.Drawing.Color.Black;
            this.gbOperatingVolts.BorderRadius = 5F;
            this.gbOperatingVolts.BorderWidth = 2;
            this.gbOperatingVolts.Controls.Add(this.tbOperatingVolts);
            this.gbOperatingVolts.Controls.Add(this.btSetOperatingVolts);
            this.gbOperatingVolts.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbOperatingVolts.LabelIndent = 10;
            this.gbOperatingVolts.Location = new System.Drawing.Point(711, 408);
            this.gbOperatingVolts.Name = "gbOperatingVolts";
            this.gbOperatingVolts.Size = new System.Drawing.Size(180, 74);
            this.gbOperatingVolts.TabIndex = 67;
            this.gbOperatingVolts.TabStop = false;
            this.gbOperatingVolts.Text = "Operating Volts";
            this.gbOperatingVolts.Visible = false;
            // 
            // tbOperatingVolts
            // 
            this.tbOperatingVolts.BackColor = System.Drawing.Color.White;
            this.tbOperatingVolts.Location = new System.Drawing.Point(56, 32);
            this.tbOperatingVolts.Name = "tbOperatingVolts";
            this.tbOperatingVolts.ReadOnly = true;
            this.tbOperatingVolts.Size = new System.Drawing.Size(118, 27);
            this.tbOperatingVolts.TabIndex = 64;
            this.tbOperatingVolts.Text = "240";
            this.tbOperatingVolts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbOperatingVolts_MouseDown);
            // 
            // btSetOperatingVolts
            // 
            this.btSetOperatingVolts.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btSetOperatingVolts.Location = new System.Drawing.Point(3, 19);
            this.btSetOperatingVolts.Margin = new System.Windows.Forms.Padding(0);
            this.btSetOperatingVolts.Name = "btSetOperatingVolts";
            this.btSetOperatingVolts.Size = new System.Drawing.Size(50, 50);
            this.btSetOperatingVolts.TabIndex = 18;
            this.btSetOperatingVolts.Text = "Set";
            this.btSetOperatingVolts.UseVisualStyleBackColor = true;
            this.btSetOperatingVolts.Click += new System.EventHandler(this.btSetOperatingVolts_Click);
            // 
            // gbPowerFactor
            // 
            this.gbPowerFactor.BorderColor = System.Drawing.Color.Black;
            this.gbPowerFactor.BorderRadius = 5F;
            this.gbPowerFactor.BorderWidth = 2;
            this.gbPowerFactor.Controls.Add(this.lblPowerFactor);
            this.gbPowerFactor.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbPowerFactor.LabelIndent = 10;
            this.gbPowerFactor.Location = new System.Drawing.Point(511, 178);
            this.gbPowerFactor.Name = "gbPowerFactor";
            this.gbPowerFactor.Size = new System.Drawing.Size(200, 90);
            this.gbPowerFactor.TabIndex = 70;
            this.gbPowerFactor.TabStop = false;
            this.gbPowerFactor.Text = "Power Factor";
            // 
            // lblPowerFactor
            // 
            this.lblPowerFactor.BackColor = System.Drawing.Color.Black;
            this.lblPowerFactor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPowerFactor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPowerFactor.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPowerFactor.ForeColor = System.Drawing.Color.White;
            this.lblPowerFactor.Location = new System.Drawing.Point(3, 23);
            this.lblPowerFactor.Name = "lblPowerFactor";
            this.lblPowerFactor.Size = new System.Drawing.Size(194, 64);
            this.lblPowerFactor.TabIndex = 62;
            this.lblPowerFactor.Text = "1.0";
            this.lblPowerFactor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbFrequency
            // 
            this.gbFrequency.BorderColor = System.Drawing.Color.Black;
            this.gbFrequency.BorderRadius = 5F;
            this.gbFrequency.BorderWidth = 2;
            this.gbFrequency.Controls.Add(this.lblFrequency);
            this.gbFrequency.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbFrequency.LabelIndent = 10;
            this.gbFrequency.Location = new System.Drawing.Point(511, 64);
            this.gbFrequency.Name = "gbFrequency";
            this.gbFrequency.Size = new System.Drawing.Size(200, 90);
            this.gbFrequency.TabIndex = 69;
            this.gbFrequency.TabStop = false;
            this.gbFrequency.Text = "Frequency";
            // 
            // lblFrequency
            // 
            this.lblFrequency.BackColor = System.Drawing.Color.Black;
            this.lblFrequency.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFrequency.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFrequency.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrequency.ForeColor = System.Drawing.Color.White;
            this.lblFrequency.Location = new System.Drawing.Point(3, 23);
            this.lblFrequency.Name = "lblFrequency";
            this.lblFrequency.Size = new System.Drawing.Size(194, 64);
            this.lblFrequency.TabIndex = 62;
            this.lblFrequency.Text = "60.0 Hz";
            this.lblFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbPowerTriple
            // 
            this.gbPowerTriple.BorderColor = System.Drawing.Color.Black;
            this.gbPowerTriple.BorderRadius = 5F;
            this.gbPowerTriple.BorderWidth = 2;
            this.gbPowerTriple.Controls.Add(this.lblPowerTriple);
            this.gbPowerTriple.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbPowerTriple.LabelIndent = 10;
            this.gbPowerTriple.Location = new System.Drawing.Point(6, 288);
            this.gbPowerTriple.Name = "gbPowerTriple";
            this.gbPowerTriple.Size = new System.Drawing.Size(705, 90);
            this.gbPowerTriple.TabIndex = 68;
            this.gbPowerTriple.TabStop = false;
            this.gbPowerTriple.Text = "Power";
            // 
            // lblPowerTriple
            // 
            this.lblPowerTriple.BackColor = System.Drawing.Color.Black;
            this.lblPowerTriple.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPowerTriple.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPowerTriple.Font = new System.Drawing.Font("Verdana", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPowerTriple.ForeColor = System.Drawing.Color.White;
            this.lblPowerTriple.Location = new System.Drawing.Point(3, 23);
            this.lblPowerTriple.Name = "lblPowerTriple";
            this.lblPowerTriple.Size = new System.Drawing.Size(699, 64);
            this.lblPowerTriple.TabIndex = 62;
            this.lblPowerTriple.Text = "500.00 KVA / 500.00 KW / 0.00 KVAR";
            this.lblPowerTriple.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbAmpsTriple
            // 
            this.gbAmpsTriple.BorderColor = System.Drawing.Color.Black;
            this.gbAmpsTriple.BorderRadius = 5F;
            this.gbAmpsTriple.BorderWidth = 2;
            this.gbAmpsTriple.Controls.Add(this.lblAmpsTriple);
            this.gbAmpsTriple.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbAmpsTriple.LabelIndent = 10;
            this.gbAmpsTriple.Location = new System.Drawing.Point(6, 176);
            this.gbAmpsTriple.Name = "gbAmpsTriple";
            this.gbAmpsTriple.Size = new System.Drawing.Size(495, 90);
            this.gbAmpsTriple.TabIndex = 67;
            this.gbAmpsTriple.TabStop = false;
            this.gbAmpsTriple.Text = "Current";
            // 
            // lblAmpsTriple
            // 
            this.lblAmpsTriple.BackColor = System.Drawing.Color.Black;
            this.lblAmpsTriple.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblAmpsTriple.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAmpsTriple.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAmpsTriple.ForeColor = System.Drawing.Color.White;
            this.lblAmpsTriple.Location = new System.Drawing.Point(3, 23);
            this.lblAmpsTriple.Name = "lblAmpsTriple";
            this.lblAmpsTriple.Size = new System.Drawing.Size(489, 64);
            this.lblAmpsTriple.TabIndex = 62;
            this.lblAmpsTriple.Text = "23 / 32 / 32";
            this.lblAmpsTriple.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbVoltageTriple
            // 
            this.gbVoltageTriple.BorderColor = System.Drawing.Color.Black;
            this.gbVoltageTriple.BorderRadius = 5F;
            this.gbVoltageTriple.BorderWidth = 2;
            this.gbVoltageTriple.Controls.Add(this.lblVoltageTriple);
            this.gbVoltageTriple.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbVoltageTriple.LabelIndent = 10;
            this.gbVoltageTriple.Location = new System.Drawing.Point(6, 64);
            this.gbVoltageTriple.Name = "gbVoltageTriple";
            this.gbVoltageTriple.Size = new System.Drawing.Size(495, 90);
            this.gbVoltageTriple.TabIndex = 66;
            this.gbVoltageTriple.TabStop = false;
            this.gbVoltageTriple.Text = "Voltage";
            // 
            // lblVoltageTriple
            // 
            this.lblVoltageTriple.BackColor = System.Drawing.Color.Black;
            this.lblVoltageTriple.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblVoltageTriple.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblVoltageTriple.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVoltageTriple.ForeColor = System.Drawing.Color.White;
            this.lblVoltageTriple.Location = new System.Drawing.Point(3, 23);
            this.lblVoltageTriple.Name = "lblVoltageTriple";
            this.lblVoltageTriple.Size = new System.Drawing.Size(489, 64);
            this.lblVoltageTriple.TabIndex = 62;
            this.lblVoltageTriple.Text = "480.00k / 480 / 480";
            this.lblVoltageTriple.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(780, 6);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(111, 337);
            this.textBox1.TabIndex = 63;
            this.textBox1.Text = "Maybe put big-ish version of A/B/C volts, amps and more values?\r\nMaybe group table" +
    " info ?\r\nMaybe a pick/shed load button?";
            this.textBox1.Visible = false;
            // 
            // tabEmuConfig
            // 
            this.tabEmuConfig.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabEmuConfig.Controls.Add(this.gbEmulatorSettings);
            this.tabEmuConfig.Location = new System.Drawing.Point(4, 29);
            this.tabEmuConfig.Name = "tabEmuConfig";
            this.tabEmuConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tabEmuConfig.Size = new System.Drawing.Size(897, 498);
            this.tabEmuConfig.TabIndex = 6;
            this.tabEmuConfig.Text = " Emulator ";
            // 
            // gbEmulatorSettings
            // 
            this.gbEmulatorSettings.BorderColor = System.Drawing.Color.Black;
            this.gbEmulatorSettings.BorderRadius = 5F;
            this.gbEmulatorSettings.BorderWidth = 2;
            this.gbEmulatorSettings.Controls.Add(this.cbEmulatorRemoteTemperature);
            this.gbEmulatorSettings.Controls.Add(this.gbEmulatorFanPower);
            this.gbEmulatorSettings.Controls.Add(this.gbEmulatorInputVoltage);
            this.gbEmulatorSettings.Controls.Add(this.gbEmulatorRMSFudge);
            this.gbEmulatorSettings.Controls.Add(this.lblRestartCause);
            this.gbEmulatorSettings.LabelIndent = 10;
            this.gbEmulatorSettings.Location = new System.Drawing.Point(6, 16);
            this.gbEmulatorSettings.Name = "gbEmulatorSettings";
            this.gbEmulatorSettings.Size = new System.Drawing.Size(463, 185);
            this.gbEmulatorSettings.TabIndex = 79;
            this.gbEmulatorSettings.TabStop = false;
            this.gbEmulatorSettings.Text = "Emulator Settings";
            // 
            // cbEmulatorRemoteTemperature
            // 
            this.cbEmulatorRemoteTemperature.Location = new System.Drawing.Point(218, 112);
            this.cbEmulatorRemoteTemperature.Name = "cbEmulatorRemoteTemperature";
            this.cbEmulatorRemoteTemperature.Size = new System.Drawing.Size(97, 51);
            this.cbEmulatorRemoteTemperature.TabIndex = 75;
            this.cbEmulatorRemoteTemperature.Text = "Remote Temp";
            this.cbEmulatorRemoteTemperature.UseVisualStyleBackColor = true;
            this.cbEmulatorRemoteTemperature.CheckedChanged += new System.EventHandler(this.cbEmulatorRemoteTemperature_CheckedChanged);
            // 
            // gbEmulatorFanPower
            // 
            this.gbEmulatorFanPower.BorderColor = System.Drawing.Color.Black;
            this.gbEmulatorFanPower.BorderRadius = 5F;
            this.gbEmulatorFanPower.BorderWidth = 2;
            this.gbEmulatorFanPower.Controls.Add(this.lblEmulatorFanPowerKVAR);
            this.gbEmulatorFanPower.Controls.Add(this.lblEmulatorFanPowerKW);
            this.gbEmulatorFanPower.LabelIndent = 10;
            this.gbEmulatorFanPower.Location = new System.Drawing.Point(162, 20);
            this.gbEmulatorFanPower.Name = "gbEmulatorFanPower";
            this.gbEmulatorFanPower.Size = new System.Drawing.Size(167, 85);
            this.gbEmulatorFanPower.TabIndex = 74;
            this.gbEmulatorFanPower.TabStop = false;
            this.gbEmulatorFanPower.Text = "Fan Power";
            // 
            // lblEmulatorFanPowerKVAR
            // 
            this.lblEmulatorFanPowerKVAR.BackColor = System.Drawing.Color.White;
            this.lblEmulatorFanPowerKVAR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblEmulatorFanPowerKVAR.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblEmulatorFanPowerKVAR.Location = new System.Drawing.Point(6, 50);
            this.lblEmulatorFanPowerKVAR.Name = "lblEmulatorFanPowerKVAR";
            this.lblEmulatorFanPowerKVAR.Size = new System.Drawing.Size(155, 30);
            this.lblEmulatorFanPowerKVAR.TabIndex = 36;
            this.lblEmulatorFanPowerKVAR.Text = "0 KVAR";
            this.lblEmulatorFanPowerKVAR.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEmulatorFanPowerKVAR.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblEmulatorFanPowerKVAR_MouseDown);
            // 
            // lblEmulatorFanPowerKW
            // 
            this.lblEmulatorFanPowerKW.BackColor = System.Drawing.Color.White;
            this.lblEmulatorFanPowerKW.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblEmulatorFanPowerKW.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblEmulatorFanPowerKW.Location = new System.Drawing.Point(6, 20);
            this.lblEmulatorFanPowerKW.Name = "lblEmulatorFanPowerKW";
            this.lblEmulatorFanPowerKW.Size = new System.Drawing.Size(155, 30);
            this.lblEmulatorFanPowerKW.TabIndex = 35;
            this.lblEmulatorFanPowerKW.Text = "3 KW";
            this.lblEmulatorFanPowerKW.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEmulatorFanPowerKW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblEmulatorFanPowerKW_MouseDown);
            // 
            // gbEmulatorInputVoltage
            // 
            this.gbEmulatorInputVoltage.BorderColor = System.Drawing.Color.Black;
            this.gbEmulatorInputVoltage.BorderRadius = 5F;
            this.gbEmulatorInputVoltage.BorderWidth = 2;
            this.gbEmulatorInputVoltage.Controls.Add(this.lblEmulatorNominvalVolts);
            this.gbEmulatorInputVoltage.LabelIndent = 10;
            this.gbEmulatorInputVoltage.Location = new System.Drawing.Point(6, 20);
            this.gbEmulatorInputVoltage.Name = "gbEmulatorInputVoltage";
            this.gbEmulatorInputVoltage.Size = new System.Drawing.Size(150, 72);
            this.gbEmulatorInputVoltage.TabIndex = 32;
            this.gbEmulatorInputVoltage.TabStop = false;
            this.gbEmulatorInputVoltage.Text = "Input Voltage";
            // 
            // lblEmulatorNominvalVolts
            // 
            this.lblEmulatorNominvalVolts.BackColor = System.Drawing.Color.White;
            this.lblEmulatorNominvalVolts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblEmulatorNominvalVolts.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblEmulatorNominvalVolts.Location = new System.Drawing.Point(6, 21);
            this.lblEmulatorNominvalVolts.Name = "lblEmulatorNominvalVolts";
            this.lblEmulatorNominvalVolts.Size = new System.Drawing.Size(138, 30);
            this.lblEmulatorNominvalVolts.TabIndex = 35;
            this.lblEmulatorNominvalVolts.Text = "123456 Volts";
            this.lblEmulatorNominvalVolts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEmulatorNominvalVolts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblEmulatorNominvalVolts_MouseDown);
            // 
            // gbEmulatorRMSFudge
            // 
            this.gbEmulatorRMSFudge.BorderColor = System.Drawing.Color.Black;
            this.gbEmulatorRMSFudge.BorderRadius = 5F;
            this.gbEmulatorRMSFudge.BorderWidth = 2;
            this.gbEmulatorRMSFudge.Controls.Add(this.cbEmulator_useRMSFudge);
            this.gbEmulatorRMSFudge.Controls.Add(this.btSetEmulatorRMSWobble);
            this.gbEmulatorRMSFudge.Controls.Add(this.tbEmulator_RMSFudge);
            this.gbEmulatorRMSFudge.LabelIndent = 10;
            this.gbEmulatorRMSFudge.Location = new System.Drawing.Point(6, 103);
            this.gbEmulatorRMSFudge.Name = "gbEmulatorRMSFudge";
            this.gbEmulatorRMSFudge.Size = new System.Drawing.Size(206, 76);
            this.gbEmulatorRMSFudge.TabIndex = 73;
            this.gbEmulatorRMSFudge.TabStop = false;
            this.gbEmulatorRMSFudge.Text = "RMSV Wobble";
            this.gbEmulatorRMSFudge.Visible = false;
            // 
            // cbEmulator_useRMSFudge
            // 
            this.cbEmulator_useRMSFudge.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbEmulator_useRMSFudge.Location = new System.Drawing.Point(100, 22);
            this.cbEmulator_useRMSFudge.Name = "cbEmulator_useRMSFudge";
            this.cbEmulator_useRMSFudge.Size = new System.Drawing.Size(50, 50);
            this.cbEmulator_useRMSFudge.TabIndex = 65;
            this.cbEmulator_useRMSFudge.Text = "Off";
            this.cbEmulator_useRMSFudge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbEmulator_useRMSFudge.UseVisualStyleBackColor = true;
            this.cbEmulator_useRMSFudge.CheckedChanged += new System.EventHandler(this.cbEmulator_useRMSFudge_CheckedChanged);
            // 
            // btSetEmulatorRMSWobble
            // 
            this.btSetEmulatorRMSWobble.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btSetEmulatorRMSWobble.Location = new System.Drawing.Point(150, 22);
            this.btSetEmulatorRMSWobble.Name = "btSetEmulatorRMSWobble";
            this.btSetEmulatorRMSWobble.Size = new System.Drawing.Size(50, 50);
            this.btSetEmulatorRMSWobble.TabIndex = 64;
            this.btSetEmulatorRMSWobble.Text = "Save";
            this.btSetEmulatorRMSWobble.UseVisualStyleBackColor = true;
            this.btSetEmulatorRMSWobble.Click += new System.EventHandler(this.btSetEmulatorRMSWobble_Click);
            // 
            // tbEmulator_RMSFudge
            // 
            this.tbEmulator_RMSFudge.BackColor = System.Drawing.Color.White;
            this.tbEmulator_RMSFudge.Location = new System.Drawing.Point(6, 34);
            this.tbEmulator_RMSFudge.Name = "tbEmulator_RMSFudge";
            this.tbEmulator_RMSFudge.ReadOnly = true;
            this.tbEmulator_RMSFudge.Size = new System.Drawing.Size(91, 27);
            this.tbEmulator_RMSFudge.TabIndex = 63;
            this.tbEmulator_RMSFudge.Text = "0.625";
            this.tbEmulator_RMSFudge.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbEmulator_RMSFudge_MouseDown);
            // 
            // lblRestartCause
            // 
            this.lblRestartCause.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRestartCause.Location = new System.Drawing.Point(335, 23);
            this.lblRestartCause.Name = "lblRestartCause";
            this.lblRestartCause.Size = new System.Drawing.Size(119, 82);
            this.lblRestartCause.TabIndex = 70;
            this.lblRestartCause.Text = "Cause:";
            // 
            // lblLargeValue1
            // 
            this.lblLargeValue1.BackColor = System.Drawing.Color.Black;
            this.lblLargeValue1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLargeValue1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLargeValue1.Font = new System.Drawing.Font("Verdana", 39.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLargeValue1.ForeColor = System.Drawing.Color.White;
            this.lblLargeValue1.Location = new System.Drawing.Point(3, 23);
            this.lblLargeValue1.Name = "lblLargeValue1";
            this.lblLargeValue1.Size = new System.Drawing.Size(374, 80);
            this.lblLargeValue1.TabIndex = 57;
            this.lblLargeValue1.Text = "988.88 KW";
            this.lblLargeValue1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLargeValue2
            // 
            this.lblLargeValue2.BackColor = System.Drawing.Color.Black;
            this.lblLargeValue2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLargeValue2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLargeValue2.Font = new System.Drawing.Font("Verdana", 39.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLargeValue2.ForeColor = System.Drawing.Color.White;
            this.lblLargeValue2.Location = new System.Drawing.Point(3, 23);
            this.lblLargeValue2.Name = "lblLargeValue2";
            this.lblLargeValue2.Size = new System.Drawing.Size(374, 80);
            this.lblLargeValue2.TabIndex = 62;
            this.lblLargeValue2.Text = "480 V";
            this.lblLargeValue2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLargeValue3
            // 
            this.lblLargeValue3.BackColor = System.Drawing.Color.Black;
            this.lblLargeValue3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLargeValue3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLargeValue3.Font = new System.Drawing.Font("Verdana", 39.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLargeValue3.ForeColor = System.Drawing.Color.White;
            this.lblLargeValue3.Location = new System.Drawing.Point(3, 23);
            this.lblLargeValue3.Name = "lblLargeValue3";
            this.lblLargeValue3.Size = new System.Drawing.Size(374, 80);
            this.lblLargeValue3.TabIndex = 63;
            this.lblLargeValue3.Text = "32 A";
            this.lblLargeValue3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbLargePower
            // 
            this.gbLargePower.BorderColor = System.Drawing.Color.Black;
            this.gbLargePower.BorderRadius = 5F;
            this.gbLargePower.BorderWidth = 2;
            this.gbLargePower.Controls.Add(this.lblLargeValue1);
            this.gbLargePower.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbLargePower.LabelIndent = 10;
            this.gbLargePower.Location = new System.Drawing.Point(8, 3);
            this.gbLargePower.Name = "gbLargePower";
            this.gbLargePower.Size = new System.Drawing.Size(380, 106);
            this.gbLargePower.TabIndex = 64;
            this.gbLargePower.TabStop = false;
            this.gbLargePower.Text = "Power (Watts)";
            // 
            // gbLargeVoltage
            // 
            this.gbLargeVoltage.BorderColor = System.Drawing.Color.Black;
            this.gbLargeVoltage.BorderRadius = 5F;
            this.gbLargeVoltage.BorderWidth = 2;
            this.gbLargeVoltage.Controls.Add(this.lblLargeValue2);
            this.gbLargeVoltage.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbLargeVoltage.LabelIndent = 10;
            this.gbLargeVoltage.Location = new System.Drawing.Point(398, 3);
            this.gbLargeVoltage.Name = "gbLargeVoltage";
            this.gbLargeVoltage.Size = new System.Drawing.Size(380, 106);
            this.gbLargeVoltage.TabIndex = 65;
            this.gbLargeVoltage.TabStop = false;
            this.gbLargeVoltage.Text = "Voltage";
            // 
            // gbLargeAmps
            // 
            this.gbLargeAmps.BorderColor = System.Drawing.Color.Black;
            this.gbLargeAmps.BorderRadius = 5F;
            this.gbLargeAmps.BorderWidth = 2;
            this.gbLargeAmps.Controls.Add(this.lblLargeValue3);
            this.gbLargeAmps.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbLargeAmps.LabelIndent = 10;
            this.gbLargeAmps.Location = new System.Drawing.Point(788, 3);
            this.gbLargeAmps.Name = "gbLargeAmps";
            this.gbLargeAmps.Size = new System.Drawing.Size(380, 106);
            this.gbLargeAmps.TabIndex = 66;
            this.gbLargeAmps.TabStop = false;
            this.gbLargeAmps.Text = "Current";
            // 
            // btShedLoad
            // 
            this.btShedLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btShedLoad.Location = new System.Drawing.Point(976, 412);
            this.btShedLoad.Margin = new System.Windows.Forms.Padding(0);
            this.btShedLoad.Name = "btShedLoad";
            this.btShedLoad.Size = new System.Drawing.Size(100, 100);
            this.btShedLoad.TabIndex = 67;
            this.btShedLoad.Text = "Shed Load";
            this.btShedLoad.UseVisualStyleBackColor = true;
            this.btShedLoad.Click += new System.EventHandler(this.btShedLoad_Click);
            // 
            // btPickLoad
            // 
            this.btPickLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btPickLoad.Location = new System.Drawing.Point(1076, 412);
            this.btPickLoad.Margin = new System.Windows.Forms.Padding(0);
            this.btPickLoad.Name = "btPickLoad";
            this.btPickLoad.Size = new System.Drawing.Size(100, 100);
            this.btPickLoad.TabIndex = 68;
            this.btPickLoad.Text = "Pick Load";
            this.btPickLoad.UseVisualStyleBackColor = true;
            this.btPickLoad.Click += new System.EventHandler(this.btPickLoad_Click);
            // 
            // dlgModelSpecificCommands
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1180, 642);
            this.Controls.Add(this.btPickLoad);
            this.Controls.Add(this.btShedLoad);
            this.Controls.Add(this.gbLargeAmps);
            this.Controls.Add(this.gbLargeVoltage);
            this.Controls.Add(this.gbLargePower);
            this.Controls.Add(this.colorTabControl1);
            this.Controls.Add(this.gbLoadbankInfo);
            this.Controls.Add(this.gbAlarms2);
            this.Controls.Add(this.btLocateUnit);
            this.Controls.Add(this.btOK);
            this.Name = "dlgModelSpecificCommands";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dashboard/Advanced Commands";
            this.Load += new System.EventHandler(this.dlgModelSpecificCommands_Load);
            this.gbAlarms2.ResumeLayout(false);
            this.gbLoadbankInfo.ResumeLayout(false);
            this.gbLoadbankInfo.PerformLayout();
            this.gbExtendedInputs.ResumeLayout(false);
            this.gbExtendedInputs.PerformLayout();
            this.gbLouverTime.ResumeLayout(false);
            this.colorTabControl1.ResumeLayout(false);
            this.tabDPS.ResumeLayout(false);
            this.tabVelterexWaterCooled.ResumeLayout(false);
            this.gbWaterCooledVessel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1Gauge4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Gauge5)).EndInit();
            this.tabSensorsTable.ResumeLayout(false);
            this.gbSensorsAdjustListing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSensorAdjustListing)).EndInit();
            this.tabSigmaGateway.ResumeLayout(false);
            this.gbSigmaChildInfo.ResumeLayout(false);
            this.gbSigmaChildInfo.PerformLayout();
            this.gbSigmaOperatingTAP.ResumeLayout(false);
            this.gbSigmaOperatingTAP.PerformLayout();
            this.gbSigmaGatewayInfo.ResumeLayout(false);
            this.gbSigmaGatewayInfo.PerformLayout();
            this.tabOhmMeter.ResumeLayout(false);
            this.gbOhmInformation.ResumeLayout(false);
            this.gbOhmInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbOhmMeterOverVoltage)).EndInit();
            this.borderedGroupBox1.ResumeLayout(false);
            this.tabDummy.ResumeLayout(false);
            this.tabDummy.PerformLayout();
            this.gbOperatingVolts.ResumeLayout(false);
            this.gbOperatingVolts.PerformLayout();
            this.gbPowerFactor.ResumeLayout(false);
            this.gbFrequency.ResumeLayout(false);
            this.gbPowerTriple.ResumeLayout(false);
            this.gbAmpsTriple.ResumeLayout(false);
            this.gbVoltageTriple.ResumeLayout(false);
            this.tabEmuConfig.ResumeLayout(false);
            this.gbEmulatorSettings.ResumeLayout(false);
            this.gbEmulatorFanPower.ResumeLayout(false);
            this.gbEmulatorInputVoltage.ResumeLayout(false);
            this.gbEmulatorRMSFudge.ResumeLayout(false);
            this.gbEmulatorRMSFudge.PerformLayout();
            this.gbLargePower.ResumeLayout(false);
            this.gbLargeVoltage.ResumeLayout(false);
            this.gbLargeAmps.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
