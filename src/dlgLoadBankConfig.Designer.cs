using LoadBankUI.Properties;

namespace LoadBankUI
{
    partial class dlgLoadBankConfig
    {
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Sensors");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgLoadBankConfig));
            this.gbRxSerialNumber = new RxMS.CustomControls.BorderedGroupBox();
            this.tbRxSerialNumber = new System.Windows.Forms.TextBox();
            this.gbMACAddress = new RxMS.CustomControls.BorderedGroupBox();
            this.tbMACAddress = new System.Windows.Forms.TextBox();
            this.lbLoadbankConfig = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.lbIPAddress = new System.Windows.Forms.Label();
            this.btEditMAC = new System.Windows.Forms.Button();
            this.gbSwitch1 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue1 = new System.Windows.Forms.TextBox();
            this.gbSwitch2 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue2 = new System.Windows.Forms.TextBox();
            this.gbSwitch4 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue4 = new System.Windows.Forms.TextBox();
            this.gbSwitch3 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue3 = new System.Windows.Forms.TextBox();
            this.gbSwitch6 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue6 = new System.Windows.Forms.TextBox();
            this.gbSwitch5 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue5 = new System.Windows.Forms.TextBox();
            this.gbSwitch7 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue7 = new System.Windows.Forms.TextBox();
            this.gbSwitchSettings = new RxMS.CustomControls.BorderedGroupBox();
            this.pnTap1 = new System.Windows.Forms.Panel();
            this.tbTap1Voltage = new System.Windows.Forms.TextBox();
            this.lblTap1Frequency = new System.Windows.Forms.Label();
            this.lblTap1Voltage = new System.Windows.Forms.Label();
            this.tbTap1Frequency = new System.Windows.Forms.TextBox();
            this.lblTap0Frequency = new System.Windows.Forms.Label();
            this.tbTap0Frequency = new System.Windows.Forms.TextBox();
            this.lblTap0Voltage = new System.Windows.Forms.Label();
            this.tbTap0Voltage = new System.Windows.Forms.TextBox();
            this.lblRatingDivider = new System.Windows.Forms.Label();
            this.lblMainDivderLine = new System.Windows.Forms.Label();
            this.gbSwitchB16 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue16 = new System.Windows.Forms.TextBox();
            this.lblSwitchWarning = new System.Windows.Forms.Label();
            this.gbSwitchB9 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue9 = new System.Windows.Forms.TextBox();
            this.lblHorizontalLine = new System.Windows.Forms.Label();
            this.gbSwitchB15 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue15 = new System.Windows.Forms.TextBox();
            this.gbSwitchB11 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue11 = new System.Windows.Forms.TextBox();
            this.gbTapRatingsUnit = new RxMS.CustomControls.BorderedGroupBox();
            this.lblSwitchSettingsUnit = new System.Windows.Forms.Label();
            this.gbSwitchB14 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue14 = new System.Windows.Forms.TextBox();
            this.gbSwitchB10 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue10 = new System.Windows.Forms.TextBox();
            this.gbLoadbankModelName = new RxMS.CustomControls.BorderedGroupBox();
            this.tbLoadbankModelName = new System.Windows.Forms.TextBox();
            this.gbSwitchB12 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue12 = new System.Windows.Forms.TextBox();
            this.gbSwitch16 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue16 = new System.Windows.Forms.TextBox();
            this.gbSwitchB13 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue13 = new System.Windows.Forms.TextBox();
            this.gbSwitch9 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue9 = new System.Windows.Forms.TextBox();
            this.gbSwitchB8 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue8 = new System.Windows.Forms.TextBox();
            this.gbSwitch15 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue15 = new System.Windows.Forms.TextBox();
            this.gbSwitchB1 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue1 = new System.Windows.Forms.TextBox();
            this.gbSwitchB7 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue7 = new System.Windows.Forms.TextBox();
            this.gbSwitch11 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue11 = new System.Windows.Forms.TextBox();
            this.gbSwitchB3 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue3 = new System.Windows.Forms.TextBox();
            this.gbSwitch14 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue14 = new System.Windows.Forms.TextBox();
            this.gbSwitchB6 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue6 = new System.Windows.Forms.TextBox();
            this.gbSwitch10 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue10 = new System.Windows.Forms.TextBox();
            this.gbSwitchB2 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue2 = new System.Windows.Forms.TextBox();
            this.gbSwitch12 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue12 = new System.Windows.Forms.TextBox();
            this.gbSwitchB4 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue4 = new System.Windows.Forms.TextBox();
            this.gbSwitch13 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue13 = new System.Windows.Forms.TextBox();
            this.gbSwitchB5 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchBValue5 = new System.Windows.Forms.TextBox();
            this.gbSwitch8 = new RxMS.CustomControls.BorderedGroupBox();
            this.tbSwitchValue8 = new System.Windows.Forms.TextBox();
            this.lblModelInfo = new System.Windows.Forms.Label();
            this.tvModelListing = new System.Windows.Forms.TreeView();
            this.lblModelName = new System.Windows.Forms.Label();
            this.pbWarning = new System.Windows.Forms.PictureBox();
            this.lblIncorrectSelectionWarning = new System.Windows.Forms.Label();
            this.gbChildSerialNumber = new RxMS.CustomControls.BorderedGroupBox();
            this.tbChildSerialNumber = new System.Windows.Forms.TextBox();
            this.ddlSlaveMode = new System.Windows.Forms.ComboBox();
            this.gbSlaveMode = new RxMS.CustomControls.BorderedGroupBox();
            this.gbPowerMeter = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlPowerMeter = new System.Windows.Forms.ComboBox();
            this.gbCoilTimings = new RxMS.CustomControls.BorderedGroupBox();
            this.gbZone2MS_On = new RxMS.CustomControls.BorderedGroupBox();
            this.tbZone2MS_On = new System.Windows.Forms.TextBox();
            this.gbZone1MS_On = new RxMS.CustomControls.BorderedGroupBox();
            this.tbZone1MS_On = new System.Windows.Forms.TextBox();
            this.gbZoneCoilCount = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlZoneCoilCount = new System.Windows.Forms.ComboBox();
            this.gbZone1MS_Off = new RxMS.CustomControls.BorderedGroupBox();
            this.tbZone1MS_Off = new System.Windows.Forms.TextBox();
            this.gbZone2MS_Off = new RxMS.CustomControls.BorderedGroupBox();
            this.tbZone2MS_Off = new System.Windows.Forms.TextBox();
            this.gbSlaveSettings = new RxMS.CustomControls.BorderedGroupBox();
            this.colorTabControl1 = new RxMS.CustomControls.ColorTabControl();
            this.tabSwitches = new System.Windows.Forms.TabPage();
            this.tabOther = new System.Windows.Forms.TabPage();
            this.gbCANBus = new RxMS.CustomControls.BorderedGroupBox();
            this.lblCANBusNodeID = new System.Windows.Forms.Label();
            this.lblCANBusBaudRate = new System.Windows.Forms.Label();
            this.ddlBaudRate_COMB = new System.Windows.Forms.ComboBox();
            this.gbAlarmControl = new RxMS.CustomControls.BorderedGroupBox();
            this.cbAlarmsDontReturnLoad = new System.Windows.Forms.CheckBox();
            this.gbHiddenFields = new RxMS.CustomControls.BorderedGroupBox();
            this.lblOverPowerPercent = new System.Windows.Forms.Label();
            this.tbOverPowerPercent = new System.Windows.Forms.TextBox();
            this.lblOverVoltPercent = new System.Windows.Forms.Label();
            this.tbOverVoltPercent = new System.Windows.Forms.TextBox();
            this.lblKWLimit = new System.Windows.Forms.Label();
            this.tbKWLimt = new System.Windows.Forms.TextBox();
            this.gbMaxCurrentValue = new RxMS.CustomControls.BorderedGroupBox();
            this.lblMaxCurrentValue = new System.Windows.Forms.Label();
            this.tbMaxCurrentValue = new System.Windows.Forms.TextBox();
            this.gbSerialPort = new RxMS.CustomControls.BorderedGroupBox();
            this.gbUARTStopBits = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlStopBits_COMA = new System.Windows.Forms.ComboBox();
            this.gbUARTBaudRate = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlBaudRate_COMA = new System.Windows.Forms.ComboBox();
            this.gbLogInterval = new RxMS.CustomControls.BorderedGroupBox();
            this.lblLogIntervalTime = new System.Windows.Forms.Label();
            this.tbLogIntervalSeconds = new System.Windows.Forms.TextBox();
            this.tabCoilTimings = new System.Windows.Forms.TabPage();
            this.tabSensors = new System.Windows.Forms.TabPage();
            this.btSensorsDefaultLC20_720KW = new System.Windows.Forms.Button();
            this.btSensorsDefaultLC35 = new System.Windows.Forms.Button();
            this.btSensorsRefreshConfig = new System.Windows.Forms.Button();
            this.lblSensorsDifferenceState = new System.Windows.Forms.Label();
            this.btSensorsDefaultLC20 = new System.Windows.Forms.Button();
            this.tvSensors = new System.Windows.Forms.TreeView();
            this.btSensorsEditConfigItem = new System.Windows.Forms.Button();
            this.tbSensorConfigItemDetail = new System.Windows.Forms.TextBox();
            this.tabAlarmConfig = new System.Windows.Forms.TabPage();
            this.lblAlarm4Info = new System.Windows.Forms.Label();
            this.lblAlarm2Info = new System.Windows.Forms.Label();
            this.lblAlarmsDifferenceState = new System.Windows.Forms.Label();
            this.gbAlarm4 = new RxMS.CustomControls.BorderedGroupBox();
            this.gbAlarmType4 = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlAlarmType4 = new System.Windows.Forms.ComboBox();
            this.gbAlarmPolarity4 = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlAlarmPolarity4 = new System.Windows.Forms.ListBox();
            this.gbAlarm3 = new RxMS.CustomControls.BorderedGroupBox();
            this.gbAlarmType3 = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlAlarmType3 = new System.Windows.Forms.ComboBox();
            this.gbAlarmPolarity3 = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlAlarmPolarity3 = new System.Windows.Forms.ListBox();
            this.gbAlarm2 = new RxMS.CustomControls.BorderedGroupBox();
            this.gbAlarmType2 = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlAlarmType2 = new System.Windows.Forms.ComboBox();
            this.gbAlarmPolarity2 = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlAlarmPolarity2 = new System.Windows.Forms.ListBox();
            this.gbAlarm1 = new RxMS.CustomControls.BorderedGroupBox();
            this.gbAlarmType1 = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlAlarmType1 = new System.Windows.Forms.ComboBox();
            this.gbAlarmPolarity1 = new RxMS.CustomControls.BorderedGroupBox();
            this.ddlAlarmPolarity1 = new System.Windows.Forms.ListBox();
            this.lblNonDefaultValues = new System.Windows.Forms.Label();
            this.lblCapacity = new System.Windows.Forms.Label();
            this.btQuickInitialSet = new System.Windows.Forms.Button();
            this.tsOutputToText = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.xMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simpleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.completeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblVelterexNamingConvention = new System.Windows.Forms.Label();
            this.gbRxSerialNumber.SuspendLayout();
            this.gbMACAddress.SuspendLayout();
            this.gbSwitch1.SuspendLayout();
            this.gbSwitch2.SuspendLayout();
            this.gbSwitch4.SuspendLayout();
            this.gbSwitch3.SuspendLayout();
            this.gbSwitch6.SuspendLayout();
            this.gbSwitch5.SuspendLayout();
            this.gbSwitch7.SuspendLayout();
            this.gbSwitchSettings.SuspendLayout();
            this.pnTap1.SuspendLayout();
            this.gbSwitchB16.SuspendLayout();
            this.gbSwitchB9.SuspendLayout();
            this.gbSwitchB15.SuspendLayout();
            this.gbSwitchB11.SuspendLayout();
            this.gbTapRatingsUnit.SuspendLayout();
            this.gbSwitchB14.SuspendLayout();
            this.gbSwitchB10.SuspendLayout();
            this.gbLoadbankModelName.SuspendLayout();
            this.gbSwitchB12.SuspendLayout();
            this.gbSwitch16.SuspendLayout();
            this.gbSwitchB13.SuspendLayout();
            this.gbSwitch9.SuspendLayout();
            this.gbSwitchB8.SuspendLayout();
            this.gbSwitch15.SuspendLayout();
            this.gbSwitchB1.SuspendLayout();
            this.gbSwitchB7.SuspendLayout();
            this.gbSwitch11.SuspendLayout();
            this.gbSwitchB3.SuspendLayout();
            this.gbSwitch14.SuspendLayout();
            this.gbSwitchB6.SuspendLayout();
            this.gbSwitch10.SuspendLayout();
            this.gbSwitchB2.SuspendLayout();
            this.gbSwitch12.SuspendLayout();
            this.gbSwitchB4.SuspendLayout();
            this.gbSwitch13.SuspendLayout();
            this.gbSwitchB5.SuspendLayout();
            this.gbSwitch8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
            this.gbChildSerialNumber.SuspendLayout();
            this.gbSlaveMode.SuspendLayout();
            this.gbPowerMeter.SuspendLayout();
            this.gbCoilTimings.SuspendLayout();
            this.gbZone2MS_On.SuspendLayout();
            this.gbZone1MS_On.SuspendLayout();
            this.gbZoneCoilCount.SuspendLayout();
            this.gbZone1MS_Off.SuspendLayout();
            this.gbZone2MS_Off.SuspendLayout();
            this.gbSlaveSettings.SuspendLayout();
            this.colorTabControl1.SuspendLayout();
            this.tabSwitches.SuspendLayout();
            this.tabOther.SuspendLayout();
            this.gbCANBus.SuspendLayout();
            this.gbAlarmControl.SuspendLayout();
            this.gbHiddenFields.SuspendLayout();
            this.gbMaxCurrentValue.SuspendLayout();
            this.gbSerialPort.SuspendLayout();
            this.gbUARTStopBits.SuspendLayout();
            this.gbUARTBaudRate.SuspendLayout();
            this.gbLogInterval.SuspendLayout();
            this.tabCoilTimings.SuspendLayout();
            this.tabSensors.SuspendLayout();
            this.tabAlarmConfig.SuspendLayout();
            this.gbAlarm4.SuspendLayout();
            this.gbAlarmType4.SuspendLayout();
            this.gbAlarmPolarity4.SuspendLayout();
            this.gbAlarm3.SuspendLayout();
            this.gbAlarmType3.SuspendLayout();
            this.gbAlarmPolarity3.SuspendLayout();
            this.gbAlarm2.SuspendLayout();
            this.gbAlarmType2.SuspendLayout();
            this.gbAlarmPolarity2.SuspendLayout();
            this.gbAlarm1.SuspendLayout();
            this.gbAlarmType1.SuspendLayout();
            this.gbAlarmPolarity1.SuspendLayout();
            this.tsOutputToText.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRxSerialNumber
            // 
            this.gbRxSerialNumber.BorderColor = System.Drawing.Color.Black;
            this.gbRxSerialNumber.BorderRadius = 5F;
            this.gbRxSerialNumber.BorderWidth = 2;
            this.gbRxSerialNumber.Controls.Add(this.tbRxSerialNumber);
            this.gbRxSerialNumber.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbRxSerialNumber.LabelIndent = 10;
            this.gbRxSerialNumber.Location = new System.Drawing.Point(350, 31);
            this.gbRxSerialNumber.Margin = new System.Windows.Forms.Padding(4);
            this.gbRxSerialNumber.Name = "gbRxSerialNumber";
            this.gbRxSerialNumber.Padding = new System.Windows.Forms.Padding(4);
            this.gbRxSerialNumber.Size = new System.Drawing.Size(215, 56);
            this.gbRxSerialNumber.TabIndex = 2;
            this.gbRxSerialNumber.TabStop = false;
            this.gbRxSerialNumber.Text = "Serial#";
            // 
            // tbRxSerialNumber
            // 
            this.tbRxSerialNumber.BackColor = System.Drawing.Color.White;
            this.tbRxSerialNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbRxSerialNumber.Location = new System.Drawing.Point(4, 24);
            this.tbRxSerialNumber.MaxLength = 16;
            this.tbRxSerialNumber.Name = "tbRxSerialNumber";
            this.tbRxSerialNumber.ReadOnly = true;
            this.tbRxSerialNumber.Size = new System.Drawing.Size(207, 27);
            this.tbRxSerialNumber.TabIndex = 0;
            this.tbRxSerialNumber.Text = "ABCDEFGHIJKLMNOP";
            this.tbRxSerialNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbSerialNumber_MouseDown);
            // 
            // gbMACAddress
            // 
            this.gbMACAddress.BorderColor = System.Drawing.Color.Black;
            this.gbMACAddress.BorderRadius = 5F;
            this.gbMACAddress.BorderWidth = 2;
            this.gbMACAddress.Controls.Add(this.tbMACAddress);
            this.gbMACAddress.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbMACAddress.LabelIndent = 10;
            this.gbMACAddress.Location = new System.Drawing.Point(350, 93);
            this.gbMACAddress.Margin = new System.Windows.Forms.Padding(4);
            this.gbMACAddress.Name = "gbMACAddress";
            this.gbMACAddress.Padding = new System.Windows.Forms.Padding(4);
            this.gbMACAddress.Size = new System.Drawing.Size(215, 56);
            this.gbMACAddress.TabIndex = 3;
            this.gbMACAddress.TabStop = false;
            this.gbMACAddress.Text = "MAC Address";
            // 
            // tbMACAddress
            // 
            this.tbMACAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbMACAddress.Enabled = false;
            this.tbMACAddress.Location = new System.Drawing.Point(4, 24);
            this.tbMACAddress.Name = "tbMACAddress";
            this.tbMACAddress.ReadOnly = true;
            this.tbMACAddress.Size = new System.Drawing.Size(207, 27);
            this.tbMACAddress.TabIndex = 1;
            // 
            // lbLoadbankConfig
            // 
            this.lbLoadbankConfig.AutoSize = true;
            this.lbLoadbankConfig.Location = new System.Drawing.Point(-1, 27);
            this.lbLoadbankConfig.Name = "lbLoadbankConfig";
            this.lbLoadbankConfig.Size = new System.Drawing.Size(223, 18);
            this.lbLoadbankConfig.TabIndex = 4;
            this.lbLoadbankConfig.Text = "Loadbank Config Version: ";
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.Location = new System.Drawing.Point(915, 527);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(100, 50);
            this.btOK.TabIndex = 5;
            this.btOK.Text = "Save";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btCancel.Location = new System.Drawing.Point(2, 527);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(100, 50);
            this.btCancel.TabIndex = 6;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // lbIPAddress
            // 
            this.lbIPAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbIPAddress.Location = new System.Drawing.Point(2, 9);
            this.lbIPAddress.Name = "lbIPAddress";
            this.lbIPAddress.Size = new System.Drawing.Size(339, 18);
            this.lbIPAddress.TabIndex = 7;
            this.lbIPAddress.Text = "IP Address: 255.255.255.255";
            this.lbIPAddress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btEditMAC
            // 
            this.btEditMAC.Location = new System.Drawing.Point(567, 99);
            this.btEditMAC.Name = "btEditMAC";
            this.btEditMAC.Size = new System.Drawing.Size(50, 50);
            this.btEditMAC.TabIndex = 9;
            this.btEditMAC.Text = "Edit";
            this.btEditMAC.UseVisualStyleBackColor = true;
            this.btEditMAC.Click += new System.EventHandler(this.btEditMAC_Click);
            // 
            // gbSwitch1
            // 
            this.gbSwitch1.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch1.BorderRadius = 5F;
            this.gbSwitch1.BorderWidth = 2;
            this.gbSwitch1.Controls.Add(this.tbSwitchValue1);
            this.gbSwitch1.LabelIndent = 10;
            this.gbSwitch1.Location = new System.Drawing.Point(9, 94);
            this.gbSwitch1.Name = "gbSwitch1";
            this.gbSwitch1.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch1.TabIndex = 11;
            this.gbSwitch1.TabStop = false;
            this.gbSwitch1.Text = "Sw1";
            // 
            // tbSwitchValue1
            // 
            this.tbSwitchValue1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue1.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue1.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue1.Name = "tbSwitchValue1";
            this.tbSwitchValue1.ReadOnly = true;
            this.tbSwitchValue1.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue1.TabIndex = 0;
            // 
            // gbSwitch2
            // 
            this.gbSwitch2.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch2.BorderRadius = 5F;
            this.gbSwitch2.BorderWidth = 2;
            this.gbSwitch2.Controls.Add(this.tbSwitchValue2);
            this.gbSwitch2.LabelIndent = 10;
            this.gbSwitch2.Location = new System.Drawing.Point(90, 94);
            this.gbSwitch2.Name = "gbSwitch2";
            this.gbSwitch2.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch2.TabIndex = 12;
            this.gbSwitch2.TabStop = false;
            this.gbSwitch2.Text = "Sw2";
            // 
            // tbSwitchValue2
            // 
            this.tbSwitchValue2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue2.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue2.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue2.Name = "tbSwitchValue2";
            this.tbSwitchValue2.ReadOnly = true;
            this.tbSwitchValue2.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue2.TabIndex = 0;
            // 
            // gbSwitch4
            // 
            this.gbSwitch4.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch4.BorderRadius = 5F;
            this.gbSwitch4.BorderWidth = 2;
            this.gbSwitch4.Controls.Add(this.tbSwitchValue4);
            this.gbSwitch4.LabelIndent = 10;
            this.gbSwitch4.Location = new System.Drawing.Point(252, 94);
            this.gbSwitch4.Name = "gbSwitch4";
            this.gbSwitch4.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch4.TabIndex = 14;
            this.gbSwitch4.TabStop = false;
            this.gbSwitch4.Text = "Sw4";
            // 
            // tbSwitchValue4
            // 
            this.tbSwitchValue4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue4.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue4.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue4.Name = "tbSwitchValue4";
            this.tbSwitchValue4.ReadOnly = true;
            this.tbSwitchValue4.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue4.TabIndex = 0;
            // 
            // gbSwitch3
            // 
            this.gbSwitch3.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch3.BorderRadius = 5F;
            this.gbSwitch3.BorderWidth = 2;
            this.gbSwitch3.Controls.Add(this.tbSwitchValue3);
            this.gbSwitch3.LabelIndent = 10;
            this.gbSwitch3.Location = new System.Drawing.Point(171, 94);
            this.gbSwitch3.Name = "gbSwitch3";
            this.gbSwitch3.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch3.TabIndex = 13;
            this.gbSwitch3.TabStop = false;
            this.gbSwitch3.Text = "Sw3";
            // 
            // tbSwitchValue3
            // 
            this.tbSwitchValue3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue3.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue3.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue3.Name = "tbSwitchValue3";
            this.tbSwitchValue3.ReadOnly = true;
            this.tbSwitchValue3.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue3.TabIndex = 0;
            // 
            // gbSwitch6
            // 
            this.gbSwitch6.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch6.BorderRadius = 5F;
            this.gbSwitch6.BorderWidth = 2;
            this.gbSwitch6.Controls.Add(this.tbSwitchValue6);
            this.gbSwitch6.LabelIndent = 10;
            this.gbSwitch6.Location = new System.Drawing.Point(414, 94);
            this.gbSwitch6.Name = "gbSwitch6";
            this.gbSwitch6.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch6.TabIndex = 14;
            this.gbSwitch6.TabStop = false;
            this.gbSwitch6.Text = "Sw6";
            // 
            // tbSwitchValue6
            // 
            this.tbSwitchValue6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue6.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue6.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue6.Name = "tbSwitchValue6";
            this.tbSwitchValue6.ReadOnly = true;
            this.tbSwitchValue6.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue6.TabIndex = 0;
            // 
            // gbSwitch5
            // 
            this.gbSwitch5.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch5.BorderRadius = 5F;
            this.gbSwitch5.BorderWidth = 2;
            this.gbSwitch5.Controls.Add(this.tbSwitchValue5);
            this.gbSwitch5.LabelIndent = 10;
            this.gbSwitch5.Location = new System.Drawing.Point(333, 94);
            this.gbSwitch5.Name = "gbSwitch5";
            this.gbSwitch5.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch5.TabIndex = 13;
            this.gbSwitch5.TabStop = false;
            this.gbSwitch5.Text = "Sw5";
            // 
            // tbSwitchValue5
            // 
            this.tbSwitchValue5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue5.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue5.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue5.Name = "tbSwitchValue5";
            this.tbSwitchValue5.ReadOnly = true;
            this.tbSwitchValue5.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue5.TabIndex = 0;
            // 
            // gbSwitch7
            // 
            this.gbSwitch7.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch7.BorderRadius = 5F;
            this.gbSwitch7.BorderWidth = 2;
            this.gbSwitch7.Controls.Add(this.tbSwitchValue7);
            this.gbSwitch7.LabelIndent = 10;
            this.gbSwitch7.Location = new System.Drawing.Point(495, 94);
            this.gbSwitch7.Name = "gbSwitch7";
            this.gbSwitch7.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch7.TabIndex = 15;
            this.gbSwitch7.TabStop = false;
            this.gbSwitch7.Text = "Sw7";
            // 
            // tbSwitchValue7
            // 
            this.tbSwitchValue7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue7.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue7.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue7.Name = "tbSwitchValue7";
            this.tbSwitchValue7.ReadOnly = true;
            this.tbSwitchValue7.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue7.TabIndex = 0;
            // 
            // gbSwitchSettings
            // 
            this.gbSwitchSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSwitchSettings.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchSettings.BorderRadius = 5F;
            this.gbSwitchSettings.BorderWidth = 2;
            this.gbSwitchSettings.Controls.Add(this.pnTap1);
            this.gbSwitchSettings.Controls.Add(this.lblTap0Frequency);
            this.gbSwitchSettings.Controls.Add(this.tbTap0Frequency);
            this.gbSwitchSettings.Controls.Add(this.lblTap0Voltage);
            this.gbSwitchSettings.Controls.Add(this.tbTap0Voltage);
            this.gbSwitchSettings.Controls.Add(this.lblRatingDivider);
            this.gbSwitchSettings.Controls.Add(this.lblMainDivderLine);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB16);
            this.gbSwitchSettings.Controls.Add(this.lblSwitchWarning);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB9);
            this.gbSwitchSettings.Controls.Add(this.lblHorizontalLine);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB15);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB11);
            this.gbSwitchSettings.Controls.Add(this.gbTapRatingsUnit);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB14);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB10);
            this.gbSwitchSettings.Controls.Add(this.gbLoadbankModelName);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB12);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch16);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB13);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch9);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB8);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch15);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB1);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB7);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch11);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB3);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch14);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB6);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch10);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB2);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch12);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB4);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch13);
            this.gbSwitchSettings.Controls.Add(this.gbSwitchB5);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch8);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch1);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch7);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch3);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch6);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch2);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch4);
            this.gbSwitchSettings.Controls.Add(this.gbSwitch5);
            this.gbSwitchSettings.LabelIndent = 10;
            this.gbSwitchSettings.Location = new System.Drawing.Point(0, 0);
            this.gbSwitchSettings.MaximumSize = new System.Drawing.Size(670, 340);
            this.gbSwitchSettings.Name = "gbSwitchSettings";
            this.gbSwitchSettings.Size = new System.Drawing.Size(656, 328);
            this.gbSwitchSettings.TabIndex = 16;
            this.gbSwitchSettings.TabStop = false;
            // 
            // pnTap1
            // 
            this.pnTap1.AutoSize = true;
            this.pnTap1.Controls.Add(this.tbTap1Voltage);
            this.pnTap1.Controls.Add(this.lblTap1Frequency);
            this.pnTap1.Controls.Add(this.lblTap1Voltage);
            this.pnTap1.Controls.Add(this.tbTap1Frequency);
            this.pnTap1.Location = new System.Drawing.Point(460, 49);
            this.pnTap1.Name = "pnTap1";
            this.pnTap1.Size = new System.Drawing.Size(169, 28);
            this.pnTap1.TabIndex = 53;
            // 
            // tbTap1Voltage
            // 
            this.tbTap1Voltage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTap1Voltage.Location = new System.Drawing.Point(3, 5);
            this.tbTap1Voltage.Name = "tbTap1Voltage";
            this.tbTap1Voltage.ReadOnly = true;
            this.tbTap1Voltage.Size = new System.Drawing.Size(63, 20);
            this.tbTap1Voltage.TabIndex = 49;
            this.tbTap1Voltage.Text = "240";
            this.tbTap1Voltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblTap1Frequency
            // 
            this.lblTap1Frequency.AutoSize = true;
            this.lblTap1Frequency.Location = new System.Drawing.Point(137, 5);
            this.lblTap1Frequency.Name = "lblTap1Frequency";
            this.lblTap1Frequency.Size = new System.Drawing.Size(29, 18);
            this.lblTap1Frequency.TabIndex = 52;
            this.lblTap1Frequency.Text = "Hz";
            // 
            // lblTap1Voltage
            // 
            this.lblTap1Voltage.AutoSize = true;
            this.lblTap1Voltage.Location = new System.Drawing.Point(66, 5);
            this.lblTap1Voltage.Name = "lblTap1Voltage";
            this.lblTap1Voltage.Size = new System.Drawing.Size(41, 18);
            this.lblTap1Voltage.TabIndex = 50;
            this.lblTap1Voltage.Text = "V @";
            // 
            // tbTap1Frequency
            // 
            this.tbTap1Frequency.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTap1Frequency.Location = new System.Drawing.Point(112, 5);
            this.tbTap1Frequency.Name = "tbTap1Frequency";
            this.tbTap1Frequency.ReadOnly = true;
            this.tbTap1Frequency.Size = new System.Drawing.Size(24, 20);
            this.tbTap1Frequency.TabIndex = 51;
            this.tbTap1Frequency.Text = "60";
            // 
            // lblTap0Frequency
            // 
            this.lblTap0Frequency.AutoSize = true;
            this.lblTap0Frequency.Location = new System.Drawing.Point(598, 19);
            this.lblTap0Frequency.Name = "lblTap0Frequency";
            this.lblTap0Frequency.Size = new System.Drawing.Size(29, 18);
            this.lblTap0Frequency.TabIndex = 48;
            this.lblTap0Frequency.Text = "Hz";
            // 
            // tbTap0Frequency
            // 
            this.tbTap0Frequency.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTap0Frequency.Location = new System.Drawing.Point(573, 19);
            this.tbTap0Frequency.Name = "tbTap0Frequency";
            this.tbTap0Frequency.ReadOnly = true;
            this.tbTap0Frequency.Size = new System.Drawing.Size(24, 20);
            this.tbTap0Frequency.TabIndex = 47;
            this.tbTap0Frequency.Text = "60";
            // 
            // lblTap0Voltage
            // 
            this.lblTap0Voltage.AutoSize = true;
            this.lblTap0Voltage.Location = new System.Drawing.Point(527, 19);
            this.lblTap0Voltage.Name = "lblTap0Voltage";
            this.lblTap0Voltage.Size = new System.Drawing.Size(41, 18);
            this.lblTap0Voltage.TabIndex = 46;
            this.lblTap0Voltage.Text = "V @";
            // 
            // tbTap0Voltage
            // 
            this.tbTap0Voltage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTap0Voltage.Location = new System.Drawing.Point(463, 19);
            this.tbTap0Voltage.Name = "tbTap0Voltage";
            this.tbTap0Voltage.ReadOnly = true;
            this.tbTap0Voltage.Size = new System.Drawing.Size(64, 20);
            this.tbTap0Voltage.TabIndex = 45;
            this.tbTap0Voltage.Text = "480";
            this.tbTap0Voltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblRatingDivider
            // 
            this.lblRatingDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRatingDivider.BackColor = System.Drawing.Color.Black;
            this.lblRatingDivider.Location = new System.Drawing.Point(460, 42);
            this.lblRatingDivider.Name = "lblRatingDivider";
            this.lblRatingDivider.Size = new System.Drawing.Size(185, 4);
            this.lblRatingDivider.TabIndex = 43;
            // 
            // lblMainDivderLine
            // 
            this.lblMainDivderLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMainDivderLine.BackColor = System.Drawing.Color.Black;
            this.lblMainDivderLine.Location = new System.Drawing.Point(1, 85);
            this.lblMainDivderLine.Name = "lblMainDivderLine";
            this.lblMainDivderLine.Size = new System.Drawing.Size(654, 4);
            this.lblMainDivderLine.TabIndex = 41;
            this.lblMainDivderLine.Paint += new System.Windows.Forms.PaintEventHandler(this.lblMainDivderLine_Paint);
            // 
            // gbSwitchB16
            // 
            this.gbSwitchB16.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB16.BorderRadius = 5F;
            this.gbSwitchB16.BorderWidth = 2;
            this.gbSwitchB16.Controls.Add(this.tbSwitchBValue16);
            this.gbSwitchB16.LabelIndent = 10;
            this.gbSwitchB16.Location = new System.Drawing.Point(576, 272);
            this.gbSwitchB16.Name = "gbSwitchB16";
            this.gbSwitchB16.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB16.TabIndex = 40;
            this.gbSwitchB16.TabStop = false;
            this.gbSwitchB16.Text = "Sw16";
            // 
            // tbSwitchBValue16
            // 
            this.tbSwitchBValue16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue16.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue16.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue16.Name = "tbSwitchBValue16";
            this.tbSwitchBValue16.ReadOnly = true;
            this.tbSwitchBValue16.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue16.TabIndex = 0;
            // 
            // lblSwitchWarning
            // 
            this.lblSwitchWarning.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Italic);
            this.lblSwitchWarning.Location = new System.Drawing.Point(6, 16);
            this.lblSwitchWarning.Name = "lblSwitchWarning";
            this.lblSwitchWarning.Size = new System.Drawing.Size(140, 56);
            this.lblSwitchWarning.TabIndex = 29;
            this.lblSwitchWarning.Text = "Please ensure correct values";
            this.lblSwitchWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbSwitchB9
            // 
            this.gbSwitchB9.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB9.BorderRadius = 5F;
            this.gbSwitchB9.BorderWidth = 2;
            this.gbSwitchB9.Controls.Add(this.tbSwitchBValue9);
            this.gbSwitchB9.LabelIndent = 10;
            this.gbSwitchB9.Location = new System.Drawing.Point(9, 272);
            this.gbSwitchB9.Name = "gbSwitchB9";
            this.gbSwitchB9.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB9.TabIndex = 33;
            this.gbSwitchB9.TabStop = false;
            this.gbSwitchB9.Text = "Sw9";
            // 
            // tbSwitchBValue9
            // 
            this.tbSwitchBValue9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue9.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue9.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue9.Name = "tbSwitchBValue9";
            this.tbSwitchBValue9.ReadOnly = true;
            this.tbSwitchBValue9.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue9.TabIndex = 0;
            // 
            // lblHorizontalLine
            // 
            this.lblHorizontalLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHorizontalLine.BackColor = System.Drawing.Color.Black;
            this.lblHorizontalLine.Location = new System.Drawing.Point(0, 209);
            this.lblHorizontalLine.Name = "lblHorizontalLine";
            this.lblHorizontalLine.Size = new System.Drawing.Size(654, 4);
            this.lblHorizontalLine.TabIndex = 19;
            // 
            // gbSwitchB15
            // 
            this.gbSwitchB15.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB15.BorderRadius = 5F;
            this.gbSwitchB15.BorderWidth = 2;
            this.gbSwitchB15.Controls.Add(this.tbSwitchBValue15);
            this.gbSwitchB15.LabelIndent = 10;
            this.gbSwitchB15.Location = new System.Drawing.Point(495, 272);
            this.gbSwitchB15.Name = "gbSwitchB15";
            this.gbSwitchB15.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB15.TabIndex = 39;
            this.gbSwitchB15.TabStop = false;
            this.gbSwitchB15.Text = "Sw15";
            // 
            // tbSwitchBValue15
            // 
            this.tbSwitchBValue15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue15.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue15.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue15.Name = "tbSwitchBValue15";
            this.tbSwitchBValue15.ReadOnly = true;
            this.tbSwitchBValue15.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue15.TabIndex = 0;
            // 
            // gbSwitchB11
            // 
            this.gbSwitchB11.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB11.BorderRadius = 5F;
            this.gbSwitchB11.BorderWidth = 2;
            this.gbSwitchB11.Controls.Add(this.tbSwitchBValue11);
            this.gbSwitchB11.LabelIndent = 10;
            this.gbSwitchB11.Location = new System.Drawing.Point(171, 272);
            this.gbSwitchB11.Name = "gbSwitchB11";
            this.gbSwitchB11.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB11.TabIndex = 35;
            this.gbSwitchB11.TabStop = false;
            this.gbSwitchB11.Text = "Sw11";
            // 
            // tbSwitchBValue11
            // 
            this.tbSwitchBValue11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue11.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue11.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue11.Name = "tbSwitchBValue11";
            this.tbSwitchBValue11.ReadOnly = true;
            this.tbSwitchBValue11.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue11.TabIndex = 0;
            // 
            // gbTapRatingsUnit
            // 
            this.gbTapRatingsUnit.BorderColor = System.Drawing.Color.Black;
            this.gbTapRatingsUnit.BorderRadius = 5F;
            this.gbTapRatingsUnit.BorderWidth = 2;
            this.gbTapRatingsUnit.Controls.Add(this.lblSwitchSettingsUnit);
            this.gbTapRatingsUnit.LabelIndent = 10;
            this.gbTapRatingsUnit.Location = new System.Drawing.Point(378, 16);
            this.gbTapRatingsUnit.Margin = new System.Windows.Forms.Padding(4);
            this.gbTapRatingsUnit.Name = "gbTapRatingsUnit";
            this.gbTapRatingsUnit.Padding = new System.Windows.Forms.Padding(4);
            this.gbTapRatingsUnit.Size = new System.Drawing.Size(75, 50);
            this.gbTapRatingsUnit.TabIndex = 28;
            this.gbTapRatingsUnit.TabStop = false;
            this.gbTapRatingsUnit.Text = "Unit";
            // 
            // lblSwitchSettingsUnit
            // 
            this.lblSwitchSettingsUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSwitchSettingsUnit.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSwitchSettingsUnit.Location = new System.Drawing.Point(4, 24);
            this.lblSwitchSettingsUnit.Name = "lblSwitchSettingsUnit";
            this.lblSwitchSettingsUnit.Size = new System.Drawing.Size(67, 22);
            this.lblSwitchSettingsUnit.TabIndex = 0;
            this.lblSwitchSettingsUnit.Text = "kW";
            this.lblSwitchSettingsUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbSwitchB14
            // 
            this.gbSwitchB14.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB14.BorderRadius = 5F;
            this.gbSwitchB14.BorderWidth = 2;
            this.gbSwitchB14.Controls.Add(this.tbSwitchBValue14);
            this.gbSwitchB14.LabelIndent = 10;
            this.gbSwitchB14.Location = new System.Drawing.Point(414, 272);
            this.gbSwitchB14.Name = "gbSwitchB14";
            this.gbSwitchB14.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB14.TabIndex = 37;
            this.gbSwitchB14.TabStop = false;
            this.gbSwitchB14.Text = "Sw14";
            // 
            // tbSwitchBValue14
            // 
            this.tbSwitchBValue14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue14.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue14.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue14.Name = "tbSwitchBValue14";
            this.tbSwitchBValue14.ReadOnly = true;
            this.tbSwitchBValue14.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue14.TabIndex = 0;
            // 
            // gbSwitchB10
            // 
            this.gbSwitchB10.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB10.BorderRadius = 5F;
            this.gbSwitchB10.BorderWidth = 2;
            this.gbSwitchB10.Controls.Add(this.tbSwitchBValue10);
            this.gbSwitchB10.LabelIndent = 10;
            this.gbSwitchB10.Location = new System.Drawing.Point(90, 272);
            this.gbSwitchB10.Name = "gbSwitchB10";
            this.gbSwitchB10.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB10.TabIndex = 34;
            this.gbSwitchB10.TabStop = false;
            this.gbSwitchB10.Text = "Sw10";
            // 
            // tbSwitchBValue10
            // 
            this.tbSwitchBValue10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue10.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue10.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue10.Name = "tbSwitchBValue10";
            this.tbSwitchBValue10.ReadOnly = true;
            this.tbSwitchBValue10.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue10.TabIndex = 0;
            // 
            // gbLoadbankModelName
            // 
            this.gbLoadbankModelName.BorderColor = System.Drawing.Color.Black;
            this.gbLoadbankModelName.BorderRadius = 5F;
            this.gbLoadbankModelName.BorderWidth = 2;
            this.gbLoadbankModelName.Controls.Add(this.tbLoadbankModelName);
            this.gbLoadbankModelName.LabelIndent = 10;
            this.gbLoadbankModelName.Location = new System.Drawing.Point(152, 16);
            this.gbLoadbankModelName.Name = "gbLoadbankModelName";
            this.gbLoadbankModelName.Size = new System.Drawing.Size(215, 50);
            this.gbLoadbankModelName.TabIndex = 25;
            this.gbLoadbankModelName.TabStop = false;
            this.gbLoadbankModelName.Text = "Model Name";
            // 
            // tbLoadbankModelName
            // 
            this.tbLoadbankModelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLoadbankModelName.BackColor = System.Drawing.Color.White;
            this.tbLoadbankModelName.Location = new System.Drawing.Point(6, 19);
            this.tbLoadbankModelName.Name = "tbLoadbankModelName";
            this.tbLoadbankModelName.ReadOnly = true;
            this.tbLoadbankModelName.Size = new System.Drawing.Size(204, 27);
            this.tbLoadbankModelName.TabIndex = 0;
            this.tbLoadbankModelName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbLoadbankModelName_MouseDown);
            // 
            // gbSwitchB12
            // 
            this.gbSwitchB12.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB12.BorderRadius = 5F;
            this.gbSwitchB12.BorderWidth = 2;
            this.gbSwitchB12.Controls.Add(this.tbSwitchBValue12);
            this.gbSwitchB12.LabelIndent = 10;
            this.gbSwitchB12.Location = new System.Drawing.Point(252, 272);
            this.gbSwitchB12.Name = "gbSwitchB12";
            this.gbSwitchB12.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB12.TabIndex = 38;
            this.gbSwitchB12.TabStop = false;
            this.gbSwitchB12.Text = "Sw12";
            // 
            // tbSwitchBValue12
            // 
            this.tbSwitchBValue12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue12.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue12.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue12.Name = "tbSwitchBValue12";
            this.tbSwitchBValue12.ReadOnly = true;
            this.tbSwitchBValue12.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue12.TabIndex = 0;
            // 
            // gbSwitch16
            // 
            this.gbSwitch16.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch16.BorderRadius = 5F;
            this.gbSwitch16.BorderWidth = 2;
            this.gbSwitch16.Controls.Add(this.tbSwitchValue16);
            this.gbSwitch16.LabelIndent = 10;
            this.gbSwitch16.Location = new System.Drawing.Point(576, 150);
            this.gbSwitch16.Name = "gbSwitch16";
            this.gbSwitch16.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch16.TabIndex = 24;
            this.gbSwitch16.TabStop = false;
            this.gbSwitch16.Text = "Sw16";
            // 
            // tbSwitchValue16
            // 
            this.tbSwitchValue16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue16.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue16.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue16.Name = "tbSwitchValue16";
            this.tbSwitchValue16.ReadOnly = true;
            this.tbSwitchValue16.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue16.TabIndex = 0;
            // 
            // gbSwitchB13
            // 
            this.gbSwitchB13.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB13.BorderRadius = 5F;
            this.gbSwitchB13.BorderWidth = 2;
            this.gbSwitchB13.Controls.Add(this.tbSwitchBValue13);
            this.gbSwitchB13.LabelIndent = 10;
            this.gbSwitchB13.Location = new System.Drawing.Point(333, 272);
            this.gbSwitchB13.Name = "gbSwitchB13";
            this.gbSwitchB13.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB13.TabIndex = 36;
            this.gbSwitchB13.TabStop = false;
            this.gbSwitchB13.Text = "Sw13";
            // 
            // tbSwitchBValue13
            // 
            this.tbSwitchBValue13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue13.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue13.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue13.Name = "tbSwitchBValue13";
            this.tbSwitchBValue13.ReadOnly = true;
            this.tbSwitchBValue13.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue13.TabIndex = 0;
            // 
            // gbSwitch9
            // 
            this.gbSwitch9.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch9.BorderRadius = 5F;
            this.gbSwitch9.BorderWidth = 2;
            this.gbSwitch9.Controls.Add(this.tbSwitchValue9);
            this.gbSwitch9.LabelIndent = 10;
            this.gbSwitch9.Location = new System.Drawing.Point(9, 150);
            this.gbSwitch9.Name = "gbSwitch9";
            this.gbSwitch9.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch9.TabIndex = 17;
            this.gbSwitch9.TabStop = false;
            this.gbSwitch9.Text = "Sw9";
            // 
            // tbSwitchValue9
            // 
            this.tbSwitchValue9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue9.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue9.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue9.Name = "tbSwitchValue9";
            this.tbSwitchValue9.ReadOnly = true;
            this.tbSwitchValue9.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue9.TabIndex = 0;
            // 
            // gbSwitchB8
            // 
            this.gbSwitchB8.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB8.BorderRadius = 5F;
            this.gbSwitchB8.BorderWidth = 2;
            this.gbSwitchB8.Controls.Add(this.tbSwitchBValue8);
            this.gbSwitchB8.LabelIndent = 10;
            this.gbSwitchB8.Location = new System.Drawing.Point(576, 216);
            this.gbSwitchB8.Name = "gbSwitchB8";
            this.gbSwitchB8.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB8.TabIndex = 32;
            this.gbSwitchB8.TabStop = false;
            this.gbSwitchB8.Text = "Sw8";
            // 
            // tbSwitchBValue8
            // 
            this.tbSwitchBValue8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue8.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue8.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue8.Name = "tbSwitchBValue8";
            this.tbSwitchBValue8.ReadOnly = true;
            this.tbSwitchBValue8.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue8.TabIndex = 0;
            // 
            // gbSwitch15
            // 
            this.gbSwitch15.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch15.BorderRadius = 5F;
            this.gbSwitch15.BorderWidth = 2;
            this.gbSwitch15.Controls.Add(this.tbSwitchValue15);
            this.gbSwitch15.LabelIndent = 10;
            this.gbSwitch15.Location = new System.Drawing.Point(495, 150);
            this.gbSwitch15.Name = "gbSwitch15";
            this.gbSwitch15.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch15.TabIndex = 23;
            this.gbSwitch15.TabStop = false;
            this.gbSwitch15.Text = "Sw15";
            // 
            // tbSwitchValue15
            // 
            this.tbSwitchValue15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue15.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue15.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue15.Name = "tbSwitchValue15";
            this.tbSwitchValue15.ReadOnly = true;
            this.tbSwitchValue15.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue15.TabIndex = 0;
            // 
            // gbSwitchB1
            // 
            this.gbSwitchB1.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB1.BorderRadius = 5F;
            this.gbSwitchB1.BorderWidth = 2;
            this.gbSwitchB1.Controls.Add(this.tbSwitchBValue1);
            this.gbSwitchB1.LabelIndent = 10;
            this.gbSwitchB1.Location = new System.Drawing.Point(9, 216);
            this.gbSwitchB1.Name = "gbSwitchB1";
            this.gbSwitchB1.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB1.TabIndex = 25;
            this.gbSwitchB1.TabStop = false;
            this.gbSwitchB1.Text = "Sw1";
            // 
            // tbSwitchBValue1
            // 
            this.tbSwitchBValue1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue1.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue1.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue1.Name = "tbSwitchBValue1";
            this.tbSwitchBValue1.ReadOnly = true;
            this.tbSwitchBValue1.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue1.TabIndex = 0;
            // 
            // gbSwitchB7
            // 
            this.gbSwitchB7.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB7.BorderRadius = 5F;
            this.gbSwitchB7.BorderWidth = 2;
            this.gbSwitchB7.Controls.Add(this.tbSwitchBValue7);
            this.gbSwitchB7.LabelIndent = 10;
            this.gbSwitchB7.Location = new System.Drawing.Point(495, 216);
            this.gbSwitchB7.Name = "gbSwitchB7";
            this.gbSwitchB7.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB7.TabIndex = 31;
            this.gbSwitchB7.TabStop = false;
            this.gbSwitchB7.Text = "Sw7";
            // 
            // tbSwitchBValue7
            // 
            this.tbSwitchBValue7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue7.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue7.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue7.Name = "tbSwitchBValue7";
            this.tbSwitchBValue7.ReadOnly = true;
            this.tbSwitchBValue7.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue7.TabIndex = 0;
            // 
            // gbSwitch11
            // 
            this.gbSwitch11.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch11.BorderRadius = 5F;
            this.gbSwitch11.BorderWidth = 2;
            this.gbSwitch11.Controls.Add(this.tbSwitchValue11);
            this.gbSwitch11.LabelIndent = 10;
            this.gbSwitch11.Location = new System.Drawing.Point(171, 150);
            this.gbSwitch11.Name = "gbSwitch11";
            this.gbSwitch11.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch11.TabIndex = 19;
            this.gbSwitch11.TabStop = false;
            this.gbSwitch11.Text = "Sw11";
            // 
            // tbSwitchValue11
            // 
            this.tbSwitchValue11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue11.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue11.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue11.Name = "tbSwitchValue11";
            this.tbSwitchValue11.ReadOnly = true;
            this.tbSwitchValue11.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue11.TabIndex = 0;
            // 
            // gbSwitchB3
            // 
            this.gbSwitchB3.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB3.BorderRadius = 5F;
            this.gbSwitchB3.BorderWidth = 2;
            this.gbSwitchB3.Controls.Add(this.tbSwitchBValue3);
            this.gbSwitchB3.LabelIndent = 10;
            this.gbSwitchB3.Location = new System.Drawing.Point(171, 216);
            this.gbSwitchB3.Name = "gbSwitchB3";
            this.gbSwitchB3.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB3.TabIndex = 27;
            this.gbSwitchB3.TabStop = false;
            this.gbSwitchB3.Text = "Sw3";
            // 
            // tbSwitchBValue3
            // 
            this.tbSwitchBValue3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue3.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue3.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue3.Name = "tbSwitchBValue3";
            this.tbSwitchBValue3.ReadOnly = true;
            this.tbSwitchBValue3.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue3.TabIndex = 0;
            // 
            // gbSwitch14
            // 
            this.gbSwitch14.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch14.BorderRadius = 5F;
            this.gbSwitch14.BorderWidth = 2;
            this.gbSwitch14.Controls.Add(this.tbSwitchValue14);
            this.gbSwitch14.LabelIndent = 10;
            this.gbSwitch14.Location = new System.Drawing.Point(414, 150);
            this.gbSwitch14.Name = "gbSwitch14";
            this.gbSwitch14.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch14.TabIndex = 21;
            this.gbSwitch14.TabStop = false;
            this.gbSwitch14.Text = "Sw14";
            // 
            // tbSwitchValue14
            // 
            this.tbSwitchValue14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue14.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue14.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue14.Name = "tbSwitchValue14";
            this.tbSwitchValue14.ReadOnly = true;
            this.tbSwitchValue14.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue14.TabIndex = 0;
            // 
            // gbSwitchB6
            // 
            this.gbSwitchB6.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB6.BorderRadius = 5F;
            this.gbSwitchB6.BorderWidth = 2;
            this.gbSwitchB6.Controls.Add(this.tbSwitchBValue6);
            this.gbSwitchB6.LabelIndent = 10;
            this.gbSwitchB6.Location = new System.Drawing.Point(414, 216);
            this.gbSwitchB6.Name = "gbSwitchB6";
            this.gbSwitchB6.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB6.TabIndex = 29;
            this.gbSwitchB6.TabStop = false;
            this.gbSwitchB6.Text = "Sw6";
            // 
            // tbSwitchBValue6
            // 
            this.tbSwitchBValue6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue6.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue6.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue6.Name = "tbSwitchBValue6";
            this.tbSwitchBValue6.ReadOnly = true;
            this.tbSwitchBValue6.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue6.TabIndex = 0;
            // 
            // gbSwitch10
            // 
            this.gbSwitch10.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch10.BorderRadius = 5F;
            this.gbSwitch10.BorderWidth = 2;
            this.gbSwitch10.Controls.Add(this.tbSwitchValue10);
            this.gbSwitch10.LabelIndent = 10;
            this.gbSwitch10.Location = new System.Drawing.Point(90, 150);
            this.gbSwitch10.Name = "gbSwitch10";
            this.gbSwitch10.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch10.TabIndex = 18;
            this.gbSwitch10.TabStop = false;
            this.gbSwitch10.Text = "Sw10";
            // 
            // tbSwitchValue10
            // 
            this.tbSwitchValue10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue10.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue10.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue10.Name = "tbSwitchValue10";
            this.tbSwitchValue10.ReadOnly = true;
            this.tbSwitchValue10.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue10.TabIndex = 0;
            // 
            // gbSwitchB2
            // 
            this.gbSwitchB2.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB2.BorderRadius = 5F;
            this.gbSwitchB2.BorderWidth = 2;
            this.gbSwitchB2.Controls.Add(this.tbSwitchBValue2);
            this.gbSwitchB2.LabelIndent = 10;
            this.gbSwitchB2.Location = new System.Drawing.Point(90, 216);
            this.gbSwitchB2.Name = "gbSwitchB2";
            this.gbSwitchB2.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB2.TabIndex = 26;
            this.gbSwitchB2.TabStop = false;
            this.gbSwitchB2.Text = "Sw2";
            // 
            // tbSwitchBValue2
            // 
            this.tbSwitchBValue2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue2.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue2.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue2.Name = "tbSwitchBValue2";
            this.tbSwitchBValue2.ReadOnly = true;
            this.tbSwitchBValue2.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue2.TabIndex = 0;
            // 
            // gbSwitch12
            // 
            this.gbSwitch12.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch12.BorderRadius = 5F;
            this.gbSwitch12.BorderWidth = 2;
            this.gbSwitch12.Controls.Add(this.tbSwitchValue12);
            this.gbSwitch12.LabelIndent = 10;
            this.gbSwitch12.Location = new System.Drawing.Point(252, 150);
            this.gbSwitch12.Name = "gbSwitch12";
            this.gbSwitch12.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch12.TabIndex = 22;
            this.gbSwitch12.TabStop = false;
            this.gbSwitch12.Text = "Sw12";
            // 
            // tbSwitchValue12
            // 
            this.tbSwitchValue12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue12.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue12.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue12.Name = "tbSwitchValue12";
            this.tbSwitchValue12.ReadOnly = true;
            this.tbSwitchValue12.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue12.TabIndex = 0;
            // 
            // gbSwitchB4
            // 
            this.gbSwitchB4.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB4.BorderRadius = 5F;
            this.gbSwitchB4.BorderWidth = 2;
            this.gbSwitchB4.Controls.Add(this.tbSwitchBValue4);
            this.gbSwitchB4.LabelIndent = 10;
            this.gbSwitchB4.Location = new System.Drawing.Point(252, 216);
            this.gbSwitchB4.Name = "gbSwitchB4";
            this.gbSwitchB4.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB4.TabIndex = 30;
            this.gbSwitchB4.TabStop = false;
            this.gbSwitchB4.Text = "Sw4";
            // 
            // tbSwitchBValue4
            // 
            this.tbSwitchBValue4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue4.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue4.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue4.Name = "tbSwitchBValue4";
            this.tbSwitchBValue4.ReadOnly = true;
            this.tbSwitchBValue4.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue4.TabIndex = 0;
            // 
            // gbSwitch13
            // 
            this.gbSwitch13.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch13.BorderRadius = 5F;
            this.gbSwitch13.BorderWidth = 2;
            this.gbSwitch13.Controls.Add(this.tbSwitchValue13);
            this.gbSwitch13.LabelIndent = 10;
            this.gbSwitch13.Location = new System.Drawing.Point(333, 150);
            this.gbSwitch13.Name = "gbSwitch13";
            this.gbSwitch13.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch13.TabIndex = 20;
            this.gbSwitch13.TabStop = false;
            this.gbSwitch13.Text = "Sw13";
            // 
            // tbSwitchValue13
            // 
            this.tbSwitchValue13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue13.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue13.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue13.Name = "tbSwitchValue13";
            this.tbSwitchValue13.ReadOnly = true;
            this.tbSwitchValue13.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue13.TabIndex = 0;
            // 
            // gbSwitchB5
            // 
            this.gbSwitchB5.BorderColor = System.Drawing.Color.Black;
            this.gbSwitchB5.BorderRadius = 5F;
            this.gbSwitchB5.BorderWidth = 2;
            this.gbSwitchB5.Controls.Add(this.tbSwitchBValue5);
            this.gbSwitchB5.LabelIndent = 10;
            this.gbSwitchB5.Location = new System.Drawing.Point(333, 216);
            this.gbSwitchB5.Name = "gbSwitchB5";
            this.gbSwitchB5.Size = new System.Drawing.Size(75, 50);
            this.gbSwitchB5.TabIndex = 28;
            this.gbSwitchB5.TabStop = false;
            this.gbSwitchB5.Text = "Sw5";
            // 
            // tbSwitchBValue5
            // 
            this.tbSwitchBValue5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchBValue5.BackColor = System.Drawing.Color.White;
            this.tbSwitchBValue5.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchBValue5.Name = "tbSwitchBValue5";
            this.tbSwitchBValue5.ReadOnly = true;
            this.tbSwitchBValue5.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchBValue5.TabIndex = 0;
            // 
            // gbSwitch8
            // 
            this.gbSwitch8.BorderColor = System.Drawing.Color.Black;
            this.gbSwitch8.BorderRadius = 5F;
            this.gbSwitch8.BorderWidth = 2;
            this.gbSwitch8.Controls.Add(this.tbSwitchValue8);
            this.gbSwitch8.LabelIndent = 10;
            this.gbSwitch8.Location = new System.Drawing.Point(576, 94);
            this.gbSwitch8.Name = "gbSwitch8";
            this.gbSwitch8.Size = new System.Drawing.Size(75, 50);
            this.gbSwitch8.TabIndex = 16;
            this.gbSwitch8.TabStop = false;
            this.gbSwitch8.Text = "Sw8";
            // 
            // tbSwitchValue8
            // 
            this.tbSwitchValue8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSwitchValue8.BackColor = System.Drawing.Color.White;
            this.tbSwitchValue8.Location = new System.Drawing.Point(6, 19);
            this.tbSwitchValue8.Name = "tbSwitchValue8";
            this.tbSwitchValue8.ReadOnly = true;
            this.tbSwitchValue8.Size = new System.Drawing.Size(64, 27);
            this.tbSwitchValue8.TabIndex = 0;
            // 
            // lblModelInfo
            // 
            this.lblModelInfo.Location = new System.Drawing.Point(6, 3);
            this.lblModelInfo.Name = "lblModelInfo";
            this.lblModelInfo.Size = new System.Drawing.Size(447, 343);
            this.lblModelInfo.TabIndex = 31;
            this.lblModelInfo.Text = "...";
            this.lblModelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tvModelListing
            // 
            this.tvModelListing.Font = new System.Drawing.Font("Verdana", 16F);
            this.tvModelListing.FullRowSelect = true;
            this.tvModelListing.HideSelection = false;
            this.tvModelListing.HotTracking = true;
            this.tvModelListing.Location = new System.Drawing.Point(2, 48);
            this.tvModelListing.Name = "tvModelListing";
            this.tvModelListing.Size = new System.Drawing.Size(341, 466);
            this.tvModelListing.TabIndex = 29;
            this.tvModelListing.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvModelListing_BeforeSelect);
            this.tvModelListing.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvModelListing_AfterSelect);
            // 
            // lblModelName
            // 
            this.lblModelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblModelName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblModelName.Location = new System.Drawing.Point(347, 9);
            this.lblModelName.Name = "lblModelName";
            this.lblModelName.Size = new System.Drawing.Size(267, 18);
            this.lblModelName.TabIndex = 30;
            this.lblModelName.Text = "...";
            this.lblModelName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbWarning
            // 
            this.pbWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbWarning.BackgroundImage = global::LoadBankUI.Properties.Resources.Warning3D;
            this.pbWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbWarning.Location = new System.Drawing.Point(117, 527);
            this.pbWarning.Name = "pbWarning";
            this.pbWarning.Size = new System.Drawing.Size(50, 50);
            this.pbWarning.TabIndex = 32;
            this.pbWarning.TabStop = false;
            // 
            // lblIncorrectSelectionWarning
            // 
            this.lblIncorrectSelectionWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblIncorrectSelectionWarning.Location = new System.Drawing.Point(173, 527);
            this.lblIncorrectSelectionWarning.Name = "lblIncorrectSelectionWarning";
            this.lblIncorrectSelectionWarning.Size = new System.Drawing.Size(191, 50);
            this.lblIncorrectSelectionWarning.TabIndex = 33;
            this.lblIncorrectSelectionWarning.Text = "Incorrect selection may be dangerous!";
            this.lblIncorrectSelectionWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbChildSerialNumber
            // 
            this.gbChildSerialNumber.BorderColor = System.Drawing.Color.Black;
            this.gbChildSerialNumber.BorderRadius = 5F;
            this.gbChildSerialNumber.BorderWidth = 2;
            this.gbChildSerialNumber.Controls.Add(this.tbChildSerialNumber);
            this.gbChildSerialNumber.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbChildSerialNumber.LabelIndent = 10;
            this.gbChildSerialNumber.Location = new System.Drawing.Point(7, 27);
            this.gbChildSerialNumber.Margin = new System.Windows.Forms.Padding(4);
            this.gbChildSerialNumber.Name = "gbChildSerialNumber";
            this.gbChildSerialNumber.Padding = new System.Windows.Forms.Padding(4);
            this.gbChildSerialNumber.Size = new System.Drawing.Size(215, 56);
            this.gbChildSerialNumber.TabIndex = 35;
            this.gbChildSerialNumber.TabStop = false;
            this.gbChildSerialNumber.Text = "Slave Serial#";
            // 
            // tbChildSerialNumber
            // 
            this.tbChildSerialNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbChildSerialNumber.Location = new System.Drawing.Point(4, 24);
            this.tbChildSerialNumber.MaxLength = 16;
            this.tbChildSerialNumber.Name = "tbChildSerialNumber";
            this.tbChildSerialNumber.Size = new System.Drawing.Size(207, 27);
            this.tbChildSerialNumber.TabIndex = 0;
            this.tbChildSerialNumber.Text = "ABCDEFGHIJKLMNOP";
            this.tbChildSerialNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbChildSerialNumber_MouseDown);
            // 
            // ddlSlaveMode
            // 
            this.ddlSlaveMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlSlaveMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlSlaveMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ddlSlaveMode.FormattingEnabled = true;
            this.ddlSlaveMode.Items.AddRange(new object[] {
            "0 - None",
            "1 - Host",
            "2 - Slave"});
            this.ddlSlaveMode.Location = new System.Drawing.Point(5, 24);
            this.ddlSlaveMode.Name = "ddlSlaveMode";
            this.ddlSlaveMode.Size = new System.Drawing.Size(126, 26);
            this.ddlSlaveMode.TabIndex = 0;
            // 
            // gbSlaveMode
            // 
            this.gbSlaveMode.BorderColor = System.Drawing.Color.Black;
            this.gbSlaveMode.BorderRadius = 5F;
            this.gbSlaveMode.BorderWidth = 2;
            this.gbSlaveMode.Controls.Add(this.ddlSlaveMode);
            this.gbSlaveMode.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbSlaveMode.LabelIndent = 10;
            this.gbSlaveMode.Location = new System.Drawing.Point(7, 91);
            this.gbSlaveMode.Margin = new System.Windows.Forms.Padding(4);
            this.gbSlaveMode.Name = "gbSlaveMode";
            this.gbSlaveMode.Padding = new System.Windows.Forms.Padding(5, 4, 4, 4);
            this.gbSlaveMode.Size = new System.Drawing.Size(135, 56);
            this.gbSlaveMode.TabIndex = 37;
            this.gbSlaveMode.TabStop = false;
            this.gbSlaveMode.Text = "Slave Mode";
            // 
            // gbPowerMeter
            // 
            this.gbPowerMeter.BorderColor = System.Drawing.Color.Black;
            this.gbPowerMeter.BorderRadius = 5F;
            this.gbPowerMeter.BorderWidth = 2;
            this.gbPowerMeter.Controls.Add(this.ddlPowerMeter);
            this.gbPowerMeter.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbPowerMeter.LabelIndent = 10;
            this.gbPowerMeter.Location = new System.Drawing.Point(836, 13);
            this.gbPowerMeter.Margin = new System.Windows.Forms.Padding(4);
            this.gbPowerMeter.Name = "gbPowerMeter";
            this.gbPowerMeter.Padding = new System.Windows.Forms.Padding(5, 4, 4, 4);
            this.gbPowerMeter.Size = new System.Drawing.Size(175, 56);
            this.gbPowerMeter.TabIndex = 38;
            this.gbPowerMeter.TabStop = false;
            this.gbPowerMeter.Text = "Power Meter";
            // 
            // ddlPowerMeter
            // 
            this.ddlPowerMeter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlPowerMeter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlPowerMeter.DropDownWidth = 320;
            this.ddlPowerMeter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ddlPowerMeter.FormattingEnabled = true;
            this.ddlPowerMeter.Items.AddRange(new object[] {
            "0 - None",
            "1 - Shark 100",
            "2 - AcuVim2",
            "3 - Shark 200"});
            this.ddlPowerMeter.Location = new System.Drawing.Point(5, 24);
            this.ddlPowerMeter.Name = "ddlPowerMeter";
            this.ddlPowerMeter.Size = new System.Drawing.Size(166, 26);
            this.ddlPowerMeter.TabIndex = 0;
            this.ddlPowerMeter.SelectedIndexChanged += new System.EventHandler(this.ddlPowerMeter_SelectedIndexChanged);
            // 
            // gbCoilTimings
            // 
            this.gbCoilTimings.BorderColor = System.Drawing.Color.Black;
            this.gbCoilTimings.BorderRadius = 5F;
            this.gbCoilTimings.BorderWidth = 2;
            this.gbCoilTimings.Controls.Add(this.gbZone2MS_On);
            this.gbCoilTimings.Controls.Add(this.gbZone1MS_On);
            this.gbCoilTimings.Controls.Add(this.gbZoneCoilCount);
            this.gbCoilTimings.Controls.Add(this.gbZone1MS_Off);
            this.gbCoilTimings.Controls.Add(this.gbZone2MS_Off);
            this.gbCoilTimings.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.gbCoilTimings.LabelIndent = 10;
            this.gbCoilTimings.Location = new System.Drawing.Point(3, 10);
            this.gbCoilTimings.Name = "gbCoilTimings";
            this.gbCoilTimings.Size = new System.Drawing.Size(244, 202);
            this.gbCoilTimings.TabIndex = 39;
            this.gbCoilTimings.TabStop = false;
            this.gbCoilTimings.Text = "Timings in milliseconds";
            // 
            // gbZone2MS_On
            // 
            this.gbZone2MS_On.BorderColor = System.Drawing.Color.Black;
            this.gbZone2MS_On.BorderRadius = 5F;
            this.gbZone2MS_On.BorderWidth = 2;
            this.gbZone2MS_On.Controls.Add(this.tbZone2MS_On);
            this.gbZone2MS_On.Font = new System.Drawing.Font("Verdana", 12F);
            this.gbZone2MS_On.LabelIndent = 10;
            this.gbZone2MS_On.Location = new System.Drawing.Point(123, 146);
            this.gbZone2MS_On.Name = "gbZone2MS_On";
            this.gbZone2MS_On.Size = new System.Drawing.Size(110, 50);
            this.gbZone2MS_On.TabIndex = 40;
            this.gbZone2MS_On.TabStop = false;
            this.gbZone2MS_On.Text = "Zone2 On";
            // 
            // tbZone2MS_On
            // 
            this.tbZone2MS_On.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZone2MS_On.BackColor = System.Drawing.Color.White;
            this.tbZone2MS_On.Location = new System.Drawing.Point(6, 19);
            this.tbZone2MS_On.Name = "tbZone2MS_On";
            this.tbZone2MS_On.ReadOnly = true;
            this.tbZone2MS_On.Size = new System.Drawing.Size(99, 27);
            this.tbZone2MS_On.TabIndex = 0;
            this.tbZone2MS_On.TextChanged += new System.EventHandler(this.tbZone2MS_On_TextChanged);
            // 
            // gbZone1MS_On
            // 
            this.gbZone1MS_On.BorderColor = System.Drawing.Color.Black;
            this.gbZone1MS_On.BorderRadius = 5F;
            this.gbZone1MS_On.BorderWidth = 2;
            this.gbZone1MS_On.Controls.Add(this.tbZone1MS_On);
            this.gbZone1MS_On.Font = new System.Drawing.Font("Verdana", 12F);
            this.gbZone1MS_On.LabelIndent = 10;
            this.gbZone1MS_On.Location = new System.Drawing.Point(122, 26);
            this.gbZone1MS_On.Name = "gbZone1MS_On";
            this.gbZone1MS_On.Size = new System.Drawing.Size(110, 50);
            this.gbZone1MS_On.TabIndex = 39;
            this.gbZone1MS_On.TabStop = false;
            this.gbZone1MS_On.Text = "Zone1 On";
            // 
            // tbZone1MS_On
            // 
            this.tbZone1MS_On.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZone1MS_On.BackColor = System.Drawing.Color.White;
            this.tbZone1MS_On.Location = new System.Drawing.Point(6, 19);
            this.tbZone1MS_On.Name = "tbZone1MS_On";
            this.tbZone1MS_On.ReadOnly = true;
            this.tbZone1MS_On.Size = new System.Drawing.Size(99, 27);
            this.tbZone1MS_On.TabIndex = 0;
            this.tbZone1MS_On.TextChanged += new System.EventHandler(this.tbZone1MS_On_TextChanged);
            // 
            // gbZoneCoilCount
            // 
            this.gbZoneCoilCount.BorderColor = System.Drawing.Color.Black;
            this.gbZoneCoilCount.BorderRadius = 5F;
            this.gbZoneCoilCount.BorderWidth = 2;
            this.gbZoneCoilCount.Controls.Add(this.ddlZoneCoilCount);
            this.gbZoneCoilCount.Font = new System.Drawing.Font("Verdana", 12F);
            this.gbZoneCoilCount.LabelIndent = 10;
            this.gbZoneCoilCount.Location = new System.Drawing.Point(7, 83);
            this.gbZoneCoilCount.Margin = new System.Windows.Forms.Padding(4);
            this.gbZoneCoilCount.Name = "gbZoneCoilCount";
            this.gbZoneCoilCount.Padding = new System.Windows.Forms.Padding(5, 4, 4, 4);
            this.gbZoneCoilCount.Size = new System.Drawing.Size(225, 56);
            this.gbZoneCoilCount.TabIndex = 38;
            this.gbZoneCoilCount.TabStop = false;
            this.gbZoneCoilCount.Text = "Last Zone1 Relay";
            // 
            // ddlZoneCoilCount
            // 
            this.ddlZoneCoilCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlZoneCoilCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlZoneCoilCount.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ddlZoneCoilCount.FormattingEnabled = true;
            this.ddlZoneCoilCount.Items.AddRange(new object[] {
            "None",
            "Relay01",
            "Relay02",
            "Relay03",
            "Relay04",
            "Relay05",
            "Relay06",
            "Relay07",
            "Relay08",
            "Relay09",
            "Relay10",
            "Relay11",
            "Relay12",
            "Relay13",
            "Relay14",
            "Relay15",
            "Relay16"});
            this.ddlZoneCoilCount.Location = new System.Drawing.Point(5, 24);
            this.ddlZoneCoilCount.Name = "ddlZoneCoilCount";
            this.ddlZoneCoilCount.Size = new System.Drawing.Size(216, 26);
            this.ddlZoneCoilCount.TabIndex = 0;
            this.ddlZoneCoilCount.SelectedIndexChanged += new System.EventHandler(this.ddlZoneCoilCount_SelectedIndexChanged);
            // 
            // gbZone1MS_Off
            // 
            this.gbZone1MS_Off.BorderColor = System.Drawing.Color.Black;
            this.gbZone1MS_Off.BorderRadius = 5F;
            this.gbZone1MS_Off.BorderWidth = 2;
            this.gbZone1MS_Off.Controls.Add(this.tbZone1MS_Off);
            this.gbZone1MS_Off.Font = new System.Drawing.Font("Verdana", 12F);
            this.gbZone1MS_Off.LabelIndent = 10;
            this.gbZone1MS_Off.Location = new System.Drawing.Point(6, 26);
            this.gbZone1MS_Off.Name = "gbZone1MS_Off";
            this.gbZone1MS_Off.Size = new System.Drawing.Size(110, 50);
            this.gbZone1MS_Off.TabIndex = 13;
            this.gbZone1MS_Off.TabStop = false;
            this.gbZone1MS_Off.Text = "Zone1 Off";
            // 
            // tbZone1MS_Off
            // 
            this.tbZone1MS_Off.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZone1MS_Off.BackColor = System.Drawing.Color.White;
            this.tbZone1MS_Off.Location = new System.Drawing.Point(6, 19);
            this.tbZone1MS_Off.Name = "tbZone1MS_Off";
            this.tbZone1MS_Off.ReadOnly = true;
            this.tbZone1MS_Off.Size = new System.Drawing.Size(99, 27);
            this.tbZone1MS_Off.TabIndex = 0;
            this.tbZone1MS_Off.TextChanged += new System.EventHandler(this.tbZone1MS_Off_TextChanged);
            // 
            // gbZone2MS_Off
            // 
            this.gbZone2MS_Off.BorderColor = System.Drawing.Color.Black;
            this.gbZone2MS_Off.BorderRadius = 5F;
            this.gbZone2MS_Off.BorderWidth = 2;
            this.gbZone2MS_Off.Controls.Add(this.tbZone2MS_Off);
            this.gbZone2MS_Off.Font = new System.Drawing.Font("Verdana", 12F);
            this.gbZone2MS_Off.LabelIndent = 10;
            this.gbZone2MS_Off.Location = new System.Drawing.Point(7, 146);
            this.gbZone2MS_Off.Name = "gbZone2MS_Off";
            this.gbZone2MS_Off.Size = new System.Drawing.Size(110, 50);
            this.gbZone2MS_Off.TabIndex = 14;
            this.gbZone2MS_Off.TabStop = false;
            this.gbZone2MS_Off.Text = "Zone2 Off";
            // 
            // tbZone2MS_Off
            // 
            this.tbZone2MS_Off.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZone2MS_Off.BackColor = System.Drawing.Color.White;
            this.tbZone2MS_Off.Location = new System.Drawing.Point(6, 19);
            this.tbZone2MS_Off.Name = "tbZone2MS_Off";
            this.tbZone2MS_Off.ReadOnly = true;
            this.tbZone2MS_Off.Size = new System.Drawing.Size(99, 27);
            this.tbZone2MS_Off.TabIndex = 0;
            this.tbZone2MS_Off.TextChanged += new System.EventHandler(this.tbZone2MS_Off_TextChanged);
            // 
            // gbSlaveSettings
            // 
            this.gbSlaveSettings.BorderColor = System.Drawing.Color.Black;
            this.gbSlaveSettings.BorderRadius = 5F;
            this.gbSlaveSettings.BorderWidth = 2;
            this.gbSlaveSettings.Controls.Add(this.gbChildSerialNumber);
            this.gbSlaveSettings.Controls.Add(this.gbSlaveMode);
            this.gbSlaveSettings.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.gbSlaveSettings.LabelIndent = 10;
            this.gbSlaveSettings.Location = new System.Drawing.Point(428, 10);
            this.gbSlaveSettings.Name = "gbSlaveSettings";
            this.gbSlaveSettings.Size = new System.Drawing.Size(225, 154);
            this.gbSlaveSettings.TabIndex = 40;
            this.gbSlaveSettings.TabStop = false;
            // 
            // colorTabControl1
            // 
            this.colorTabControl1.Controls.Add(this.tabSwitches);
            this.colorTabControl1.Controls.Add(this.tabOther);
            this.colorTabControl1.Controls.Add(this.tabCoilTimings);
            this.colorTabControl1.Controls.Add(this.tabSensors);
            this.colorTabControl1.Controls.Add(this.tabAlarmConfig);
            this.colorTabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.colorTabControl1.Location = new System.Drawing.Point(349, 155);
            this.colorTabControl1.Name = "colorTabControl1";
            this.colorTabControl1.SelectedIndex = 0;
            this.colorTabControl1.Size = new System.Drawing.Size(666, 359);
            this.colorTabControl1.TabHeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.colorTabControl1.TabHeaderForeColor = System.Drawing.Color.Black;
            this.colorTabControl1.TabHeaderSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.colorTabControl1.TabHeaderSelectedForeColor = System.Drawing.Color.Black;
            this.colorTabControl1.TabIndex = 41;
            this.colorTabControl1.TabPageBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            // 
            // tabSwitches
            // 
            this.tabSwitches.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabSwitches.Controls.Add(this.gbSwitchSettings);
            this.tabSwitches.Controls.Add(this.lblModelInfo);
            this.tabSwitches.Location = new System.Drawing.Point(4, 27);
            this.tabSwitches.Name = "tabSwitches";
            this.tabSwitches.Padding = new System.Windows.Forms.Padding(3);
            this.tabSwitches.Size = new System.Drawing.Size(658, 328);
            this.tabSwitches.TabIndex = 0;
            this.tabSwitches.Text = "Switch Settings ";
            // 
            // tabOther
            // 
            this.tabOther.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabOther.Controls.Add(this.gbCANBus);
            this.tabOther.Controls.Add(this.gbAlarmControl);
            this.tabOther.Controls.Add(this.gbHiddenFields);
            this.tabOther.Controls.Add(this.gbMaxCurrentValue);
            this.tabOther.Controls.Add(this.gbSerialPort);
            this.tabOther.Controls.Add(this.gbLogInterval);
            this.tabOther.Location = new System.Drawing.Point(4, 27);
            this.tabOther.Name = "tabOther";
            this.tabOther.Padding = new System.Windows.Forms.Padding(3);
            this.tabOther.Size = new System.Drawing.Size(658, 328);
            this.tabOther.TabIndex = 1;
            this.tabOther.Text = "Other Settings ";
            // 
            // gbCANBus
            // 
            this.gbCANBus.BorderColor = System.Drawing.Color.Black;
            this.gbCANBus.BorderRadius = 5F;
            this.gbCANBus.BorderWidth = 2;
            this.gbCANBus.Controls.Add(this.lblCANBusNodeID);
            this.gbCANBus.Controls.Add(this.lblCANBusBaudRate);
            this.gbCANBus.Controls.Add(this.ddlBaudRate_COMB);
            this.gbCANBus.Enabled = false;
            this.gbCANBus.LabelIndent = 10;
            this.gbCANBus.Location = new System.Drawing.Point(428, 6);
            this.gbCANBus.Name = "gbCANBus";
            this.gbCANBus.Size = new System.Drawing.Size(225, 99);
            this.gbCANBus.TabIndex = 1;
            this.gbCANBus.TabStop = false;
            this.gbCANBus.Text = "Gateway CAN Bus";
            // 
            // lblCANBusNodeID
            // 
            this.lblCANBusNodeID.AutoSize = true;
            this.lblCANBusNodeID.Location = new System.Drawing.Point(12, 40);
            this.lblCANBusNodeID.Name = "lblCANBusNodeID";
            this.lblCANBusNodeID.Size = new System.Drawing.Size(75, 18);
            this.lblCANBusNodeID.TabIndex = 22;
            this.lblCANBusNodeID.Text = "Node ID";
            // 
            // lblCANBusBaudRate
            // 
            this.lblCANBusBaudRate.AutoSize = true;
            this.lblCANBusBaudRate.Location = new System.Drawing.Point(13, 62);
            this.lblCANBusBaudRate.Name = "lblCANBusBaudRate";
            this.lblCANBusBaudRate.Size = new System.Drawing.Size(93, 18);
            this.lblCANBusBaudRate.TabIndex = 21;
            this.lblCANBusBaudRate.Text = "Baud Rate";
            // 
            // ddlBaudRate_COMB
            // 
            this.ddlBaudRate_COMB.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ddlBaudRate_COMB.FormattingEnabled = true;
            this.ddlBaudRate_COMB.Location = new System.Drawing.Point(112, 62);
            this.ddlBaudRate_COMB.Name = "ddlBaudRate_COMB";
            this.ddlBaudRate_COMB.Size = new System.Drawing.Size(107, 26);
            this.ddlBaudRate_COMB.TabIndex = 20;
            // 
            // gbAlarmControl
            // 
            this.gbAlarmControl.BorderColor = System.Drawing.Color.Black;
            this.gbAlarmControl.BorderRadius = 5F;
            this.gbAlarmControl.BorderWidth = 2;
            this.gbAlarmControl.Controls.Add(this.cbAlarmsDontReturnLoad);
            this.gbAlarmControl.LabelIndent = 10;
            this.gbAlarmControl.Location = new System.Drawing.Point(233, 6);
            this.gbAlarmControl.Name = "gbAlarmControl";
            this.gbAlarmControl.Size = new System.Drawing.Size(188, 78);
            this.gbAlarmControl.TabIndex = 44;
            this.gbAlarmControl.TabStop = false;
            this.gbAlarmControl.Text = "Alarm Control";
            // 
            // cbAlarmsDontReturnLoad
            // 
            this.cbAlarmsDontReturnLoad.Location = new System.Drawing.Point(6, 23);
            this.cbAlarmsDontReturnLoad.Name = "cbAlarmsDontReturnLoad";
            this.cbAlarmsDontReturnLoad.Size = new System.Drawing.Size(151, 49);
            this.cbAlarmsDontReturnLoad.TabIndex = 0;
            this.cbAlarmsDontReturnLoad.Text = "Alarms don\'t return load";
            this.cbAlarmsDontReturnLoad.UseVisualStyleBackColor = true;
            // 
            // gbHiddenFields
            // 
            this.gbHiddenFields.BorderColor = System.Drawing.Color.Black;
            this.gbHiddenFields.BorderRadius = 5F;
            this.gbHiddenFields.BorderWidth = 2;
            this.gbHiddenFields.Controls.Add(this.lblOverPowerPercent);
            this.gbHiddenFields.Controls.Add(this.tbOverPowerPercent);
            this.gbHiddenFields.Controls.Add(this.lblOverVoltPercent);
            this.gbHiddenFields.Controls.Add(this.tbOverVoltPercent);
            this.gbHiddenFields.Controls.Add(this.lblKWLimit);
            this.gbHiddenFields.Controls.Add(this.tbKWLimt);
            this.gbHiddenFields.Enabled = false;
            this.gbHiddenFields.LabelIndent = 10;
            this.gbHiddenFields.Location = new System.Drawing.Point(427, 166);
            this.gbHiddenFields.Name = "gbHiddenFields";
            this.gbHiddenFields.Size = new System.Drawing.Size(225, 156);
            this.gbHiddenFields.TabIndex = 43;
            this.gbHiddenFields.TabStop = false;
            this.gbHiddenFields.Text = "Other Values";
            // 
            // lblOverPowerPercent
            // 
            this.lblOverPowerPercent.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOverPowerPercent.Location = new System.Drawing.Point(112, 92);
            this.lblOverPowerPercent.Name = "lblOverPowerPercent";
            this.lblOverPowerPercent.Size = new System.Drawing.Size(107, 27);
            this.lblOverPowerPercent.TabIndex = 31;
            this.lblOverPowerPercent.Text = "OverPower %";
            this.lblOverPowerPercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbOverPowerPercent
            // 
            this.tbOverPowerPercent.BackColor = System.Drawing.Color.White;
            this.tbOverPowerPercent.Location = new System.Drawing.Point(7, 92);
            this.tbOverPowerPercent.Name = "tbOverPowerPercent";
            this.tbOverPowerPercent.ReadOnly = true;
            this.tbOverPowerPercent.Size = new System.Drawing.Size(99, 27);
            this.tbOverPowerPercent.TabIndex = 30;
            // 
            // lblOverVoltPercent
            // 
            this.lblOverVoltPercent.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOverVoltPercent.Location = new System.Drawing.Point(112, 26);
            this.lblOverVoltPercent.Name = "lblOverVoltPercent";
            this.lblOverVoltPercent.Size = new System.Drawing.Size(107, 27);
            this.lblOverVoltPercent.TabIndex = 29;
            this.lblOverVoltPercent.Text = "OverVolt %";
            this.lblOverVoltPercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbOverVoltPercent
            // 
            this.tbOverVoltPercent.BackColor = System.Drawing.Color.White;
            this.tbOverVoltPercent.Location = new System.Drawing.Point(7, 26);
            this.tbOverVoltPercent.Name = "tbOverVoltPercent";
            this.tbOverVoltPercent.ReadOnly = true;
            this.tbOverVoltPercent.Size = new System.Drawing.Size(99, 27);
            this.tbOverVoltPercent.TabIndex = 28;
            // 
            // lblKWLimit
            // 
            this.lblKWLimit.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblKWLimit.Location = new System.Drawing.Point(113, 59);
            this.lblKWLimit.Name = "lblKWLimit";
            this.lblKWLimit.Size = new System.Drawing.Size(106, 27);
            this.lblKWLimit.TabIndex = 27;
            this.lblKWLimit.Text = "KW Limit";
            this.lblKWLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbKWLimt
            // 
            this.tbKWLimt.BackColor = System.Drawing.Color.White;
            this.tbKWLimt.Location = new System.Drawing.Point(7, 59);
            this.tbKWLimt.Name = "tbKWLimt";
            this.tbKWLimt.ReadOnly = true;
            this.tbKWLimt.Size = new System.Drawing.Size(100, 27);
            this.tbKWLimt.TabIndex = 26;
            // 
            // gbMaxCurrentValue
            // 
            this.gbMaxCurrentValue.BorderColor = System.Drawing.Color.Black;
            this.gbMaxCurrentValue.BorderRadius = 5F;
            this.gbMaxCurrentValue.BorderWidth = 2;
            this.gbMaxCurrentValue.Controls.Add(this.lblMaxCurrentValue);
            this.gbMaxCurrentValue.Controls.Add(this.tbMaxCurrentValue);
            this.gbMaxCurrentValue.LabelIndent = 10;
            this.gbMaxCurrentValue.Location = new System.Drawing.Point(6, 68);
            this.gbMaxCurrentValue.Name = "gbMaxCurrentValue";
            this.gbMaxCurrentValue.Size = new System.Drawing.Size(193, 56);
            this.gbMaxCurrentValue.TabIndex = 42;
            this.gbMaxCurrentValue.TabStop = false;
            this.gbMaxCurrentValue.Text = "Max Current Value";
            // 
            // lblMaxCurrentValue
            // 
            this.lblMaxCurrentValue.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxCurrentValue.Location = new System.Drawing.Point(138, 23);
            this.lblMaxCurrentValue.Name = "lblMaxCurrentValue";
            this.lblMaxCurrentValue.Size = new System.Drawing.Size(49, 27);
            this.lblMaxCurrentValue.TabIndex = 27;
            this.lblMaxCurrentValue.Text = "Amps";
            this.lblMaxCurrentValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMaxCurrentValue
            // 
            this.tbMaxCurrentValue.BackColor = System.Drawing.Color.White;
            this.tbMaxCurrentValue.Location = new System.Drawing.Point(6, 23);
            this.tbMaxCurrentValue.Name = "tbMaxCurrentValue";
            this.tbMaxCurrentValue.ReadOnly = true;
            this.tbMaxCurrentValue.Size = new System.Drawing.Size(126, 27);
            this.tbMaxCurrentValue.TabIndex = 26;
            this.tbMaxCurrentValue.TextChanged += new System.EventHandler(this.tbMaxCurrentValue_TextChanged);
            // 
            // gbSerialPort
            // 
            this.gbSerialPort.BorderColor = System.Drawing.Color.Black;
            this.gbSerialPort.BorderRadius = 5F;
            this.gbSerialPort.BorderWidth = 2;
            this.gbSerialPort.Controls.Add(this.gbUARTStopBits);
            this.gbSerialPort.Controls.Add(this.gbUARTBaudRate);
            this.gbSerialPort.LabelIndent = 10;
            this.gbSerialPort.Location = new System.Drawing.Point(6, 130);
            this.gbSerialPort.Name = "gbSerialPort";
            this.gbSerialPort.Size = new System.Drawing.Size(225, 164);
            this.gbSerialPort.TabIndex = 0;
            this.gbSerialPort.TabStop = false;
            this.gbSerialPort.Text = "Serial Port";
            // 
            // gbUARTStopBits
            // 
            this.gbUARTStopBits.BorderColor = System.Drawing.Color.Black;
            this.gbUARTStopBits.BorderRadius = 5F;
            this.gbUARTStopBits.BorderWidth = 2;
            this.gbUARTStopBits.Controls.Add(this.ddlStopBits_COMA);
            this.gbUARTStopBits.LabelIndent = 10;
            this.gbUARTStopBits.Location = new System.Drawing.Point(6, 92);
            this.gbUARTStopBits.Name = "gbUARTStopBits";
            this.gbUARTStopBits.Padding = new System.Windows.Forms.Padding(5, 4, 4, 4);
            this.gbUARTStopBits.Size = new System.Drawing.Size(200, 60);
            this.gbUARTStopBits.TabIndex = 3;
            this.gbUARTStopBits.TabStop = false;
            this.gbUARTStopBits.Text = "Stop Bits";
            // 
            // ddlStopBits_COMA
            // 
            this.ddlStopBits_COMA.BackColor = System.Drawing.Color.White;
            this.ddlStopBits_COMA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlStopBits_COMA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlStopBits_COMA.DropDownWidth = 300;
            this.ddlStopBits_COMA.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ddlStopBits_COMA.FormattingEnabled = true;
            this.ddlStopBits_COMA.Items.AddRange(new object[] {
            "One",
            "Two"});
            this.ddlStopBits_COMA.Location = new System.Drawing.Point(5, 24);
            this.ddlStopBits_COMA.Name = "ddlStopBits_COMA";
            this.ddlStopBits_COMA.Size = new System.Drawing.Size(191, 26);
            this.ddlStopBits_COMA.TabIndex = 15;
            this.ddlStopBits_COMA.SelectedIndexChanged += new System.EventHandler(this.ddlStopBits_COMA_SelectedIndexChanged);
            // 
            // gbUARTBaudRate
            // 
            this.gbUARTBaudRate.BorderColor = System.Drawing.Color.Black;
            this.gbUARTBaudRate.BorderRadius = 5F;
            this.gbUARTBaudRate.BorderWidth = 2;
            this.gbUARTBaudRate.Controls.Add(this.ddlBaudRate_COMA);
            this.gbUARTBaudRate.LabelIndent = 10;
            this.gbUARTBaudRate.Location = new System.Drawing.Point(6, 26);
            this.gbUARTBaudRate.Name = "gbUARTBaudRate";
            this.gbUARTBaudRate.Padding = new System.Windows.Forms.Padding(5, 4, 4, 4);
            this.gbUARTBaudRate.Size = new System.Drawing.Size(200, 60);
            this.gbUARTBaudRate.TabIndex = 2;
            this.gbUARTBaudRate.TabStop = false;
            this.gbUARTBaudRate.Text = "Baud Rate";
            // 
            // ddlBaudRate_COMA
            // 
            this.ddlBaudRate_COMA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlBaudRate_COMA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlBaudRate_COMA.DropDownWidth = 300;
            this.ddlBaudRate_COMA.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ddlBaudRate_COMA.FormattingEnabled = true;
            this.ddlBaudRate_COMA.Location = new System.Drawing.Point(5, 24);
            this.ddlBaudRate_COMA.Name = "ddlBaudRate_COMA";
            this.ddlBaudRate_COMA.Size = new System.Drawing.Size(191, 26);
            this.ddlBaudRate_COMA.TabIndex = 20;
            this.ddlBaudRate_COMA.SelectedIndexChanged += new System.EventHandler(this.ddlBaudRate_COMA_SelectedIndexChanged);
            // 
            // gbLogInterval
            // 
            this.gbLogInterval.BorderColor = System.Drawing.Color.Black;
            this.gbLogInterval.BorderRadius = 5F;
            this.gbLogInterval.BorderWidth = 2;
            this.gbLogInterval.Controls.Add(this.lblLogIntervalTime);
            this.gbLogInterval.Controls.Add(this.tbLogIntervalSeconds);
            this.gbLogInterval.LabelIndent = 10;
            this.gbLogInterval.Location = new System.Drawing.Point(6, 6);
            this.gbLogInterval.Name = "gbLogInterval";
            this.gbLogInterval.Size = new System.Drawing.Size(221, 56);
            this.gbLogInterval.TabIndex = 41;
            this.gbLogInterval.TabStop = false;
            this.gbLogInterval.Text = "Meter Log Interval";
            // 
            // lblLogIntervalTime
            // 
            this.lblLogIntervalTime.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogIntervalTime.Location = new System.Drawing.Point(100, 23);
            this.lblLogIntervalTime.Name = "lblLogIntervalTime";
            this.lblLogIntervalTime.Size = new System.Drawing.Size(104, 27);
            this.lblLogIntervalTime.TabIndex = 27;
            this.lblLogIntervalTime.Text = "0h0m0s";
            this.lblLogIntervalTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbLogIntervalSeconds
            // 
            this.tbLogIntervalSeconds.BackColor = System.Drawing.Color.White;
            this.tbLogIntervalSeconds.Location = new System.Drawing.Point(6, 23);
            this.tbLogIntervalSeconds.Name = "tbLogIntervalSeconds";
            this.tbLogIntervalSeconds.ReadOnly = true;
            this.tbLogIntervalSeconds.Size = new System.Drawing.Size(88, 27);
            this.tbLogIntervalSeconds.TabIndex = 26;
            this.tbLogIntervalSeconds.TextChanged += new System.EventHandler(this.tbLogIntervalSeconds_TextChanged);
            // 
            // tabCoilTimings
            // 
            this.tabCoilTimings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabCoilTimings.Controls.Add(this.gbCoilTimings);
            this.tabCoilTimings.Controls.Add(this.gbSlaveSettings);
            this.tabCoilTimings.Location = new System.Drawing.Point(4, 27);
            this.tabCoilTimings.Name = "tabCoilTimings";
            this.tabCoilTimings.Size = new System.Drawing.Size(658, 328);
            this.tabCoilTimings.TabIndex = 2;
            this.tabCoilTimings.Text = "Coil Timings ";
            // 
            // tabSensors
            // 
            this.tabSensors.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabSensors.Controls.Add(this.btSensorsDefaultLC20_720KW);
            this.tabSensors.Controls.Add(this.btSensorsDefaultLC35);
            this.tabSensors.Controls.Add(this.btSensorsRefreshConfig);
            this.tabSensors.Controls.Add(this.lblSensorsDifferenceState);
            this.tabSensors.Controls.Add(this.btSensorsDefaultLC20);
            this.tabSensors.Controls.Add(this.tvSensors);
            this.tabSensors.Controls.Add(this.btSensorsEditConfigItem);
            this.tabSensors.Controls.Add(this.tbSensorConfigItemDetail);
            this.tabSensors.Location = new System.Drawing.Point(4, 27);
            this.tabSensors.Name = "tabSensors";
            this.tabSensors.Padding = new System.Windows.Forms.Padding(3);
            this.tabSensors.Size = new System.Drawing.Size(658, 328);
            this.tabSensors.TabIndex = 4;
            this.tabSensors.Text = "Sensors ";
            // 
            // btSensorsDefaultLC20_720KW
            // 
            this.btSensorsDefaultLC20_720KW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSensorsDefaultLC20_720KW.Location = new System.Drawing.Point(103, 272);
            this.btSensorsDefaultLC20_720KW.Margin = new System.Windows.Forms.Padding(0);
            this.btSensorsDefaultLC20_720KW.Name = "btSensorsDefaultLC20_720KW";
            this.btSensorsDefaultLC20_720KW.Size = new System.Drawing.Size(100, 50);
            this.btSensorsDefaultLC20_720KW.TabIndex = 14;
            this.btSensorsDefaultLC20_720KW.Text = "LC20 720KW";
            this.btSensorsDefaultLC20_720KW.UseVisualStyleBackColor = true;
            this.btSensorsDefaultLC20_720KW.Click += new System.EventHandler(this.btSensorsDefaultLC20_720KW_Click);
            // 
            // btSensorsDefaultLC35
            // 
            this.btSensorsDefaultLC35.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSensorsDefaultLC35.Location = new System.Drawing.Point(252, 272);
            this.btSensorsDefaultLC35.Margin = new System.Windows.Forms.Padding(0);
            this.btSensorsDefaultLC35.Name = "btSensorsDefaultLC35";
            this.btSensorsDefaultLC35.Size = new System.Drawing.Size(100, 50);
            this.btSensorsDefaultLC35.TabIndex = 13;
            this.btSensorsDefaultLC35.Text = "LC35";
            this.btSensorsDefaultLC35.UseVisualStyleBackColor = true;
            this.btSensorsDefaultLC35.Click += new System.EventHandler(this.btSensorsDefaultLC35_Click);
            // 
            // btSensorsRefreshConfig
            // 
            this.btSensorsRefreshConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSensorsRefreshConfig.Location = new System.Drawing.Point(352, 272);
            this.btSensorsRefreshConfig.Margin = new System.Windows.Forms.Padding(0);
            this.btSensorsRefreshConfig.Name = "btSensorsRefreshConfig";
            this.btSensorsRefreshConfig.Size = new System.Drawing.Size(100, 50);
            this.btSensorsRefreshConfig.TabIndex = 12;
            this.btSensorsRefreshConfig.Text = "ReGet Config";
            this.btSensorsRefreshConfig.UseVisualStyleBackColor = true;
            this.btSensorsRefreshConfig.Click += new System.EventHandler(this.btSensorsRefreshConfig_Click);
            // 
            // lblSensorsDifferenceState
            // 
            this.lblSensorsDifferenceState.BackColor = System.Drawing.Color.Lime;
            this.lblSensorsDifferenceState.Location = new System.Drawing.Point(553, 272);
            this.lblSensorsDifferenceState.Name = "lblSensorsDifferenceState";
            this.lblSensorsDifferenceState.Size = new System.Drawing.Size(99, 18);
            this.lblSensorsDifferenceState.TabIndex = 11;
            this.lblSensorsDifferenceState.Text = "MODIFIED";
            this.lblSensorsDifferenceState.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSensorsDifferenceState.Visible = false;
            // 
            // btSensorsDefaultLC20
            // 
            this.btSensorsDefaultLC20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSensorsDefaultLC20.Location = new System.Drawing.Point(3, 272);
            this.btSensorsDefaultLC20.Margin = new System.Windows.Forms.Padding(0);
            this.btSensorsDefaultLC20.Name = "btSensorsDefaultLC20";
            this.btSensorsDefaultLC20.Size = new System.Drawing.Size(100, 50);
            this.btSensorsDefaultLC20.TabIndex = 9;
            this.btSensorsDefaultLC20.Text = "LC20 500KW";
            this.btSensorsDefaultLC20.UseVisualStyleBackColor = true;
            this.btSensorsDefaultLC20.Click += new System.EventHandler(this.btSensorsDefaultLC20_Click);
            // 
            // tvSensors
            // 
            this.tvSensors.HideSelection = false;
            this.tvSensors.Location = new System.Drawing.Point(3, 3);
            this.tvSensors.Name = "tvSensors";
            treeNode1.Name = "nodeSensor";
            treeNode1.Text = "Sensors";
            this.tvSensors.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tvSensors.Size = new System.Drawing.Size(423, 266);
            this.tvSensors.TabIndex = 0;
            this.tvSensors.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvSensors_BeforeSelect);
            this.tvSensors.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvSensors_AfterSelect);
            this.tvSensors.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvSensors_MouseDoubleClick);
            // 
            // btSensorsEditConfigItem
            // 
            this.btSensorsEditConfigItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSensorsEditConfigItem.Location = new System.Drawing.Point(432, 178);
            this.btSensorsEditConfigItem.Name = "btSensorsEditConfigItem";
            this.btSensorsEditConfigItem.Size = new System.Drawing.Size(100, 50);
            this.btSensorsEditConfigItem.TabIndex = 6;
            this.btSensorsEditConfigItem.Text = "Edit Sensor";
            this.btSensorsEditConfigItem.UseVisualStyleBackColor = true;
            this.btSensorsEditConfigItem.Click += new System.EventHandler(this.btSensorsEditConfigItem_Click);
            // 
            // tbSensorConfigItemDetail
            // 
            this.tbSensorConfigItemDetail.Font = new System.Drawing.Font("Verdana", 10F);
            this.tbSensorConfigItemDetail.Location = new System.Drawing.Point(432, 3);
            this.tbSensorConfigItemDetail.Multiline = true;
            this.tbSensorConfigItemDetail.Name = "tbSensorConfigItemDetail";
            this.tbSensorConfigItemDetail.Size = new System.Drawing.Size(226, 169);
            this.tbSensorConfigItemDetail.TabIndex = 1;
            // 
            // tabAlarmConfig
            // 
            this.tabAlarmConfig.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(214)))), ((int)(((byte)(239)))));
            this.tabAlarmConfig.Controls.Add(this.lblAlarm4Info);
            this.tabAlarmConfig.Controls.Add(this.lblAlarm2Info);
            this.tabAlarmConfig.Controls.Add(this.lblAlarmsDifferenceState);
            this.tabAlarmConfig.Controls.Add(this.gbAlarm4);
            this.tabAlarmConfig.Controls.Add(this.gbAlarm3);
            this.tabAlarmConfig.Controls.Add(this.gbAlarm2);
            this.tabAlarmConfig.Controls.Add(this.gbAlarm1);
            this.tabAlarmConfig.Location = new System.Drawing.Point(4, 27);
            this.tabAlarmConfig.Name = "tabAlarmConfig";
            this.tabAlarmConfig.Padding = new System.Windows.Forms.Padding(3);
            this.tabAlarmConfig.Size = new System.Drawing.Size(658, 328);
            this.tabAlarmConfig.TabIndex = 5;
            this.tabAlarmConfig.Text = "Alarms   ";
            // 
            // lblAlarm4Info
            // 
            this.lblAlarm4Info.Location = new System.Drawing.Point(383, 164);
            this.lblAlarm4Info.Name = "lblAlarm4Info";
            this.lblAlarm4Info.Size = new System.Drawing.Size(271, 75);
            this.lblAlarm4Info.TabIndex = 14;
            this.lblAlarm4Info.Text = "<= Needs to be \"None\" for 240/480 Sense";
            this.lblAlarm4Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAlarm2Info
            // 
            this.lblAlarm2Info.Location = new System.Drawing.Point(381, 6);
            this.lblAlarm2Info.Name = "lblAlarm2Info";
            this.lblAlarm2Info.Size = new System.Drawing.Size(271, 75);
            this.lblAlarm2Info.TabIndex = 13;
            this.lblAlarm2Info.Text = "<= Needs to be \"MotorOverload\" to power blowers";
            this.lblAlarm2Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAlarmsDifferenceState
            // 
            this.lblAlarmsDifferenceState.BackColor = System.Drawing.Color.Lime;
            this.lblAlarmsDifferenceState.Location = new System.Drawing.Point(553, 272);
            this.lblAlarmsDifferenceState.Name = "lblAlarmsDifferenceState";
            this.lblAlarmsDifferenceState.Size = new System.Drawing.Size(99, 18);
            this.lblAlarmsDifferenceState.TabIndex = 12;
            this.lblAlarmsDifferenceState.Text = "MODIFIED";
            this.lblAlarmsDifferenceState.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblAlarmsDifferenceState.Visible = false;
            // 
            // gbAlarm4
            // 
            this.gbAlarm4.BorderColor = System.Drawing.Color.Black;
            this.gbAlarm4.BorderRadius = 5F;
            this.gbAlarm4.BorderWidth = 2;
            this.gbAlarm4.Controls.Add(this.gbAlarmType4);
            this.gbAlarm4.Controls.Add(this.gbAlarmPolarity4);
            this.gbAlarm4.LabelIndent = 10;
            this.gbAlarm4.Location = new System.Drawing.Point(190, 164);
            this.gbAlarm4.Name = "gbAlarm4";
            this.gbAlarm4.Size = new System.Drawing.Size(185, 158);
            this.gbAlarm4.TabIndex = 3;
            this.gbAlarm4.TabStop = false;
            this.gbAlarm4.Text = "Alarm 4";
            // 
            // gbAlarmType4
            // 
            this.gbAlarmType4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAlarmType4.BorderColor = System.Drawing.Color.Black;
            this.gbAlarmType4.BorderRadius = 5F;
            this.gbAlarmType4.BorderWidth = 2;
            this.gbAlarmType4.Controls.Add(this.ddlAlarmType4);
            this.gbAlarmType4.LabelIndent = 10;
            this.gbAlarmType4.Location = new System.Drawing.Point(6, 17);
            this.gbAlarmType4.Name = "gbAlarmType4";
            this.gbAlarmType4.Size = new System.Drawing.Size(175, 58);
            this.gbAlarmType4.TabIndex = 1;
            this.gbAlarmType4.TabStop = false;
            this.gbAlarmType4.Text = "Type";
            // 
            // ddlAlarmType4
            // 
            this.ddlAlarmType4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlAlarmType4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlAlarmType4.DropDownWidth = 200;
            this.ddlAlarmType4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ddlAlarmType4.FormattingEnabled = true;
            this.ddlAlarmType4.Location = new System.Drawing.Point(3, 23);
            this.ddlAlarmType4.Name = "ddlAlarmType4";
            this.ddlAlarmType4.Size = new System.Drawing.Size(169, 26);
            this.ddlAlarmType4.TabIndex = 21;
            this.ddlAlarmType4.SelectedIndexChanged += new System.EventHandler(this.ddlAlarmType4_SelectedIndexChanged);
            // 
            // gbAlarmPolarity4
            // 
            this.gbAlarmPolarity4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAlarmPolarity4.BorderColor = System.Drawing.Color.Black;
            this.gbAlarmPolarity4.BorderRadius = 5F;
            this.gbAlarmPolarity4.BorderWidth = 2;
            this.gbAlarmPolarity4.Controls.Add(this.ddlAlarmPolarity4);
            this.gbAlarmPolarity4.LabelIndent = 10;
            this.gbAlarmPolarity4.Location = new System.Drawing.Point(6, 81);
            this.gbAlarmPolarity4.Name = "gbAlarmPolarity4";
            this.gbAlarmPolarity4.Size = new System.Drawing.Size(172, 71);
            this.gbAlarmPolarity4.TabIndex = 1;
            this.gbAlarmPolarity4.TabStop = false;
            this.gbAlarmPolarity4.Text = "Alarmed State";
            // 
            // ddlAlarmPolarity4
            // 
            this.ddlAlarmPolarity4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlAlarmPolarity4.FormattingEnabled = true;
            this.ddlAlarmPolarity4.ItemHeight = 18;
            this.ddlAlarmPolarity4.Items.AddRange(new object[] {
            "LOW",
            "HIGH"});
            this.ddlAlarmPolarity4.Location = new System.Drawing.Point(3, 23);
            this.ddlAlarmPolarity4.Name = "ddlAlarmPolarity4";
            this.ddlAlarmPolarity4.Size = new System.Drawing.Size(166, 45);
            this.ddlAlarmPolarity4.TabIndex = 0;
            this.ddlAlarmPolarity4.SelectedIndexChanged += new System.EventHandler(this.ddlAlarmPolarity4_SelectedIndexChanged);
            // 
            // gbAlarm3
            // 
            this.gbAlarm3.BorderColor = System.Drawing.Color.Black;
            this.gbAlarm3.BorderRadius = 5F;
            this.gbAlarm3.BorderWidth = 2;
            this.gbAlarm3.Controls.Add(this.gbAlarmType3);
            this.gbAlarm3.Controls.Add(this.gbAlarmPolarity3);
            this.gbAlarm3.LabelIndent = 10;
            this.gbAlarm3.Location = new System.Drawing.Point(3, 164);
            this.gbAlarm3.Name = "gbAlarm3";
            this.gbAlarm3.Size = new System.Drawing.Size(185, 158);
            this.gbAlarm3.TabIndex = 2;
            this.gbAlarm3.TabStop = false;
            this.gbAlarm3.Text = "Alarm 3";
            // 
            // gbAlarmType3
            // 
            this.gbAlarmType3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAlarmType3.BorderColor = System.Drawing.Color.Black;
            this.gbAlarmType3.BorderRadius = 5F;
            this.gbAlarmType3.BorderWidth = 2;
            this.gbAlarmType3.Controls.Add(this.ddlAlarmType3);
            this.gbAlarmType3.LabelIndent = 10;
            this.gbAlarmType3.Location = new System.Drawing.Point(6, 17);
            this.gbAlarmType3.Name = "gbAlarmType3";
            this.gbAlarmType3.Size = new System.Drawing.Size(175, 58);
            this.gbAlarmType3.TabIndex = 1;
            this.gbAlarmType3.TabStop = false;
            this.gbAlarmType3.Text = "Type";
            // 
            // ddlAlarmType3
            // 
            this.ddlAlarmType3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlAlarmType3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlAlarmType3.DropDownWidth = 200;
            this.ddlAlarmType3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ddlAlarmType3.FormattingEnabled = true;
            this.ddlAlarmType3.Location = new System.Drawing.Point(3, 23);
            this.ddlAlarmType3.Name = "ddlAlarmType3";
            this.ddlAlarmType3.Size = new System.Drawing.Size(169, 26);
            this.ddlAlarmType3.TabIndex = 21;
            this.ddlAlarmType3.SelectedIndexChanged += new System.EventHandler(this.ddlAlarmType3_SelectedIndexChanged);
            // 
            // gbAlarmPolarity3
            // 
            this.gbAlarmPolarity3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAlarmPolarity3.BorderColor = System.Drawing.Color.Black;
            this.gbAlarmPolarity3.BorderRadius = 5F;
            this.gbAlarmPolarity3.BorderWidth = 2;
            this.gbAlarmPolarity3.Controls.Add(this.ddlAlarmPolarity3);
            this.gbAlarmPolarity3.LabelIndent = 10;
            this.gbAlarmPolarity3.Location = new System.Drawing.Point(6, 81);
            this.gbAlarmPolarity3.Name = "gbAlarmPolarity3";
            this.gbAlarmPolarity3.Size = new System.Drawing.Size(172, 71);
            this.gbAlarmPolarity3.TabIndex = 1;
            this.gbAlarmPolarity3.TabStop = false;
            this.gbAlarmPolarity3.Text = "Alarmed State";
            // 
            // ddlAlarmPolarity3
            // 
            this.ddlAlarmPolarity3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlAlarmPolarity3.FormattingEnabled = true;
            this.ddlAlarmPolarity3.ItemHeight = 18;
            this.ddlAlarmPolarity3.Items.AddRange(new object[] {
            "LOW",
            "HIGH"});
            this.ddlAlarmPolarity3.Location = new System.Drawing.Point(3, 23);
            this.ddlAlarmPolarity3.Name = "ddlAlarmPolarity3";
            this.ddlAlarmPolarity3.Size = new System.Drawing.Size(166, 45);
            this.ddlAlarmPolarity3.TabIndex = 0;
            this.ddlAlarmPolarity3.SelectedIndexChanged += new System.EventHandler(this.ddlAlarmPolarity3_SelectedIndexChanged);
            // 
            // gbAlarm2
            // 
            this.gbAlarm2.BorderColor = System.Drawing.Color.Black;
            this.gbAlarm2.BorderRadius = 5F;
            this.gbAlarm2.BorderWidth = 2;
            this.gbAlarm2.Controls.Add(this.gbAlarmType2);
            this.gbAlarm2.Controls.Add(this.gbAlarmPolarity2);
            this.gbAlarm2.LabelIndent = 10;
            this.gbAlarm2.Location = new System.Drawing.Point(190, 6);
            this.gbAlarm2.Name = "gbAlarm2";
            this.gbAlarm2.Size = new System.Drawing.Size(185, 158);
            this.gbAlarm2.TabIndex = 1;
            this.gbAlarm2.TabStop = false;
            this.gbAlarm2.Text = "Alarm 2";
            // 
            // gbAlarmType2
            // 
            this.gbAlarmType2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAlarmType2.BorderColor = System.Drawing.Color.Black;
            this.gbAlarmType2.BorderRadius = 5F;
            this.gbAlarmType2.BorderWidth = 2;
            this.gbAlarmType2.Controls.Add(this.ddlAlarmType2);
            this.gbAlarmType2.LabelIndent = 10;
            this.gbAlarmType2.Location = new System.Drawing.Point(6, 17);
            this.gbAlarmType2.Name = "gbAlarmType2";
            this.gbAlarmType2.Size = new System.Drawing.Size(175, 58);
            this.gbAlarmType2.TabIndex = 1;
            this.gbAlarmType2.TabStop = false;
            this.gbAlarmType2.Text = "Type";
            // 
            // ddlAlarmType2
            // 
            this.ddlAlarmType2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlAlarmType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlAlarmType2.DropDownWidth = 200;
            this.ddlAlarmType2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ddlAlarmType2.FormattingEnabled = true;
            this.ddlAlarmType2.Location = new System.Drawing.Point(3, 23);
            this.ddlAlarmType2.Name = "ddlAlarmType2";
            this.ddlAlarmType2.Size = new System.Drawing.Size(169, 26);
            this.ddlAlarmType2.TabIndex = 21;
            this.ddlAlarmType2.SelectedIndexChanged += new System.EventHandler(this.ddlAlarmType2_SelectedIndexChanged);
            // 
            // gbAlarmPolarity2
            // 
            this.gbAlarmPolarity2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAlarmPolarity2.BorderColor = System.Drawing.Color.Black;
            this.gbAlarmPolarity2.BorderRadius = 5F;
            this.gbAlarmPolarity2.BorderWidth = 2;
            this.gbAlarmPolarity2.Controls.Add(this.ddlAlarmPolarity2);
            this.gbAlarmPolarity2.LabelIndent = 10;
            this.gbAlarmPolarity2.Location = new System.Drawing.Point(6, 81);
            this.gbAlarmPolarity2.Name = "gbAlarmPolarity2";
            this.gbAlarmPolarity2.Size = new System.Drawing.Size(172, 71);
            this.gbAlarmPolarity2.TabIndex = 1;
            this.gbAlarmPolarity2.TabStop = false;
            this.gbAlarmPolarity2.Text = "Alarmed State";
            // 
            // ddlAlarmPolarity2
            // 
            this.ddlAlarmPolarity2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlAlarmPolarity2.FormattingEnabled = true;
            this.ddlAlarmPolarity2.ItemHeight = 18;
            this.ddlAlarmPolarity2.Items.AddRange(new object[] {
            "LOW",
            "HIGH"});
            this.ddlAlarmPolarity2.Location = new System.Drawing.Point(3, 23);
            this.ddlAlarmPolarity2.Name = "ddlAlarmPolarity2";
            this.ddlAlarmPolarity2.Size = new System.Drawing.Size(166, 45);
            this.ddlAlarmPolarity2.TabIndex = 0;
            this.ddlAlarmPolarity2.SelectedIndexChanged += new System.EventHandler(this.ddlAlarmPolarity2_SelectedIndexChanged);
            // 
            // gbAlarm1
            // 
            this.gbAlarm1.BorderColor = System.Drawing.Color.Black;
            this.gbAlarm1.BorderRadius = 5F;
            this.gbAlarm1.BorderWidth = 2;
            this.gbAlarm1.Controls.Add(this.gbAlarmType1);
            this.gbAlarm1.Controls.Add(this.gbAlarmPolarity1);
            this.gbAlarm1.LabelIndent = 10;
            this.gbAlarm1.Location = new System.Drawing.Point(3, 6);
            this.gbAlarm1.Name = "gbAlarm1";
            this.gbAlarm1.Size = new System.Drawing.Size(185, 158);
            this.gbAlarm1.TabIndex = 0;
            this.gbAlarm1.TabStop = false;
            this.gbAlarm1.Text = "Alarm 1";
            // 
            // gbAlarmType1
            // 
            this.gbAlarmType1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAlarmType1.BorderColor = System.Drawing.Color.Black;
            this.gbAlarmType1.BorderRadius = 5F;
            this.gbAlarmType1.BorderWidth = 2;
            this.gbAlarmType1.Controls.Add(this.ddlAlarmType1);
            this.gbAlarmType1.LabelIndent = 10;
            this.gbAlarmType1.Location = new System.Drawing.Point(6, 17);
            this.gbAlarmType1.Name = "gbAlarmType1";
            this.gbAlarmType1.Size = new System.Drawing.Size(175, 58);
            this.gbAlarmType1.TabIndex = 1;
            this.gbAlarmType1.TabStop = false;
            this.gbAlarmType1.Text = "Type";
            // 
            // ddlAlarmType1
            // 
            this.ddlAlarmType1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlAlarmType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlAlarmType1.DropDownWidth = 200;
            this.ddlAlarmType1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ddlAlarmType1.FormattingEnabled = true;
            this.ddlAlarmType1.Location = new System.Drawing.Point(3, 23);
            this.ddlAlarmType1.Name = "ddlAlarmType1";
            this.ddlAlarmType1.Size = new System.Drawing.Size(169, 26);
            this.ddlAlarmType1.TabIndex = 21;
            this.ddlAlarmType1.SelectedIndexChanged += new System.EventHandler(this.ddlAlarmType1_SelectedIndexChanged);
            // 
            // gbAlarmPolarity1
            // 
            this.gbAlarmPolarity1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAlarmPolarity1.BorderColor = System.Drawing.Color.Black;
            this.gbAlarmPolarity1.BorderRadius = 5F;
            this.gbAlarmPolarity1.BorderWidth = 2;
            this.gbAlarmPolarity1.Controls.Add(this.ddlAlarmPolarity1);
            this.gbAlarmPolarity1.LabelIndent = 10;
            this.gbAlarmPolarity1.Location = new System.Drawing.Point(6, 81);
            this.gbAlarmPolarity1.Name = "gbAlarmPolarity1";
            this.gbAlarmPolarity1.Size = new System.Drawing.Size(172, 71);
            this.gbAlarmPolarity1.TabIndex = 1;
            this.gbAlarmPolarity1.TabStop = false;
            this.gbAlarmPolarity1.Text = "Alarmed State";
            // 
            // ddlAlarmPolarity1
            // 
            this.ddlAlarmPolarity1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddlAlarmPolarity1.FormattingEnabled = true;
            this.ddlAlarmPolarity1.ItemHeight = 18;
            this.ddlAlarmPolarity1.Items.AddRange(new object[] {
            "LOW",
            "HIGH"});
            this.ddlAlarmPolarity1.Location = new System.Drawing.Point(3, 23);
            this.ddlAlarmPolarity1.Name = "ddlAlarmPolarity1";
            this.ddlAlarmPolarity1.Size = new System.Drawing.Size(166, 45);
            this.ddlAlarmPolarity1.TabIndex = 0;
            this.ddlAlarmPolarity1.SelectedIndexChanged += new System.EventHandler(this.ddlAlarmPolarity1_SelectedIndexChanged);
            // 
            // lblNonDefaultValues
            // 
            this.lblNonDefaultValues.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNonDefaultValues.Location = new System.Drawing.Point(623, 9);
            this.lblNonDefaultValues.Name = "lblNonDefaultValues";
            this.lblNonDefaultValues.Size = new System.Drawing.Size(211, 140);
            this.lblNonDefaultValues.TabIndex = 42;
            this.lblNonDefaultValues.Text = "Unit has non-default values:\r\nPower Meter\r\nCoil Timings\r\nSlave/Master\r\nSerial Por" +
    "t";
            this.lblNonDefaultValues.Visible = false;
            // 
            // lblCapacity
            // 
            this.lblCapacity.Location = new System.Drawing.Point(443, 521);
            this.lblCapacity.Name = "lblCapacity";
            this.lblCapacity.Size = new System.Drawing.Size(456, 56);
            this.lblCapacity.TabIndex = 43;
            this.lblCapacity.Text = "Capacity:";
            // 
            // btQuickInitialSet
            // 
            this.btQuickInitialSet.Location = new System.Drawing.Point(567, 37);
            this.btQuickInitialSet.Name = "btQuickInitialSet";
            this.btQuickInitialSet.Size = new System.Drawing.Size(50, 50);
            this.btQuickInitialSet.TabIndex = 44;
            this.btQuickInitialSet.Text = "Init";
            this.btQuickInitialSet.UseVisualStyleBackColor = true;
            this.btQuickInitialSet.Visible = false;
            this.btQuickInitialSet.Click += new System.EventHandler(this.btQuickInitialSet_Click);
            // 
            // tsOutputToText
            // 
            this.tsOutputToText.Dock = System.Windows.Forms.DockStyle.None;
            this.tsOutputToText.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsOutputToText.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1});
            this.tsOutputToText.Location = new System.Drawing.Point(357, 545);
            this.tsOutputToText.Name = "tsOutputToText";
            this.tsOutputToText.Size = new System.Drawing.Size(81, 25);
            this.tsOutputToText.TabIndex = 46;
            this.tsOutputToText.Text = "toolStrip1";
            this.tsOutputToText.Visible = false;
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xMLToolStripMenuItem,
            this.simpleToolStripMenuItem,
            this.completeToolStripMenuItem});
            this.toolStripDropDownButton1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(78, 22);
            this.toolStripDropDownButton1.Text = "Output";
            // 
            // xMLToolStripMenuItem
            // 
            this.xMLToolStripMenuItem.Name = "xMLToolStripMenuItem";
            this.xMLToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.xMLToolStripMenuItem.Text = "XML";
            this.xMLToolStripMenuItem.Click += new System.EventHandler(this.xMLToolStripMenuItem_Click);
            // 
            // simpleToolStripMenuItem
            // 
            this.simpleToolStripMenuItem.Name = "simpleToolStripMenuItem";
            this.simpleToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.simpleToolStripMenuItem.Text = "Simple";
            this.simpleToolStripMenuItem.Click += new System.EventHandler(this.simpleToolStripMenuItem_Click);
            // 
            // completeToolStripMenuItem
            // 
            this.completeToolStripMenuItem.Name = "completeToolStripMenuItem";
            this.completeToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.completeToolStripMenuItem.Text = "Complete";
            this.completeToolStripMenuItem.Click += new System.EventHandler(this.completeToolStripMenuItem_Click);
            // 
            // lblVelterexNamingConvention
            // 
            this.lblVelterexNamingConvention.AutoSize = true;
            this.lblVelterexNamingConvention.Location = new System.Drawing.Point(839, 73);
            this.lblVelterexNamingConvention.Name = "lblVelterexNamingConvention";
            this.lblVelterexNamingConvention.Size = new System.Drawing.Size(172, 72);
            this.lblVelterexNamingConvention.TabIndex = 47;
            this.lblVelterexNamingConvention.Text = "SV = Single AC Volt\r\nDV = Dual AC Volt\r\nSD = Single DC Volt\r\nDD = Dual DC Volt";
            this.lblVelterexNamingConvention.Visible = false;
            // 
            // dlgLoadBankConfig
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1018, 579);
            this.Controls.Add(this.lblVelterexNamingConvention);
            this.Controls.Add(this.tsOutputToText);
            this.Controls.Add(this.btQuickInitialSet);
            this.Controls.Add(this.gbPowerMeter);
            this.Controls.Add(this.colorTabControl1);
            this.Controls.Add(this.lblIncorrectSelectionWarning);
            this.Controls.Add(this.pbWarning);
            this.Controls.Add(this.tvModelListing);
            this.Controls.Add(this.btEditMAC);
            this.Controls.Add(this.lbIPAddress);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lbLoadbankConfig);
            this.Controls.Add(this.gbMACAddress);
            this.Controls.Add(this.gbRxSerialNumber);
            this.Controls.Add(this.lblModelName);
            this.Controls.Add(this.lblCapacity);
            this.Controls.Add(this.lblNonDefaultValues);
            this.Font = new System.Drawing.Font("Verdana", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "dlgLoadBankConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure Loadbank";
            this.Load += new System.EventHandler(this.dlgLoadBankConfig_Load);
            this.Shown += new System.EventHandler(this.dlgLoadBankConfig_Shown);
            this.gbRxSerialNumber.ResumeLayout(false);
            this.gbRxSerialNumber.PerformLayout();
            this.gbMACAddress.ResumeLayout(false);
            this.gbMACAddress.PerformLayout();
            this.gbSwitch1.ResumeLayout(false);
            this.gbSwitch1.PerformLayout();
            this.gbSwitch2.ResumeLayout(false);
            this.gbSwitch2.PerformLayout();
            this.gbSwitch4.ResumeLayout(false);
            this.gbSwitch4.PerformLayout();
            this.gbSwitch3.ResumeLayout(false);
            this.gbSwitch3.PerformLayout();
            this.gbSwitch6.ResumeLayout(false);
            this.gbSwitch6.PerformLayout();
            this.gbSwitch5.ResumeLayout(false);
            this.gbSwitch5.PerformLayout();
            this.gbSwitch7.ResumeLayout(false);
            this.gbSwitch7.PerformLayout();
            this.gbSwitchSettings.ResumeLayout(false);
            this.gbSwitchSettings.PerformLayout();
            this.pnTap1.ResumeLayout(false);
            this.pnTap1.PerformLayout();
            this.gbSwitchB16.ResumeLayout(false);
            this.gbSwitchB16.PerformLayout();
            this.gbSwitchB9.ResumeLayout(false);
            this.gbSwitchB9.PerformLayout();
            this.gbSwitchB15.ResumeLayout(false);
            this.gbSwitchB15.PerformLayout();
            this.gbSwitchB11.ResumeLayout(false);
            this.gbSwitchB11.PerformLayout();
            this.gbTapRatingsUnit.ResumeLayout(false);
            this.gbSwitchB14.ResumeLayout(false);
            this.gbSwitchB14.PerformLayout();
            this.gbSwitchB10.ResumeLayout(false);
            this.gbSwitchB10.PerformLayout();
            this.gbLoadbankModelName.ResumeLayout(false);
            this.gbLoadbankModelName.PerformLayout();
            this.gbSwitchB12.ResumeLayout(false);
            this.gbSwitchB12.PerformLayout();
            this.gbSwitch16.ResumeLayout(false);
            this.gbSwitch16.PerformLayout();
            this.gbSwitchB13.ResumeLayout(false);
            this.gbSwitchB13.PerformLayout();
            this.gbSwitch9.ResumeLayout(false);
            this.gbSwitch9.PerformLayout();
            this.gbSwitchB8.ResumeLayout(false);
            this.gbSwitchB8.PerformLayout();
            this.gbSwitch15.ResumeLayout(false);
            this.gbSwitch15.PerformLayout();
            this.gbSwitchB1.ResumeLayout(false);
            this.gbSwitchB1.PerformLayout();
            this.gbSwitchB7.ResumeLayout(false);
            this.gbSwitchB7.PerformLayout();
            this.gbSwitch11.ResumeLayout(false);
            this.gbSwitch11.PerformLayout();
            this.gbSwitchB3.ResumeLayout(false);
            this.gbSwitchB3.PerformLayout();
            this.gbSwitch14.ResumeLayout(false);
            this.gbSwitch14.PerformLayout();
            this.gbSwitchB6.ResumeLayout(false);
            this.gbSwitchB6.PerformLayout();
            this.gbSwitch10.ResumeLayout(false);
            this.gbSwitch10.PerformLayout();
            this.gbSwitchB2.ResumeLayout(false);
            this.gbSwitchB2.PerformLayout();
            this.gbSwitch12.ResumeLayout(false);
            this.gbSwitch12.PerformLayout();
            this.gbSwitchB4.ResumeLayout(false);
            this.gbSwitchB4.PerformLayout();
            this.gbSwitch13.ResumeLayout(false);
            this.gbSwitch13.PerformLayout();
            this.gbSwitchB5.ResumeLayout(false);
            this.gbSwitchB5.PerformLayout();
            this.gbSwitch8.ResumeLayout(false);
            this.gbSwitch8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
            this.gbChildSerialNumber.ResumeLayout(false);
            this.gbChildSerialNumber.PerformLayout();
            this.gbSlaveMode.ResumeLayout(false);
            this.gbPowerMeter.ResumeLayout(false);
            this.gbCoilTimings.ResumeLayout(false);
            this.gbZone2MS_On.ResumeLayout(false);
            this.gbZone2MS_On.PerformLayout();
            this.gbZone1MS_On.ResumeLayout(false);
            this.gbZone1MS_On.PerformLayout();
            this.gbZoneCoilCount.ResumeLayout(false);
            this.gbZone1MS_Off.ResumeLayout(false);
            this.gbZone1MS_Off.PerformLayout();
            this.gbZone2MS_Off.ResumeLayout(false);
            this.gbZone2MS_Off.PerformLayout();
            this.gbSlaveSettings.ResumeLayout(false);
            this.colorTabControl1.ResumeLayout(false);
            this.tabSwitches.ResumeLayout(false);
            this.tabOther.ResumeLayout(false);
            this.gbCANBus.ResumeLayout(false);
            this.gbCANBus.PerformLayout();
            this.gbAlarmControl.ResumeLayout(false);
            this.gbHiddenFields.ResumeLayout(false);
            this.gbHiddenFields.PerformLayout();
            this.gbMaxCurrentValue.ResumeLayout(false);
            this.gbMaxCurrentValue.PerformLayout();
            this.gbSerialPort.ResumeLayout(false);
            this.gbUARTStopBits.ResumeLayout(false);
            this.gbUARTBaudRate.ResumeLayout(false);
            this.gbLogInterval.ResumeLayout(false);
            this.gbLogInterval.PerformLayout();
            this.tabCoilTimings.ResumeLayout(false);
            this.tabSensors.ResumeLayout(false);
            this.tabSensors.PerformLayout();
            this.tabAlarmConfig.ResumeLayout(false);
            this.gbAlarm4.ResumeLayout(false);
            this.gbAlarmType4.ResumeLayout(false);
            this.gbAlarmPolarity4.ResumeLayout(false);
            this.gbAlarm3.ResumeLayout(false);
            this.gbAlarmType3.ResumeLayout(false);
            this.gbAlarmPolarity3.ResumeLayout(false);
            this.gbAlarm2.ResumeLayout(false);
            this.gbAlarmType2.ResumeLayout(false);
            this.gbAlarmPolarity2.ResumeLayout(false);
            this.gbAlarm1.ResumeLayout(false);
            this.gbAlarmType1.ResumeLayout(false);
            this.gbAlarmPolarity1.ResumeLayout(false);
            this.tsOutputToText.ResumeLayout(false);
            this.tsOutputToText.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
