// Stands in for a Cx power-quality monitor: a TCP server (port 6606) that answers each "POLL"
// line with its sampling and swell states, free storage and RMS readings, in the line format
// that RxMS.SimpleCx.CxHandler reads. Args: volts (line volts of channels 0, 1 and 4, default
// 480), amps (channels 0-2, default 100), free (storage bytes, default 1000000000).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceStandIn
{
  public class CxMonitor : IStandIn
  {
    public static IStandIn Create(IPAddress ip, int? port, Dictionary<string, string> args)
    {
      return new CxMonitor(ip, port ?? 6606, args);
    }

    readonly TcpListener listener;
    readonly double volts, amps;
    readonly DateTime started = DateTime.Now;
    long free;

    CxMonitor(IPAddress ip, int port, Dictionary<string, string> args)
    {
      Func<string, string, string> arg = (k, d) => args.TryGetValue(k, out string v) ? v : d;
      volts = double.Parse(arg("volts", "480"), CultureInfo.InvariantCulture);
      amps = double.Parse(arg("amps", "100"), CultureInfo.InvariantCulture);
      free = long.Parse(arg("free", "1000000000"));
      listener = new TcpListener(ip, port);
    }

    public void Start()
    {
      listener.Start();
      new Thread(() =>
      {
        try
        {
          while (true)
          {
            TcpClient c = listener.AcceptTcpClient();
            new Thread(() => Serve(c)) { IsBackground = true }.Start();
          }
        }
        catch (Exception) { }
      }) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Stop(); }

    /// <summary>
    /// One answer line; sampling fills storage a little each poll, and READY turns STORAGE_FULL
    /// when none is left.
    /// </summary>
    string Answer()
    {
      double t = (DateTime.Now - started).TotalSeconds;
      free = Math.Max(0, free - 4096);
      Func<double, int, double> wave = (v, i) => v * (1 + 0.01 * Math.Sin(t + i));
      var vs = new[] { wave(volts, 0), wave(volts, 1), 0, 0, wave(volts, 4), 0 };
      var cs = new[] { wave(amps, 0), wave(amps, 1), wave(amps, 2), 0 };
      Func<double[], string> list = a => string.Join(",", a.Select(v => v.ToString("0.##", CultureInfo.InvariantCulture)));
      return $"sample={(free > 0 ? 1 : 2)} swell=0 free={free} stat=0 volts={list(vs)} curr={list(cs)}";
    }

    void Serve(TcpClient c)
    {
      try
      {
        using (c)
        {
          var reader = new StreamReader(c.GetStream());
          var writer = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\n" };
          for (string line; (line = reader.ReadLine()) != null;)
            writer.WriteLine(line.Trim() == "POLL" ? Answer() : "error");
        }
      }
      catch (Exception) { }
    }
  }
}
