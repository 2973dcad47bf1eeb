/*
 * Handlers for the REST actions. Each one reads its arguments from the split query string with
 * GetPair and finds the unit by parsing Unit as a uint IP in GetUnit. It then acts through Nodes
 * or the connection and returns a JSON fragment that starts with a comma, so it can be appended
 * inside a larger object. Result in each fragment is 1 or 0: socket connected for SetFANS and
 * LocateUnit, the set-load outcome for SetLoad, and 1 for ESTOP.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;

using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using Velterex.SigmaAPI;

namespace LoadBankUI.Http.REST
{
    /// <summary>
    /// The REST actions of TheHTTPServer (/REST/ESTOP/, /SetLoad/, /SetFANS/, /LocateUnit/),
    /// run through the Nodes calls the pages use. A unit is given as control.cgi gives it, its IP
    /// as a uint (Unit=...). Each returns its part of the JSON answer, in control.cgi's style.
    /// </summary>
    public static class RESTActions
    {
        /// <summary>The value of the query pair Name=..., "" when absent.</summary>
        public static string GetPair(string[] qs_Split, string Name)
        {
            string strValue = "";
            // Every pair is checked and the last match wins; StartsWith(Name + "=") keeps "Unit"
            // from matching "UnitX=...", and the comparison is case-sensitive.
            foreach (string ss in qs_Split)
            {
                string[] sPair = ss.Split('=');
                if (ss.StartsWith(Name + "="))
                {
                    strValue = sPair[1];
                }
            }
            return strValue;
        }

        private static aTCPThread GetUnit(string sUnit, out uint uIPAddress)
        {
            uIPAddress = 0;
            // An unparsable unit gives null with uIPAddress 0; a parsed number is turned into an
            // address by IPAddress's integer constructor.
            return uint.TryParse(sUnit, out uIPAddress) ? Nodes.LoadBanks.GetConnectionByIP(new IPAddress(uIPAddress)) : null;
        }

        /// <summary>Sheds every connected unit, as the group shed load does.</summary>
        public static string ESTOP()
        {
            // The lists are materialized so the counts reported are exactly the units handed to
            // ShedGroupLoad.
            var lbs = Nodes.LoadBanks.GetActiveLoadBanks().ToList();
            var sigmas = Nodes.LoadBanks.GetActiveSigmaLoadBanks().ToList();
            Nodes.LoadBanks.ShedGroupLoad(lbs, sigmas, false);
            return string.Format(", \"ESTOP\":{{ \"Loadbanks\":{0}, \"Sigmas\":{1}, \"Result\":1}}", lbs.Count, sigmas.Count);
        }

        /// <summary>Turns a load bank's blowers on (FANS=1) or off (FANS=0).</summary>
        public static string SetFANS(string[] qs_Split)
        {
            string sUnit = GetPair(qs_Split, "Unit");
            // Only the exact value "1" turns the blowers on; any other value, or no FANS pair,
            // turns them off.
            bool FansOn = GetPair(qs_Split, "FANS") == "1";
            LoadbankTCPThreadConnection lttc = GetUnit(sUnit, out uint uIPAddress) as LoadbankTCPThreadConnection;
            // Taken before SetBlowers, so Result reports whether the socket was connected, not
            // whether the blowers changed.
            bool sockready = lttc?.SocketConnected ?? false;
            if (lttc != null)
            {
                Nodes.LoadBanks.SetBlowers(lttc, FansOn);
            }
            return string.Format(", \"SetFANS\":{{ \"ID\":\"{0}\", \"SerialNumber\":\"{1}\", \"FANS\":{2}, \"uIPAddress\":{3}, \"Result\":{4}}}", sUnit, Nodes.Loading.GetSN(lttc), FansOn ? 1 : 0, uIPAddress, sockready ? 1 : 0);
        }

        /// <summary>Blinks a load bank's locate for Seconds (else the setting), as control.cgi does.</summary>
        public static string LocateUnit(string[] qs_Split)
        {
            string sUnit = GetPair(qs_Split, "Unit");
            uint uSeconds = SettingsHandler.Connection.LocateTimeSeconds;
            // A missing, unparsable or zero Seconds keeps the configured locate time; e.g.
            // Seconds=30 pages for 30 seconds.
            if (uint.TryParse(GetPair(qs_Split, "Seconds"), out uint uAsked) && uAsked != 0) { uSeconds = uAsked; }
            LoadbankTCPThreadConnection lttc = GetUnit(sUnit, out uint uIPAddress) as LoadbankTCPThreadConnection;
            bool sockready = lttc?.SocketConnected ?? false;
            // Skipped when the unit is unknown or not a load bank; the answer is still built with
            // Result 0.
            lttc?.PageUnitQueued(uSeconds);
            return string.Format(", \"LocateUnit\":{{ \"ID\":\"{0}\", \"SerialNumber\":\"{1}\", \"Seconds\": {2}, \"uIPAddress\":{3}, \"Result\":{4}}}", sUnit, Nodes.Loading.GetSN(lttc), uSeconds, uIPAddress, sockready ? 1 : 0);
        }

        /// <summary>
        /// Sets a unit's load to KW=... and KVAR=... (negative for capacitive). A load bank gets
        /// it through Nodes.Loading.ApplyLoadFromPopup: the largest steps that fit, or the watt/VAR
        /// command on units that take one; a Sigma gateway gets it as the load dialog sends it.
        /// </summary>
        public static string SetLoad(string[] qs_Split)
        {
            string sUnit = GetPair(qs_Split, "Unit");
            // A missing or unparsable KW or KVAR leaves 0; invariant culture means the decimal
            // separator is '.'.
            double.TryParse(GetPair(qs_Split, "KW"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double KW);
            double.TryParse(GetPair(qs_Split, "KVAR"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double KVAR);
            aTCPThread con = GetUnit(sUnit, out uint uIPAddress);
            bool result = false;
            if (con is LoadbankTCPThreadConnection lttc && lttc.SocketConnected)
            {
                // The casts truncate toward zero; e.g. KW=1.2345 gives cmdWatts 1234.
                var oSSPO = new LoadBankUI.Dialogs.LoadSelectionPopupObject()
                {
                    OkToSet = true, TargetKW = KW, TargetKVARl = Math.Max(KVAR, 0), TargetKVARc = Math.Max(-KVAR, 0),
                    cmdWatts = (int)(KW * 1000), cmdVARs = (int)(KVAR * 1000),
                };
                // Keeps only the 240 V and single-phase bits from the unit's IO, clearing every
                // step bit, then sets power on and fans on.
                uint io = lttc.LastPayload.IO & (uint)(SoftIOBitMask.is240 | SoftIOBitMask.SinglePhaseModeEnable);
                io = io.SetBitState(SoftIOBitMask.powerON, true).SetBitState(SoftIOBitMask.powerFans, true);
                aHardwareConfig ahc = lttc.LastHardwareConfig;
                // Steps are picked here only for units that don't take the watt/VAR command with
                // their IO; for the others io carries no step bits.
                if (!lttc.LastModel.UseSetPowerWithSetIO && ahc != null)
                {
                    PowerTriangle[] steps = ahc.GetTapPositionPowerValues(Nodes.LoadbankDetails.GetCurrentTapPosition(lttc), lttc.GetSwitchEnableStates());
                    double remKW = KW, remKVAR = KVAR;
                    // Greedy fill, largest kVA first, over at most 28 steps (bits 4 to 31 of the
                    // uint); each step that fits the remainder is taken. E.g. KW=25 with resistive
                    // steps of 10, 10, 5 and 2 kW takes 10, 10 and 5 and leaves the 2.
                    foreach (int i in Enumerable.Range(0, Math.Min(steps.Length, 28)).OrderByDescending(i => steps[i].KVA))
                    {
                        PowerTriangle st = steps[i];
                        // A step with kVAR must match the remainder's sign and not exceed it
                        // (0.001 tolerance); with no kVAR left only pure-kW steps fit, since
                        // Math.Sign(0) is 0.
                        bool fitsKVAR = (st.KVAR == 0) || (Math.Sign(st.KVAR) == Math.Sign(remKVAR) && Math.Abs(st.KVAR) <= Math.Abs(remKVAR) + 0.001);
                        if (st.KVA > 0 && st.KW <= remKW + 0.001 && fitsKVAR)
                        {
                            io |= 1u << (4 + i);
                            remKW -= st.KW;
                            remKVAR -= st.KVAR;
                        }
                    }
                }
                oSSPO.QueuedIO = io;
                Nodes.Loading.ApplyLoadFromPopup(null, null, lttc, oSSPO);
                // The outcome is read back from the popup object after ApplyLoadFromPopup.
                result = oSSPO.SetPowerResult;
            }
            else if (con is SigmaTCPThreadConnection aSTC && aSTC.SocketConnected)
            {
                PowerTriangle cap = aSTC.ProduceOperatingCapacity();
                Nodes.Groups.GroupObject oGO = Nodes.Groups.GetGroupInfoFromLoadbank(aSTC);
                // A real group's rated voltage is used, else the unit's system voltage.
                double RealV = oGO.isRealGroup ? oGO.RatedVoltage : cap.SystemVolts;
                aSTC.aryPlaceHolderPower[0] = KW;
                aSTC.aryPlaceHolderPower[1] = Math.Max(KVAR, 0);
                aSTC.aryPlaceHolderPower[2] = Math.Max(-KVAR, 0);
                // kW, inductive kVAR and capacitive kVAR are each built as their own triangle at
                // RealV and rescaled with DerateValues to the unit's system volts before sending.
                aSTC.TriggerSetLoad(
                    PowerTriangle.CreateFromWAndVAR(RealV, cap.Frequency, KW * 1000, 0).DerateValues(cap.SystemVolts).KW,
                    PowerTriangle.CreateFromWAndVAR(RealV, cap.Frequency, 0, Math.Max(KVAR, 0) * 1000).DerateValues(cap.SystemVolts).KVAR,
                    PowerTriangle.CreateFromWAndVAR(RealV, cap.Frequency, 0, Math.Max(-KVAR, 0) * 1000).DerateValues(cap.SystemVolts).KVAR);
                result = true;
            }
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, ", \"SetLoad\":{{ \"ID\":\"{0}\", \"SerialNumber\":\"{1}\", \"KW\":{2}, \"KVAR\":{3}, \"uIPAddress\":{4}, \"Result\":{5}}}", sUnit, Nodes.Loading.GetSN(con), KW, KVAR, uIPAddress, result ? 1 : 0);
        }
    }
}
