using System;
using System.IO;
using System.Threading;

namespace RxMS.Loadbank
{
  /// <summary>
  /// Timing and build-time helpers.
  /// </summary>
  public static class Utility
  {
    /// <summary>Build time of this library.</summary>
    public static DateTime RxMSLoadbankTimestamp => RetrieveLinkerTimestamp(typeof(Utility).Assembly.Location);

    /// <summary>
    /// Waits up to delayMS, ending early when the event is set. True when the whole delay ran.
    /// </summary>
    public static bool ItterativeDelay(AutoResetEvent cancel, int delayMS)
    {
      if (delayMS <= 0) return true;
      if (cancel == null)
      {
        Thread.Sleep(delayMS);
        return true;
      }
      return !cancel.WaitOne(delayMS);
    }

    /// <summary>
    /// Link time (local) from the PE header of an assembly file. Deterministic builds store a
    /// hash there; a stamp in the future then gives the file's write time. A missing file gives
    /// DateTime.MinValue.
    /// </summary>
    public static DateTime RetrieveLinkerTimestamp(string assemblyPath)
    {
      if (string.IsNullOrEmpty(assemblyPath) || !File.Exists(assemblyPath)) return DateTime.MinValue;
      const int PeHeaderOffset = 60;
      const int LinkerTimestampOffset = 8;
      byte[] buffer = new byte[2048];
      using (FileStream fs = new FileStream(assemblyPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
      {
        fs.Read(buffer, 0, buffer.Length);
      }
      int peOffset = BitConverter.ToInt32(buffer, PeHeaderOffset);
      DateTime stamp = DateTime.MinValue;
      if (peOffset > 0 && peOffset + LinkerTimestampOffset + 4 <= buffer.Length)
      {
        uint secondsSince1970 = BitConverter.ToUInt32(buffer, peOffset + LinkerTimestampOffset);
        stamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(secondsSince1970).ToLocalTime();
      }
      if (stamp == DateTime.MinValue || stamp > DateTime.Now)
      {
        stamp = File.GetLastWriteTime(assemblyPath);
      }
      return stamp;
    }
  }
}
