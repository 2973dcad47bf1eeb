/*
 * Keeps a shared DataTable of polled devices (dtPoller) in step with the live connection objects
 * held in its "Obj" column, and writes rows and device objects as JSON text. UpdatePollerDataTable
 * walks the rows under lock_dtPoller and calls UpdateDRFromOBJ for each one. That method reads the
 * connection's latest payload, model and configuration, works out capacity, applied power and
 * display strings, and writes only the cells whose values changed. The AddTCPPoller overloads
 * create a row after checking for a duplicate IP address. RemoveTCPPoller and RemoveFromTable
 * clear "Obj" and drop the row. Table changes in this file are made while holding lock_dtPoller.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using Velterex.SigmaAPI;

namespace LoadBankUI
{
    public static partial class Nodes
    {
        public static partial class Poller
        {
            /// <summary>
            /// Refreshes one row from the connection in its "Obj" column and does nothing when that
            /// cell is not an aTCPThread. Every connection gets the State, IPAddress, Group and
            /// Nickname cells. A LoadbankTCPThreadConnection then takes the first branch below and
            /// a SigmaTCPThreadConnection takes the second. Any other aTCPThread gets only those
            /// common cells. UpdatePollerDataTable calls this while it holds lock_dtPoller.
            /// </summary>
            private static void UpdateDRFromOBJ(Control InvokerControl, DataRow dr, bool OkToAddLogEntries)
            {
                aTCPThread ltc = dr["Obj"] as aTCPThread;
                if (ltc != null)
                {
                    Groups.GroupObject goINFO = Groups.GetGroupInfoFromLoadbank(ltc);
                    LoadbankDetails.DetailObject doINFO = LoadbankDetails.GetObjectFromConnection(ltc);

                    // A disconnected device shows its address with a "!!!" prefix, so its
                    // IPAddress cell changes text when the socket drops and changes back when it
                    // reconnects.
                    string ipAddressString_Highlighted = (ltc.SocketConnected ? ltc.IPAddressString : "!!!" + ltc.IPAddressString);
                    // Each cell is assigned only when its stored value is not Equal to the new
                    // one, so a cell that already holds the value is left alone on every pass.
                    if (!dr["State"].Equals(ltc.SocketConnected)) { dr["State"] = ltc.SocketConnected; }
                    if (!dr["IPAddress"].Equals(ipAddressString_Highlighted)) { dr["IPAddress"] = ipAddressString_Highlighted; }
                    if (!dr["Group"].Equals(goINFO.GroupName)) { dr["Group"] = goINFO.GroupName; }
                    if (!dr["Nickname"].Equals(doINFO?.Nickname ?? "")) { dr["Nickname"] = doINFO?.Nickname ?? ""; }
                    // Copies the group name resolved on this pass onto the connection itself,
                    // refreshing it each time the row is updated.
                    ltc.Cached_GroupName = goINFO.GroupName;

                    // gather data
                    LoadbankTCPThreadConnection ltcLB31 = ltc as LoadbankTCPThreadConnection;
                    // Loadbank branch: capacity comes from the hardware config and tap position,
                    // and applied power comes from the IO bits or, for an ECU, from the payload.
                    if (ltcLB31 != null)
                    {
                        // Update Round Trip Metrics //////////////////////////////////////////////////////////////////////////////////////
                        if (dtPoller.Columns.Contains("MRT")) { dr["MRT"] = Math.Round(ltcLB31.MaxRoundTripMS, 4); }
                        // These metric columns are optional in the table schema, and each is
                        // written only when present. Round-trip times are rounded to 4 decimals.
                        // LastResponse below is written on every pass whatever the schema.
                        if (dtPoller.Columns.Contains("ART")) { dr["ART"] = Math.Round(ltcLB31.AvgRoundTripMS, 4); }
                        if (dtPoller.Columns.Contains("RCC")) { dr["RCC"] = ltcLB31.TotalReconnectCount; }
                        if (dtPoller.Columns.Contains("MW")) { dr["MW"] = ltcLB31.MessagesWaiting; }
                        if (dtPoller.Columns.Contains("TTC")) { dr["TTC"] = ltcLB31.TriggerTimeoutCount; }
                        dr["LastResponse"] = ltcLB31.LastPayloadResponse;

                        // Cache a few things
                        LoadbankPayloadData lpd = ltcLB31.LastPayload;
                        // Each Last* property is read once into a local, so every calculation
                        // below uses the same objects for the rest of this pass.
                        LoadbankModelData lmd = ltcLB31.LastModel;
                        aHardwareConfig ahc = ltcLB31.LastHardwareConfig;
                        LoadbankConfig lhc = ltcLB31.LastConfig;
                        LoadbankSensorConfig lsc = ltcLB31.LastSensorConfig;
                        LoadbankSensorValues lsv = ltcLB31.LastSensorValues;
                        GatewayNamePlates nameplates = ltcLB31.LastNamePlates;
                        SwitchEnableStates [] ses = ltcLB31.GetSwitchEnableStates();
                        // liveTP starts as the detail object's tap position and may be replaced
                        // below. storedTP is the value kept by the UI.
                        int liveTP = doINFO.TapPositionOrVM;
                        int storedTP = doINFO.UIStoredTapPosition;

                        // The goal here is to decide what [default] kind of Tap Position data source we are using for this Loadbank
                        ValueComesFrom tpvcf = ahc.TapPositionComesFrom;

                        // At this point:  We do NOT want to use "best match" but we will use the assigned TapPosition configured in our Gateway, specifically overriding from livetp to storedTP if they are different
                        if (tpvcf == ValueComesFrom.GetSetTapPosition && storedTP != liveTP)
                        {
                            // Example: liveTP 2 and storedTP 3 with GetSetTapPosition give a tap
                            // position of 3 for every capacity call below. With any other source,
                            // the stored value is not used here.
                            liveTP = storedTP;
                        }
                        else if (tpvcf == ValueComesFrom.HAS_KVA_HZ) 
                        {
                            // For HAS_KVA_HZ the tap position is changed only inside a real group,
                            // and only when the nameplates report second mode for the group's
                            // rated voltage. In that case it becomes 1; otherwise liveTP keeps its
                            // value.
                            if (goINFO.isRealGroup)
                            {
                                if (nameplates.isSecondMode(goINFO.RatedVoltage))
                                {
                                    liveTP = 1;
                                }
                            }
                        }

                        if (lmd.isECUOnGateway)
                        {
                        }

                        // The single-phase flag comes from a bit in the payload IO and is passed
                        // negated to the hardware-config capacity methods. The display switching
                        // further down uses goINFO.UseSinglePhaseMode instead.
                        bool UseSinglePhaseMode = lpd.IO.IsSet(SoftIOBitMask.SinglePhaseModeEnable);

                        // The identity columns are rewritten only while the connection marks its
                        // model data dirty. The flag is then cleared, so these cells change once
                        // per model update and not on every pass.
                        if (ltcLB31.ModelDataIsDirty)
                        {
                            dr["MAC"] = lmd.MAC;
                            dr["Model"] = aHardwareConfig.GetNameFromModel(lmd.iModel);
                            // When the reported model number equals the hardware config's
                            // HWConfig, the config's own Name replaces the generic name from
                            // GetNameFromModel.
                            if (lmd.iModel == (int)ahc.HWConfig) { dr["Model"] = ahc.Name; }
                            dr["Serial#"] = lmd.SerialNumber;
                            dr["Version"] = lmd.Version ?? "";
                            ltcLB31.ModelDataIsDirty = false;
                        }

                        double avg_v = lpd.AverageVoltage;
                        double avg_a = lpd.AverageCurrent;
                        double avg_kW = lpd.KW;
                        double avg_kvar = lpd.KVAR;

                        // Software Capacity ///////////////////////////////////////////////////////////////////////////////////
                        PowerTriangle sw_max = ahc.GetComputedTapPositionCapacity(liveTP, ses, !UseSinglePhaseMode);

                        // sw_max is the software maximum for the chosen tap position and switch
                        // states. Its voltage becomes the starting value for both the nominal and
                        // the operating voltage.
                        double sw_max_v = sw_max.SystemVolts;
                        double sw_max_fr = sw_max.Frequency;
                        double sw_max_kW = sw_max.KW;
                        double sw_max_kvar = sw_max.KVAR;

                        double nominalVoltage = sw_max_v;
                        double operatingVoltage = sw_max_v;
                        bool limitedToOperatingVoltage = aHardwareConfig.ModelUsesOperatingVoltage((int)ahc.HWConfig);
                        // The operating voltage is replaced by the payload's value only for models
                        // that ModelUsesOperatingVoltage reports true for. Otherwise it stays
                        // equal to the sw_max voltage.
                        if (limitedToOperatingVoltage) { operatingVoltage = lpd.OperatingVoltage; }

                        // The nominal voltage used for derating is the group's rated voltage in a
                        // real group, and the value from GetMyNoGroupOperatingVoltage otherwise.
                        if (goINFO.isRealGroup)
                        {
                            // this is a real group, so use the derate level.
                            nominalVoltage = goINFO.RatedVoltage;
                        }
                        else
                        {
                            // This is only used for two things:  Single LoadBanks that are not in a group, or LoadBanks in a [local] group of 0.
                            nominalVoltage = LoadBanks.GetMyNoGroupOperatingVoltage(ltcLB31, doINFO);
                        }

                        // We will use all of the data above [derate calcs, etc] to create this "derate_max".  It is used later on.
                        PowerTriangle derate_max = sw_max.DerateValues(nominalVoltage);

                        // A KWLimit of 0 means no limit applies. Any other value replaces the
                        // derated maximum completely with the capacity WhatCapacityCanIMake
                        // returns for that limit, at the same tap position, voltage and switch
                        // states.
                        if (lhc.KWLimit != 0)
                        {
                            // There's a command to [not to exceed] a maximum KW with this Unit, so let's use that as long as it doesn't exceed our max capacity.
                            ushort limitedKW = lhc.KWLimit;
                            PowerTriangle limitedKW_max = ahc.WhatCapacityCanIMake(liveTP, nominalVoltage, ses, !UseSinglePhaseMode, limitedKW);
                            derate_max = limitedKW_max;
                        }

                        // Applied power is worked out from the IO bits at the nominal voltage. For
                        // an ECU on the gateway it is rebuilt from the payload's appwatts and
                        // appvars at the nominal voltage and sw_max frequency.
                        PowerTriangle calc_capacity = ahc.GetPowerValuesFromIO(liveTP, lpd.IO, nominalVoltage, ses, !UseSinglePhaseMode);
                        if (lmd.isECUOnGateway)
                        {
                            // This is an ECU unit, and thus, it should defer to the Applied Power specified by the LB.
                            calc_capacity = PowerTriangle.CreateFromWAndVAR(nominalVoltage, sw_max_fr, lpd.appwatts, lpd.appvars);
                        }
                        if (lmd.UseSetPowerWithSetIO)
                        {
                        }

                        // VoltageDisplayString
                        string vds = Math.Round(sw_max_v, 0).ToString();

                        //Avail. Cap (KW/A) Str
                        double KW_tocompare = derate_max.KW;
                        // By default these compare values are the three-phase figures of the
                        // derated maximum and the applied power. The single-phase block below
                        // swaps them all at once.
                        double KVAR_tocompare = derate_max.KVAR;
                        double amp_tocompare = derate_max.SystemAmps;
                        double avg_applied_kW = calc_capacity.KW;
                        double avg_applied_kVAR = calc_capacity.KVAR;
                        double avg_applied_amps = calc_capacity.SystemAmps;

                        if (sw_max.SeemsLikeDC)
                        {
                        }

                        // Example: a Mode string of "480" becomes "[1P] 480" for a group in
                        // single-phase mode, and every capacity and applied value switches to its
                        // SinglePhaseFor* figure.
                        if (goINFO.UseSinglePhaseMode)
                        {
                            KW_tocompare = derate_max.SinglePhaseForKW;
                            KVAR_tocompare = derate_max.SinglePhaseForKVAR;
                            amp_tocompare = derate_max.SinglePhaseForAmps;
                            avg_applied_kW = calc_capacity.SinglePhaseForKW;
                            avg_applied_kVAR = calc_capacity.SinglePhaseForKVAR;
                            avg_applied_amps = calc_capacity.SinglePhaseForAmps;
                            vds = "[1P] " + vds;
                        }

                        bool showLimitVoltage = false;
                        // A suffix is added when the nominal voltage differs from the sw_max
                        // voltage, or when the model uses an operating voltage. Example: sw_max
                        // 480 and nominal 416 give "480(416)". With an operating voltage of 400 as
                        // well, the result is "480(416 or 400)".
                        if (sw_max_v != nominalVoltage) { showLimitVoltage = true; }
                        if (limitedToOperatingVoltage) { showLimitVoltage = true; }
                        if (showLimitVoltage)
                        {
                            // Each voltage is cast to ushort, so the fraction is dropped before
                            // comparing, and a tiny difference does not produce the "or" form.
                            ushort realOutputVoltage = (ushort)sw_max_v;
                            ushort nominalVoltage_ushort = (ushort)nominalVoltage;
                            ushort operatingVoltage_ushort = (ushort)operatingVoltage;
                            if (limitedToOperatingVoltage && (operatingVoltage_ushort != nominalVoltage_ushort)) { vds += "(" + nominalVoltage_ushort + " or " + operatingVoltage_ushort + ")"; }
                            else { vds += "(" + nominalVoltage_ushort + ")"; }
                        }

                        // Example: a capacity of 250.4 KW and 301.2 A with KVAR 0 gives "250/301".
                        // A KVAR of 187.6 adds " (188KVAR)". Math.Round here rounds halves to
                        // even, so 300.5 becomes 300.
                        string ap_kw = Math.Round(KW_tocompare, 0).ToString() ?? "";
                        ap_kw += "/" + Math.Round(amp_tocompare, 0);
                        if (KVAR_tocompare > 0) { ap_kw += " (" + Math.Round(KVAR_tocompare, 0) + "KVAR)"; }

                        // When the socket is down or the last payload did not parse, the measured
                        // averages are set to NaN, so readings from an old payload are not shown
                        // as current.
                        if (!ltcLB31.SocketConnected || lpd.ValidParse == ValidParseEnum.Invalid)
                        {
                            avg_v = Double.NaN;
                            avg_a = Double.NaN;
                            avg_kW = Double.NaN;
                            avg_kvar = Double.NaN;
                        }

                        // Sensor(s)
                        if (lhc.LowFlowMakesSense())
                        {
                            // The sensor cells are filled only when the table has sensor columns
                            // and the config's LowFlowMakesSense reports true. The loop covers
                            // Sensor1 through Sensor8 by index 0 to 7.
                            if (dr.Table.Columns.Contains("Sensor1"))
                            {
                                // This is the user's preferred UI Settings for SIUnits, not the actual sensor config
                                bool useSIUnits = SettingsHandler.Main.UseSIUnits;

                                for (int i = 0; i < 8; i++)
                                {
                                    // A sensor that does not look valid gets DBNull, which leaves
                                    // its cell empty instead of holding an old number.
                                    object SensorObjectValue = System.DBNull.Value;
                                    if (lsc.Sensors[i].isProbablyAValidSensor)
                                    {
                                        // The raw value is turned into SI units only when the
                                        // user's setting asks for it. The value is then rounded to
                                        // 3 decimals before being stored.
                                        double SensorValue = lsv.Values[i];
                                        if (useSIUnits)
                                        {
                                            // This is the user's preferred setting for SIUnits, not the actual sensor's [LB API] configured SI Units
                                            SensorValue = lsc.Sensors[i].ToSIValue(SensorValue);
                                        }

                                        SensorObjectValue = Math.Round(SensorValue, 3);
                                        string sensor_unit_type = abaseSensorStruct.Unit4Type(lsc.Sensors[i].SensorType, useSIUnits);
                                    }
                                    // The cell name is built from the 1-based sensor number, so
                                    // index 0 goes to "Sensor1".
                                    uDRV(dr, "Sensor" + (i + 1), SensorObjectValue);
                                }
                            }
                        }

                        // Temp, LoadControl, etc.
                        if (dr.Table.Columns.Contains("Temperature")) { dr["Temperature"] = Math.Round(lpd.TemperatureF, 2); }
                        // IO and Alarms hold the binary text forms from the payload and are
                        // compared like the other cells.
                        if (!dr["IO"].Equals(lpd.IOBinary)) { dr["IO"] = lpd.IOBinary; }
                        if (!dr["Alarms"].Equals(lpd.AlarmsBinary)) { dr["Alarms"] = lpd.AlarmsBinary; }
                        // Display values
                        if (!dr["Avg Vrms"].Equals(avg_v)) { dr["Avg Vrms"] = avg_v; }
                        // Double.Equals treats NaN as equal to NaN, so a cell that already holds
                        // NaN is not reassigned on later passes while the device stays
                        // disconnected.
                        if (!dr["Avg Irms"].Equals(avg_a)) { dr["Avg Irms"] = avg_a; }
                        if (!dr["Avg KW"].Equals(avg_kW)) { dr["Avg KW"] = avg_kW; }
                        if (!dr["Avg KVAR"].Equals(avg_kvar)) { dr["Avg KVAR"] = avg_kvar; }
                        if (!dr["Applied(KW)"].Equals(avg_applied_kW)) { dr["Applied(KW)"] = avg_applied_kW; }
                        if (!dr["Applied(KVAR)"].Equals(avg_applied_kVAR)) { dr["Applied(KVAR)"] = avg_applied_kVAR; }
                        if (!dr["Mode"].Equals(vds)) { dr["Mode"] = vds; }
                        if (!dr["Capacity (KW/A)"].Equals(ap_kw)) { dr["Capacity (KW/A)"] = ap_kw; }
                    }
                    else
                    {
                        // Sigma branch: capacity and applied power come from the Sigma connection
                        // itself, with no tap position or hardware-config step.
                        SigmaTCPThreadConnection stc = ltc as SigmaTCPThreadConnection;
                        if (stc != null)
                        {
                            // Round Trip Rates
                            if (dtPoller.Columns.Contains("MRT")) { dr["MRT"] = Double.NaN; }
                            // Sigma connections have no round-trip figures, so those optional
                            // cells get NaN. MW and TTC are set to 0, and the reconnect count
                            // still comes from the connection.
                            if (dtPoller.Columns.Contains("ART")) { dr["ART"] = Double.NaN; }
                            if (dtPoller.Columns.Contains("RCC")) { dr["RCC"] = stc.TotalReconnectCount; }
                            if (dtPoller.Columns.Contains("MW")) { dr["MW"] = 0; }
                            if (dtPoller.Columns.Contains("TTC")) { dr["TTC"] = 0; }
                            dr["LastResponse"] = stc.LastPayloadResponse;

                            // Item Values
                            String LBWorkerVersion = "";
                            // Both strings start empty. The Version cell stays empty unless a
                            // primary loadbank is present, and the IO cell is always empty for
                            // Sigma rows.
                            String iOutput = "";

                            SigmaVersion sigma_version = stc.LastVersion;
                            SigmaFullPayload sfp = stc.LastGlobalPayload;

                            double avg_v = sfp.AverageVoltage;
                            double avg_a = sfp.AverageCurrent;
                            double avg_kW = sfp.KW;
                            double avg_kvar = sfp.KVAR;

                            // Sigma Math ///////////////////////////////////////////////////////////////////////////////////
                            PowerTriangle sw_max = stc.ProduceOperatingCapacity();

                            // Unlike the loadbank branch, outside a real group the nominal voltage
                            // stays at the connection's own operating voltage and has no separate
                            // no-group lookup.
                            double nominalVoltage = sw_max.SystemVolts;
                            if (goINFO.isRealGroup)
                            {
                                // this is a real group, so use the derate level.
                                nominalVoltage = goINFO.RatedVoltage;
                            }

                            // We will use all of the data above [derate calcs, etc] to create this "derate_max".  It is used later on.
                            PowerTriangle derate_max = sw_max.DerateValues(nominalVoltage);

                            // Artifical Power (?)
                            PowerTriangle sw_applied = stc.ProduceApplied(sw_max.SystemVolts);
                            // Applied power is produced at the sw_max voltage and then derated to
                            // the same nominal voltage as the capacity, so the Capacity and
                            // Applied columns share one voltage basis.
                            PowerTriangle derate_applied = sw_applied.DerateValues(nominalVoltage);

                            // VoltageDisplayString
                            string vds = Math.Round(sw_max.SystemVolts, 0).ToString();

                            //Avail. Cap (KW/A) Str
                            double KW_tocompare = derate_max.KW;
                            // The defaults are three-phase figures, and the single-phase block
                            // below replaces them for a single-phase group.
                            double KVAR_tocompare = derate_max.KVAR;
                            double amp_tocompare = derate_max.SystemAmps;
                            double avg_applied_kW = derate_applied.KW;
                            double avg_applied_kVAR = derate_applied.KVAR;
                            double avg_applied_amps = derate_applied.SystemAmps;

                            // Handle Single Phase Interpetation
                            if (goINFO.UseSinglePhaseMode)
                            {
                                KW_tocompare = derate_max.SinglePhaseForKW;
                                KVAR_tocompare = derate_max.SinglePhaseForKVAR;
                                amp_tocompare = derate_max.SinglePhaseForAmps;
                                avg_applied_kW = derate_applied.SinglePhaseForKW;
                                avg_applied_kVAR = derate_applied.SinglePhaseForKVAR;
                                avg_applied_amps = derate_applied.SinglePhaseForAmps;
                                vds = "[1P] " + vds;
                            }

                            // Same Capacity text format as the loadbank branch, for example
                            // "250/301 (188KVAR)".
                            string ap_kw = Math.Round(KW_tocompare, 0).ToString() ?? "";
                            ap_kw += "/" + Math.Round(amp_tocompare, 0);
                            if (KVAR_tocompare > 0) { ap_kw += " (" + Math.Round(KVAR_tocompare, 0) + "KVAR)"; }

                            if (!stc.SocketConnected || sfp.ValidParse == ValidParseEnum.Invalid)
                            {
                                // Same rule as the loadbank branch: readings from a disconnected
                                // or unparsed payload are shown as NaN.
                                avg_v = Double.NaN;
                                avg_a = Double.NaN;
                                avg_kW = Double.NaN;
                                avg_kvar = Double.NaN;
                            }

                            // When at least one loadbank is reported with a primary unit,
                            // ModelName is rebuilt from that unit's model and the derated KVA. For
                            // example, model M at 500 KVA gives "M_500KVA". The worker version is
                            // taken at the same time.
                            if (sfp != null && sfp.LoadbankCount > 0 && stc?.LastPrimaryLB != null)
                            {
                                stc.ModelName = stc.LastPrimaryLB?.Model + "_" + derate_max.KVA.ToString() + "KVA";
                                LBWorkerVersion = stc.Version;
                            }

                            // Sigma identity cells are checked on every pass because this branch
                            // has no dirty flag. Each cell is still written only when it changed.
                            if (!dr["MAC"].Equals(stc.MAC)) { dr["MAC"] = stc.MAC; }
                            if (!dr["Model"].Equals(stc.ModelName)) { dr["Model"] = stc.ModelName; }
                            if (!dr["Serial#"].Equals(stc.SerialNumber)) { dr["Serial#"] = stc.SerialNumber; }
                            if (!dr["Version"].Equals(LBWorkerVersion)) { dr["Version"] = LBWorkerVersion; }
                            if (!dr["IO"].Equals(iOutput)) { dr["IO"] = iOutput; }
                            if (!dr["Alarms"].Equals(sfp.AlarmsBinary)) { dr["Alarms"] = sfp.AlarmsBinary; }
                            // Display values
                            if (!dr["Avg Vrms"].Equals(avg_v)) { dr["Avg Vrms"] = avg_v; }
                            if (!dr["Avg Irms"].Equals(avg_a)) { dr["Avg Irms"] = avg_a; }
                            if (!dr["Avg KW"].Equals(avg_kW)) { dr["Avg KW"] = avg_kW; }
                            if (!dr["Avg KVAR"].Equals(avg_kvar)) { dr["Avg KVAR"] = avg_kvar; }
                            if (!dr["Applied(KW)"].Equals(avg_applied_kW)) { dr["Applied(KW)"] = avg_applied_kW; }
                            if (!dr["Applied(KVAR)"].Equals(avg_applied_kVAR)) { dr["Applied(KVAR)"] = avg_applied_kVAR; }
                            if (!dr["Mode"].Equals(vds)) { dr["Mode"] = vds; }
                            if (!dr["Capacity (KW/A)"].Equals(ap_kw)) { dr["Capacity (KW/A)"] = ap_kw; }
                        }
                    }
                }
            }
            /// <summary>
            /// Removes the row bound to a grid row. Null grid rows, or rows with no bound item, are
            /// ignored. "Obj" is cleared before removal so the row no longer refers to the
            /// connection.
            /// </summary>
            public static void RemoveTCPPoller(DataGridViewRow dgr)
            {
                lock (lock_dtPoller)
                {
                    if ((dgr != null) && (dgr.DataBoundItem != null))
                    {
                        DataRow dr = ((DataRowView)dgr.DataBoundItem).Row;
                        if (dr != null)
                        {
                            dr["Obj"] = null;
                            dtPoller.Rows.Remove(dr);
                            dr.Delete();
                        }
                    }

                }
            }
            /// <summary>
            /// Removes the first row whose connection has the same IPAddressString as stc and logs
            /// whether a row was found. A null stc searches for a null address.
            /// </summary>
            public static void RemoveFromTable(SigmaTCPThreadConnection stc)
            {
                lock (lock_dtPoller)
                {
                    string IPAddressString = stc?.IPAddressString;
                    // Linear search under the lock. Rows whose "Obj" is not an aTCPThread are
                    // skipped, and the loop stops at the first match.
                    DataRow dr = null; foreach (DataRow ndr in dtPoller.Rows) { aTCPThread _ltc = ndr["Obj"] as aTCPThread; if (_ltc != null) { if (_ltc.IPAddressString == IPAddressString) { dr = ndr; break; } } }
                    if (dr != null)
                    {
                        dr["Obj"] = null;
                        dtPoller.Rows.Remove(dr);
                        dr.Delete();
                        Console.WriteLine(DateTime.Now.ToString() + " ::: RemoveFromTable(" + IPAddressString + ") success!");
                    }
                    else
                    {
                        Console.WriteLine(DateTime.Now.ToString() + " ::: RemoveFromTable(" + IPAddressString + ") => Could not find!");
                    }
                }
            }
            /// <summary>
            /// Adds a row for a loadbank connection and returns true once the row has been added.
            /// It returns false for a null connection or an address already in the connected list.
            /// Model data comes from the connection when its LastModel parsed as valid, otherwise
            /// from lmdIN if that is valid. When neither is valid, the connection's own data is
            /// used and the fact is logged.
            /// </summary>
            public static bool AddTCPPoller(LoadbankTCPThreadConnection ltc, LoadbankModelData lmdIN)
            {
                bool isOK = false;
                if (ltc != null)
                {
                    bool isDuplicateIP = IsIPAddressAlreadyInConnectedList(ltc.TheIPAddress);
                    if (!isDuplicateIP)
                    {
                        LoadbankModelData lmd = ltc.LastModel;
                        bool goodlmdLocal = (ltc.LastModel.ValidParse == ValidParseEnum.Valid);
                        // A null lmdIN counts as invalid, so it can never replace the connection's
                        // model data.
                        bool goodlmdIncoming = ((lmdIN == null) ? false : (lmdIN.ValidParse == ValidParseEnum.Valid));
                        if (!goodlmdLocal)
                        {
                            if (goodlmdIncoming)
                            {
                                // We are adding to the grid, but using the incoming LMD, because our LTC reported as invalid
                                Console.WriteLine(DateTime.Now.ToString() + " ::: [" + ltc.IPAddressString + "] AddTCPPoller() has to swap lmd for lmdIN");
                                lmd = lmdIN;
                            }
                            else
                            {
                                // Both lmd and lmdIN are invalid
                                Console.WriteLine(DateTime.Now.ToString() + " ::: [" + ltc.IPAddressString + "] AddTCPPoller() both lmd and lmdIN are invalid");
                            }
                        }
                        DataRow dr;
                        // The row is built with NewRow under the lock but is not in the table yet.
                        // Rows.Add happens in the Send callback below, so UpdateDRFromOBJ cannot
                        // see it half-filled.
                        lock (lock_dtPoller)
                        {
                            dr = dtPoller.NewRow();
                            dr["IPAddress"] = ltc.IPAddressString;
                            dr["MAC"] = lmd.MAC;
                            dr["Model"] = aHardwareConfig.GetNameFromModel(lmd.iModel);
                            dr["Serial#"] = lmd.SerialNumber;
                            dr["State"] = ltc.SocketConnected.ToString() ?? "";
                            dr["LastResponse"] = ltc.LastPayloadResponse;
                            dr["Obj"] = ltc;

                            Groups.GroupObject goINFO = Groups.GetGroupInfoFromLoadbank(ltc);
                            dr["Group"] = goINFO.GroupName;

                            LoadbankDetails.DetailObject doINFO = LoadbankDetails.GetObjectFromConnection(ltc);
                            // The nickname comes from the detail object for this connection. The
                            // Group cell above comes from the group lookup for the same
                            // connection.
                            dr["Nickname"] = doINFO.Nickname;
                        }
                        // This overload adds the row on the UI thread through a synchronous Send,
                        // made after the table lock is released and taking it there, so a UI
                        // thread waiting on lock_dtPoller meanwhile does not deadlock with it.
                        Program.UIContext.Send(new System.Threading.SendOrPostCallback(delegate (object s) { lock (lock_dtPoller) { dtPoller.Rows.Add(dr); } }), null);
                        // Send is synchronous, so by this point the callback has run and the row
                        // is in the table.
                        isOK = true;
                    }
                    else
                    {
                        if (Program.isDebug) { Console.WriteLine(DateTime.Now.ToString() + " ::: AddTCPPoller(iLB, {0}) is a duplicate, ignoring", ltc.IPAddressString); }
                    }
                }
                return isOK;
            }
            /// <summary>
            /// Adds a row for a Sigma connection after the same null and duplicate-address checks.
            /// Unlike the loadbank overload, the row is built and added under lock_dtPoller on the
            /// calling thread.
            /// </summary>
            public static bool AddTCPPoller(SigmaTCPThreadConnection stc)
            {
                bool isOK = false;
                if (stc != null)
                {
                    bool isDuplicateIP = IsIPAddressAlreadyInConnectedList(stc.TheIPAddress);
                    if (!isDuplicateIP)
                    {
                        lock (lock_dtPoller)
                        {
                            Groups.GroupObject goINFO = Groups.GetGroupInfoFromLoadbank(stc);
                            LoadbankDetails.DetailObject doINFO = LoadbankDetails.GetObjectFromConnection(stc);

                            // A missing detail object gives a null nickname, which is stored in
                            // the Nickname cell as it is.
                            string Nickname = doINFO?.Nickname;
                            string GroupName = goINFO.GroupName;

                            DataRow dr = dtPoller.NewRow();
                            dr["IPAddress"] = stc.IPAddressString;
                            dr["MAC"] = stc.MAC;
                            dr["Model"] = stc.ModelName;
                            dr["Serial#"] = stc.SerialNumber;
                            dr["State"] = stc.SocketConnected.ToString() ?? "";
                            dr["LastResponse"] = stc.LastPayloadResponse;
                            dr["Obj"] = stc;
                            dr["Group"] = GroupName;
                            dr["Nickname"] = Nickname;

                            dtPoller.Rows.Add(dr);
                        }
                        isOK = true;
                    }
                    else
                    {
                        if (Program.isDebug) { Console.WriteLine(DateTime.Now.ToString() + " ::: AddTCPPoller(Sigma, {0}) is a duplicate, ignoring", stc.IPAddressString); }
                    }
                }
                return isOK;
            }
            /// <summary>
            /// Writes the table as a JSON array, with one element per live row added by
            /// PollerRowToJSON. Detached and Deleted rows are skipped. needsComma puts ", " only
            /// before the second and later written elements, so skipped rows leave no stray commas.
            /// An empty table gives "[" and "]" on separate lines.
            /// </summary>
            public static void PollerDataToJSON(StringBuilder sbJSON)
            {
                sbJSON.AppendLine("[");
                lock (lock_dtPoller)
                {
                    bool needsComma = false;
                    for (int i = 0; i < dtPoller.Rows.Count; i++)
                    {
                        DataRow dr = dtPoller.Rows[i];
                        if ((dr.RowState != DataRowState.Detached) && (dr.RowState != DataRowState.Deleted))
                        {
                            if (needsComma) { sbJSON.Append(", "); }
                            PollerRowToJSON(sbJSON, dr);
                            sbJSON.AppendLine();
                            needsComma = true;
                        }
                    }
                }
                sbJSON.AppendLine("]");
            }

            /// <summary>
            /// Refreshes every live row while holding lock_dtPoller, and only while Program.OKUSA
            /// is true. That flag is checked again before each row, so clearing it stops the pass
            /// early. strWhoIsCallingMe is used only in the timing message.
            /// </summary>
            internal static void UpdatePollerDataTable(string strWhoIsCallingMe, bool OkToAddLogEntries)
            {
                // A pass slower than this many milliseconds over a non-empty table is reported
                // through Trace.WriteLine.
                int maxNormalMS = 800;
                if (Program.OKUSA)
                {
                    Stopwatch sw = new Stopwatch();
                    lock (lock_dtPoller)
                    {
                        sw.Start();
                        for (int i = 0; i < dtPoller.Rows.Count; i++)
                        {
                            DataRow dr = dtPoller.Rows[i];
                            // Leaving the loop with break still stops the stopwatch and releases
                            // the lock normally.
                            if (!Program.OKUSA) { break; }
                            if ((dr.RowState != DataRowState.Detached) && (dr.RowState != DataRowState.Deleted))
                            {
                                UpdateDRFromOBJ(Program.FormForIOwner, dr, OkToAddLogEntries);
                            }
                        }
                        sw.Stop();
                    }
                    // The row count here is read after the lock is released, so rows added or
                    // removed after the pass can change the figure in the message.
                    if (dtPoller.Rows.Count > 0 && sw.ElapsedMilliseconds > maxNormalMS)
                    {
                        System.Diagnostics.Trace.WriteLine(strWhoIsCallingMe + " => UpdatePollerDataTable(" + dtPoller.Rows.Count + ") took: " + sw.ElapsedMilliseconds);
                    }
                }
            }
            /// <summary>
            /// Writes one PowerTriangle as JSON and writes nothing when either argument is null. In
            /// single-phase mode the SinglePhaseFor* figures are multiplied by 1000 to match the
            /// scale of VA, W and VAR; amps are not scaled.
            /// </summary>
            private static void ToJSON(StringBuilder sbJSON, PowerTriangle pt, bool UseSinglePhaseMode, bool useShortForm = false)
            {
                if ((sbJSON != null) && (pt != null))
                {
                    double trV = pt.VA;
                    double trW = pt.W;
                    double trVAR = pt.VAR;
                    double trAmp = pt.SystemAmps;
                    if (UseSinglePhaseMode)
                    {
                        trV = pt.SinglePhaseForKVA * 1000;
                        trW = pt.SinglePhaseForKW * 1000;
                        trVAR = pt.SinglePhaseForKVAR * 1000;
                        trAmp = pt.SinglePhaseForAmps;
                    }
                    if (useShortForm)
                    {
                        // The short form is a positional array in the order volts, frequency, VA,
                        // W, VAR, amps. Amps are not rounded here.
                        sbJSON.AppendFormat("[{0},{1},{2},{3},{4},{5}]", pt.SystemVolts, pt.Frequency, trV, trW, trVAR, trAmp);
                    }
                    else
                    {
                        sbJSON.Append("{");
                        // The long form is an object whose Amps value is rounded to 3 decimals.
                        sbJSON.AppendFormat("\"Voltage\":{0}", pt.SystemVolts);
                        sbJSON.AppendFormat(",\"Frequency\":{0}", pt.Frequency);
                        sbJSON.AppendFormat(",\"VA\":{0}", trV);
                        sbJSON.AppendFormat(",\"W\":{0}", trW);
                        sbJSON.AppendFormat(",\"VAR\":{0}", trVAR);
                        sbJSON.AppendFormat(",\"Amps\":{0}", Math.Round(trAmp, 3));
                        // Mode_1P and UseSinglePhaseMode both carry the same flag, written as
                        // quoted "True" or "False".
                        sbJSON.AppendFormat(",\"Mode_1P\":\"{0}\"", UseSinglePhaseMode);
                        sbJSON.AppendFormat(",\"UseSinglePhaseMode\":\"{0}\"", UseSinglePhaseMode);
                        sbJSON.Append("}");
                    }
                }
            }
            /// <summary>
            /// Writes the payload as a JSON object and writes nothing for a null builder or
            /// payload. Phase voltages, currents, totals and frequency go through F2J. Temperature,
            /// socket counts, bit fields and commanded values are formatted directly.
            /// </summary>
            private static void ToJSON(StringBuilder sbJSON, LoadbankPayloadData lpd)
            {
                if ((sbJSON != null) && (lpd != null))
                {
                    sbJSON.Append("{");
                    sbJSON.AppendFormat("\"Alarms\":{0}", lpd.Alarms);
                    sbJSON.AppendFormat(", \"IO\":{0}", lpd.IO);
                    sbJSON.AppendFormat(", \"Voltage\": [{0}, {1}, {2}]", F2J(lpd.VoltsAB), F2J(lpd.VoltsBC), F2J(lpd.VoltsCA));
                    sbJSON.AppendFormat(", \"Current\": [{0}, {1}, {2}]", F2J(lpd.CurrentA), F2J(lpd.CurrentB), F2J(lpd.CurrentC));
                    sbJSON.AppendFormat(", \"TotalWatts\":{0}", F2J(lpd.TotalWatts));
                    sbJSON.AppendFormat(", \"TotalVAR\":{0}", F2J(lpd.TotalVAR));
                    sbJSON.AppendFormat(", \"TotalVA\":{0}", F2J(lpd.TotalVA));
                    sbJSON.AppendFormat(", \"TotalPowerFactor\":{0}", F2J(lpd.TotalPowerFactor));
                    sbJSON.AppendFormat(", \"Frequency\":{0}", F2J(lpd.Frequency));
                    sbJSON.AppendFormat(", \"TemperatureF\":{0}", lpd.TemperatureF);
                    sbJSON.AppendFormat(", \"Sockets_Active\":{0}", lpd.Sockets_Active);
                    sbJSON.AppendFormat(", \"Sockets_Max\":{0}", lpd.Sockets_Max);
                    // IO2 and ExtendedOutputs both carry ExtendedOutputsBits. hasEI is a quoted
                    // "True" or "False".
                    sbJSON.AppendFormat(", \"IO2\":{0}", lpd.ExtendedOutputsBits);
                    sbJSON.AppendFormat(", \"ExtendedOutputs\":{0}", lpd.ExtendedOutputsBits);
                    sbJSON.AppendFormat(", \"hasEI\":\"{0}\"", lpd.supportsExtendedInputs);
                    sbJSON.AppendFormat(", \"ExtendedInputs\":{0}", lpd.ExtendedInputsBits);
                    sbJSON.AppendFormat(", \"cmdwatts\":{0}", lpd.cmdwatts);
                    sbJSON.AppendFormat(", \"cmdvars\":{0}", lpd.cmdvars);
                    sbJSON.Append("}");
                }
            }
            /// <summary>
            /// Writes the hardware config as a JSON object. The enum-valued ComesFrom fields and
            /// HWConfig are quoted, so they appear as their enum names.
            /// </summary>
            private static void ToJSON(StringBuilder sbJSON, aHardwareConfig ahc)
            {
                if ((sbJSON != null) && (ahc != null))
                {
                    sbJSON.Append("{");
                    sbJSON.AppendFormat(" \"HWConfig\":\"{0}\"", ahc.HWConfig);
                    sbJSON.AppendFormat(", \"Name\":\"{0}\"", ahc.Name);
                    sbJSON.AppendFormat(", \"AlarmsEnabledMask\":{0}", ahc.AlarmsEnabledMask);
                    sbJSON.AppendFormat(", \"BlowersComesFrom\":\"{0}\"", ahc.BlowersComesFrom);
                    sbJSON.AppendFormat(", \"TapPositionComesFrom\":\"{0}\"", ahc.TapPositionComesFrom);
                    sbJSON.AppendFormat(", \"SwitchValuesComesFrom\":\"{0}\"", ahc.SwitchValuesComesFrom);
                    sbJSON.AppendFormat(", \"RemoteModeComesFrom\":\"{0}\"", ahc.RemoteModeComesFrom);
                    sbJSON.AppendFormat(", \"FaultClearComesFrom\":\"{0}\"", ahc.FaultClearComesFrom);
                    sbJSON.AppendFormat(", \"MasterContactorControlComesFrom\":\"{0}\"", ahc.MasterContactorControlComesFrom);
                    sbJSON.AppendFormat(", \"LouverControlComesFrom\":\"{0}\"", ahc.LouverControlComesFrom);
                    sbJSON.Append("}");
                }
            }
            /// <summary>
            /// Writes the steps as comma-separated [KVA, KW, KVAR] arrays without enclosing
            /// brackets, so the caller supplies the outer array. An empty array writes nothing.
            /// </summary>
            private static void ToJSON(StringBuilder sbJSON, PowerTriangle[] arySteps)
            {
                for (int i = 0; i < arySteps.Length; i++)
                {
                    if (i > 0) { sbJSON.Append(", "); }
                    // The format 0.0## always keeps at least one decimal and at most three, so 12
                    // becomes 12.0 and 12.3456 becomes 12.346.
                    sbJSON.AppendFormat("[{0:0.0##}, {1:0.0##}, {2:0.0##}]", arySteps[i].KVA, arySteps[i].KW, arySteps[i].KVAR);
                }
            }
        }
    }
}
