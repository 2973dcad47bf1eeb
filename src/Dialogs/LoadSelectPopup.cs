namespace LoadBankUI.Dialogs
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Velterex.SigmaAPI;
    using RxMS.Loadbank;
    using static LoadBankUI.Nodes.Groups;
    using SubForms;

    /// <summary>
    /// Helps get all the capacity values together to push to a label's Text.
    /// </summary>
    public class PowerChecking
    {
        /// <summary>
        /// From the Sigma, this is the smallest step for each unit part
        /// </summary>
        public double SmallestKW = double.NaN, SmallestKVAR = double.NaN, SmallestKVARC = double.NaN;

        /// <summary>
        /// From the group this is for
        /// </summary>
        public double GroupRatedVoltage = 0, GroupMaxKW = 0, GroupMaxKVAR = 0, GroupAppliedKW = 0, GroupAppliedKVAR = 0;

        public bool UseSinglePhaseMode = false;

        /// <summary>
        /// Adjusted because we're dealing with a different TAP than what the controller expects the based-voltage to be
        /// </summary>
        public double AdjustedKW = 0, AdjustedKVAR = 0, AdjustedAmps = 0;

        /// <summary>
        /// When true, we're using the Inductive and Capacitive VARs separately.
        /// Effectively KVAR= Math.Abs(KVARInductive - KVARCapacitive) and note which one which way...
        /// </summary>
        public bool KVARIsSplit = false;

        public double TapVolts = 0, TapFrequency = 0;
        public double AvailableWatts = 0, AvailableVARl = 0, AvailableVARc = 0, aAmps = 0;

        public uint AmpLimit = 0;
        public float KWUnitLimit = float.NaN;
        public ushort OverVoltagePercent = 0;
        public float OperatingVoltage = 0f;

        public bool isAlarms = false;
        public Velterex.SigmaAPI.SigmaAlarmFlags LatchedSigmaAlarms = (Velterex.SigmaAPI.SigmaAlarmFlags)0;

        public PowerChecking()
        {
            // nothing
        }

        /// <summary>
        /// Gets max capacity for the Group.
        /// </summary>
        /// <returns></returns>
        public PowerTriangle GetGroupMax()
        {
            // Group maxima are stored in KW/KVAR but the triangle takes W/VAR. With no voltage
            // given, only the power values of this triangle mean anything.
            return PowerTriangle.CreateFakeTriangleFromNaNVolts(GroupMaxKW * 1000.0, GroupMaxKVAR * 1000.0);
        }
        public bool hasGroupMax
        {
            get
            {
                // Zero or missing group maxima give a VA of 0, so this reads false when the group
                // has no maximum set.
                return (GetGroupMax().VA > 0);
            }
        }

        /// <summary>
        /// Gets operating capacity.  Can't exceed the Unit's KW limit.
        /// </summary>
        /// <returns>PowerTringle</returns>
        public PowerTriangle GetOperatingCapacity()
        {
            double lW = AvailableWatts;
            // A NaN KWUnitLimit means no unit limit is set, so the available watts pass through
            // unchanged. Otherwise the limit is in KW and is scaled by 1000 to compare against
            // watts.
            if (float.IsNaN(KWUnitLimit) == false)
                lW = Math.Min(lW, KWUnitLimit * 1000);
            // This is built at the group's rated voltage, not the tap voltage, and nothing is
            // derated here. Reactive capacity is signed: inductive minus capacitive, so a negative
            // VAR means capacitive.
            PowerTriangle lPT = PowerTriangle.CreateFromWAndVAR(
                GroupRatedVoltage, TapFrequency,
                lW,
                AvailableVARl - AvailableVARc);

            return lPT;
        }

        /// <summary>
        /// Gets capacity, derated based on operatingvoltage and limited by the KW Unit Limit.
        /// </summary>
        /// <returns>Triangle with capacity representing the tap's available power</returns>
        public PowerTriangle _GetCapacityDerated()
        {
            // Lowest of KWUnitLimit and derated KW,
            // Scale down KW on voltage...
            PowerTriangle lR = PowerTriangle.CreateFromWAndVAR(TapVolts, TapFrequency,
                AvailableWatts,
                AvailableVARl - AvailableVARc);

            // Derating from the tap voltage to the group's rated voltage has to happen before the
            // KW limit is applied. That way the cap applies to what the unit can really deliver at
            // the group voltage.
            PowerTriangle lDerated = lR.DerateValues(GroupRatedVoltage, Double.NaN);
            double lW = lDerated.W;
            if (float.IsNaN(KWUnitLimit) == false)
                lW = Math.Min(lW, KWUnitLimit * 1000);
            // The triangle is rebuilt from the derated voltage and frequency, so the clamped watts
            // keep the derated VAR value.
            lR = PowerTriangle.CreateFromWAndVAR(lDerated.SystemVolts, lDerated.Frequency, lW, lDerated.VAR);
            return lR;
        }

        /// <summary>
        /// Pull out some info from a packet...
        /// </summary>
        /// <param name="lr"></param>
        public void SetCapacityAndMinimum(SigmaFullPayload lr)
        {
            // A null payload leaves all earlier capacity and minimum-step values in place.
            if (lr != null)
            {
                AvailableWatts = lr.AvailableWatts;
                AvailableVARl = lr.AvailableVARl;
                AvailableVARc = lr.AvailableVARc;

                // The payload's minimum steps are in watts and VARs; they are kept in KW/KVAR for
                // display. For example, 500 W gives 0.5.
                SmallestKW = lr.MinimumStepWatts / 1000.0;
                SmallestKVAR = lr.MinimumStepVARl / 1000.0;
                SmallestKVARC = lr.MinimumStepVARc / 1000.0;
            }
        }

        public void SetCapacityFromTriangle(PowerTriangle pt)
        {
            if (pt != null)
            {
                TapVolts = pt.SystemVolts;
                TapFrequency = pt.Frequency;

                AvailableWatts = pt.W;
                // Split virtual VAR into only one or the other...
                if (pt.VAR < 0)
                {
                    AvailableVARl = 0;
                    AvailableVARc = Math.Abs(pt.VAR);
                }
                else
                {
                    AvailableVARl = pt.VAR;
                    AvailableVARc = 0;
                }
            }
        }

        /// <summary>
        /// Takes totals from a Group to use in checking...
        /// </summary>
        /// <param name="aGO"></param>
        public void SetFromGroup(GroupObject aGO)
        {
            if (aGO != null)
            {
                
                // Adjust fraction to component's power taps...
                GroupRatedVoltage = aGO.RatedVoltage;
                
                GroupMaxKW = aGO.MaxKW;
                GroupMaxKVAR = aGO.MaxKVAR;

                // Offsets are added so the applied totals include fixed load the group already
                // carries. These are the figures shown as "Group Applied".
                GroupAppliedKW = aGO.AppliedKW + aGO.OffsetKW;
                GroupAppliedKVAR = aGO.AppliedKVAR + aGO.OffsetKVAR;
                UseSinglePhaseMode = aGO.UseSinglePhaseMode;
            }
        }

        /// <summary>
        /// Makes a string representation of the group settings and capacity.
        /// </summary>
        /// <returns>String</returns>
        public string GetGroupSettings(bool IgnoreAmps = false, bool IgnoreIsAlarms = false)
        {
            StringBuilder lSB = new StringBuilder("");

            lSB.AppendLine("Input Voltage:");
            lSB.AppendFormat("   {0:0.##} Volts", this.GroupRatedVoltage).AppendLine();
            lSB.AppendLine();

            // Entered Power
            lSB.AppendLine("[Group Applied]");
            lSB.AppendLine(" KW / Max:");
            lSB.AppendFormat("   {0:0.0#} / {1:0.##}", this.GroupAppliedKW,
                (double.IsNaN(GroupMaxKW) == false) ? (object)this.GroupMaxKW : "---").AppendLine();
            lSB.AppendLine(" KVAR / Max:");
            lSB.AppendFormat("   {0:0.##} / {1:0.##}", this.GroupAppliedKVAR,
                (double.IsNaN(GroupMaxKVAR) == false) ? (object)this.GroupMaxKVAR : "---").AppendLine();
            lSB.AppendLine();

            PowerTriangle lPT = GetOperatingCapacity();
            double lDisplayKW = lPT.KW;
            double lDisplayKVAR = lPT.KVAR;
            // In single-phase mode the per-phase figures from the triangle replace the three-phase
            // totals, both on screen and in the load-step text.
            if (this.UseSinglePhaseMode)
            {
                lDisplayKW = lPT.SinglePhaseForKW;
                lDisplayKVAR = lPT.SinglePhaseForKVAR;
            }

            lSB.AppendLine("[Unit]");

            // Available power
            lSB.AppendLine(" Capacity:");
            lSB.AppendFormat("   {0:0.0#}", UNITS.DoubleToSIUnit(lDisplayKW, 1, "W", 2, true)).AppendLine();
            lSB.AppendFormat("   {0:0.0#}", UNITS.DoubleToSIUnit(lDisplayKVAR, 1, "VAR", 2, true)).AppendLine();

            // A zero AmpLimit means no amp limit, so the whole "Max Amps" block is left out.
            // Because of this check, the "---" branch inside it never shows.
            if (IgnoreAmps == false && this.AmpLimit != 0)
            {
                lSB.AppendLine(" Max Amps:");
                lSB.AppendFormat("   {0:0} / {1:0}", aAmps,
                    (this.AmpLimit != 0) ? (object)this.AmpLimit : "---").AppendLine();
            }
            // The "Max KW" line is controlled by IgnoreAmps too, not only by whether KWUnitLimit
            // is set.
            if (IgnoreAmps == false && float.IsNaN(KWUnitLimit) == false)
            {
                lSB.AppendLine(" Max KW:");
                lSB.AppendFormat("   {0:0} / {1:0}", AdjustedKW,
                    KWUnitLimit).AppendLine();
            }

            lSB.AppendLine();

            if (IgnoreIsAlarms == false)
            {
                if (this.isAlarms)
                    lSB.Append("*** ALARMS ***");
            }

            return lSB.ToString();
        }

        /// <summary>
        /// Tap or frequency info.
        /// </summary>
        /// <returns></returns>
        public string GetTapInfo()
        {
            string lR = "Tap: ";
            lR += UNITS.DoubleToSIUnit(this.TapVolts, 0, "V", 0, false);
            // A frequency of exactly 0 is treated as DC. Any other value is shown rounded to whole
            // hertz.
            bool isDC = (this.TapFrequency == 0);
            if (isDC)
            {
                lR += " DC";
            }
            else
            {
                lR += string.Format("@{0:0}Hz", this.TapFrequency);
            }

            if (this.UseSinglePhaseMode)
            {
                lR += " [Single Phase]";
            }

            return lR;
        }

        public string GetLoadstepInfo()
        {
            StringBuilder lSB = new StringBuilder("");

            lSB.AppendLine("Capacity: ");
            // With split VARs, each part is derated on its own triangle, with zero for the other
            // axes. That way inductive and capacitive capacity are shown separately and do not
            // cancel each other out.
            if (KVARIsSplit)
            {
                double lVolts = TapVolts;
                double lFreq = TapFrequency;
                PowerTriangle lPTW = PowerTriangle.CreateFromWAndVAR(lVolts, lFreq, AvailableWatts, 0).DerateValues(GroupRatedVoltage, Double.NaN);
                PowerTriangle lPTL = PowerTriangle.CreateFromWAndVAR(lVolts, lFreq, 0, AvailableVARl).DerateValues(GroupRatedVoltage, Double.NaN);
                PowerTriangle lPTC = PowerTriangle.CreateFromWAndVAR(lVolts, lFreq, 0, AvailableVARc).DerateValues(GroupRatedVoltage, Double.NaN);

                lSB.AppendFormat("   {0:0.00#}", UNITS.DoubleToSIUnit(lPTW.W, 0, "W", 2, true)).AppendLine();
                lSB.AppendFormat("   {0:0.00#} Ind", UNITS.DoubleToSIUnit(lPTL.VAR, 0, "VAR", 2, true)).AppendLine();
                lSB.AppendFormat("   {0:0.00#} Cap", UNITS.DoubleToSIUnit(lPTC.VAR, 0, "VAR", 2, true)).AppendLine();
            }
            else
            {
                // Without a split, this shows the net operating capacity, which is not derated: a
                // single signed VAR at the group voltage.
                PowerTriangle lPTDerated = GetOperatingCapacity();
                double lKW = lPTDerated.KW, lKVAR = lPTDerated.KVAR;

                if (this.UseSinglePhaseMode)
                {
                    lKW = lPTDerated.SinglePhaseForKW;
                    lKVAR = lPTDerated.SinglePhaseForKVAR;
                }
                lSB.AppendFormat("   {0:0.00#}", UNITS.DoubleToSIUnit(lKW, 1, "W", 2, true)).AppendLine();
                lSB.AppendFormat("   {0:0.00#}", UNITS.DoubleToSIUnit(lKVAR, 1, "VAR", 2, true)).AppendLine();
            }

            lSB.AppendLine("Minimum: ");
            lSB.AppendFormat("   {0:0.00#}", UNITS.DoubleToSIUnit(this.SmallestKW, 1, "W", 2, true)).AppendLine();
            lSB.AppendFormat("   {0:0.00#} Ind", UNITS.DoubleToSIUnit(this.SmallestKVAR, 1, "VAR", 2, true)).AppendLine();
            // The capacitive minimum step is shown only when VARs are split, because otherwise
            // only one reactive figure is shown.
            if (KVARIsSplit)
                lSB.AppendFormat("   {0:0.00#} Cap", UNITS.DoubleToSIUnit(this.SmallestKVARC, 1, "VAR", 2, true)).AppendLine();


            return lSB.ToString();
        }
    }



    /// <summary>
    /// Constructor data for the Powerpopup
    /// </summary>
    public class LoadSelectionPopupObject
    {
        /// <summary>
        /// Specifics about what to send: gas, damper, etc.
        /// </summary>
        public uint QueuedIO = 0;

        /// <summary>
        /// Targets are in KW/KVAR. The inductive and capacitive targets are kept separate, as in
        /// PowerChecking.
        /// </summary>
        public double TargetKW = 0, TargetKVARl = 0, TargetKVARc = 0;
        public double TargetDeltaTemperatureInF = 0;

        public uint IOToSend = 0;
        /// <summary>
        /// These are whole-number command values, separate from the double targets above.
        /// </summary>
        public int cmdWatts = 0, cmdVARs = 0;

        /// <summary>
        /// What originally the LoadPowerSelectPanel wants to send, for checking...
        /// </summary>
        public PowerTriangle ptWhatWasSortaRequested = null;

        public bool OkToSet = false;
        public UIReactiveState stateToSend = UIReactiveState.FreeToUpdateAsYouWant;
        public bool SetPowerResult = false;

        public LoadSelectionPopupObject()
        {
            
        }


    }
}
