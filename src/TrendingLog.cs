/*
 * Accumulates readings per load unit and per group between log intervals, then averages them and
 * hands the averages to BinaryTrending. Loadbank readings are summed into one running record per
 * connection with a count, and WriteLoadbankEntriesToFiles averages, pushes and resets each entry
 * while keeping the connection keys. Group readings are stored as lists that
 * WriteGroupEntriesToFiles averages into new records and then discards. Every method here that
 * reads or changes a tracking dictionary locks on that dictionary. Separate methods push log
 * interval markers for all active loggable units and all configured groups.
 */
using System;

using System.Windows.Forms;

using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using System.Collections.Generic;
using System.Linq;
using LoadBankUI.Trending;

using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;

namespace LoadBankUI
{
   public static class TrendingLog
   {
      /// <summary>
      /// With these flags true, system, applied and capacity values are summed and later divided
      /// into averages; when false, the latest reading replaces them and no division happens.
      /// </summary>
      private static bool DoAnAverageOnSystem = true;
      private static bool DoAnAverageOnApplied = true;
      private static bool DoAnAverageOnCapacity = true;     

      #region "Loadbank Logs"
      /// <summary>
      /// Keyed by connection object. An entry stays after each write and is only reset, so a unit
      /// that stops reporting keeps a zero-count entry that the writer skips.
      /// </summary>
      public static Dictionary<RxMS.Loadbank.Extracted.aTCPThread, trackingLB> aryTrackingLB = new Dictionary<RxMS.Loadbank.Extracted.aTCPThread, trackingLB>();
      /// <summary>
      /// Running sum of one unit's readings in the current interval, the number of readings, and
      /// the last model or reconnect time already pushed with an override.
      /// </summary>
      public class trackingLB
      {
         public LoadBankUI.Trending.LoadbankRecord masterLB = new LoadBankUI.Trending.LoadbankRecord();
         public Int32 countLB = 0;
         public DateTime dtLastModelData = DateTime.MinValue;
         public trackingLB() { }
      }
      /// <summary>
      /// Folds one reading into the running record. Measured values are summed, while single-phase
      /// mode, IO and extended inputs and outputs take the latest reading. Alarms are OR-ed, so any
      /// alarm seen during the interval survives: 0x01 then 0x04 gives 0x05. It always returns
      /// true.
      /// </summary>
      private static Boolean StickLBonLB(LoadBankUI.Trending.LoadbankRecord mLR, LoadBankUI.Trending.LoadbankRecord lr)
      {
         Boolean bSuccess = true;

         if (DoAnAverageOnSystem)
         {
            mLR.SystemVolts += lr.SystemVolts;
            mLR.SystemFrequency += lr.SystemFrequency;
         }
         else
         {
            mLR.SystemVolts = lr.SystemVolts;
            mLR.SystemFrequency = lr.SystemFrequency;
         }
         mLR.UseSinglePhaseMode = lr.UseSinglePhaseMode;
         if (DoAnAverageOnCapacity)
         {
            mLR.CapacityDerated_SystemVolts += lr.CapacityDerated_SystemVolts;
            mLR.CapacityDerated_Frequency += lr.CapacityDerated_Frequency;
            mLR.CapacityDerated_KW += lr.CapacityDerated_KW;
            mLR.CapacityDerated_KVAR += lr.CapacityDerated_KVAR;
            mLR.CapacityDerated_Amps += lr.CapacityDerated_Amps;
         }
         else
         {
            mLR.CapacityDerated_SystemVolts = lr.CapacityDerated_SystemVolts;
            mLR.CapacityDerated_Frequency = lr.CapacityDerated_Frequency;
            mLR.CapacityDerated_KW = lr.CapacityDerated_KW;
            mLR.CapacityDerated_KVAR = lr.CapacityDerated_KVAR;
            mLR.CapacityDerated_Amps = lr.CapacityDerated_Amps;
         }
         if (DoAnAverageOnApplied)
         {
            mLR.Applied_KW += lr.Applied_KW;
            mLR.Applied_KVAR += lr.Applied_KVAR;
            mLR.Applied_Amps += lr.Applied_Amps;
         }
         else
         {
            mLR.Applied_KW = lr.Applied_KW;
            mLR.Applied_KVAR = lr.Applied_KVAR;
            mLR.Applied_Amps = lr.Applied_Amps;
         }
         mLR.VoltsAB += lr.VoltsAB;
         mLR.VoltsBC += lr.VoltsBC;
         mLR.VoltsCA += lr.VoltsCA;
         mLR.CurrentA += lr.CurrentA;
         mLR.CurrentB += lr.CurrentB;
         mLR.CurrentC += lr.CurrentC;
         mLR.KW += lr.KW;
         mLR.KVAR += lr.KVAR;
         mLR.KVA += lr.KVA;
         mLR.Frequency += lr.Frequency;
         mLR.IO = lr.IO;
         mLR.Alarms |= lr.Alarms;
         mLR.ExtendedOutputs = lr.ExtendedOutputs;
         mLR.ExtendedInputs = lr.ExtendedInputs;
         mLR.OnBoardTemp += lr.OnBoardTemp;

         return bSuccess;
      }

