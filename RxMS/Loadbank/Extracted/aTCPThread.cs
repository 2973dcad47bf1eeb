using System;
using System.Net;
using System.Threading;

namespace RxMS.Loadbank.Extracted
{
  /// <summary>
  /// Base of a polled TCP connection to one device (a load bank or a Sigma gateway). Events are
  /// raised on the context given at construction.
  /// </summary>
  public abstract class aTCPThread
  {
    protected aTCPThread(SynchronizationContext context, IPAddress ip, int port)
    {
      ThreadInvokerContext = context;
      TheIPAddress = ip;
      Port = port;
    }

    /// <summary>TCP port of the device.</summary>
    public int Port { get; set; }

    /// <summary>Context the events are raised on; null raises them on the calling thread.</summary>
    protected SynchronizationContext ThreadInvokerContext { get; }

    /// <summary>Set once the connection was asked to stop.</summary>
    protected bool StopRequested { get; private set; }

    public IPAddress TheIPAddress { get; }

    public string IPAddressString => TheIPAddress?.ToString() ?? "";

    /// <summary>True while the device socket is connected.</summary>
    public bool SocketConnected { get; protected set; }

    /// <summary>Name of the group the UI last placed this unit in.</summary>
    public string Cached_GroupName { get; set; } = "";

    public event EventHandler<ExceptionEventArgs> DeviceError;
    public event EventHandler<DeviceMessageEventArgs> DeviceMessage;
    public event EventHandler<DeviceIPAndMessageEventArgs> ReconnectedMessage;

    /// <summary>Asks the connection to stop and returns at once.</summary>
    public virtual void QuickStopNoWait()
    {
      StopRequested = true;
      SocketConnected = false;
    }

    /// <summary>Stops the connection.</summary>
    public virtual void StopThread()
    {
      QuickStopNoWait();
    }

    protected void OnDeviceError(string message, Exception error)
    {
      EventSync.SyncEvent(ThreadInvokerContext, DeviceError, this, new ExceptionEventArgs(message, error));
    }

    protected void OnDeviceMessage(string message)
    {
      EventSync.SyncEvent(ThreadInvokerContext, DeviceMessage, this, new DeviceMessageEventArgs(message));
    }

    protected void OnReconnected(string serialNumber, string message)
    {
      EventSync.SyncEvent(ThreadInvokerContext, ReconnectedMessage, this, new DeviceIPAndMessageEventArgs(serialNumber, TheIPAddress, message));
    }
  }
}
