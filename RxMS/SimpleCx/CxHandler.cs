using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace RxMS.SimpleCx
{
  /// <summary>
  /// Sampling state that a Cx monitor reports.
  /// </summary>
  public enum MonitorSampleState
  {
    MSSR_NOT_READY = 0,
    MSSR_READY = 1,
    MSSR_STORAGE_FULL = 2,
    MSSR_RETURN_BUSY_WAIT = 3,
  }

  /// <summary>
  /// Whether the monitor is capturing a swell event.
  /// </summary>
  public enum SwellStates
  {
    NOT_CAPTURING = 0,
    CAPTURING = 1,
  }

  /// <summary>
  /// Swell state as the monitor reports it; State holds a SwellStates value.
  /// </summary>
  public class SwellStateType
  {
    public int State = (int)SwellStates.NOT_CAPTURING;
  }

  /// <summary>
  /// Free storage of the monitor, in bytes.
  /// </summary>
  public class StorageSizeType
  {
    public long Available = 0;
  }

  /// <summary>
  /// Displayed readings: RMS volts and amps per channel; stat 0 means they are valid.
  /// </summary>
  public class DispValsType
  {
    public int stat = -1;
    public double[] volts = new double[6];
    public double[] curr = new double[4];
  }

  /// <summary>
  /// Client of one Cx power-quality monitor over TCP (port 6606), polled on its own thread about
  /// twice a second. The _Cached_ values are the last ones polled. The exchange is text, one line
  /// each way: the client sends "POLL", the monitor answers
  /// "sample=S swell=W free=BYTES stat=N volts=V0,..,V5 curr=I0,..,I3" (invariant numbers).
  /// </summary>
  public class CxHandler
  {
    public string IPAddressString { get; private set; }
    public IPAddress TheIPAddress { get; private set; }
    public int Port { get; private set; }
    public bool SocketConnected { get; private set; } = false;
    public DateTime LastPollTime { get; private set; } = DateTime.MinValue;

    public MonitorSampleState _Cached_SampleState = MonitorSampleState.MSSR_NOT_READY;
    public SwellStateType _Cached_SwellState = new SwellStateType();
    public StorageSizeType _Cached_StorageSize = new StorageSizeType();
    public DispValsType _Cached_DisplayValues = new DispValsType();

    private volatile bool stopRequested = false;
    private TcpClient client = null;
    private readonly AutoResetEvent connectedEvent;

    /// <summary>
    /// Starts the polling thread; connected is set each time the socket comes up.
    /// </summary>
    public CxHandler(SynchronizationContext ThreadInvokerContext, string ip, int port, AutoResetEvent connected)
    {
      IPAddressString = ip ?? "";
      IPAddress addr;
      TheIPAddress = IPAddress.TryParse(IPAddressString, out addr) ? addr : IPAddress.None;
      Port = port;
      connectedEvent = connected;
      new Thread(PollLoop) { IsBackground = true, Name = "Cx " + IPAddressString }.Start();
    }

    private void PollLoop()
    {
      while (!stopRequested)
      {
        try
        {
          using (client = new TcpClient())
          {
            if (!client.ConnectAsync(TheIPAddress, Port).Wait(2000))
              throw new IOException("No connection");
            client.ReceiveTimeout = 2000;
            var reader = new StreamReader(client.GetStream());
            var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
            SocketConnected = true;
            connectedEvent?.Set();
            while (!stopRequested)
            {
              writer.WriteLine("POLL");
              string line = reader.ReadLine();
              if (line == null)
                break;
              Parse(line);
              LastPollTime = DateTime.Now;
              Thread.Sleep(500);
            }
          }
        }
        catch (Exception)
        {
          // Down or refused: try again below.
        }
        SocketConnected = false;
        if (!stopRequested)
          Thread.Sleep(2000);
      }
    }

    private void Parse(string line)
    {
      var kv = line.Split(' ').Select(p => p.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
      Func<string, double[]> list = k => kv[k].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
      _Cached_SampleState = (MonitorSampleState)int.Parse(kv["sample"]);
      _Cached_SwellState = new SwellStateType { State = int.Parse(kv["swell"]) };
      _Cached_StorageSize = new StorageSizeType { Available = long.Parse(kv["free"]) };
      _Cached_DisplayValues = new DispValsType { stat = int.Parse(kv["stat"]), volts = list("volts"), curr = list("curr") };
    }

    /// <summary>
    /// Stops polling and closes the socket.
    /// </summary>
    public void StopThread()
    {
      stopRequested = true;
      client?.Close();
    }

    /// <summary>
    /// Closes the socket; with reconnect the polling thread connects again, without it stops.
    /// </summary>
    public void Disconnect(bool reconnect)
    {
      if (!reconnect)
        stopRequested = true;
      client?.Close();
      SocketConnected = false;
    }
  }
}