      /// <summary>
      /// The first reading from a connection creates its tracking entry; each later one is added to
      /// the sum and raises the count that AverageLoadbankRecords divides by.
      /// </summary>
      public static void AddLoadbankRecord(RxMS.Loadbank.Extracted.aTCPThread lttc, LoadBankUI.Trending.LoadbankRecord lr)
      {
         lock (aryTrackingLB)
         {
            if (aryTrackingLB.ContainsKey(lttc))
            {
               trackingLB T = aryTrackingLB[lttc];
               Boolean BSuccess = StickLBonLB(T.masterLB, lr);
               if (BSuccess)
               {
                  T.countLB++;
               }
            }
            else
            {
               trackingLB T = new trackingLB();
               aryTrackingLB.Add(lttc, T);
               Boolean BSuccess = StickLBonLB(T.masterLB, lr);
               if (BSuccess)
               {
                  T.countLB++;
               }
            }
         }
      }

      /// <summary>
      /// Divides the sums in place, inside masterLB, so the returned record is the same object that
      /// is cleared after writing. With a count of 0 the double divisions give NaN, so the writer
      /// skips such entries.
      /// </summary>
      public static LoadbankRecord AverageLoadbankRecords(DateTime dtEntry, trackingLB oTrack)
      {
         LoadbankRecord lr = oTrack.masterLB;
         lr.EntryDate = dtEntry;
         lr.EntryType = EntryTypeEnum.RegularLoadbank;
         // Held as a double so each division is floating point: readings of 480, 482 and 478 V sum
         // to 1440, and with a count of 3 give 480.
         double TotalRecords = oTrack.countLB;

         // Each flag-gated set is divided only when it was summed; with a flag off the field
         // already holds the latest reading.
         if (DoAnAverageOnSystem)
         {
            lr.SystemVolts /= TotalRecords;
            lr.SystemFrequency /= TotalRecords;
         }
         if (DoAnAverageOnCapacity)
         {
            lr.CapacityDerated_SystemVolts /= TotalRecords;
            lr.CapacityDerated_Frequency /= TotalRecords;
            lr.CapacityDerated_KW /= TotalRecords;
            lr.CapacityDerated_KVAR /= TotalRecords;
            lr.CapacityDerated_Amps /= TotalRecords;
         }
         if (DoAnAverageOnApplied)
         {
            lr.Applied_KW /= TotalRecords;
            lr.Applied_KVAR /= TotalRecords;
            lr.Applied_Amps /= TotalRecords;
         }
         lr.VoltsAB /= TotalRecords;
         lr.VoltsBC /= TotalRecords;
         lr.VoltsCA /= TotalRecords;
         lr.CurrentA /= TotalRecords;
         lr.CurrentB /= TotalRecords;
         lr.CurrentC /= TotalRecords;
         lr.KW /= TotalRecords;
         lr.KVAR /= TotalRecords;
         lr.KVA /= TotalRecords;
         lr.Frequency /= TotalRecords;
         lr.OnBoardTemp /= TotalRecords;

         // IO, alarms, extended states and single-phase mode are returned as accumulated, without
         // division.
         return lr;
      }

