using System;

using RxMS.Loadbank;
using Velterex.SigmaAPI;

namespace LoadBankUI.Trending
{
    /// <summary>What a trend record holds.</summary>
    public enum EntryTypeEnum
    {
        RegularLoadbank,
        RegularGroup,
        /// <summary>A marker giving the log interval in force from this time.</summary>
        LogInterval,
    }

    /// <summary>One trend record of a unit (readings summed, then averaged by TrendingLog).</summary>
    public class LoadbankRecord
    {
        public DateTime EntryDate = DateTime.MinValue;
        public EntryTypeEnum EntryType = EntryTypeEnum.RegularLoadbank;
        public uint LogIntervalMS = 0;

        public double SystemVolts, SystemFrequency;
        public bool UseSinglePhaseMode;
        public double CapacityDerated_SystemVolts, CapacityDerated_Frequency, CapacityDerated_KW, CapacityDerated_KVAR, CapacityDerated_Amps;
        public double Applied_KW, Applied_KVAR, Applied_Amps;
        public double VoltsAB, VoltsBC, VoltsCA;
        public double CurrentA, CurrentB, CurrentC;
        public double KW, KVAR, KVA, Frequency;
        public uint IO, Alarms, ExtendedOutputs, ExtendedInputs;
        public double OnBoardTemp;

        public LoadbankRecord() { }

        /// <summary>Zeroes every reading, keeping the entry type.</summary>
        public void Clear()
        {
            EntryDate = DateTime.MinValue;
            LogIntervalMS = 0;
            SystemVolts = SystemFrequency = 0;
            UseSinglePhaseMode = false;
            CapacityDerated_SystemVolts = CapacityDerated_Frequency = CapacityDerated_KW = CapacityDerated_KVAR = CapacityDerated_Amps = 0;
            Applied_KW = Applied_KVAR = Applied_Amps = 0;
            VoltsAB = VoltsBC = VoltsCA = 0;
            CurrentA = CurrentB = CurrentC = 0;
            KW = KVAR = KVA = Frequency = 0;
            IO = Alarms = ExtendedOutputs = ExtendedInputs = 0;
            OnBoardTemp = 0;
        }

        public static LoadbankRecord CreateLogInterval(DateTime dtEntry, uint LogIntervalMS)
        {
            return new LoadbankRecord() { EntryDate = dtEntry, EntryType = EntryTypeEnum.LogInterval, LogIntervalMS = LogIntervalMS };
        }

        private static void FillCapacity(LoadbankRecord lr, PowerTriangle cap, Nodes.Groups.GroupObject go)
        {
            if (cap == null) { return; }
            PowerTriangle der = (go != null && go.isRealGroup && !double.IsNaN(go.RatedVoltage)) ? cap.DerateValues(go.RatedVoltage) : cap;
            lr.SystemVolts = cap.SystemVolts;
            lr.SystemFrequency = cap.Frequency;
            lr.CapacityDerated_SystemVolts = der.SystemVolts;
            lr.CapacityDerated_Frequency = der.Frequency;
            lr.CapacityDerated_KW = der.KW;
            lr.CapacityDerated_KVAR = der.KVAR;
            lr.CapacityDerated_Amps = der.SystemAmps;
        }

