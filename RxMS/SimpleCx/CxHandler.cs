using System;
using System.Net;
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
  /// Client of one Cx power-quality monitor over TCP (port 6606). The _Cached_ values are the
  /// last ones polled.
  /// </summary>
  public class CxHandler
  {
    public string IPAddressString { get; private set; }
    public IPAddress TheIPAddress { get; private set; }
    public bool SocketConnected { get; private set; } = false;
    public DateTime LastPollTime { get; private set; } = DateTime.MinValue;

    public MonitorSampleState _Cached_SampleState = MonitorSampleState.MSSR_NOT_READY;
    public SwellStateType _Cached_SwellState = new SwellStateType();
    public StorageSizeType _Cached_StorageSize = new StorageSizeType();
    public DispValsType _Cached_DisplayValues = new DispValsType();

    /// <summary>
    /// Keeps the monitor's address; connected is to be set once the socket is up.
    /// </summary>
    public CxHandler(SynchronizationContext ThreadInvokerContext, string ip, int port, AutoResetEvent connected)
    {
      IPAddressString = ip ?? "";
      IPAddress addr;
      TheIPAddress = IPAddress.TryParse(IPAddressString, out addr) ? addr : IPAddress.None;
    }

    /// <summary>
    /// Stops polling; nothing polls yet, so there is nothing to stop.
    /// </summary>
    public void StopThread()
    {
    }

    /// <summary>
    /// Marks the monitor as disconnected.
    /// </summary>
    public void Disconnect(bool reconnect)
    {
      SocketConnected = false;
    }
  }
}