      /// <summary>
      /// For each tracked unit, averages the interval, pushes it with the unit's model data, then
      /// resets the sum and count so the next interval starts empty.
      /// </summary>
      public static void WriteLoadbankEntriesToFiles(DateTime dtEntry, UInt32 LogIntervalMS)
      {
         lock (aryTrackingLB)
         {
            foreach (RxMS.Loadbank.Extracted.aTCPThread ltCon in aryTrackingLB.Keys)
            {
               trackingLB T = aryTrackingLB[ltCon];
               // A unit with no readings in this interval has nothing to average and gets no line.
               if (T.countLB == 0)
               {
                  continue;
               }

               LoadBankUI.Trending.LoadbankRecord lr = AverageLoadbankRecords(dtEntry, T);

               // attemptPushOverride is true only when the unit's model update time (loadbank) or
               // reconnect time (Sigma) is newer than the time last pushed with an override, so
               // the flag is raised once per change rather than every interval.
               DateTime prevDTUC = T.dtLastModelData;
               bool attemptPushOverride = false;

               // A connection of neither kind is pushed with an empty model record and no
               // override.
               RxMS.Loadbank.LoadbankModelData lmd = new RxMS.Loadbank.LoadbankModelData();
               DateTime ttDTUC = DateTime.Now;
               if (ltCon is LoadbankTCPThreadConnection)
               {
                  LoadbankTCPThreadConnection ltc = ltCon as LoadbankTCPThreadConnection;
                  lmd = ltc.LastModel;
                  ttDTUC = ltc.dtLastModelUpdated;
                  attemptPushOverride = (ttDTUC > prevDTUC);
               }
               else if (ltCon is Velterex.SigmaAPI.SigmaTCPThreadConnection)
               {
                  Velterex.SigmaAPI.SigmaTCPThreadConnection sigCon = ltCon as Velterex.SigmaAPI.SigmaTCPThreadConnection;
                  // Sigma connections carry no loadbank model data, so one is built from serial
                  // number, version and MAC.
                  Fill_LMD(lmd, sigCon.SerialNumber, sigCon.Version, sigCon.MAC);
                  ttDTUC = sigCon.LastReconnectTime;
                  attemptPushOverride = (ttDTUC > prevDTUC);
               }
               BinaryTrending.Pushup_Loadbank(lmd, lr, LogIntervalMS, attemptPushOverride);
               // The stored time advances only after an override attempt, so the next comparison
               // uses the last time that triggered one.
               if (attemptPushOverride)
               {
                  T.dtLastModelData = ttDTUC;
               }
               // Reset after pushing, because the averaged record returned above is masterLB
               // itself.
               T.countLB = 0;
               T.masterLB.Clear();
            }
         }
      }
      #endregion

      #region "Group Logs"
      /// <summary>
      /// Maps a group name to every reading received since the last write; the lists are dropped
      /// entirely when written or cleared.
      /// </summary>
      public static Dictionary<string, List<GroupRecord>> aryTrackingGroups = new Dictionary<string, List<GroupRecord>>();

      public static void AddGroupRecord(string GroupName, LoadBankUI.Trending.GroupRecord gr)
      {
         lock (aryTrackingGroups)
         {
            if (aryTrackingGroups.ContainsKey(GroupName))
            {
               aryTrackingGroups[GroupName].Add(gr);
            }
            else
            {
               List<GroupRecord> gra = new List<GroupRecord>();
               gra.Add(gr);
               aryTrackingGroups.Add(GroupName, gra);
            }
         }
      }

