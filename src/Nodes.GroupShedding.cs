/*
 * Sheds load from a group of load banks and keeps the shared data tables that list Cx monitors and
 * polled load-bank connections. ShedGroupLoad runs its steps in order: an optional load relax
 * through DoRelaxLoads, zero set-points sent to each connected Sigma unit, IO writes to each
 * connected load bank that keep IsoConfig on and carry over DualAxisMode, a relax wait, and an
 * optional second IO write of zero. Each stage pumps the UI message loop between units.
 * OverVoltageCheck fills an OverVoltageConditions from a unit's last payload and config, using
 * GetMyNoGroupOperatingVoltage when no real group supplies the rated voltage. Cxs and Poller each
 * build one static DataTable in their static constructors, and rows in both tables hold the live
 * connection object in a hidden Obj column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using Velterex.SigmaAPI;
using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using static RxMS.Loadbank.HardwareConfigs;
using RxMS.SimpleCx;

namespace LoadBankUI
{
    public static partial class Nodes
    {
        public static partial class LoadBanks
        {
            /// <summary>
            /// Snapshot of one unit's voltages plus the two rise factors, with the over-voltage
            /// tests derived from them. Every test is recomputed on each property read, so changing
            /// a field changes the next answer. NaN fields make every &gt;= comparison false, so a
            /// missing reading never reports over-voltage.
            /// </summary>
            public class OverVoltageConditions
            {
                /// <summary>
                /// Each voltage starts as NaN so that an unset value cannot trip any of the
                /// comparisons below.
                /// </summary>
                public double vNamePlateVolts = Double.NaN;
                public double vOperatingVoltage = Double.NaN;
                public double vMeasuredVoltageAB = Double.NaN;
                public double vMeasuredVoltageBC = Double.NaN;
                public double vMeasuredVoltageCA = Double.NaN;

                /// <summary>
                /// True when the operating voltage itself is at or above the nameplate limit, i.e.
                /// the selected operating voltage does not fit the nameplate rating.
                /// </summary>
                public bool isTapMismatch { get { return OperatingVoltageTooHighForNamePlate; } }
                /// <summary>
                /// True if any measured line-to-line voltage reaches either the operating-voltage
                /// limit or the nameplate limit.
                /// </summary>
                public bool isOverVolt { get { return SharkVoltageTooHighForOpVolt || SharkVoltageTooHighForNamePlate; } }
                /// <summary>
                /// Multiplier applied to the operating voltage, e.g. 1.10 allows a 10% rise. At the
                /// default of 0 the limit is 0, so any non-NaN reading counts as over.
                /// OverVoltageCheck sets this from the config percent before the object is used.
                /// </summary>
                public double AllowedRiseOP = 0.00;
                /// <summary>
                /// Limit is vOperatingVoltage * AllowedRiseOP. For example, 480 V with a factor of
                /// 1.10 gives 528 V, so any phase reading 528 V or more returns true.
                /// </summary>
                private bool MeasuredVoltageTooHighForOpVolts()
                {
                    double vMaxVorAB = vOperatingVoltage * (AllowedRiseOP);
                    bool ab = vMeasuredVoltageAB >= vMaxVorAB;
                    bool bc = vMeasuredVoltageBC >= vMaxVorAB;
                    bool ca = vMeasuredVoltageCA >= vMaxVorAB;
                    return ab | bc | ca;
                }
                /// <summary>
                /// Fixed nameplate multiplier: a 480 V nameplate allows readings up to just under
                /// 523.2 V (480 * 1.09).
                /// </summary>
                public double AllowedRiseNP = 1.09;
                /// <summary>
                /// Same three-phase test as the operating check, but the limit is based on the
                /// nameplate voltage and AllowedRiseNP.
                /// </summary>
                private bool MeasuredVoltageTooHighForNamePlate()
                {
                    double vMaxVorAB = vNamePlateVolts * (AllowedRiseNP);
                    bool ab = vMeasuredVoltageAB >= vMaxVorAB;
                    bool bc = vMeasuredVoltageBC >= vMaxVorAB;
                    bool ca = vMeasuredVoltageCA >= vMaxVorAB;
                    return ab | bc | ca;
                }
                public bool SharkVoltageTooHighForOpVolt { get { return MeasuredVoltageTooHighForOpVolts(); } }
                public bool SharkVoltageTooHighForNamePlate { get { return MeasuredVoltageTooHighForNamePlate(); } }
                /// <summary>
                /// Uses the same 1.09 nameplate factor as the measured check. For example, a 520 V
                /// operating voltage on a 480 V nameplate stays below 523.2 and is not a mismatch.
                /// </summary>
                public bool OperatingVoltageTooHighForNamePlate { get { return vOperatingVoltage >= vNamePlateVolts * AllowedRiseNP; } }
            }

            /// <summary>
            /// Blocking sequence that brings a group of units down. It calls Application.DoEvents
            /// between steps so the splash and UI keep repainting while it waits on the UI thread.
            /// Null or disconnected entries in either list are skipped.
            /// </summary>
            public static void ShedGroupLoad(List<LoadbankTCPThreadConnection> Group_iLBs, List<SigmaTCPThreadConnection> Group_SigmaGs, bool AlsoLeaveRemoteMode)
            {
                //1. do load off
                bool reLoad = AnyoneNeedsLoadRelax(Group_iLBs);
                // Relaxing the loads first puts any unit still applying load into an off state
                // before the fan and IO changes below.
                if (reLoad)
                {
                    Program.SetSplash("Load Relax");
                    DoRelaxLoads(Group_iLBs);
                }

                //2. do fans off and wait for all
                Program.SetSplash("Fans Off");
                // A CountdownEvent created with 0 is already set, and AddCount on a set event
                // throws. Reset(1) gives it one held count, so later AddCount calls are valid and
                // Wait cannot finish until that extra count is released.
                CountdownEvent ce = new CountdownEvent(0);
                ce.Reset(1); //this will jackup the signals required until we are OK to proceed
                Application.DoEvents();
                foreach (var ss in Group_SigmaGs)
                {
                    // Sigma units get an all-zero set-point, with a per-unit delay so the commands
                    // are spread out instead of sent at once.
                    if (ss != null && ss.SocketConnected)
                    {
                        ss.TriggerSetLoad(0.00, 0.00, 0.00);
                        ItterativeDelay((int)SettingsHandler.Delays.Iteration_Fans);
                        Application.DoEvents();
                    }
                }
                // Each connected load bank adds one count and passes the event to SetIOState along
                // with the IO_Fans delay. The event is how these IO requests report back to the
                // Wait below.
                foreach (var lbc in Group_iLBs)
                {
                    if (lbc != null && lbc.SocketConnected)
                    {
                        bool bitISO = false;
                        bool bitDA = false;
                        LoadbankPayloadData lpd = lbc.LastPayload;
                        bitISO = lpd.IO.IsSet(SoftIOBitMask.IsoConfig);
                        bitDA = lpd.IO.IsSet(SoftIOBitMask.DualAxisMode);
                        UInt32 ioAsk = 0;
                        // The request is built from zero, so only IsoConfig (forced on) and
                        // DualAxisMode (copied from the last payload) can be set. Every other soft
                        // IO bit, including remote mode, is cleared by this write.
                        ioAsk = ioAsk.SetBitState(SoftIOBitMask.IsoConfig, true);
                        ioAsk = ioAsk.SetBitState(SoftIOBitMask.DualAxisMode, bitDA);
                        ce.AddCount(1);
                        lbc.SetIOState(ioAsk, SettingsHandler.Delays.IO_Fans, ce);
                        ItterativeDelay((int)SettingsHandler.Delays.Iteration_Fans);
                        Application.DoEvents();
                    }
                }

                //3. vent fans relax
                Program.SetSplash("Fans Relax");
                Application.DoEvents();
                // This relax wait runs while the IO requests are pending. The held count is
                // released only afterwards, so Wait always covers at least this delay.
                ItterativeDelay((int)SettingsHandler.Delays.Relax_FansOff);
                Application.DoEvents();
                // Releases the count taken by Reset(1). From here the event reaches zero only once
                // every count added per unit has also been signalled.
                ce.Signal();
                // Waits at most 5 seconds. The sequence then continues whether or not every unit
                // has reported.
                bool waitFans = ce.Wait(5000); //this will put us in relax mode before exiting this function.
                ThingsThatHappenWithoutUI("frmGroups::ShedGroupLoad");

                // Writing an all-zero IO word clears every soft bit, including remote mode. This
                // uses the same held-count pattern as the fans stage, with its own event and a
                // 5-second wait.
                if (AlsoLeaveRemoteMode)
                {
                    Program.SetSplash("Switching to Local Mode...");
                    CountdownEvent remo = new CountdownEvent(0);
                    remo.Reset(1);
                    foreach (var lbc in Group_iLBs)
                    {
                        if (lbc != null && lbc.SocketConnected)
                        {
                            UInt32 ioAsk = 0;
                            remo.AddCount(1);
                            lbc.SetIOState(ioAsk, SettingsHandler.Delays.IO_RemoteMode, remo);
                            ItterativeDelay((int)SettingsHandler.Delays.Iteration_RemoteMode);
                            Application.DoEvents();
                        }
                    }
                    remo.Signal();
                    bool waitRemo = remo.Wait(5000);
                    ThingsThatHappenWithoutUI("frmGroups::ShedGroupLoad::2");
                }
            }
            /// <summary>
            /// Sends an off command only to connected units whose last payload shows IsoConfig set.
            /// It then waits Relax_LoadsOff so the loads settle. A delay of zero or less skips the
            /// whole step, including the IO writes.
            /// </summary>
            private static void DoRelaxLoads(List<LoadbankTCPThreadConnection> GroupUnits)
            {
                //for any unit with the ISO bit set, switch the load off
                int iWait = (int)SettingsHandler.Delays.Relax_LoadsOff;

                if (iWait > 0)
                {
                    foreach (LoadbankTCPThreadConnection unit in GroupUnits)
                    {
                        if (unit != null && unit.SocketConnected)
                        {

                            bool useSetPowerWithSetIO = unit.LastModel.UseSetPowerWithSetIO;
                            bool bitDA = false;
                            bool bitISO = false;
                            bool bitRM = false;
                            LoadbankPayloadData lpd = unit.LastPayload;
                            bitISO = lpd.IO.IsSet(SoftIOBitMask.IsoConfig);
                            bitDA = lpd.IO.IsSet(SoftIOBitMask.DualAxisMode);
                            bitRM = lpd.IO.IsSet(SoftIOBitMask.RemoteMode);
                            // The new IO word keeps IsoConfig, DualAxisMode and RemoteMode as last
                            // reported. The caller passes null instead of an event, so nothing
                            // waits for these writes to finish.
                            if (bitISO)
                            { //1 being N.O. and .Wait() being explicit
                                uint ioAsk = 0;
                                ioAsk = ioAsk.SetBitState(SoftIOBitMask.IsoConfig, true);
                                ioAsk = ioAsk.SetBitState(SoftIOBitMask.DualAxisMode, bitDA);
                                ioAsk = ioAsk.SetBitState(SoftIOBitMask.RemoteMode, bitRM);
                                uint delayIOS = SettingsHandler.Delays.IO_Switches;
                                // Models that use SetPowerWithSetIO get the IO write without a
                                // delay, followed by an explicit zero-power command that carries
                                // the IO_Switches delay. Other models put that delay on the IO
                                // write itself.
                                uint delayTrigger = (useSetPowerWithSetIO) ? ((UInt32)0) : delayIOS;
                                unit.SetIOState(ioAsk, delayTrigger, null);
                                if (useSetPowerWithSetIO)
                                {
                                    unit.SetLoadPower(0, 0, delayIOS, null);
                                }
                                ItterativeDelay((int)SettingsHandler.Delays.Iteration_Switches);
                                Application.DoEvents();
                            }
                        }
                    }
                    Application.DoEvents();
                    // A single settle wait after all units have been commanded, not one per unit.
                    ItterativeDelay(iWait);
                    Application.DoEvents();
                }
            }
            private static List<aTCPThread> ActiveConnections = new List<aTCPThread>();
            private static object Lock_ActiveLoadBanks = new object();
            private static AutoResetEvent areSingleItterative = new AutoResetEvent(false);
            /// <summary>
            /// Builds the over-voltage picture for one unit from its last payload and config. Real
            /// groups use the group's rated voltage as the operating voltage. Ungrouped units
            /// derive it from hardware config, sensor, user detail or tap position.
            /// </summary>
            public static OverVoltageConditions OverVoltageCheck(LoadbankTCPThreadConnection lttc, LoadbankDetails.DetailObject lbDetails, Groups.GroupObject myGO, double vNamePlateVolts)
            {
                OverVoltageConditions ovc = new OverVoltageConditions();
                LoadbankPayloadData lpd = lttc.LastPayload;
                LoadbankConfig lbconfig = lttc.LastConfig;
                ovc.vNamePlateVolts = vNamePlateVolts; ;
                ovc.vMeasuredVoltageAB = lpd.VoltsAB;
                ovc.vMeasuredVoltageBC = lpd.VoltsBC;
                ovc.vMeasuredVoltageCA = lpd.VoltsCA;
                // Converts the config percent into a multiplier. For example, 10 becomes 1 +
                // 10/100 = 1.10. The cast to double prevents integer division from rounding 10/100
                // down to 0.
                ovc.AllowedRiseOP = 1 + ((double)lbconfig.GetOverVoltagePercent() / 100);
                // Starts from the nameplate value; both branches below replace it.
                ovc.vOperatingVoltage = ovc.vNamePlateVolts;
                if (myGO.isRealGroup)
                {
                    ovc.vOperatingVoltage = myGO.RatedVoltage;
                    // In single-phase mode only phase AB is meaningful, so its reading is copied
                    // into all three so that all three phase tests use that one reading.
                    if (myGO.UseSinglePhaseMode)
                    {
                        ovc.vMeasuredVoltageAB = lpd.VoltsAB; //single phase: use phase AB for all three
                        ovc.vMeasuredVoltageBC = lpd.VoltsAB;
                        ovc.vMeasuredVoltageCA = lpd.VoltsAB;
                    }
                }
                else
                {
                    ovc.vOperatingVoltage = GetMyNoGroupOperatingVoltage(lttc, lbDetails);
                }
                return ovc;
            }
            /// <summary>
            /// Picks the operating voltage according to where the hardware config says it comes
            /// from. Whenever the result is the tap-config source or NaN, it falls back to the
            /// system volts of the computed tap position. That fallback also catches a NaN user
            /// value or sensor average.
            /// </summary>
            public static double GetMyNoGroupOperatingVoltage(LoadbankTCPThreadConnection lttc, LoadbankDetails.DetailObject oDetails)
            {
                double myOpVolt = Double.NaN;
                LoadbankPayloadData lpd = lttc.LastPayload;
                LoadbankConfig lbconfig = lttc.LastConfig;
                aHardwareConfig my_hw_LB = lttc.LastHardwareConfig;

                if (my_hw_LB.OperatingVoltageComesFrom == ValueComesFrom.UserSupplied)
                {
                    myOpVolt = oDetails.OperatingVoltage;
                }
                else if (my_hw_LB.OperatingVoltageComesFrom == ValueComesFrom.Sensor)
                {
                    myOpVolt = lpd.AverageVoltage;
                }
                else if (my_hw_LB.OperatingVoltageComesFrom == ValueComesFrom.Config)
                {
                    float fLastPayloadVolt = lpd.OperatingVoltage;
                    // A zero operating voltage in the payload is treated as "not reported" and
                    // becomes NaN, which sends control to the tap fallback below.
                    if (fLastPayloadVolt == 0.00)
                    {
                        myOpVolt = double.NaN;
                    }
                    else
                    {
                        myOpVolt = fLastPayloadVolt;
                    }
                }
                if (my_hw_LB.OperatingVoltageComesFrom == ValueComesFrom.TapConfig || Double.IsNaN(myOpVolt))
                {
                    int compTap = 0;
                    var tappo = my_hw_LB.TapPositionComesFrom;

                    // With IO as the source, DualAxisMode set means tap 1 and clear means tap 0.
                    // An Unknown source leaves the tap at 0, the same as None.
                    if (tappo == ValueComesFrom.IO)
                    {
                        compTap = (lpd.IO.IsSet(SoftIOBitMask.DualAxisMode)) ? 1 : 0;
                    }
                    else if (tappo == ValueComesFrom.UserSupplied)
                    {
                        compTap = oDetails.UIStoredTapPosition;
                    }
                    else if (tappo == ValueComesFrom.None)
                    {
                        compTap = 0;
                    }
                    else if (tappo == ValueComesFrom.Unknown)
                    {

                    }
                    // Looks up the capacity base for the chosen tap and uses its SystemVolts as
                    // the operating voltage.
                    myOpVolt = my_hw_LB.GetComputedTapPositionCapacityBase(compTap).SystemVolts;
                }
                return myOpVolt;
            }
            /// <summary>
            /// Updates the static default first, so connections created later start in the new
            /// units. It then pushes the setting to each active Sigma connection.
            /// </summary>
            public static void SetUnitFormatForFreedomOnNot(bool UnitsAreInC)
            {
                //change the sigma unit defaults to the new setting for the init
                SigmaTCPThreadConnection.SensorUnitsAreInCByDefault = UnitsAreInC;
                //change the sigma unit 'active object'
                SigmaTCPThreadConnection[] arSigmaLoadBanks = GetActiveSigmaLoadBanks();
                foreach (SigmaTCPThreadConnection active in arSigmaLoadBanks)
                {
                    active.TriggerSetFreedomUnit(UnitsAreInC);
                }
            }
        }
        /// <summary>
        /// One static table of Cx monitor connections, built once in the static constructor.
        /// Methods that change or walk its rows do so while holding Lock_dtListing. FreeSpace,
        /// Vrms, Irms, UpdateTime and State stay empty until Cx_Update fills them.
        /// </summary>
        public static class Cxs
        {
            public static DataTable dtListing = null;
            private static object Lock_dtListing = new object();
            static Cxs()
            {
                dtListing = Create_CxConfigurationDataTable();
            }
            private static DataTable Create_CxConfigurationDataTable()
            {
                DataTable dtListing = new DataTable("CxConfiguration");
                dtListing.Columns.Add("Cx IP", typeof(string));
                dtListing.Columns.Add("Status", typeof(string));
                dtListing.Columns.Add("FreeSpace", typeof(double));
                dtListing.Columns.Add("Vrms", typeof(string));
                dtListing.Columns.Add("Irms", typeof(string));
                dtListing.Columns.Add("UpdateTime", typeof(DateTime));
                dtListing.Columns.Add("State", typeof(bool)).ColumnMapping = MappingType.Hidden;
                dtListing.Columns.Add("Obj", typeof(CxHandler)).ColumnMapping = MappingType.Hidden;
                return dtListing;
            }
            /// <summary>
            /// The handler's thread is stopped before its row is removed, while still under the
            /// lock. A null row is ignored.
            /// </summary>
            public static void RemoveEntry(DataRow drToEdit)
            {
                //1. stop the handler thread
                //2. then remove the row
                if (drToEdit != null)
                {
                    lock (Lock_dtListing)
                    {
                        if (drToEdit["Obj"] is CxHandler cxh)
                        {
                            cxh.StopThread();
                        }
                        dtListing.Rows.Remove(drToEdit);
                    }
                }
            }
            /// <summary>
            /// Adds a Cx only if no existing row's handler has the same IP string (exact,
            /// case-sensitive match). The new handler is created inside the lock, so the table
            /// stays locked during the connect wait of up to 2 seconds.
            /// </summary>
            public static void AddCx(string strIP)
            {
                if (dtListing != null)
                {
                    lock (Lock_dtListing)
                    {
                        bool bIsUnique = true;
                        foreach (DataRow drExists in dtListing.Rows)
                        {
                            CxHandler cxh = drExists["Obj"] as CxHandler;
                            if (cxh != null)
                            {
                                if (cxh.IPAddressString.Equals(strIP)) { bIsUnique = false; break; }//exit early...
                            }
                        }
                        if (bIsUnique)
                        {
                            //lets try to connect to this guy..
                            AutoResetEvent connectEvent = new AutoResetEvent(false);
                            // The handler is created with the UI context, the fixed port 6606 and
                            // an event it can signal once connected.
                            CxHandler cnxHN = new CxHandler(Program.UIContext, strIP, 6606, connectEvent);
                            bool bSigned = connectEvent.WaitOne(2000);
                            Console.WriteLine("Cx Signalled: " + bSigned.ToString());
                            // The row is kept if the handler signalled within the 2-second wait or
                            // already reports a connected socket. Otherwise no row is added for
                            // this IP.
                            if (bSigned || cnxHN.SocketConnected)
                            {
                                DataRow newrow = dtListing.NewRow();
                                newrow["Cx IP"] = cnxHN.TheIPAddress;
                                newrow["Obj"] = cnxHN;
                                dtListing.Rows.Add(newrow);
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Copies each handler's cached values into its row. No network call is made here, so
            /// the method reflects only what the handler last polled.
            /// </summary>
            public static void Cx_Update()
            {
                //update the UI objects
                //1-2hz happens anyway
                if (dtListing != null)
                {
                    lock (Lock_dtListing)
                    {
                        foreach (DataRow dr in dtListing.Rows)
                        {
                            if (dr["Obj"] is CxHandler cxh)
                            {
                                MonitorSampleState mss = cxh._Cached_SampleState;
                                SwellStateType ssti = cxh._Cached_SwellState;
                                SwellStates ss = (SwellStates)ssti.State;
                                StorageSizeType sto = cxh._Cached_StorageSize;
                                DispValsType dvt = cxh._Cached_DisplayValues;
                                double avgVrms3 = (dvt.volts[0] + dvt.volts[1] + dvt.volts[4]) / 3;
                                dr["Status"] = CxStatesToString(cxh.SocketConnected, mss, ss);
                                dr["FreeSpace"] = sto.Available;
                                string strVrms = "--/--/--";
                                string strIrms = "--/--/--";
                                // A stat of 0 marks valid display values. They are shown as whole
                                // numbers joined by slashes: volts[0], [1] and [4], and
                                // curr[0..2]. For example, 480.6 is shown as "481". Otherwise the
                                // rows show the "--/--/--" placeholder.
                                if (dvt.stat == 0)
                                {
                                    strVrms = dvt.volts[0].ToString("0") + "/" + dvt.volts[1].ToString("0") + "/" + dvt.volts[4].ToString("0");
                                    strIrms = dvt.curr[0].ToString("0") + "/" + dvt.curr[1].ToString("0") + "/" + dvt.curr[2].ToString("0");
                                }
                                dr["Vrms"] = strVrms;
                                dr["Irms"] = strIrms;
                                dr["UpdateTime"] = cxh.LastPollTime;
                                dr["State"] = cxh.SocketConnected;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Stops and disconnects every handler, then empties the table, all under the lock.
            /// </summary>
            public static void Cx_CloseEveryone()
            {
                lock (Lock_dtListing)
                {
                    foreach (DataRow dr in dtListing.Rows)
                    {
                        if (dr["Obj"] is CxHandler cxh)
                        {
                            cxh.StopThread();
                            cxh.Disconnect(false);
                        }
                    }
                    dtListing.Clear();
                }
            }
            /// <summary>
            /// Tests run in order, so "Disconnected" wins over any sample state. A READY sample
            /// state with a swell state other than the two tested falls through to "Invalid".
            /// </summary>
            public static string CxStatesToString(bool Connected, MonitorSampleState mss, SwellStates ss)
            {
                string OutString = "";
                if (Connected == false)
                {
                    OutString = "Disconnected";
                }
                else if (mss == MonitorSampleState.MSSR_READY && ss == SwellStates.NOT_CAPTURING)
                {
                    OutString = "Ready";
                }
                else if (mss == MonitorSampleState.MSSR_READY && ss == SwellStates.CAPTURING)
                {
                    OutString = "Capturing";
                }
                else if (mss == MonitorSampleState.MSSR_NOT_READY)
                {
                    OutString = "Stopped";
                }
                else if (mss == MonitorSampleState.MSSR_STORAGE_FULL)
                {
                    OutString = "Full";
                }
                else if (mss == MonitorSampleState.MSSR_RETURN_BUSY_WAIT)
                {
                    OutString = "Busy";
                }
                else
                {
                    OutString = "Invalid";
                }
                return OutString;
            }
        }
        public static partial class Poller
        {
            /// <summary>
            /// Held by callers that change the poller table. The methods in this class read it
            /// without taking the lock.
            /// </summary>
            public static object lock_dtPoller = new object(); //mutex on this to do any role of change


            private static DataTable dtPoller = null;
            //static methods

            static Poller()
            {
                dtPoller = CreateTCPPollerTable();
            }

            /// <summary>
            /// Default values mean a row added with only IPAddress and Obj still shows empty
            /// strings, "--" for Group and zeros for the numbers.
            /// </summary>
            private static DataTable CreateTCPPollerTable()
            {
                DataTable dtPoller = new DataTable("Loadbanks");
                dtPoller.Columns.Add("IPAddress", typeof(string)).DefaultValue = "";
                dtPoller.Columns.Add("MAC", typeof(string)).DefaultValue = "";
                dtPoller.Columns.Add("Model", typeof(string)).DefaultValue = "";
                dtPoller.Columns.Add("Serial#", typeof(string)).DefaultValue = "";
                dtPoller.Columns.Add("Version", typeof(string)).DefaultValue = "";
                dtPoller.Columns.Add("Group", typeof(string)).DefaultValue = "--";
                dtPoller.Columns.Add("Nickname", typeof(string)).DefaultValue = "";
                dtPoller.Columns.Add("Mode", typeof(string)).DefaultValue = "";
                dtPoller.Columns.Add("Capacity (KW/A)", typeof(string)).DefaultValue = "";
                dtPoller.Columns.Add("Applied(KW)", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Applied(KVAR)", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Avg Vrms", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Avg Irms", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Avg KW", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Avg KVAR", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("IO", typeof(string)).DefaultValue = "";
                dtPoller.Columns.Add("Alarms", typeof(string)).DefaultValue = "";
                dtPoller.Columns.Add("LastResponse", typeof(DateTime));
                dtPoller.Columns.Add("MRT", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("ART", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("RCC", typeof(Int32)).DefaultValue = 0;
                dtPoller.Columns.Add("MW", typeof(Int32)).DefaultValue = 0;
                dtPoller.Columns.Add("TTC", typeof(Int32)).DefaultValue = 0;
                dtPoller.Columns.Add("State", typeof(Boolean)).ColumnMapping = MappingType.Hidden;
                dtPoller.Columns.Add("Status", typeof(string)).DefaultValue = "";
                dtPoller.Columns["Status"].ColumnMapping = MappingType.Hidden;
                dtPoller.Columns.Add("CanBeInGroups", typeof(Boolean)).DefaultValue = true;
                dtPoller.Columns["CanBeInGroups"].ColumnMapping = MappingType.Hidden;
                dtPoller.Columns.Add("Sensor1", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Sensor2", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Sensor3", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Sensor4", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Sensor5", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Sensor6", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Sensor7", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Sensor8", typeof(double)).DefaultValue = 0.00;
                dtPoller.Columns.Add("Obj", typeof(object)).ColumnMapping = MappingType.Hidden;
                dtPoller.Columns["Obj"].ColumnMapping = MappingType.Hidden;
                // Re-applies Hidden to the non-display columns, so all four stay hidden however
                // they were declared above.
                string[] hiddenCols = new string[] { "State", "Status", "Obj", "CanBeInGroups" };
                foreach (string strColName in hiddenCols)
                {
                    if (dtPoller.Columns.Contains(strColName))
                    {
                        dtPoller.Columns[strColName].ColumnMapping = MappingType.Hidden;
                    }
                }
                return dtPoller;
            }
            /// <summary>
            /// Returns the shared table instance itself, so bound grids and this class see the same
            /// rows.
            /// </summary>
            public static DataTable GetPollerDataTable()
            {
                return dtPoller;
            }
            public static DataRow[] GetFilteredByGroupRows(string strGroupName)
            {
                // Doubles any single quote so the name stays one string literal in the Select
                // expression. For example, A'B becomes Group='A''B'. A null name matches rows
                // whose Group is empty.
                return dtPoller.Select("Group='" + (strGroupName ?? "").Replace("'", "''") + "'");
            }
            /// <summary>
            /// Filters the active connections by cached group name. A null name returns an empty
            /// list, and null entries never match.
            /// </summary>
            public static List<aTCPThread> GetGroupConnections(string strGroupName)
            {
                List<aTCPThread> myT = new List<aTCPThread>();
                if (strGroupName != null)
                {
                    aTCPThread[] arT = LoadBanks.GetActiveConnections();
                    for (int idx = 0; idx < arT.Length; idx++)
                    {
                        if (strGroupName.Equals(arT[idx]?.Cached_GroupName))
                        {
                            myT.Add(arT[idx]);
                        }
                    }
                }
                return myT;
            }
            /// <summary>
            /// Returns one config per distinct hardware type among connected units. The optional
            /// LPH100 config is placed first, and a matching unit config is then treated as already
            /// present.
            /// </summary>
            public static aHardwareConfig[] GetConnectedLoadbankConfigs(bool AlwaysIncludeLPH100)
            {
                //2) we need the config in play to controll .EditScreen() (for LPH tap values)
                //now include last Sigma info if model = LPH
                List<aHardwareConfig> configs = new List<aHardwareConfig>();
                if (AlwaysIncludeLPH100)
                {
                    configs.Add(new LPH100Config());
                }
                var compENUM = aHardwareConfig.GetConfigENUMCompare();
                var compGen = aHardwareConfig.GetConfigGenericUnitCompare();
                foreach (DataRow dr in dtPoller.Rows)
                {
                    if (dr["Obj"] is LoadbankTCPThreadConnection lttc)
                    {
                        if (lttc.LastHardwareConfig != null)
                        {
                            // Configs whose switch values come from the payload are compared with
                            // the generic-unit comparer; all others use the enum comparer.
                            if (lttc.LastHardwareConfig.SwitchValuesComesFrom == ValueComesFrom.Payload)
                            {
                                bool alreadyIn = configs.Contains(lttc.LastHardwareConfig, compGen);
                                if (!alreadyIn)
                                {
                                    configs.Add(lttc.LastHardwareConfig);
                                }
                            }
                            else
                            {
                                if (!configs.Contains(lttc.LastHardwareConfig, compENUM))
                                {
                                    configs.Add(lttc.LastHardwareConfig);
                                }
                            }
                        }
                    }
                }
                return configs.ToArray();
            }
            /// <summary>
            /// Scans tap 0 of each config, including the always-added LPH100 one, and returns true
            /// on the first with at least 1 VAR.
            /// </summary>
            public static bool AnyConnectedUnitsHaveKVAR()
            {
                bool bHasVars = false;
                aHardwareConfig[] arConfigs = GetConnectedLoadbankConfigs(true);
                foreach (var ahw in arConfigs)
                {
                    if (ahw.GetComputedTapPositionCapacityBase(0).VAR >= 1.00)
                    {
                        bHasVars = true;
                        break;
                    }
                }
                return bHasVars;
            }
            /// <summary>
            /// Matches by IPAddress equality (address value, not object identity), stopping at the
            /// first match.
            /// </summary>
            public static bool IsIPAddressAlreadyInConnectedList(IPAddress ipa)
            {
                bool bAlreadyInside = false;
                foreach (DataRow dr in dtPoller.Rows)
                {
                    aTCPThread tcc = dr["Obj"] as aTCPThread;
                    if (tcc != null)
                    {
                        if (tcc.TheIPAddress.Equals(ipa)) { bAlreadyInside = true; break; }
                    }
                }
                return bAlreadyInside;
            }
            /// <summary>
            /// Writes a cell only when the column exists and the stored value differs. This avoids
            /// raising row change events for unchanged data. A null row is ignored.
            /// </summary>
            private static void uDRV(DataRow dr, string strColName, object val)
            {
                if (dr != null)
                {
                    if (dr.Table.Columns.Contains(strColName) && !dr[strColName].Equals(val))
                    {
                        dr[strColName] = val;
                    }
                }
            }
        }
    }
}
