using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RxMS.Loadbank
{
  /// <summary>
  /// One beacon from a temperature probe. On the wire it is one ASCII line:
  /// "THBEACON &lt;ProbeID&gt; &lt;Temperature&gt;".
  /// </summary>
  public class UDPTDBeaconEventArgs : EventArgs
  {
    public uint ProbeID;
    public IPAddress IP;
    public double Temperature;
    public DateTime Timestamp;

    public byte[] ToBytes()
    {
      return Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, "THBEACON {0} {1:0.00}", ProbeID, Temperature));
    }

    /// <summary>The beacon in a datagram from ip, or null when it is not one.</summary>
    public static UDPTDBeaconEventArgs FromBytes(byte[] data, IPAddress ip)
    {
      string[] parts = Encoding.ASCII.GetString(data).Trim().Split(' ');
      if (parts.Length != 3 || parts[0] != "THBEACON"
        || !uint.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out uint id)
        || !double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double t))
        return null;
      return new UDPTDBeaconEventArgs { ProbeID = id, IP = ip, Temperature = t, Timestamp = DateTime.Now };
    }
  }

  /// <summary>Listens for temperature probe beacons and keeps the last one of each probe.</summary>
  public static class UDPLBNetworkScan
  {
    private static readonly Dictionary<uint, UDPTDBeaconEventArgs> dicBeacons = new Dictionary<uint, UDPTDBeaconEventArgs>();
    private static UdpClient udp;

    /// <summary>Starts listening on the UDP port; a second call while listening does nothing.</summary>
    public static void Start(int port)
    {
      if (udp != null) return;
      udp = new UdpClient(new IPEndPoint(IPAddress.Any, port));
      UdpClient mine = udp;
      new Thread(() =>
      {
        try
        {
          while (true)
          {
            IPEndPoint from = null;
            UDPTDBeaconEventArgs b = UDPTDBeaconEventArgs.FromBytes(mine.Receive(ref from), from.Address);
            if (b != null)
              lock (dicBeacons) dicBeacons[b.ProbeID] = b;
          }
        }
        catch (ObjectDisposedException) { }
        catch (SocketException) { }
      }) { IsBackground = true, Name = "UDPLBNetworkScan" }.Start();
    }

    public static void Stop()
    {
      udp?.Close();
      udp = null;
    }

    /// <summary>The last beacon of every probe heard, by probe ID.</summary>
    public static UDPTDBeaconEventArgs[] ReportAllTHBeacons()
    {
      lock (dicBeacons)
      {
        return dicBeacons.Values.OrderBy(b => b.ProbeID).ToArray();
      }
    }
  }
}
