using System;
using System.Net;

namespace RxMS.Loadbank.Extracted
{
  /// <summary>
  /// An error a device connection met.
  /// </summary>
  public class ExceptionEventArgs : EventArgs
  {
    public ExceptionEventArgs(string message, Exception error)
    {
      Message = message;
      Error = error;
    }
    public string Message { get; }
    public Exception Error { get; }
  }

  /// <summary>
  /// A text message from a device connection.
  /// </summary>
  public class DeviceMessageEventArgs : EventArgs
  {
    public DeviceMessageEventArgs(string message)
    {
      Message = message;
    }
    public string Message { get; }
  }

  /// <summary>
  /// A message about one unit, with its serial number and address.
  /// </summary>
  public class DeviceIPAndMessageEventArgs : EventArgs
  {
    public DeviceIPAndMessageEventArgs(string serialNumber, IPAddress ip, string message)
    {
      SerialNumber = serialNumber;
      theIP = ip;
      Message = message;
    }
    public string SerialNumber { get; }
    public IPAddress theIP { get; }
    public string Message { get; }
  }
}
