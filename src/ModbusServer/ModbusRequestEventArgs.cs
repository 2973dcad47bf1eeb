using RxMS.Modbus;
using System;
using System.Net.Sockets;

namespace LoadBankUI.ModbusServer
{
  /// <summary>
  /// Carries one incoming request, its socket and its ModbusTCP handler to event subscribers.
  /// </summary>
  public class ModbusRequestEventArgs : EventArgs
  {
    public Object Tag = null;
    public Socket WhoFrom = null;
    public ModbusTCP MTCP = null;
    public RequestPDU TheRequest = null;
  }//end of class
}//end of namespace
