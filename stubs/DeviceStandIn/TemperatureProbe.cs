// Stands in for a temperature probe: every second it sends a UDP beacon
// (RxMS.Loadbank.UDPTDBeaconEventArgs format) from its address to the program's probe port.
// Args: id (probe ID, default 1), to (the program's address, default 127.0.0.1), port (the
// program's TemperatureProbeUDPPort, default 8003), temp (starting degrees, default 25).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RxMS.Loadbank;

namespace DeviceStandIn
{
  public class TemperatureProbe : IStandIn
  {
    public static IStandIn Create(IPAddress ip, int? port, Dictionary<string, string> args)
    {
      string v;
      return new TemperatureProbe(ip, new IPEndPoint(IPAddress.Parse(args.TryGetValue("to", out v) ? v : "127.0.0.1"),
          args.TryGetValue("port", out v) ? int.Parse(v) : 8003),
        args.TryGetValue("id", out v) ? uint.Parse(v) : 1,
        args.TryGetValue("temp", out v) ? double.Parse(v, CultureInfo.InvariantCulture) : 25);
    }

    private readonly IPAddress ip;
    private readonly IPEndPoint target;
    private readonly uint id;
    private readonly double startTemp;
    private Timer timer;
    private UdpClient udp;
    private int beacons;

    public TemperatureProbe(IPAddress ip, IPEndPoint target, uint id, double startTemp)
    {
      this.ip = ip; this.target = target; this.id = id; this.startTemp = startTemp;
    }

    /// <summary>The temperature of the next beacon: it swings 3 degrees around the start, one cycle a minute.</summary>
    public double Temperature { get { return startTemp + 3 * Math.Sin(beacons * Math.PI / 30); } }

    public void Start()
    {
      udp = new UdpClient(new IPEndPoint(ip, 0));
      timer = new Timer(_ =>
      {
        byte[] b = new UDPTDBeaconEventArgs { ProbeID = id, Temperature = Temperature }.ToBytes();
        try { udp.Send(b, b.Length, target); beacons++; } catch (ObjectDisposedException) { } catch (SocketException) { }
      }, null, 0, 1000);
    }

    public void Stop()
    {
      timer?.Dispose();
      udp?.Close();
    }
  }
}