        /// <summary>Fills lr from a load bank's last readings (Count readings).</summary>
        public static void FromObjects(LoadbankRecord lr, DateTime dtEntry, LoadbankTCPThreadConnection lttc, Nodes.Groups.GroupObject go, Nodes.LoadbankDetails.DetailObject detail, uint Count)
        {
            LoadbankPayloadData lpd = lttc.LastPayload;
            aHardwareConfig ahc = lttc.LastHardwareConfig;
            lr.EntryDate = dtEntry;
            lr.EntryType = EntryTypeEnum.RegularLoadbank;
            lr.UseSinglePhaseMode = lpd.IO.IsSet(SoftIOBitMask.SinglePhaseModeEnable);
            int tap = Nodes.LoadbankDetails.GetCurrentTapPosition(lttc);
            if (ahc != null)
            {
                SwitchEnableStates[] ses = lttc.GetSwitchEnableStates();
                FillCapacity(lr, ahc.GetComputedTapPositionCapacity(tap, ses, !lr.UseSinglePhaseMode), go);
                double vNom = (go != null && go.isRealGroup) ? go.RatedVoltage : lr.SystemVolts;
                PowerTriangle applied = ahc.GetPowerValuesFromIO(tap, lpd.IO, vNom, ses, !lr.UseSinglePhaseMode);
                if (applied != null)
                {
                    lr.Applied_KW = applied.KW;
                    lr.Applied_KVAR = applied.KVAR;
                    lr.Applied_Amps = applied.SystemAmps;
                }
            }
            lr.VoltsAB = lpd.VoltsAB; lr.VoltsBC = lpd.VoltsBC; lr.VoltsCA = lpd.VoltsCA;
            lr.CurrentA = lpd.CurrentA; lr.CurrentB = lpd.CurrentB; lr.CurrentC = lpd.CurrentC;
            lr.KW = lpd.KW;
            lr.KVAR = lpd.KVAR;
            lr.KVA = lpd.TotalVA / 1000.0;
            lr.Frequency = lpd.Frequency;
            lr.IO = lpd.IO;
            lr.Alarms = lpd.Alarms;
            lr.ExtendedOutputs = lpd.ExtendedOutputsBits;
            lr.ExtendedInputs = lpd.ExtendedInputsBits;
            lr.OnBoardTemp = lpd.TemperatureF;
        }

        /// <summary>Fills lr from a Sigma gateway's last readings (Count readings).</summary>
        public static void FromObjects(LoadbankRecord lr, DateTime dtEntry, SigmaTCPThreadConnection sttc, Nodes.Groups.GroupObject go, Nodes.LoadbankDetails.DetailObject detail, uint Count)
        {
            SigmaFullPayload sfp = sttc.LastGlobalPayload;
            lr.EntryDate = dtEntry;
            lr.EntryType = EntryTypeEnum.RegularLoadbank;
            lr.UseSinglePhaseMode = go != null && go.isRealGroup && go.UseSinglePhaseMode;
            FillCapacity(lr, sttc.ProduceOperatingCapacity(), go);
            lr.Applied_KW = sttc.aryPlaceHolderPower[0];
            lr.Applied_KVAR = sttc.aryPlaceHolderPower[1] - sttc.aryPlaceHolderPower[2];
            lr.VoltsAB = lr.VoltsBC = lr.VoltsCA = sfp.AverageVoltage;
            lr.CurrentA = lr.CurrentB = lr.CurrentC = sfp.AverageCurrent;
            lr.KW = sfp.TotalWatts / 1000.0;
            lr.KVAR = sfp.TotalVAR / 1000.0;
            lr.KVA = Math.Sqrt(lr.KW * lr.KW + lr.KVAR * lr.KVAR);
            lr.Frequency = lr.SystemFrequency;
        }
    }

    /// <summary>One trend record of a group (records summed, then averaged by TrendingLog).</summary>
    public class GroupRecord
    {
        public DateTime EntryDate = DateTime.MinValue;
        public EntryTypeEnum EntryType = EntryTypeEnum.RegularGroup;
        public uint LogIntervalMS = 0;

        public uint ActiveUnits;
        public double VoltMode, TapPositionFrequency, RatedVoltage;
        public double MaxKW, MaxKVAR, OffsetKW, OffsetKVAR, DesignMaxKW;
        public double AppliedKW, MeasuredKW, AppliedKVAR, MeasuredKVAR;
        /// <summary>1 in single-phase mode, 0 otherwise (a fraction once averaged).</summary>
        public double UseSinglePhaseMode;
        public double AppliedAmpsComputed, MeasuredAmpsComputed;

        public GroupRecord() { }

        public static GroupRecord CreateLogInterval(DateTime dtEntry, uint LogIntervalMS)
        {
            return new GroupRecord() { EntryDate = dtEntry, EntryType = EntryTypeEnum.LogInterval, LogIntervalMS = LogIntervalMS };
        }
    }
}
