/*
 * Runs the load bank configuration dialog. On Load it gathers the sixteen A and sixteen B
 * switch-step text boxes into arrays and wires input handlers to them. It fills combo boxes from
 * enums, builds a model tree of allowed models grouped by manufacturer, then fills the UI from the
 * connection and colours non-default items. The model tree carries CustomPreBuiltModel tags, which
 * SelectLoadbankModelFrom searches with looser and looser matching and GetSelectedModelAsENUM
 * reads back. LoadBank and AllowShowingOfTheMasterSlave are read during Load, so callers must set
 * them before the dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LoadBankUI.Dialogs;
using RxMS.CustomControls;
using RxMS.Loadbank;
using RxMS.Dialogs;

namespace LoadBankUI
{
    public partial class dlgLoadBankConfig : dlgRxBase
    {
        #region Properties

        #region Controls properties

        /// <summary>
        /// Backed by lttc. Load reads its LastModel to decide which models the tree offers, so it
        /// must be assigned before the form loads; if it is left null, a new default
        /// LoadbankModelData is used instead.
        /// </summary>
        public LoadbankTCPThreadConnection LoadBank { get => lttc; set => lttc = value; }

        #endregion

        #endregion

        /// <summary>
        /// Looked up once per dialog instance by the field initializer, which runs before the
        /// constructor body and before InitializeComponent.
        /// </summary>
        private string strSNTitle = Program.GetBrandingText("SerialNumber");

        /// <summary>
        /// Themed dialog helpers created per instance; Load adds each of them to the components
        /// container so they share its lifetime.
        /// </summary>
        readonly MsgBox myMsgBox = UITheme.MessageBox();
        readonly NumericInputBox myNIB = UITheme.NumericInputBox();
        readonly InputBox myIB = UITheme.InputBox();

        /// <summary>
        /// Stays null until Load builds it around colorTabControl1.
        /// </summary>
        TabOrderHelper tac = null;
        LoadbankTCPThreadConnection lttc = null;
        private CustomPreBuiltModel _lastPickedCM = null;

        #region Types and Definitions

        /// <summary>
        /// Both step arrays start empty so any loop over them before Load does nothing; Load
        /// replaces them with sixteen boxes each, in switch order 1 to 16, so index i holds switch
        /// i+1.
        /// </summary>
        TextBox[] tbStepsA = new TextBox[] { };
        TextBox[] tbStepsB = new TextBox[] { };
        /// <summary>
        /// Stays false while Load fills the controls, and is set true only as the very last step of
        /// Load.
        /// </summary>
        bool FLAG_DoneDoingInitialLoad = false;
        uint MaxCoilTimingsValue = 200;

        /// <summary>
        /// Read once in Load; when false the slave settings group is hidden, and changing it after
        /// Load has no effect on that group.
        /// </summary>
        public bool AllowShowingOfTheMasterSlave = false;

        /// <summary>
        /// When you change the LoadbankModel, should it jump to the first switch tab
        /// </summary>
        public bool ChangingLoadbankModelForcesSwitchTab = true;

        /// <summary>
        /// A value of -1 cast to each enum type, kept apart from every enum value at or above zero.
        /// </summary>
        const PowerMeterTypeEnum badPM = (PowerMeterTypeEnum)(-1);
        const UARTBaudRateEnum badBaud = (UARTBaudRateEnum)(-1);
        const UARTStopBitsEnum badStopBits = (UARTStopBitsEnum)(-1);
        bool AlreadyUpdating = false;
        bool AllowedToUpdateCap = true;
        bool AutomatedSystemIsMakingChanges = false;
        LoadbankSensorConfigItem lastSelectedLSCI = null;
        TreeNode lastSelectedSensorNode = null;

        #endregion

        #region Controls

        private IContainer components = null;
        private BorderedGroupBox gbRxSerialNumber;
        private TextBox tbRxSerialNumber;
        private BorderedGroupBox gbMACAddress;
        private TextBox tbMACAddress;
        private Label lbLoadbankConfig;
        private Button btOK;
        private Button btCancel;
        private Label lbIPAddress;
        private Button btEditMAC;
        private BorderedGroupBox gbSwitch1;
        private TextBox tbSwitchValue1;
        private BorderedGroupBox gbSwitch2;
        private TextBox tbSwitchValue2;
        private BorderedGroupBox gbSwitch4;
        private TextBox tbSwitchValue4;
        private BorderedGroupBox gbSwitch3;
        private TextBox tbSwitchValue3;
        private BorderedGroupBox gbSwitch6;
        private TextBox tbSwitchValue6;
        private BorderedGroupBox gbSwitch5;
        private TextBox tbSwitchValue5;
        private BorderedGroupBox gbSwitch7;
        private TextBox tbSwitchValue7;
        private BorderedGroupBox gbSwitchSettings;
        private BorderedGroupBox gbSwitch16;
        private TextBox tbSwitchValue16;
        private BorderedGroupBox gbSwitch9;
        private TextBox tbSwitchValue9;
        private BorderedGroupBox gbSwitch15;
        private TextBox tbSwitchValue15;
        private BorderedGroupBox gbSwitch11;
        private TextBox tbSwitchValue11;
        private BorderedGroupBox gbSwitch14;
        private TextBox tbSwitchValue14;
        private BorderedGroupBox gbSwitch10;
        private TextBox tbSwitchValue10;
        private BorderedGroupBox gbSwitch12;
        private TextBox tbSwitchValue12;
        private BorderedGroupBox gbSwitch13;
        private TextBox tbSwitchValue13;
        private BorderedGroupBox gbSwitch8;
        private TextBox tbSwitchValue8;
        private BorderedGroupBox gbLoadbankModelName;
        private TextBox tbLoadbankModelName;
        private BorderedGroupBox gbTapRatingsUnit;
        private Label lblHorizontalLine;
        private Label lblSwitchSettingsUnit;
        private TreeView tvModelListing;
        private Label lblSwitchWarning;
        private Label lblModelName;
        private Label lblModelInfo;
        private PictureBox pbWarning;
        private Label lblIncorrectSelectionWarning;
        private BorderedGroupBox gbSwitchB16;
        private TextBox tbSwitchBValue16;
        private BorderedGroupBox gbSwitchB9;
        private TextBox tbSwitchBValue9;
        private BorderedGroupBox gbSwitchB15;
        private TextBox tbSwitchBValue15;
        private BorderedGroupBox gbSwitchB11;
        private TextBox tbSwitchBValue11;
        private BorderedGroupBox gbSwitchB14;
        private TextBox tbSwitchBValue14;
        private BorderedGroupBox gbSwitchB10;
        private TextBox tbSwitchBValue10;
        private BorderedGroupBox gbSwitchB12;
        private TextBox tbSwitchBValue12;
        private BorderedGroupBox gbSwitchB13;
        private TextBox tbSwitchBValue13;
        private BorderedGroupBox gbSwitchB8;
        private TextBox tbSwitchBValue8;
        private BorderedGroupBox gbSwitchB1;
        private TextBox tbSwitchBValue1;
        private BorderedGroupBox gbSwitchB7;
        private TextBox tbSwitchBValue7;
        private BorderedGroupBox gbSwitchB3;
        private TextBox tbSwitchBValue3;
        private BorderedGroupBox gbSwitchB6;
        private TextBox tbSwitchBValue6;
        private BorderedGroupBox gbSwitchB2;
        private TextBox tbSwitchBValue2;
        private BorderedGroupBox gbSwitchB4;
        private TextBox tbSwitchBValue4;
        private BorderedGroupBox gbSwitchB5;
        private TextBox tbSwitchBValue5;
        private BorderedGroupBox gbChildSerialNumber;
        private TextBox tbChildSerialNumber;
        private ComboBox ddlSlaveMode;
        private BorderedGroupBox gbSlaveMode;
        private BorderedGroupBox gbPowerMeter;
        private ComboBox ddlPowerMeter;
        private BorderedGroupBox gbCoilTimings;
        private BorderedGroupBox gbZoneCoilCount;
        private ComboBox ddlZoneCoilCount;
        private BorderedGroupBox gbZone1MS_Off;
        private TextBox tbZone1MS_Off;
        private BorderedGroupBox gbZone2MS_Off;
        private TextBox tbZone2MS_Off;
        private BorderedGroupBox gbZone2MS_On;
        private TextBox tbZone2MS_On;
        private BorderedGroupBox gbZone1MS_On;
        private TextBox tbZone1MS_On;
        private BorderedGroupBox gbSlaveSettings;
        private ColorTabControl colorTabControl1;
        private TabPage tabSwitches;
        private TabPage tabOther;
        private TabPage tabCoilTimings;
        private Label lblNonDefaultValues;
        private Label lblMainDivderLine;
        private Label lblRatingDivider;
        private Label lblTap0Voltage;
        private TextBox tbTap0Voltage;
        private Label lblTap0Frequency;
        private TextBox tbTap0Frequency;
        private Label lblTap1Frequency;
        private TextBox tbTap1Frequency;
        private Label lblTap1Voltage;
        private TextBox tbTap1Voltage;
        private Panel pnTap1;
        private Label lblCapacity;
        private Button btQuickInitialSet;
        private BorderedGroupBox gbLogInterval;
        private Label lblLogIntervalTime;
        private TextBox tbLogIntervalSeconds;
        private BorderedGroupBox gbMaxCurrentValue;
        private Label lblMaxCurrentValue;
        private TextBox tbMaxCurrentValue;
        private BorderedGroupBox gbSerialPort;
        private ComboBox ddlStopBits_COMA;
        private ComboBox ddlBaudRate_COMA;
        private BorderedGroupBox gbCANBus;
        private Label lblCANBusBaudRate;
        private ComboBox ddlBaudRate_COMB;
        private Label lblCANBusNodeID;
        private BorderedGroupBox gbUARTStopBits;
        private BorderedGroupBox gbUARTBaudRate;
        private TabPage tabSensors;
        private TreeView tvSensors;
        private TextBox tbSensorConfigItemDetail;
        private Button btSensorsEditConfigItem;
        private Button btSensorsDefaultLC20;
        private Label lblSensorsDifferenceState;
        private Button btSensorsRefreshConfig;
        private Button btSensorsDefaultLC35;
        private BorderedGroupBox gbHiddenFields;
        private Label lblOverVoltPercent;
        private TextBox tbOverVoltPercent;
        private Label lblKWLimit;
        private TextBox tbKWLimt;
        private Label lblOverPowerPercent;
        private TextBox tbOverPowerPercent;
        private BorderedGroupBox gbAlarmControl;
        private CheckBox cbAlarmsDontReturnLoad;
        private Button btSensorsDefaultLC20_720KW;
        private TabPage tabAlarmConfig;
        private BorderedGroupBox gbAlarm1;
        private BorderedGroupBox gbAlarmType1;
        private BorderedGroupBox gbAlarmPolarity1;
        private ListBox ddlAlarmPolarity1;
        private ComboBox ddlAlarmType1;
        private BorderedGroupBox gbAlarm3;
        private BorderedGroupBox gbAlarmType3;
        private ComboBox ddlAlarmType3;
        private BorderedGroupBox gbAlarmPolarity3;
        private ListBox ddlAlarmPolarity3;
        private BorderedGroupBox gbAlarm2;
        private BorderedGroupBox gbAlarmType2;
        private ComboBox ddlAlarmType2;
        private BorderedGroupBox gbAlarmPolarity2;
        private ListBox ddlAlarmPolarity2;
        private BorderedGroupBox gbAlarm4;
        private BorderedGroupBox gbAlarmType4;
        private ComboBox ddlAlarmType4;
        private BorderedGroupBox gbAlarmPolarity4;
        private ListBox ddlAlarmPolarity4;
        private Label lblAlarmsDifferenceState;
        private Label lblAlarm4Info;
        private Label lblAlarm2Info;
        private ToolStrip tsOutputToText;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem xMLToolStripMenuItem;
        private ToolStripMenuItem simpleToolStripMenuItem;
        private ToolStripMenuItem completeToolStripMenuItem;
        private Label lblVelterexNamingConvention;

        #endregion

        #region Constructor Code

        public dlgLoadBankConfig()
        {
            // The theme is applied after InitializeComponent because ThemeControlDialog works on
            // this dialog, whose child controls exist only once the designer code has run.
            InitializeComponent();
            UITheme.ThemeControlDialog(this, true);
        }

        private void dlgLoadBankConfig_Load(object sender, EventArgs e)
        {
            // Just for the dialogs
            if (components == null) { components = new Container(); }
            // After the line above, components is never null here. Putting the three dialogs in
            // the Container ties their disposal to it.
            if (components != null)
            {
                components.Add(myMsgBox);
                components.Add(myNIB);
                components.Add(myIB);
            }

            // End

            tbStepsA = new TextBox[] { tbSwitchValue1, tbSwitchValue2, tbSwitchValue3, tbSwitchValue4, tbSwitchValue5, tbSwitchValue6, tbSwitchValue7, tbSwitchValue8, tbSwitchValue9, tbSwitchValue10, tbSwitchValue11, tbSwitchValue12, tbSwitchValue13, tbSwitchValue14, tbSwitchValue15, tbSwitchValue16 };
            // The arrays are built here rather than in field initializers because the
            // designer-created boxes do not exist until InitializeComponent has run.
            tbStepsB = new TextBox[] { tbSwitchBValue1, tbSwitchBValue2, tbSwitchBValue3, tbSwitchBValue4, tbSwitchBValue5, tbSwitchBValue6, tbSwitchBValue7, tbSwitchBValue8, tbSwitchBValue9, tbSwitchBValue10, tbSwitchBValue11, tbSwitchBValue12, tbSwitchBValue13, tbSwitchBValue14, tbSwitchBValue15, tbSwitchBValue16 };

            // Takes colorTabControl1 and true; the helper is created after InitializeComponent so
            // the tab control already exists.
            tac = new TabOrderHelper(colorTabControl1, true);
            // A and B boxes share the same MouseDown and TextChanged handlers, so those handlers
            // must tell the boxes apart through the sender.
            foreach (TextBox tb in tbStepsA)
            {
                tb.MouseDown += SwitchSetting_MouseDown_KW;
                tb.TextChanged += SwitchSetting_TextChanged;
            }

            foreach (TextBox tb in tbStepsB)
            {
                tb.MouseDown += SwitchSetting_MouseDown_KW;
                tb.TextChanged += SwitchSetting_TextChanged;
            }

            if ( !AllowShowingOfTheMasterSlave ) { gbSlaveSettings.Visible = false; }
            // The CAN bus group is hidden in every case, whatever the master/slave flag says.
            gbCANBus.Visible = false;

            // Each list is filled from its enum type, so the combo box entries follow the enum's
            // members.
            FillDDL(ddlBaudRate_COMA, typeof(UARTBaudRateEnum));
            FillDDL(ddlStopBits_COMA, typeof(UARTStopBitsEnum));
            FillDDL(ddlPowerMeter, typeof(PowerMeterTypeEnum));

            // With a null model the sensor tree is built from an empty LoadbankSensorConfig and no
            // headers, so it starts blank until a model is chosen.
            FillInDummiedUpSensorsTree(null);

            // All four zone on/off timing boxes share one MouseDown handler.
            tbZone1MS_On.MouseDown += ZoneCoilMS_MouseDown_KW;
            tbZone1MS_Off.MouseDown += ZoneCoilMS_MouseDown_KW;
            tbZone2MS_On.MouseDown += ZoneCoilMS_MouseDown_KW;
            tbZone2MS_Off.MouseDown += ZoneCoilMS_MouseDown_KW;

            tbLogIntervalSeconds.MouseDown += tbLogIntervalSeconds_MouseDown;
            tbMaxCurrentValue.MouseDown += tbMaxCurrentValue_MouseDown;

            // Alarm Control Fields
            gbAlarmControl.MouseDoubleClick += gbHiddenFields_MouseDoubleClick;
            tbOverVoltPercent.MouseDown += tbOverVoltPercent_MouseDown;
            tbKWLimt.MouseDown += tbKWLimt_MouseDown;
            tbOverPowerPercent.MouseDown += tbOverPowerPercent_MouseDown;

            // For the Voltage/Frequency and Current/Impedance boxes
            Control[] lc = new Control[] { tbTap0Voltage, tbTap0Frequency, tbTap1Voltage, tbTap1Frequency };
            // Each tap voltage/frequency box takes its parent's background colour and shares one
            // MouseDown and one TextChanged handler.
            foreach (Control c in lc)
            {
                c.BackColor = c.Parent.BackColor; // Make the text boxes be the same as the parent control that they sit on top of
                c.MouseDown += TapVoltageFrequency_MouseDown;
                c.TextChanged += TapVoltageFrequency_TextChanged;

            }

            // Set up the Listing Control
            LoadbankModelData lmd = new LoadbankModelData();
            // Without a connection, the default LoadbankModelData decides which models are
            // allowed.
            if ( lttc != null )
            {
                lmd = lttc.LastModel;
            }
            // The tree is filled before LoadUI_From_LoadBank so that a model taken from the load
            // bank can be found and selected among the nodes.
            FillModelTypes(lmd);

            // Fill in Alarm Types
            FillAlarmTypes();

            // Runs after the alarm types are filled, so alarm combo boxes already hold their items
            // when values are loaded into them.
            LoadUI_From_LoadBank();

            // Colouring comes after the UI is loaded, since it compares what the controls now
            // hold.
            this.ColorizeUIForNonDefaultItems();

            // The quick-create button stays hidden unless Program allows it.
            if ( Program.isAllowedQuickCreateControlsInLoadbankConfig() )
            {
                btQuickInitialSet.Visible = true;
            }

            // The text output toolbar is shown only when Program.isDebug is true.
            if ( Program.isDebug ) { tsOutputToText.Visible = true; }

            // Marks that Load has finished filling every control; nothing after this line changes
            // the UI in Load.
            FLAG_DoneDoingInitialLoad = true;
        }

        private void dlgLoadBankConfig_Shown(object sender, EventArgs e)
        {
            // Focus is given only when the model tree is visible, since a hidden control cannot
            // take focus.
            if ( tvModelListing.Visible )
            {
                // Shift the focus to the ModelListing
                tvModelListing.Focus();
            }

            ColorizeUIForNonDefaultItems(); // Done again so that if something is currently selected, when we redo it, that colors it correctly (if it was defaulted). 
        }

        #endregion

        #region DDL overrides

        /// <summary>
        /// <para>Set the index in the DDL</para>
        /// <para>If the DDL does not have that many items, set it to the 1st item.</para>
        /// </summary>
        /// <param name="ddl">The combobox</param>
        /// <param name="IndexToSelect">index to select (if valid)</param>
        /// <param name="NullOnInvalid">if invalid, select EMPTY, else select [0]</param>
        /// <returns>the index selected</returns>
        private static int UINT2DDL(ComboBox ddl, UInt32 IndexToSelect, bool NullOnInvalid = false)
        {
            // Count (int) and IndexToSelect (uint) are both widened to long for this test, so a
            // large index cannot wrap, and the later cast to int is in range. With 3 items, index
            // 2 selects 2, while index 5 selects 0, or -1 when NullOnInvalid is true. With an
            // empty list and NullOnInvalid false, index 0 is out of range, so callers need a
            // non-empty list in that case.
            if ( ddl.Items.Count > IndexToSelect )
            {
                ddl.SelectedIndex = (int)IndexToSelect;
            }
            else
            {
                if ( NullOnInvalid )
                {
                    ddl.SelectedIndex = -1;
                }
                else
                {
                    ddl.SelectedIndex = 0;
                }
            }

            return ddl.SelectedIndex;
        }

        /// <summary>
        /// Returns the trimmed text of the box parsed as UInt32. A null box, empty text, a negative
        /// number, non-digits or a value above UInt32.MaxValue all give DefaultValue. For example,
        /// " 42 " gives 42 and "-5" gives the default.
        /// </summary>
        public static UInt32 TB2UINT(TextBox tb, UInt32 DefaultValue)
        {
            UInt32 rval = DefaultValue;
            if ( tb != null )
            {
                if ( !UInt32.TryParse(tb.Text.Trim(), out rval) )
                {
                    // TryParse sets rval to 0 on failure, so the default must be put back here.
                    rval = DefaultValue;
                }
            }

            return rval;
        }
        #endregion

        #region Model Loader Code

        /// <summary>
        /// <para>Fill the model listing with the models allowed for the given model data</para>
        /// </summary>
        /// <param name="lmd">The model data used to pick the allowed models</param>
        private void FillModelTypes(LoadbankModelData lmd)
        {
            // The table is expected to hold Manufacturer, ModelName and HWConfig columns, and may
            // also hold FullPreBuiltSubModels; CreateTree reads exactly these.
            DataTable dtAllowedModels = aHardwareConfig.GetAllowedLoadbankModels(lmd, true);
            // Cleared first so that calling this again replaces the listing rather than adding
            // duplicate nodes.
            tvModelListing.Nodes.Clear();

            tvModelListing.Nodes.AddRange(CreateTree(dtAllowedModels, true).ToArray());

        }

        /// <summary>
        /// Builds manufacturer nodes with untagged text, model nodes under them tagged with a
        /// CustomPreBuiltModel, and, when SplitUpSubModels is true and the column exists, a third
        /// level of sub-model nodes tagged with the pre-built models themselves.
        /// </summary>
        private static List<TreeNode> CreateTree(DataTable dtAllowedModels, bool SplitUpSubModels)
        {
            DataView dv = new DataView(dtAllowedModels);
            dv.Sort = "Manufacturer";
            // ToTable with distinct=true gives one row per manufacturer, in the sorted order set
            // just above, so the top-level nodes come out alphabetical.
            DataTable dtm = dv.ToTable(true, "Manufacturer");
            List<TreeNode> l = new List<TreeNode>();

            foreach ( DataRow drm in dtm.Rows )
            {
                // A DBNull value converts to an empty string, so a missing manufacturer becomes a
                // node with blank text.
                string manu = drm["Manufacturer"]?.ToString() ?? "";
                TreeNode tn = new TreeNode(manu);

                // Single quotes are doubled to fit DataTable.Select filter syntax, so a
                // manufacturer O'Neil becomes the filter Manufacturer='O''Neil'.
                DataRow[] drmus = dtAllowedModels.Select("Manufacturer='" + manu.Replace("'", "''") + "'");
                foreach ( DataRow drmu in drmus )
                {
                    // The 1st level is the Manufacturer (and doesn't have a tag?)
                    string name = drmu["ModelName"]?.ToString() ?? "";
                    TreeNode tnm = tn.Nodes.Add(name);
                    SupportedHWConfigs shwc = (SupportedHWConfigs)drmu["HWConfig"];

                    // The model node's tag holds only the hardware config, with null tap storage,
                    // power meter value 0 and 0 for the last argument, plus the shared
                    // over-voltage percent. This lets loose matches land on the model node when no
                    // sub-model fits.
                    tnm.Tag = new CustomPreBuiltModel(shwc, (TapAndNameStorage)null, (PowerMeterTypeEnum)0, (ushort)0) {
                        OverVoltagePercent = aHardwareConfig.ui16OverVoltPercent
                    };

                    // Only add the subnodes if there are any subnodes!
                    if ( SplitUpSubModels )
                    {
                        if ( dtAllowedModels.Columns.Contains("FullPreBuiltSubModels") )
                        {
                            // The as cast gives null for DBNull or any other type, so such rows
                            // simply get no sub-nodes.
                            CustomPreBuiltModel[] subModels = drmu["FullPreBuiltSubModels"] as CustomPreBuiltModel[];
                            if ( ( subModels != null ) && ( subModels.Length > 0 ) )
                            {
                                foreach ( CustomPreBuiltModel cpb in subModels )
                                {
                                    // Sub-node text is the sub-model's ABS model name, or blank
                                    // when the model or its ABS is null; the tag is the sub-model
                                    // itself.
                                    tnm.Nodes.Add(cpb?.ABS?.LoadbankModelName ?? "").Tag = cpb;
                                }
                            }
                        }
                    }
                }

                l.Add(tn);
            }

            return l;
        }

        /// <summary>
        /// Tries four searches from strict to loose: match power meter and max current, then power
        /// meter only, then neither, and finally a copy of the model using IgnoreTheABS with power
        /// meter aNotUsed. If all fail, tn is null and the tree's selection is cleared.
        /// </summary>
        private void SelectLoadbankModelFrom(CustomPreBuiltModel CM)
        {
            TreeNode tn = FindNodeFrom(tvModelListing.Nodes, CM, true, true);
            if ( tn == null )
            {
                tn = FindNodeFrom(tvModelListing.Nodes, CM, true, false);
                if ( tn == null )
                {
                    tn = FindNodeFrom(tvModelListing.Nodes, CM, false, false);
                    if ( tn == null )
                    {
                        if ( tn == null )
                        {
                            // Ignore some settings that the current Loadbank ABS may not have??? 
                            CustomPreBuiltModel cm2 = new CustomPreBuiltModel
                            (
                                CM.Model, new IgnoreTheABS(),
                                PowerMeterTypeEnum.aNotUsed,
                                (ushort)0
                            );
                            tn = FindNodeFrom(tvModelListing.Nodes, cm2, false, false);
                        }
                    }
                }
            }

            tvModelListing.SelectedNode = tn;
            // Only a node with children is expanded, so choosing a model shows its sub-models.
            if ( ( tn != null ) && ( tn.Nodes.Count > 0 ) ) { tn.ExpandAll(); }
        }

        /// <summary>
        /// Walks the tree depth first, testing each node before its children, and returns the first
        /// node whose tag passes CustomPreBuiltModel.TestMatch. So a model node that matches wins
        /// over its own sub-models. Manufacturer nodes have no tag, so TestMatch receives null for
        /// them. The result is null when nothing matches.
        /// </summary>
        private static TreeNode FindNodeFrom(TreeNodeCollection Nodes, CustomPreBuiltModel CMWant, bool CheckPowerMeter, bool CheckMaxCurrentAmps)
        {
            TreeNode rvaln = null;
            foreach ( TreeNode tn in Nodes )
            {
                if ( CustomPreBuiltModel.TestMatch(CMWant, tn.Tag as CustomPreBuiltModel, CheckPowerMeter, CheckMaxCurrentAmps) )
                {
                    rvaln = tn;
                }

                if ( rvaln != null ) { break; }

                if ( ( rvaln == null ) && ( tn.Nodes.Count > 0 ) )
                {
                    // Note: recursion
                    rvaln = FindNodeFrom(tn.Nodes, CMWant, CheckPowerMeter, CheckMaxCurrentAmps);
                    if ( rvaln != null ) { break; }
                }
            }

            return rvaln;
        }

        private SupportedHWConfigs GetSelectedModelAsENUM()
        {
            // Returns -1 cast to the enum when no node is selected or the tag is neither a
            // CustomPreBuiltModel nor an object array.
            SupportedHWConfigs rval = unchecked((SupportedHWConfigs)(-1));
            TreeNode tn = tvModelListing.SelectedNode;
            CustomPreBuiltModel cpbm = tn?.Tag as CustomPreBuiltModel;
            if ( cpbm != null )
            {
                rval = cpbm.Model;
            }

            object[] ao = tn?.Tag as object[];
            // A tag stored as an object array has its first element read as the config; since this
            // check runs last, it wins over the line above.
            if ( ao != null ) { rval = (SupportedHWConfigs)ao[0]; }

            return rval;
        }
        #endregion

        /// <summary>
        /// <para>DUMMY UP A SENSORS TREE</para>
        /// <para>When it eventually switches over to reading in from the device then there will be a 'fill from loadbank sensors' function</para>
        /// </summary>
        private void FillInDummiedUpSensorsTree(CustomPreBuiltModel CM)
        {
            // A null model gives an empty config and no headers, which is how Load starts the
            // sensor tree blank.
            LoadbankSensorConfig lsc = new LoadbankSensorConfig();
            string[] strHeaders = new string[] { };
            if ( CM != null )
            {
                string lmn = "";
                // The lookup name is "LC20" or "LC35" for those two models and empty otherwise,
                // but any non-null ABS replaces it with its LoadbankModelName.
                lmn = CM.Model == SupportedHWConfigs.LC20 ? "LC20" : lmn;
                lmn = CM.Model == SupportedHWConfigs.LC35 ? "LC35" : lmn;
                if ( CM.ABS != null )
                {
                    lmn = CM.ABS.LoadbankModelName;
                }

                // The pre-built sensor config and its header names are both fetched for the same
                // model and name, so their entries line up.
                lsc = abaseSensorStruct.GetPreBuiltSensorConfig(CM.Model, lmn);
                strHeaders = abaseSensorStruct.GetSensorConfigNames(CM.Model, lmn);
            }

            SetSenorsUIFromConfig(lsc, strHeaders);
        }
    }
}
