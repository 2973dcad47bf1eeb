/*
 * Turns one poller row into JSON, finds a unit's serial number and model name, and sends a load
 * chosen in the load dialog to a load bank. PollerRowToJSON writes the row's cells first; for a
 * load bank it works out capacity, applied power and switch values from the last hardware config
 * and payload, all at the one tap position LoadbankDetails reports. ApplyLoadFromPopup gathers the
 * reasons to refuse into one flag word and sends nothing if any bit is set. The group checks read
 * the unit's applied values from the poller table under Poller.lock_dtPoller. When no flag is set,
 * the IO word goes out, then the power command on models that need it.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using RxMS.Dialogs;
using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using Velterex.SigmaAPI;
using LoadBankUI.SubForms;

namespace LoadBankUI
{
    public static partial class Nodes
    {
        public static partial class Poller
        {
            /// <summary>One poller row as a JSON object: the row's cells, then the unit's payload,
            /// hardware config, capacity, applied power and step values.</summary>
            public static void PollerRowToJSON(StringBuilder sbJSON, DataRow dr)
            {
                aTCPThread con = dr["Obj"] as aTCPThread;
                string strIP = con?.IPAddressString ?? "";
                // The IPv4 bytes are read as one uint in the machine's byte order. An empty or
                // unparsable address gives 0.
                uint uIP = System.Net.IPAddress.TryParse(strIP, out System.Net.IPAddress ipa) ? BitConverter.ToUInt32(ipa.GetAddressBytes(), 0) : 0;
                sbJSON.Append("{");
                // SocketConnected is written as the quoted text True or False, not as a JSON
                // boolean. With no connection object it reads False.
                sbJSON.AppendFormat("\"IPAddress\":\"{0}\", \"uIPAddress\":{1}, \"SocketConnected\":\"{2}\"", strIP, uIP, con?.SocketConnected ?? false);
                sbJSON.AppendFormat(", \"GroupName\":\"{0}\", \"Nickname\":\"{1}\", \"ConnectonType\":\"{2}\"", dr["Group"], dr["Nickname"], con?.GetType().Name ?? "");
                sbJSON.AppendFormat(", \"MAC\":\"{0}\", \"Model\":\"{1}\", \"SerialNumber\":\"{2}\", \"Version\":\"{3}\"", dr["MAC"], dr["Model"], dr["Serial#"], dr["Version"]);
                sbJSON.AppendFormat(", \"Mode\":\"{0}\", \"IO\":\"{1}\", \"Alarms\":\"{2}\"", dr["Mode"], dr["IO"], dr["Alarms"]);
                sbJSON.AppendFormat(", \"LastResponse\":\"{0:yyyy-MM-dd HH:mm:ss}\"", dr["LastResponse"]);
                if (con is LoadbankTCPThreadConnection lttc)
                {
                    aHardwareConfig ahc = lttc.LastHardwareConfig;
                    LoadbankPayloadData lpd = lttc.LastPayload;
                    // The single-phase IO bit decides both the three-phase flag passed to the
                    // capacity and applied-power calls (its negation) and how the power values are
                    // written. With no payload the unit counts as three-phase.
                    bool UseSinglePhaseMode = lpd?.IO.IsSet(SoftIOBitMask.SinglePhaseModeEnable) ?? false;
                    sbJSON.Append(", \"Payload\":");
                    ToJSON(sbJSON, lpd);
                    // Without both a hardware config and a payload, the object ends after Payload.
                    if (ahc != null && lpd != null)
                    {
                        // One tap value feeds the capacity, applied-power and switch-value calls,
                        // so the three always describe the same tap.
                        int tap = LoadbankDetails.GetCurrentTapPosition(lttc);
                        SwitchEnableStates[] ses = lttc.GetSwitchEnableStates();
                        PowerTriangle cap = ahc.GetComputedTapPositionCapacity(tap, ses, !UseSinglePhaseMode);
                        sbJSON.Append(", \"HWConfig\":");
                        ToJSON(sbJSON, ahc);
                        sbJSON.Append(", \"Capacity\":");
                        ToJSON(sbJSON, cap, UseSinglePhaseMode);
                        sbJSON.Append(", \"Applied\":");
                        // Applied power comes from the IO bits at the system volts of the capacity
                        // just computed. For that reason the capacity is computed first.
                        ToJSON(sbJSON, ahc.GetPowerValuesFromIO(tap, lpd.IO, cap.SystemVolts, ses, !UseSinglePhaseMode), UseSinglePhaseMode);
                        // The brackets that make SwitchValues a JSON array are written here,
                        // around the values ToJSON emits.
                        sbJSON.Append(", \"SwitchValues\":[");
                        ToJSON(sbJSON, ahc.GetTapPositionPowerValues(tap, ses));
                        sbJSON.Append("]");
                    }
                }
                else if (con is SigmaTCPThreadConnection stc)
                {
                    // A Sigma unit gets only a Capacity, from its operating capacity, always
                    // written as three-phase.
                    sbJSON.Append(", \"Capacity\":");
                    ToJSON(sbJSON, stc.ProduceOperatingCapacity(), false);
                }
                sbJSON.Append("}");
            }
        }

        public static partial class Loading
        {
            /// <summary>Serial number of a unit, "" when unknown.</summary>
            public static string GetSN(aTCPThread con)
            {
                string SN = "";
                if (con is LoadbankTCPThreadConnection aLTTC)
                {
                    // Without a last config the serial number stays "".
                    SN = (aLTTC.LastConfig?.RxSerialNumber ?? "");
                }
                else if (con is SigmaTCPThreadConnection aSTC)
                {
                    SN = aSTC.SerialNumber ?? "";
                }
                return SN;
            }

            /// <summary>Model name of a unit, as the poll grid shows it; "" when unknown.</summary>
            public static string GetModelName(aTCPThread con)
            {
                string strName = "";
                if (con is LoadbankTCPThreadConnection aLTTC)
                {
                    LoadbankModelData lmd = aLTTC.LastModel;
                    aHardwareConfig ahc = aLTTC.LastHardwareConfig;
                    if (lmd != null) { strName = aHardwareConfig.GetNameFromModel(lmd.iModel); }
                    // The hardware config's own name is used only when its HWConfig matches the
                    // reported model number. Otherwise the name comes from the model number alone,
                    // and with no model data the name is "".
                    if (lmd != null && ahc != null && lmd.iModel == (int)ahc.HWConfig) { strName = ahc.Name; }
                }
                else if (con is SigmaTCPThreadConnection aSTC)
                {
                    strName = aSTC.ModelName ?? "";
                }
                return strName;
            }

            /// <summary>
            /// Sends the load the operator accepted in the load dialog to a load bank: the queued IO
            /// word, and the watt/VAR command on units that take one. Nothing is sent unless
            /// OkToSet; a unit that is disconnected, not in remote mode, without blowers, or in a group
            /// whose max it would pass, whose rated voltage its tap does not match, over voltage or
            /// with no tap selected gets the reason shown instead.
            /// </summary>
            public static void ApplyLoadFromPopup(IWin32Window owner, MsgBox myMsgBox, aTCPThread connection, LoadBankUI.Dialogs.LoadSelectionPopupObject oSSPO)
            {
                // Only load banks are handled below; any other connection returns without sending
                // or showing anything.
                if (oSSPO == null || !oSSPO.OkToSet) { return; }
                if (connection is LoadbankTCPThreadConnection lttc)
                {
                    uint uFlags = 0;
                    // The checks use the IO word from the last polled payload, that is, the unit's
                    // current state, not the queued IO.
                    uint lastIO = lttc.LastPayload.IO;
                    // Each SetBitState sets or clears its bit, so the word holds exactly the
                    // reasons found.
                    uFlags = uFlags.SetBitState(SwitchResultFlags.Disconnected, !lttc.SocketConnected);
                    uFlags = uFlags.SetBitState(SwitchResultFlags.NeedRemoteMode, !lastIO.IsSet(SoftIOBitMask.powerON));
                    uFlags = uFlags.SetBitState(SwitchResultFlags.NeedBlowers, !lastIO.IsSet(SoftIOBitMask.powerFans));
                    Groups.GroupObject go = Groups.GetGroupInfoFromLoadbank(lttc);
                    // Group limits, tap and voltage are checked only for a unit in a real group
                    // that is connected. Other units are judged only on the three flags above.
                    if (go.isRealGroup && lttc.SocketConnected)
                    {
                        // The unit's applied load is replaced by the new one in the group's total.
                        double unitKW = 0, unitKVAR = 0;
                        lock (Poller.lock_dtPoller)
                        {
                            foreach (DataRow dr in Poller.GetPollerDataTable().Select())
                            {
                                // A unit with no poller row counts as having 0 applied, so the
                                // target is added to the group total in full.
                                if (dr["Obj"] == lttc) { unitKW = (double)dr["Applied(KW)"]; unitKVAR = (double)dr["Applied(KVAR)"]; }
                            }
                        }
                        // Example: group applied 80 kW, offset 5, this unit now 10, target 30, max
                        // 100 gives 80 + 5 − 10 + 30 = 105 > 100, so the flag is set. An infinite
                        // max never flags.
                        bool overKW = go.AppliedKW + go.OffsetKW - unitKW + oSSPO.TargetKW > go.MaxKW;
                        // The target's net KVAR is lagging minus leading.
                        bool overKVAR = go.AppliedKVAR + go.OffsetKVAR - unitKVAR + (oSSPO.TargetKVARl - oSSPO.TargetKVARc) > go.MaxKVAR;
                        uFlags = uFlags.SetBitState(SwitchResultFlags.GroupMaxViolation, overKW || overKVAR);
                        // The rated voltage of the current tap's base capacity. NaN or 0 or less
                        // means no tap is selected, and the over-voltage check is skipped.
                        double tapVolts = lttc.LastHardwareConfig.GetComputedTapPositionCapacityBase(LoadbankDetails.GetCurrentTapPosition(lttc)).SystemVolts;
                        if (double.IsNaN(tapVolts) || tapVolts <= 0)
                        {
                            uFlags = uFlags.SetBitState(SwitchResultFlags.NoTapSetting, true);
                        }
                        else
                        {
                            // GetObjectFromConnection adds a new detail when the unit is unknown.
                            LoadBanks.OverVoltageConditions ovc = LoadBanks.OverVoltageCheck(lttc, LoadbankDetails.GetObjectFromConnection(lttc), go, tapVolts);
                            uFlags = uFlags.SetBitState(SwitchResultFlags.GroupTapMismatch, ovc.isTapMismatch);
                            uFlags = uFlags.SetBitState(SwitchResultFlags.TapOverVoltageDetected, ovc.isOverVolt);
                        }
                    }
                    // All reasons found are shown together and nothing is sent, so SetPowerResult
                    // keeps its earlier value.
                    if (uFlags != 0)
                    {
                        myMsgBox?.ShowDialog(owner, SwitchResultFlagText.swFlagsToString(uFlags), "Select Load", orCancel: false);
                        return;
                    }
                    // The same switch delay is used for the IO and the power command.
                    uint delayMS = SettingsHandler.Delays.IO_Switches;
                    lttc.SetIOState(oSSPO.QueuedIO, delayMS);
                    if (lttc.LastModel.UseSetPowerWithSetIO)
                    {
                        lttc.SetLoadPower(oSSPO.cmdWatts, oSSPO.cmdVARs, delayMS);
                    }
                    // Set once the send calls have returned.
                    oSSPO.SetPowerResult = true;
                    if (SettingsHandler.SysLog.SendIndividualSwitchFlipMessages)
                    {
                        // The syslog line shows the queued IO word as its SoftIOBitMask names.
                        SysLogger.SendLocal("LOAD [" + lttc.IPAddressString + "] SN " + GetSN(lttc) + " => IO " + ((SoftIOBitMask)oSSPO.QueuedIO).ToString()
                            + ", " + oSSPO.TargetKW.ToString("0.0##") + " kW, " + oSSPO.TargetKVARl.ToString("0.0##") + " kVARl, " + oSSPO.TargetKVARc.ToString("0.0##") + " kVARc");
                    }
                }
            }

            /// <summary>Writes the load sent to a Sigma unit as one syslog line.</summary>
            public static void SendSwitchResultsToSysLog(SigmaTCPThreadConnection aSTC, PowerTriangle pt)
            {
                // Nothing is logged when the unit or the power values are null.
                if (aSTC == null || pt == null) { return; }
                SysLogger.SendLocal("LOAD [" + aSTC.IPAddressString + "] SN " + GetSN(aSTC) + " => "
                    + pt.KW.ToString("0.0##") + " kW, " + pt.KVAR.ToString("0.0##") + " kVAR at "
                    + pt.SystemVolts.ToString("0.#") + " V, " + pt.Frequency.ToString("0.#") + " Hz");
            }
        }
    }
}
