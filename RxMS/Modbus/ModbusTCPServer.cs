using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace RxMS.Modbus
{
  /// <summary>
  /// One request that a ModbusTCPServer received. A handler answers it with Reply or
  /// ReplyException; a request no handler answers gets IllegalFunction.
  /// </summary>
  public class ModbusServerRequestEventArgs : EventArgs
  {
    public Socket WhoFrom { get; }
    public ModbusTCP MTCP { get; }
    public RequestPDU TheRequest { get; }

    /// <summary>The answer PDU (function code first), null until answered.</summary>
    public byte[] Response { get; private set; }

    public ModbusServerRequestEventArgs(Socket whoFrom, ModbusTCP mtcp, RequestPDU request)
    {
      WhoFrom = whoFrom;
      MTCP = mtcp;
      TheRequest = request;
    }

    /// <summary>Start address, the first register of the request's data.</summary>
    public UInt16 Address { get { return abaseModbus.ToUI16(TheRequest.Data, 0); } }

    /// <summary>Second register of the request's data: a count, or the value of function 6.</summary>
    public UInt16 CountOrValue { get { return abaseModbus.ToUI16(TheRequest.Data, 2); } }

    public void Reply(byte[] data)
    {
      Response = ModbusTCPClient.Concat(new byte[] { TheRequest.FunctionCode }, data);
    }

    public void ReplyException(ExceptionCode code)
    {
      Response = new byte[] { (byte)(TheRequest.FunctionCode | 0x80), (byte)code };
    }

    /// <summary>
    /// Answers a read of registers (function 3 or 4) with the given register bytes.
    /// </summary>
    public void ReplyRegisters(byte[] registers)
    {
      Reply(ModbusTCPClient.Concat(new byte[] { (byte)registers.Length }, registers));
    }
  }

  /// <summary>
  /// Modbus TCP server: listens on an address and port, reads MBAP frames from each client on
  /// its own thread and raises Request for each; the handler's answer is sent back framed.
  /// </summary>
  public class ModbusTCPServer
  {
    private readonly TcpListener listener;
    private volatile bool stopping = false;
    private readonly List<Socket> clients = new List<Socket>();

    public event EventHandler<ModbusServerRequestEventArgs> Request;

    public ModbusTCPServer(IPAddress ip, int port)
    {
      listener = new TcpListener(ip, port);
    }

    public void Start()
    {
      stopping = false;
      listener.Start();
      new Thread(AcceptLoop) { IsBackground = true, Name = "ModbusTCPServer" }.Start();
    }

    /// <summary>
    /// Stops listening and closes the clients' connections.
    /// </summary>
    public void Stop()
    {
      stopping = true;
      listener.Stop();
      lock (clients)
      {
        clients.ForEach(c => c.Close());
        clients.Clear();
      }
    }

    private void AcceptLoop()
    {
      while (!stopping)
      {
        Socket s;
        try { s = listener.AcceptSocket(); }
        catch (Exception) { return; }
        lock (clients) clients.Add(s);
        new Thread(() => Serve(s)) { IsBackground = true, Name = "ModbusTCPServer client" }.Start();
      }
    }

    private void Serve(Socket s)
    {
      try
      {
        using (var ns = new NetworkStream(s, true))
        {
          while (!stopping)
          {
            var mtcp = new ModbusTCP();
            RequestPDU req = ModbusTCP.ReadFrame(ns, mtcp);
            if (req == null)
              return;
            var e = new ModbusServerRequestEventArgs(s, mtcp, req);
            try
            {
              Request?.Invoke(this, e);
            }
            catch (Exception)
            {
              e.ReplyException(ExceptionCode.SlaveDeviceFailure);
            }
            if (e.Response == null)
              e.ReplyException(ExceptionCode.IllegalFunction);
            byte[] frame = mtcp.Frame(e.Response);
            ns.Write(frame, 0, frame.Length);
          }
        }
      }
      catch (Exception)
      {
        // The client went away.
      }
      lock (clients) clients.Remove(s);
    }
  }
}