      /// <summary>
      /// Sums each field over the interval's readings and divides by their count into a fresh
      /// record: MaxKW readings of 100 and 120 give 110. The max fields are set to zero first so
      /// each sum starts from nothing.
      /// </summary>
      private static GroupRecord AverageGroupRecords(DateTime dtEntry, List<GroupRecord> aryEntries)
      {
         GroupRecord avgRecord = new GroupRecord();
         avgRecord.MaxKW = 0;
         avgRecord.MaxKVAR = 0;
         avgRecord.DesignMaxKW = 0;
         avgRecord.EntryDate = dtEntry;
         avgRecord.EntryType = EntryTypeEnum.RegularGroup;
         UInt32 theCount = (UInt32)aryEntries.Count;
         foreach (GroupRecord data in aryEntries)
         {
            avgRecord.ActiveUnits += (data.ActiveUnits);
            avgRecord.VoltMode += (data.VoltMode);
            avgRecord.TapPositionFrequency += (data.TapPositionFrequency);
            avgRecord.RatedVoltage += (data.RatedVoltage);
            avgRecord.MaxKW += (data.MaxKW);
            avgRecord.MaxKVAR += (data.MaxKVAR);
            avgRecord.OffsetKW += (data.OffsetKW);
            avgRecord.OffsetKVAR += (data.OffsetKVAR);

            avgRecord.DesignMaxKW += (data.DesignMaxKW);
            avgRecord.AppliedKW += (data.AppliedKW);
            avgRecord.MeasuredKW += (data.MeasuredKW);
            avgRecord.AppliedKVAR += (data.AppliedKVAR);
            avgRecord.MeasuredKVAR += (data.MeasuredKVAR);
            avgRecord.UseSinglePhaseMode += (data.UseSinglePhaseMode);
            avgRecord.AppliedAmpsComputed += (data.AppliedAmpsComputed);
            avgRecord.MeasuredAmpsComputed += (data.MeasuredAmpsComputed);
         }
         avgRecord.ActiveUnits /= theCount;
         avgRecord.VoltMode /= theCount;
         avgRecord.TapPositionFrequency /= theCount;
         avgRecord.RatedVoltage /= theCount;
         avgRecord.MaxKW /= theCount;
         avgRecord.MaxKVAR /= theCount;
         avgRecord.OffsetKW /= theCount;
         avgRecord.OffsetKVAR /= theCount;
         avgRecord.DesignMaxKW /= theCount;
         avgRecord.AppliedKW /= theCount;
         avgRecord.MeasuredKW /= theCount;
         avgRecord.AppliedKVAR /= theCount;
         avgRecord.MeasuredKVAR /= theCount;
         avgRecord.UseSinglePhaseMode /= theCount;
         avgRecord.AppliedAmpsComputed /= theCount;
         avgRecord.MeasuredAmpsComputed /= theCount;
         return avgRecord;
      }

      /// <summary>
      /// Each group's readings are averaged and pushed; a failed push adds the group to a failure
      /// list and, if enabled, logs its own message. Every group's readings are discarded whether
      /// or not the push worked.
      /// </summary>
      public static void WriteGroupEntriesToFiles(UInt32 LogIntervalMS)
      {
         bool bLogTotal = SettingsHandler.Nodes.EnableErrorReportTotalTrendingLogs;
         bool bLogIndividual = SettingsHandler.Nodes.EnableErrorReportIndividualTrendingLogs;

         List<string> aryTempIndex = new List<string>();

         lock (aryTrackingGroups)
         {
            DateTime dtNow = DateTime.Now;
            foreach (string GroupName in aryTrackingGroups.Keys)
            {
               List<GroupRecord> aryThisGroupEntries = aryTrackingGroups[GroupName];

               GroupRecord gr = AverageGroupRecords(dtNow, aryThisGroupEntries);
               Exception oEx = BinaryTrending.Pushup_Group(GroupName, gr, LogIntervalMS);
               if (oEx != null)
               {
                  aryTempIndex.Add(GroupName);
                  if (bLogIndividual)
                  {
                     SysLogger.SendLocal("GROUP [" + GroupName + "] => Failed to write trending log: " + oEx.Message);
                  }
               }
               aryThisGroupEntries.Clear();
            }
            aryTrackingGroups.Clear();
         }
         
         // Set after every write pass, so it reflects only the latest interval: true when at least
         // one group failed.
         BinaryTrending.ProblemMakingGroupLogs = (aryTempIndex.Count > 0);
         if (BinaryTrending.ProblemMakingGroupLogs && bLogTotal)
         {
            SysLogger.SendLocal("Failed to write trending log(s) for " + aryTempIndex.Count.ToString() + " Groups");
         }

      }

      /// <summary>
      /// Keeps the connection keys and their last override time, resetting only sums and counts.
      /// </summary>
      public static void ClearLoggingDataLoadbanks()
      {
         lock (aryTrackingLB)
         {
            foreach (RxMS.Loadbank.Extracted.aTCPThread ltCon in aryTrackingLB.Keys)
            {
               trackingLB T = aryTrackingLB[ltCon];
               T.countLB = 0;
               T.masterLB.Clear();
            }
         }
      }

