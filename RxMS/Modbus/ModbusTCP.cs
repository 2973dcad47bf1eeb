using System;
using System.IO;

namespace RxMS.Modbus
{
  /// <summary>
  /// One request PDU: the function code and the bytes that follow it.
  /// </summary>
  public class RequestPDU
  {
    public byte FunctionCode = 0;
    public byte[] Data = new byte[0];
  }

  /// <summary>
  /// Modbus TCP framing: the MBAP header (transaction, protocol 0, length, unit) around a PDU.
  /// </summary>
  public class ModbusTCP
  {
    public UInt16 TransactionID = 0;
    public byte UnitID = 0;

    public byte[] Frame(byte[] pdu)
    {
      byte[] ret = new byte[7 + pdu.Length];
      Array.Copy(abaseModbus.U16ToBytes(TransactionID), 0, ret, 0, 2);
      Array.Copy(abaseModbus.U16ToBytes((UInt16)(pdu.Length + 1)), 0, ret, 4, 2);
      ret[6] = UnitID;
      Array.Copy(pdu, 0, ret, 7, pdu.Length);
      return ret;
    }

    /// <summary>
    /// Reads the header of a whole frame and gives its PDU, or null when the frame is short.
    /// </summary>
    public RequestPDU Parse(byte[] frame)
    {
      if (frame.Length < 8 || abaseModbus.ToUI16(frame, 4) != frame.Length - 6)
        return null;
      TransactionID = abaseModbus.ToUI16(frame, 0);
      UnitID = frame[6];
      var req = new RequestPDU { FunctionCode = frame[7], Data = new byte[frame.Length - 8] };
      Array.Copy(frame, 8, req.Data, 0, req.Data.Length);
      return req;
    }

    /// <summary>
    /// Reads one whole frame from a stream into mtcp's header and gives its PDU; null when the
    /// stream ends first.
    /// </summary>
    public static RequestPDU ReadFrame(Stream stream, ModbusTCP mtcp)
    {
      byte[] head = ReadExactly(stream, 6);
      if (head == null)
        return null;
      byte[] rest = ReadExactly(stream, abaseModbus.ToUI16(head, 4));
      if (rest == null)
        return null;
      byte[] frame = new byte[6 + rest.Length];
      Array.Copy(head, frame, 6);
      Array.Copy(rest, 0, frame, 6, rest.Length);
      return mtcp.Parse(frame);
    }

    private static byte[] ReadExactly(Stream stream, int count)
    {
      byte[] ret = new byte[count];
      for (int got = 0, n; got < count; got += n)
      {
        n = stream.Read(ret, got, count - got);
        if (n <= 0)
          return null;
      }
      return ret;
    }
  }
}
