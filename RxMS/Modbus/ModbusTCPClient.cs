using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace RxMS.Modbus
{
  /// <summary>
  /// A Modbus exception reply from the server.
  /// </summary>
  public class ModbusException : Exception
  {
    public ExceptionCode Code { get; }

    public ModbusException(byte functionCode, ExceptionCode code)
      : base($"Modbus function {functionCode}: exception {code}")
    {
      Code = code;
    }
  }

  /// <summary>
  /// Modbus TCP client: one connection, one request at a time. Register blocks are kept as their
  /// bytes (two per register, big-endian), read with abaseModbus.ToUI16/ToSingle.
  /// </summary>
  public class ModbusTCPClient : IDisposable
  {
    private readonly TcpClient client = new TcpClient();
    private NetworkStream stream;
    private UInt16 nextTransaction = 0;
    public byte UnitID = 1;

    public ModbusTCPClient(IPAddress ip, int port, int timeoutMS)
    {
      if (!client.ConnectAsync(ip, port).Wait(timeoutMS))
      {
        client.Close();
        throw new IOException($"No connection to {ip}:{port}");
      }
      client.ReceiveTimeout = client.SendTimeout = timeoutMS;
      stream = client.GetStream();
    }

    public bool Connected { get { return client.Connected; } }

    /// <summary>
    /// Sends one request and gives the data of its reply (the bytes after the function code).
    /// </summary>
    public byte[] Request(byte functionCode, byte[] data)
    {
      byte[] pdu = new byte[1 + data.Length];
      pdu[0] = functionCode;
      Array.Copy(data, 0, pdu, 1, data.Length);
      var mtcp = new ModbusTCP { TransactionID = ++nextTransaction, UnitID = UnitID };
      byte[] frame = mtcp.Frame(pdu);
      stream.Write(frame, 0, frame.Length);

      RequestPDU reply = ModbusTCP.ReadFrame(stream, mtcp);
      if (reply == null)
        throw new IOException("Connection closed");
      if (mtcp.TransactionID != nextTransaction)
        throw new IOException("Reply to another transaction");
      if (reply.FunctionCode == (functionCode | 0x80))
        throw new ModbusException(functionCode, (ExceptionCode)reply.Data[0]);
      return reply.Data;
    }

    private byte[] ReadRegisters(byte functionCode, UInt16 start, UInt16 count)
    {
      byte[] data = Request(functionCode, Concat(abaseModbus.U16ToBytes(start), abaseModbus.U16ToBytes(count)));
      byte[] ret = new byte[data[0]];
      Array.Copy(data, 1, ret, 0, ret.Length);
      return ret;
    }

    public byte[] ReadHoldingRegisters(UInt16 start, UInt16 count) { return ReadRegisters(3, start, count); }

    public byte[] ReadInputRegisters(UInt16 start, UInt16 count) { return ReadRegisters(4, start, count); }

    public void WriteSingleRegister(UInt16 address, UInt16 value)
    {
      Request(6, Concat(abaseModbus.U16ToBytes(address), abaseModbus.U16ToBytes(value)));
    }

    /// <summary>
    /// Writes registers from start with the given register bytes (two per register).
    /// </summary>
    public void WriteMultipleRegisters(UInt16 start, byte[] values)
    {
      Request(16, Concat(abaseModbus.U16ToBytes(start), abaseModbus.U16ToBytes((UInt16)(values.Length / 2)),
        new byte[] { (byte)values.Length }, values));
    }

    /// <summary>
    /// Reads the basic device identification (function 43, MEI type 14, read code 1).
    /// </summary>
    public ReadDeviceInformationResponsePDU ReadDeviceIdentification()
    {
      byte[] data = Request(43, new byte[] { 0x0E, 1, 0 });
      var objects = new List<DeviceInfoObject>();
      int idx = 6;
      for (int i = 0; i < data[5]; i++)
      {
        objects.Add(new DeviceInfoObject
        {
          ObjectID = (DeviceInfoObject.ObjectIDEnum)data[idx],
          Value = Encoding.ASCII.GetString(data, idx + 2, data[idx + 1]),
        });
        idx += 2 + data[idx + 1];
      }
      return new ReadDeviceInformationResponsePDU { aryDeviceInfoObjects = objects.ToArray() };
    }

    public static byte[] Concat(params byte[][] parts)
    {
      var ret = new List<byte>();
      foreach (byte[] p in parts) ret.AddRange(p);
      return ret.ToArray();
    }

    public void Dispose()
    {
      client.Close();
    }
  }
}
