/*
 * Holds shared helpers for the load bank UI. Locate commands are sent only after the user confirms
 * a dialog, and floats are turned into values ready for JSON text. Device messages and errors go
 * into a locked in-memory list, while reconnect and RTC reset events go to the system log. The
 * nested LoadBanks class keeps ActiveConnections, the registry of Loadbank and Sigma connections
 * guarded by Lock_ActiveLoadBanks; it adds, removes, looks up and snapshots them. It also runs
 * timed IO sequences that drop load before fans, fans before leaving remote mode, and load before
 * a voltage switch.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using RxMS.Dialogs;
using System.Net;
using Velterex.SigmaAPI;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Net.NetworkInformation;

namespace LoadBankUI
{
  /// <summary>
  /// Nodes is a global class with convenience methods for changing value types/serialization naming conventions, etc.
  /// </summary>
  public static partial class Nodes
  {
    /// <summary>
    /// Sends a remote actuate to locate the unit so that we can verify which one it is.  
    /// User interface is provided in this method.
    /// </summary>
    public static void LocateUnit(IWin32Window owner, MsgBox myMsgBox, SigmaTCPThreadConnection sttc)
    {
      // The timer setting is cast to ushort without overflow checks, so values above 65535 wrap;
      // for example 70000 becomes 4464. Unlike the Loadbank overload, a zero timer is not rejected
      // here.
      ushort tGotTimer = (ushort)SettingsHandler.Connection.LocateTimeSeconds;
      // All four conditions must hold or the method returns silently with no dialog. Paging
      // support comes from the last version reply the connection parsed.
      if (sttc != null && sttc.SocketConnected
          && sttc.LastVersion != null && sttc.LastVersion.supportsPaging
          && myMsgBox != null)
      {
        String sErr = "";
        sErr += string.Format("\r\nUnits will blink displays for {0} seconds.\r\n\r\nContinue?", tGotTimer);
        DialogResult dlgLocate = myMsgBox.ShowDialog(owner, sErr, "Locate Unit", orCancel: true);
        if (dlgLocate == DialogResult.OK)
        {
          // One LocateAll call on this connection carries the confirmed duration; nothing is sent
          // if the user cancels.
          sttc.LocateAll(tGotTimer);
        }
      }
    }
    public static void LocateUnit(IWin32Window owner, MsgBox myMsgBox, LoadbankTCPThreadConnection lttc)
    {
      ResultStatus rslt = (ResultStatus)(-10);
      // The timer stays a uint here, so no truncation applies on this path. A value of zero
      // disables locating entirely through the check below.
      uint tGotTimer = SettingsHandler.Connection.LocateTimeSeconds;
      // The serial number shown in the prompt comes from LastModel, so the model reply must have
      // parsed as Valid before any dialog is offered.
      if (lttc != null
          && lttc.SocketConnected
          && lttc.LastModel != null && lttc.LastModel.ValidParse == ValidParseEnum.Valid
          && tGotTimer != 0
          && myMsgBox != null)
      {
        String sErr = String.Format("\r\nUnit [{0}] will rapidly blink green light for {1} seconds.\r\n\r\nContinue?", lttc.LastModel.SerialNumber, tGotTimer);
        DialogResult dlgLocate = myMsgBox.ShowDialog(owner, sErr, "Locate Unit", orCancel: true);
        if (dlgLocate == DialogResult.OK)
        {
          // The page request is queued on the connection rather than sent inline. The ResultStatus
          // it returns is kept only in the local rslt.
          rslt = lttc.PageUnitQueued(tGotTimer);
        }
      }
    }
    /// <summary>
    /// aryLBs must be non-null, and myMsgBox is not null-checked on this path. The list may mix
    /// Loadbank and Sigma connections, and one confirmation covers all of them.
    /// </summary>
    public static void LocateUnits(IWin32Window owner, MsgBox myMsgBox, String strOptionalGroupName, List<aTCPThread> aryLBs)
    {
      ResultStatus rslt = (ResultStatus)(-10);
      uint tGotTimer = SettingsHandler.Connection.LocateTimeSeconds;
      // An empty list or a zero timer skips the dialog and sends nothing.
      bool isGoodToGo = aryLBs.Count > 0 && tGotTimer != 0;
      if (isGoodToGo)
      {
        string sErr = "";
        // The group name only chooses the prompt wording; which units are paged is decided solely
        // by aryLBs.
        if (!string.IsNullOrEmpty(strOptionalGroupName))
        {
          sErr = string.Format("\r\nAll iLB units in Group [{0}] will rapidly blink their green light for {1} second(s).\r\n\r\nContinue?", strOptionalGroupName, tGotTimer);
        }
        else//resort to all selected
        {
          sErr = string.Format("\r\nAll selected iLB units will rapidly blink their green light for {0} second(s).\r\n\r\nContinue?", tGotTimer);
        }
        DialogResult dlgLocate = myMsgBox.ShowDialog(owner, sErr, "Locate Group", orCancel: true);
        if (dlgLocate == DialogResult.OK)
        {
          // Each entry is tried first as a Loadbank, then as a Sigma; entries of any other
          // aTCPThread type are skipped. The shared timer is cast to ushort for Sigma units, with
          // the same wrapping as the single-unit overload.
          foreach (var aLB in aryLBs)
          {
            var lb = aLB as LoadbankTCPThreadConnection;
            if (lb != null) { rslt = lb.PageUnitQueued(tGotTimer); continue; }
            var sG = aLB as SigmaTCPThreadConnection;
            if (sG != null) { sG.LocateAll((ushort)tGotTimer); continue; }
          }
        }
      }
    }
    /// <summary>
    /// Returns either the boxed float or a replacement string meant to be written in its place. For
    /// example, float.PositiveInfinity gives the quoted text "+Infinity", NaN gives bare NaN, and
    /// 2.5f is returned boxed unchanged.
    /// </summary>
    public static Object F2J2(float f)
    {
      Object xXx = f;
      if (Single.IsNegativeInfinity(f))
      {
        xXx = "\"-Infinity\"";
      }
      else if (Single.IsPositiveInfinity(f))
      {
        xXx = "\"+Infinity\"";
      }
      else if (Single.IsNaN(f))
      {
        xXx = "NaN";
      }
      return xXx;
    }
    /// <summary>
    /// Only NaN is replaced, by the text null, so F2J(float.NaN) yields "null". Infinities stay
    /// boxed floats.
    /// </summary>
    public static Object F2J(float f)
    {
      Object xXx = f;
      if (Single.IsNaN(f))
      {
        xXx = "null";
      }
      return xXx;
    }
    /// <summary>
    /// Double counterpart of F2J: NaN becomes the text null, and every other value, infinities
    /// included, is returned boxed.
    /// </summary>
    public static Object D2J(double f)
    {
      Object xXx = f;
      if (Double.IsNaN(f))
      {
        xXx = "null";
      }
      return xXx;
    }

    /// <summary>
    /// Pairs a column name with a value to identify a row. The parameterless constructor keeps
    /// "Serial#" as the column and null as the value.
    /// </summary>
    public class UniqueDataRowID
    {
      public String ColumnName = "Serial#";
      public Object ColumnValue = null;
      public UniqueDataRowID() { }

      public UniqueDataRowID(string strColumnName, object oColumnValue = null)
      {
        ColumnValue = oColumnValue;
        ColumnName = strColumnName;
      }
    }

    #region MessageHolder
    /// <summary>
    /// Every write to DeviceMessages goes through Lock_DeviceMessages, the same lock
    /// GetDeviceMessages takes. This lets device threads append while the UI reads. Entries are
    /// only added here, never removed.
    /// </summary>
    private static void AddDeviceMessage(string strMsg)
    {
      lock (Lock_DeviceMessages)
      {
        DeviceMessages.Add(strMsg);
      }
    }
    private static void lttc_TimeResetOnRTC(object sender, DeviceIPAndMessageEventArgs e)
    {
      // A null serial number or IP becomes an empty string, so the log line keeps its shape "LB
      // [SN(IP)] => RTC Time Reset [msg]".
      string strSerialNumber = e.SerialNumber ?? "";
      string strIP = e.theIP?.ToString() ?? "";
      SysLogger.SendLocal("LB [" + strSerialNumber + "(" + strIP + ")] => RTC Time Reset [" + e.Message + "]");
    }
    private static void ltc_DeviceMessage(object sender, DeviceMessageEventArgs e)
    {
      aTCPThread sendingDevice = sender as aTCPThread;
      // A sender that is not an aTCPThread is logged as {Unknown}. The entry is stamped with the
      // local time at which the handler ran.
      string strIP = sendingDevice != null ? sendingDevice.IPAddressString : "{Unknown}";
      var strDevMsg = string.Format("{0} ::: [{1}] {2}", DateTime.Now, strIP, e.Message);
      AddDeviceMessage(strDevMsg);
    }
    private static void ltc_DeviceError(object sender, RxMS.Loadbank.Extracted.ExceptionEventArgs e)
    {
      aTCPThread sendingDevice = sender as aTCPThread;
      string strIP = sendingDevice != null ? sendingDevice.IPAddressString : "{Unknown}";
      // Error entries carry no timestamp and list both the message and the Error value after the
      // IP.
      var strDevMsg = string.Format("[{0}] error: {1} {2}", strIP, e.Message, e.Error);
      AddDeviceMessage(strDevMsg);
    }
    private static void lttc_ReconnectedMessage(object sender, DeviceIPAndMessageEventArgs e)
    {
      string strSerialNumber = e.SerialNumber ?? "";
      string strIP = e.theIP?.ToString() ?? "";
      SysLogger.SendLocal("LB [" + strSerialNumber + "(" + strIP + ")] => Reconnect [" + e.Message + "]");
    }
    /// <summary>
    /// Returns a copy taken under the lock, so callers can iterate it while devices keep adding
    /// messages.
    /// </summary>
    public static String[] GetDeviceMessages()
    {
      string[] RV = new String[0];
      lock (Lock_DeviceMessages)
      {
        RV = DeviceMessages.ToArray();
      }
      return RV;
    }
    #endregion

    /// <summary>
    /// Attaches UI and logging handlers to one Loadbank connection. A null lttc does nothing. A
    /// null AsyncResultHandler is reported on the console, but the four logging handlers are still
    /// attached. Because these are event subscriptions with +=, calling this twice on the same
    /// connection delivers each event twice.
    /// </summary>
    public static void AssignMessageHandlers(LoadbankTCPThreadConnection lttc, EventHandler<LoadbankEventArgs> AsyncResultHandler)
    {
      if (lttc != null)
      {
        if (AsyncResultHandler != null)
        {
          lttc.AsyncResult += AsyncResultHandler;
        }
        else
        {
          Console.WriteLine(DateTime.Now.ToString() + " ::: Could not attach Program.frmMainForm.frmLoadbanks.lttc_AsyncResult()");
        }
        lttc.DeviceError += ltc_DeviceError;
        lttc.DeviceMessage += ltc_DeviceMessage;
        lttc.TimeResetOnRTC += lttc_TimeResetOnRTC;
        lttc.ReconnectedMessage += lttc_ReconnectedMessage;
      }
    }

    #region LoadBanks
    public static partial class LoadBanks
    {
      public const int WaitForIOCompleteMS = 3000;

      /// <summary>
      /// Runs two passes under the registry lock. First every connection gets QuickStopNoWait, then
      /// each gets StopThread. The list is then emptied, so later lookups see no connections.
      /// </summary>
      public static void CloseOutEveryone()
      {
        lock (Lock_ActiveLoadBanks)
        {
          List<aTCPThread> tLBs = ActiveConnections;
          for (int i = 0; i < tLBs.Count; i++)
          {
            tLBs[i].QuickStopNoWait();
          }
          for (int i = 0; i < tLBs.Count; i++)
          {
            tLBs[i].StopThread();
          }
          tLBs.Clear();
        }
      }

      /// <summary>
      /// Adds a Sigma with IP address.
      /// </summary>
      public static SigmaTCPThreadConnection AddSigmaToDiscovered(SynchronizationContext ThreadInvokerContext, IPAddress ip)
      {
        // The connection always targets SigmaModbusMap.Port. Only the error, message and reconnect
        // handlers are attached, with no async result or RTC reset handler.
        SigmaTCPThreadConnection theRV = new SigmaTCPThreadConnection(ThreadInvokerContext, ip, SigmaModbusMap.Port);
        lock (Lock_ActiveLoadBanks)
        {
          theRV.DeviceError += Nodes.ltc_DeviceError;
          theRV.DeviceMessage += Nodes.ltc_DeviceMessage;
          theRV.ReconnectedMessage += Nodes.lttc_ReconnectedMessage;

          ActiveConnections.Add(theRV);
        }
        return theRV;
      }

      /// <summary>
      /// Adds a Loadbank with IP address and a delegate to handle TCP results.  
      /// </summary>
      /// <param name="ip">IP address to add.</param>
      /// <param name="AsyncResultHandler">Delegate receiver of asynchronous TCP results.</param>
      public static LoadbankTCPThreadConnection AddLoadBankToDiscovered(SynchronizationContext ThreadInvokerContext, IPAddress ip, EventHandler<LoadbankEventArgs> AsyncResultHandler, LoadbankModelData lmd)
      {
        // These three locals are fixed here: actual rated voltage only, no requirement for a real
        // group, and the second pass on. As set, the later update runs exactly when the unit's MAC
        // maps to a real group.
        bool ONLY_UseActualRatedVoltage = true;
        bool EVERYONE_MustBeInRealGroup = false;
        bool again_logic = true;

        // lmd must be non-null at this point, since its MAC is read directly.
        var nowGroup = Nodes.Groups.GetGroupInfoFromMAC(lmd.MAC);
        ushort knownRatedVoltage = 0;
        double kTrimTempC = Double.NaN;
        // A unit not in a real group is created with rated voltage 0 and a trim of NaN. In a real
        // group, ForceTempTrim 0 gives a trim of 180.0 and 1 gives the group's TemperatureTrimInF.
        // Any other value leaves NaN.
        if (nowGroup.isRealGroup)
        {
          knownRatedVoltage = (ushort)nowGroup.RatedVoltage;
          if (nowGroup.ForceTempTrim == 0)
          {
            kTrimTempC = 180.0;
          }
          if (nowGroup.ForceTempTrim == 1)
          {
            kTrimTempC = nowGroup.TemperatureTrimInF;
          }
        }

        LoadbankTCPThreadConnection theRV = new LoadbankTCPThreadConnection(ThreadInvokerContext, ip, knownRatedVoltage, kTrimTempC);
        // Handlers are attached and the connection is registered inside one lock, so no registry
        // reader sees it before its handlers are in place.
        lock (Lock_ActiveLoadBanks)
        {
          AssignMessageHandlers(theRV, AsyncResultHandler);

          ActiveConnections.Add(theRV);
        }
        if (again_logic)
        {
          var MAC = lmd?.MAC ?? "";
          // An empty or all-zero MAC is traced as not received in time, but the group lookup below
          // still runs with that value.
          if (MAC == "" || MAC == "000000000000")
          {
            Trace.WriteLine("AddLoadBankToDiscovered() Did not get MAC in time for: " + ip?.ToString());
          }
          var groupRated = Nodes.Groups.GetGroupInfoFromMAC(MAC);
          bool needsUpdate = false;
          if (ONLY_UseActualRatedVoltage && groupRated.isRealGroup) { needsUpdate = true; }
          if (EVERYONE_MustBeInRealGroup && !groupRated.isRealGroup) { needsUpdate = true; }
          // The group temperature setup is applied to a one-item list holding only the new
          // connection. This happens outside the registry lock.
          if (needsUpdate)
          {
            var nbanks = new List<aTCPThread>();
            nbanks.Add(theRV);
            Nodes.Groups.SetEveryonesRemoteTemperatureSetupForGroup(nbanks, groupRated);
          }
        }
        return theRV;
      }

      /// <summary>
      /// Removes all connections from the list that have the specific IP address.  
      /// Optionally it also shuts down all of the removed connections.
      /// </summary>
      /// <param name="ip">IPAddress to search for.</param>
      /// <param name="AlsoDisconnect">True if you wish to close connection(s) after removing them from the list.</param>
      /// <returns>Number of items removed.</returns>
      public static int RemoveAllLoadBanksByIP(IPAddress ip, bool AlsoDisconnect)
      {
        // A null ip returns 0 without taking the lock.
        int nRemoved = 0;
        if (ip != null)
        {
          lock (Lock_ActiveLoadBanks)
          {
            List<aTCPThread> tLBs = ActiveConnections;
            // Every match is removed, not just the first. StopThread, when requested, runs before
            // removal while the lock is still held.
            for (int i = 0; i < tLBs.Count; i++)
            {
              if (tLBs[i].TheIPAddress.Equals(ip))
              {
                if (AlsoDisconnect)
                {
                  tLBs[i].StopThread();
                }
                tLBs.RemoveAt(i);
                nRemoved++;
                // Stepping back keeps the element that shifted into slot i from being skipped. For
                // example, with [A, B, C] where A and B match, A is removed at i=0, i returns to
                // 0, and B is then checked and removed.
                i--;
              }
            }
          }
        }
        return nRemoved;
      }
      public static int RemoveAllLoadBanksByObject(LoadbankTCPThreadConnection lttc, bool AlsoDisconnect)
      {
        int nRemoved = 0;
        if (lttc != null)
        {
          lock (Lock_ActiveLoadBanks)
          {
            List<aTCPThread> tLBs = ActiveConnections;
            for (int i = 0; i < tLBs.Count; i++)
            {
              // Matching is by reference, so only this exact connection object is removed. The
              // count is usually 0 or 1 unless it was added more than once.
              if (tLBs[i] == lttc)
              {
                if (AlsoDisconnect)
                {
                  tLBs[i].StopThread();
                }
                tLBs.RemoveAt(i);
                nRemoved++;
                i--;
              }
            }
          }
        }
        return nRemoved;
      }
      /// <summary>
      /// Sigma counterpart of the Loadbank overload, with the same reference match, optional
      /// StopThread and index step-back.
      /// </summary>
      public static int RemoveAllLoadBanksByObject(SigmaTCPThreadConnection sttc, bool AlsoDisconnect)
      {
        int nRemoved = 0;
        if (sttc != null)
        {
          lock (Lock_ActiveLoadBanks)
          {
            List<aTCPThread> tLBs = ActiveConnections;
            for (int i = 0; i < tLBs.Count; i++)
            {
              if (tLBs[i] == sttc)
              {
                if (AlsoDisconnect)
                {
                  tLBs[i].StopThread();
                }
                tLBs.RemoveAt(i);
                nRemoved++;
                i--;
              }
            }
          }
        }
        return nRemoved;
      }
      /// <summary>
      /// Returns the first connection in the list with the provided ip.  Returns null if none exist.
      /// </summary>
      /// <param name="ip">IPAddress to search for</param>
      public static aTCPThread GetConnectionByIP(IPAddress ip)
      {
        aTCPThread RV = null;
        lock (Lock_ActiveLoadBanks)
        {
          // RV is still null here, so the scan always runs. It returns the first registered
          // connection whose address equals ip.
          if (RV == null)
          {
            foreach (aTCPThread lb in ActiveConnections)
            {
              if (lb.TheIPAddress.Equals(ip))
              {
                RV = lb;
                break;
              }
            }
          }
        }
        return RV;
      }
      public static aTCPThread GetConnectionBySerialNumber(String strSerialNumber, bool IgnoreCase)
      {
        aTCPThread RV = null;
        // Both modes compare under the invariant culture; IgnoreCase only switches between
        // case-sensitive and case-insensitive comparison.
        StringComparison strcmp = IgnoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture;
        lock (Lock_ActiveLoadBanks)
        {
          foreach (aTCPThread lb in ActiveConnections)
          {
            // Each entry is tested as a Loadbank, using LastModel.SerialNumber, and then as a
            // Sigma, using SerialNumber. A null serial compares as an empty string, and the first
            // match in registry order wins.
            var ltt = lb as LoadbankTCPThreadConnection;
            if (ltt != null)
            {
              if ((ltt?.LastModel.SerialNumber ?? "").Equals(strSerialNumber, strcmp))
              {
                RV = ltt;
                break;
              }
            }
            var stt = lb as SigmaTCPThreadConnection;
            if (stt != null)
            {
              if ((stt?.SerialNumber ?? "").Equals(strSerialNumber, strcmp))
              {
                RV = stt;
                break;
              }
            }
          }
        }
        return RV;
      }
      /// <summary>
      /// Returns one address per registered connection, in registry order. Two connections sharing
      /// an IP give duplicate entries.
      /// </summary>
      public static IPAddress[] GetActiveLoadBanksAsIPs()
      {
        List<IPAddress> newList = new List<IPAddress>();
        lock (Lock_ActiveLoadBanks)
        {
          foreach (aTCPThread lb in ActiveConnections)
          {
            newList.Add(lb.TheIPAddress);
          }
        }
        return newList.ToArray();
      }
      /// <summary>
      /// Returns an array snapshot, so callers can loop without holding Lock_ActiveLoadBanks.
      /// Connections added or removed afterwards are not reflected.
      /// </summary>
      public static aTCPThread[] GetActiveConnections()
      {
        aTCPThread[] RV = new aTCPThread[0];
        lock (Lock_ActiveLoadBanks)
        {
          RV = ActiveConnections.ToArray();
        }
        return RV;
      }
      /// <summary>
      /// Keeps only Loadbank connections; Sigma entries are filtered out by the type test.
      /// </summary>
      public static LoadbankTCPThreadConnection[] GetActiveLoadBanks()
      {
        List<LoadbankTCPThreadConnection> newList = new List<LoadbankTCPThreadConnection>();
        lock (Lock_ActiveLoadBanks)
        {
          foreach (aTCPThread lb in ActiveConnections)
          {
            var tLB = lb as LoadbankTCPThreadConnection;
            if (tLB != null)
            {
              newList.Add(tLB);
            }
          }
        }
        return newList.ToArray();
      }
      public static SigmaTCPThreadConnection[] GetActiveSigmaLoadBanks()
      {
        List<SigmaTCPThreadConnection> newList = new List<SigmaTCPThreadConnection>();
        lock (Lock_ActiveLoadBanks)
        {
          foreach (aTCPThread lb in ActiveConnections)
          {
            var tSG = lb as SigmaTCPThreadConnection;
            if (tSG != null)
            {
              newList.Add(tSG);
            }
          }
        }
        return newList.ToArray();
      }
      /// <summary>
      /// Counts every registered connection, Sigma units included, unlike GetActiveLoadBanks.
      /// </summary>
      public static int CountOfLoadBanks
      {
        get
        {
          int result = 0;
          lock (Lock_ActiveLoadBanks)
          {
            result += ActiveConnections.Count;
          }
          return result;
        }
      }
      /// <summary>
      /// Sets areSingleItterative, the same wait handle that ItterativeDelay passes to
      /// Utility.ItterativeDelay.
      /// </summary>
      private static void CancelItterativeDelay()
      {
        areSingleItterative.Set();
      }
      private static void ItterativeDelay(int itr_DelayMS)
      {
        bool result = Utility.ItterativeDelay(areSingleItterative, itr_DelayMS);
      }
      /// <summary>
      /// Drops load, then fans, then optionally remote mode, each followed by a settle delay.
      /// Nothing happens unless the connection is up and the last payload parsed as Valid with
      /// powerON set. itrTotalAmount caps each busy wait at 5000 one-millisecond sleeps, so roughly
      /// five seconds or more.
      /// </summary>
      public static void ShedUnitLoad(LoadbankTCPThreadConnection lttc, bool AlsoLeaveRemoteMode)
      {
        uint itrTotalAmount = 5000;
        if (lttc != null && lttc.SocketConnected)
        {
          bool isSOLAR6000 = lttc.LastModel.UseSetPowerWithSetIO;
          bool isWithSteps = false;
          bool isSwitchOn = false;
          bool isON = false;
          LoadbankPayloadData lpd = lttc.LastPayload;
          if (lpd.ValidParse == ValidParseEnum.Valid)
          {
            isON = lpd.IO.IsSet(SoftIOBitMask.powerON);
            isSwitchOn = lpd.IO.IsSet(SoftIOBitMask.is240);
            if (lpd.hasLoadStepsEnabled) { isWithSteps = true; }
          }
          // Load is shed first only when load steps are enabled and Relax_LoadsOff is positive;
          // otherwise the sequence goes straight to turning the fans off.
          if (isON)
          {
            int ms4LoadsOff = (int)SettingsHandler.Delays.Relax_LoadsOff;
            if (isWithSteps && ms4LoadsOff > 0)
            {
              // The new IO word keeps power, the voltage switch and the fans, and clears every
              // other bit.
              uint io = 0;
              io = io.SetBitState(SoftIOBitMask.powerON, true);
              io = io.SetBitState(SoftIOBitMask.is240, isSwitchOn);
              io = io.SetBitState(SoftIOBitMask.powerFans, true);
              uint maxIOspeedupMS = SettingsHandler.Delays.IO_Switches;
              // On units that use SetPower with SetIO, the IO write gets no speedup time and the
              // load is zeroed by SetLoadPower, which gets the speedup instead.
              uint ioMS = isSOLAR6000 ? 0 : maxIOspeedupMS;
              lttc.SetIOState(io, ioMS);
              if (isSOLAR6000)
              {
                lttc.SetLoadPower(0, 0, maxIOspeedupMS);
              }
              // Application.DoEvents lets the calling thread's message loop run during the delay,
              // so the window stays responsive while this method blocks.
              Application.DoEvents();
              ItterativeDelay(ms4LoadsOff);
              Application.DoEvents();
              uint busyCount = 0;
              // Waits for the pending load write to finish before fans go off, with busyCount
              // bounding the wait.
              while (lttc.isBusy_SettingLoad && busyCount < itrTotalAmount)
              {
                busyCount++;
                Application.DoEvents();
                Thread.Sleep(1);
              }
              if (busyCount != 0)
              {
                Trace.WriteLine("SetBlowers() was busy for " + busyCount + " loop(s)");
              }
            }
            int ms4FansOff = (int)SettingsHandler.Delays.Relax_FansOff;
            // Keeps power and the voltage switch but clears the fan bit, which ends blower
            // operation after the load is gone.
            uint fansIO = 0;
            fansIO = fansIO.SetBitState(SoftIOBitMask.powerON, true);
            fansIO = fansIO.SetBitState(SoftIOBitMask.is240, isSwitchOn);
            uint maxIOspeedupMS2 = SettingsHandler.Delays.IO_Fans;
            lttc.SetIOState(fansIO, maxIOspeedupMS2);
            Application.DoEvents();
            ItterativeDelay(ms4FansOff);
            Application.DoEvents();
            // Waits again for any load write still in progress, then writes an IO of zero, which
            // clears every bit including power.
            if (AlsoLeaveRemoteMode)
            {
              uint busyCount = 0;
              while (lttc.isBusy_SettingLoad && busyCount < itrTotalAmount)
              {
                busyCount++;
                Application.DoEvents();
                Thread.Sleep(1);
              }
              uint io2 = 0x0;
              uint maxIOspeedupMS3 = SettingsHandler.Delays.IO_RemoteMode;
              lttc.SetIOState(io2, maxIOspeedupMS3);
            }
          }
        }
      }
      /// <summary>
      /// Turning blowers off is handled as a full ShedUnitLoad that stays in remote mode, so any
      /// load is dropped before the fans stop.
      /// </summary>
      public static void SetBlowers(LoadbankTCPThreadConnection lttc, bool BlowersOn)
      {
        if (BlowersOn == false)
        {
          ShedUnitLoad(lttc, false);
        }
        else
        {
          if (lttc != null && lttc.SocketConnected)
          {
            // This branch reads LastPayload.IO without checking ValidParse. It only writes when
            // powerON is already set, and keeps the current voltage switch state.
            uint lastIO = lttc.LastPayload.IO;
            bool isOpPowered = lastIO.IsSet(SoftIOBitMask.powerON);
            bool wasSwitchOn = lastIO.IsSet(SoftIOBitMask.is240);
            if (isOpPowered)
            {
              uint io = 0;
              io = io.SetBitState(SoftIOBitMask.powerON, true);
              io = io.SetBitState(SoftIOBitMask.is240, wasSwitchOn);
              io = io.SetBitState(SoftIOBitMask.powerFans, BlowersOn);
              uint maxIOspeedupMS = SettingsHandler.Delays.IO_Fans;
              lttc.SetIOState(io, maxIOspeedupMS);
            }
          }
        }
      }

      public static void SetVoltMode(
          LoadbankTCPThreadConnection lttc,
          bool is240,
          bool WaitForSecondSignal = false)
      {
        uint maxIOspeedupMS = SettingsHandler.Delays.IO_Switches;
        // The relax delay is capped at 500 ms. For example, a setting of 800 gives 500 and a
        // setting of 200 gives 200.
        int ms4VoltMode = (int)Math.Min(500, SettingsHandler.Delays.Relax_VoltMode);
        if (lttc != null && lttc.SocketConnected)
        {
          bool isSOLAR6000 = lttc.LastModel.UseSetPowerWithSetIO;
          bool isOpPowered = lttc.LastPayload.IO.IsSet(SoftIOBitMask.powerON);
          bool isFanPowered = lttc.LastPayload.IO.IsSet(SoftIOBitMask.powerFans);
          bool isSwitchOn = lttc.LastPayload.IO.IsSet(SoftIOBitMask.is240);
          // An unpowered unit is left untouched. First, the current switch and fan state are
          // rewritten with load bits cleared; after a relax delay, the requested switch state is
          // written.
          if (isOpPowered)
          {
            CountdownEvent cde = new CountdownEvent(1);
            uint io = 0;
            io = io.SetBitState(SoftIOBitMask.powerON, true);
            io = io.SetBitState(SoftIOBitMask.powerFans, isFanPowered);
            io = io.SetBitState(SoftIOBitMask.is240, isSwitchOn);
            // The count goes to 2: one for the SetIOState write and one held by this method. A
            // SOLAR6000 adds a third for SetLoadPower. Signal(1) then releases this method's own
            // count, so Wait completes only after every write handed the event has signalled.
            cde.Reset(1);
            cde.AddCount(1);
            lttc.SetIOState(io, maxIOspeedupMS, cde);
            if (isSOLAR6000)
            {
              cde.AddCount(1);
              lttc.SetLoadPower(0, 0, maxIOspeedupMS, cde);
            }
            cde.Signal(1);
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // Waits at most WaitForIOCompleteMS, which is 3000 ms. A timeout is only logged, and
            // the sequence continues to the switch change anyway.
            bool ploadDrop = cde.Wait(WaitForIOCompleteMS);
            sw.Stop();
            Console.WriteLine("SetVoltMode({0}), loaddrop={1} after {2}ms", is240, ploadDrop, sw.ElapsedMilliseconds);
            Application.DoEvents();
            ItterativeDelay(ms4VoltMode);
            Application.DoEvents();

            // Starts from 0x01, copies the earlier fan state, and sets the switch bit to the
            // requested is240.
            uint io2 = 0x01;
            io2 = io2.SetBitState(SoftIOBitMask.powerFans, isFanPowered);
            io2 = io2.SetBitState(SoftIOBitMask.is240, is240);
            // A new count for the range write, so a late signal from the first write can't reach it.
            cde = new CountdownEvent(1);
            cde.AddCount(1);
            lttc.SetIOState(io2, maxIOspeedupMS, cde);
            cde.Signal(1);
            // By default the method returns right after queuing the switch write. The second
            // signal is awaited, up to 3000 ms, only when asked.
            if (WaitForSecondSignal)
            {
              sw.Restart();
              bool setVM = cde.Wait(WaitForIOCompleteMS);
              sw.Stop();
              Console.WriteLine("SetVoltMode({0}), setVM={1} after {2}ms", is240, setVM, sw.ElapsedMilliseconds);
            }
          }
        }
      }
      public static void SetVoltMode(
          SigmaTCPThreadConnection sttc,
          double V,
          int waitMS = 100)
      {
        if (sttc != null && sttc.SocketConnected)
        {
          // This event is never signalled, so each Wait simply blocks for the full waitMS and acts
          // as a fixed pause between commands.
          CountdownEvent cde = new CountdownEvent(1);
          sttc.TriggerSetLoad(0, 0, 0);
          cde.Wait(waitMS);

          // The new TAP keeps the unit's current frequency from ProduceOperatingCapacity and
          // changes only the voltage to V, after the load has been zeroed.
          var caps = sttc.ProduceOperatingCapacity();
          sttc.SetOperatingTAP(V, caps.Frequency);
          cde.Wait(waitMS);

          cde.Dispose();
        }
      }

      /// <summary>
      /// Giving up remote control runs ShedUnitLoad with remote mode left, which ends with an
      /// all-zero IO. Taking control requires a non-null lttc, since this branch uses it without a
      /// check.
      /// </summary>
      public static void SetRemoteMode(LoadbankTCPThreadConnection lttc, bool RemoteIsInControl)
      {
        if (RemoteIsInControl == false)
        {
          ShedUnitLoad(lttc, true);
        }
        else
        {
          // Only power and the current voltage switch are set, so fans and load bits are cleared
          // when remote control is taken.
          bool isSwitchOn = lttc.LastPayload.IO.IsSet(SoftIOBitMask.is240);
          uint io = 0;
          io = io.SetBitState(SoftIOBitMask.powerON, true);
          io = io.SetBitState(SoftIOBitMask.is240, isSwitchOn);
          uint maxIOspeedupMS = SettingsHandler.Delays.IO_RemoteMode;
          lttc.SetIOState(io, maxIOspeedupMS);
        }
      }
      /// <summary>
      /// Returns true if any connected unit with a Valid payload has load steps enabled. Null
      /// entries are skipped, and an empty list gives false.
      /// </summary>
      private static bool AnyoneNeedsLoadRelax(List<LoadbankTCPThreadConnection> GroupUnits)
      {
        bool RV = false;
        foreach (LoadbankTCPThreadConnection lttc in GroupUnits)
        {
          if (lttc != null && lttc.SocketConnected)
          {
            LoadbankPayloadData lpd = lttc.LastPayload;
            if (lpd.ValidParse == ValidParseEnum.Valid)
            {
              if (lpd.hasLoadStepsEnabled) { RV = true; }
            }
          }
        }
        return RV;
      }
    }
    #endregion

    /// <summary>
    /// Captures a DataGridView scroll position: first displayed row and column, hidden width of
    /// that column, and horizontal offset. A value of -1 means nothing was captured.
    /// </summary>
    private class dgvState
    {
      public int rowIDX = -1;
      public int colIDX = -1;
      public int extraCol = -1;
      public int horizScroll = -1;
      public dgvState() { }

      public dgvState(DataGridView dgv)
      {
        Parse(dgv);
      }
      public void Parse(DataGridView dgv)
      {
        rowIDX = dgv.FirstDisplayedScrollingRowIndex;
        colIDX = dgv.FirstDisplayedScrollingColumnIndex;
        extraCol = dgv.FirstDisplayedScrollingColumnHiddenWidth;
        horizScroll = dgv.HorizontalScrollingOffset;
      }

      public override string ToString()
      {
        // For example, row 3, column 0, hidden width 12 and offset 40 give "[3, 0], extraC=12,
        // hScroll=40".
        return string.Format("[{0}, {1}], extraC={2}, hScroll={3}", rowIDX, colIDX, extraCol, horizScroll);
      }
    }

    public static string LSA_ToString(Nodes.LoadSharingAlgorithm lsa)
    {
      // Any algorithm value not listed below returns an empty string.
      String sRV = "";
      switch (lsa)
      {
        case Nodes.LoadSharingAlgorithm.Balanced:
          sRV = "Balanced(Default)";
          break;
        case Nodes.LoadSharingAlgorithm.PriorityCapacity:
          sRV = "Priority: Capacity";
          break;
        case Nodes.LoadSharingAlgorithm.PriorityNickname:
          sRV = "Priority: Nickname";
          break;
      }
      return sRV;
    }


  }

}
