// Stands in for the devices LB-View connects to (load bank units, and whatever kinds are
// registered below), so the program can be run and tested without hardware.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

namespace DeviceStandIn
{
  /// <summary>A device stand-in that serves on its address until stopped.</summary>
  public interface IStandIn
  {
    void Start();
    void Stop();
  }

  public static class Program
  {
    /// <summary>Device kinds: kind -> (address, port or null for the kind's own, key=value options).</summary>
    public static readonly Dictionary<string, Func<IPAddress, int?, Dictionary<string, string>, IStandIn>> Kinds =
      new Dictionary<string, Func<IPAddress, int?, Dictionary<string, string>, IStandIn>>
      {
        { "lb", LoadbankUnit.Create },
        { "sigma", SigmaGateway.Create },
        { "cx", CxMonitor.Create },
        { "probe", TemperatureProbe.Create },
      };

    /// <summary>Starts one device per spec "kind@ip[:port],key=value,..." and runs until Enter (without a console, until killed).</summary>
    public static int Main(string[] args)
    {
      if (args.Length == 0)
      {
        Console.WriteLine("Usage: DeviceStandIn.exe kind@ip[:port],key=value,... (kinds: " + string.Join(", ", Kinds.Keys) + ")");
        return 1;
      }
      List<IStandIn> started = new List<IStandIn>();
      foreach (string spec in args)
      {
        string[] parts = spec.Split(',');
        string[] kindAt = parts[0].Split('@');
        string[] ipPort = kindAt[1].Split(':');
        Dictionary<string, string> opts = parts.Skip(1).Select(p => p.Split(new[] { '=' }, 2))
          .ToDictionary(p => p[0].Trim().ToLowerInvariant(), p => p.Length > 1 ? p[1] : "");
        IStandIn d = Kinds[kindAt[0].ToLowerInvariant()](IPAddress.Parse(ipPort[0]), ipPort.Length > 1 ? int.Parse(ipPort[1]) : (int?)null, opts);
        d.Start();
        started.Add(d);
        Console.WriteLine("Started " + spec);
      }
      Console.WriteLine("Press Enter to stop.");
      if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite); // no console: run until killed
      foreach (IStandIn d in started) d.Stop();
      return 0;
    }
  }
}