      /// <summary>
      /// Unlike the loadbank clear, this removes every group key as well.
      /// </summary>
      public static void ClearLoggingDataGroups()
      {
         lock (aryTrackingGroups)
         {
            foreach (KeyValuePair<string, List<GroupRecord>> kvp in aryTrackingGroups)
            {
               kvp.Value.Clear();
            }
            aryTrackingGroups.Clear();
         }
      }

      #endregion


      //Request a log interval from everyone
      #region "Log Intervals"
      public static void WriteLoadbankLogIntervals(UInt32 LogIntervalMS)
      {
         // One interval marker record is built and pushed to every active loggable unit, with no
         // override.
         LoadBankUI.Trending.LoadbankRecord lr = LoadBankUI.Trending.LoadbankRecord.CreateLogInterval(DateTime.Now, LogIntervalMS);
         // Holding the loadbank lock serialises these markers with the adding and writing of
         // loadbank averages.
         lock (aryTrackingLB)
         {
            aTCPThread[] aryConnections = Nodes.LoadBanks.GetActiveConnections();
            for (int i = 0; i < aryConnections.Length; i++)
            {
               aTCPThread ltCon = aryConnections[i];

               if (ltCon is LoadbankTCPThreadConnection ltTTC)
               {
                  bool bLog = Nodes.isLoggableUnit(ltTTC, true);
                  if (bLog)
                  {
                     BinaryTrending.Pushup_Loadbank(ltTTC.LastModel, lr, LogIntervalMS, false);
                  }
               }
               else if (ltCon is Velterex.SigmaAPI.SigmaTCPThreadConnection sigCon)
               {
                  RxMS.Loadbank.LoadbankModelData lmd = new RxMS.Loadbank.LoadbankModelData();
                  Fill_LMD(lmd, sigCon.SerialNumber, sigCon.Version, sigCon.MAC);

                  bool bLog = Nodes.isLoggableUnit(sigCon, true);
                  if (bLog)
                  {
                     BinaryTrending.Pushup_Loadbank(lmd, lr, LogIntervalMS, false);
                  }
               }
            }
         }
      }
      /// <summary>
      /// Marks the record as payload-only, parses its version, sets the MAC from a hex string and
      /// sets iModel to -1. Does nothing when lmd is null.
      /// </summary>
      public static void Fill_LMD(RxMS.Loadbank.LoadbankModelData lmd, string strSerialNumber, string strVersion, string strMAC)
      {
         if (lmd != null)
         {
            lmd.ValidParse = RxMS.Loadbank.ValidParseEnum.PayloadOnly;
            lmd.SerialNumber = strSerialNumber;
            lmd.Version = strVersion;
            lmd.oVersion.ParseVersion(lmd.Version);
            byte[] bMAC = RxMS.Loadbank.Extracted.ByteManip.HEXStringToByteArray(strMAC);
            lmd.SetMAC(bMAC, 0);

            lmd.iModel = -1;
         }
      }
      /// <summary>
      /// Pushes one interval marker for each group in the groups table, whether or not it has
      /// readings; a null name becomes an empty string. Failures here are only logged and do not
      /// change ProblemMakingGroupLogs.
      /// </summary>
      public static void WriteGroupLogIntervals(UInt32 LogIntervalMS)
      {
         LoadBankUI.Trending.GroupRecord gr = LoadBankUI.Trending.GroupRecord.CreateLogInterval(DateTime.Now, LogIntervalMS);
         lock (aryTrackingGroups)
         {
            DataTable oTable = Nodes.Groups.GetGroups();
            for (int i = 0; i < oTable.Rows.Count; i++)
            {
               DataRow dtr = oTable.Rows[i];
               string GroupName = (dtr["GroupName"]?.ToString() ?? "");
               Exception oEx = BinaryTrending.Pushup_Group(GroupName, gr, LogIntervalMS);
               if (oEx != null && SettingsHandler.Nodes.EnableErrorReportIndividualTrendingLogs)
               {
                  SysLogger.SendLocal("GROUP [" + GroupName + "] => Failed to write trending log interval: " + oEx.Message);
               }
            }
         }
      }
      #endregion
   }
}
