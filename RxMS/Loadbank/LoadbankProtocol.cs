using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;

namespace RxMS.Loadbank
{
  /// <summary>Requests a load bank unit answers (one frame each way).</summary>
  public enum LoadbankCommand : byte
  {
    GetModelData = 1,
    GetPayloadData,
    GetLoadbankConfig,
    SetLoadbankConfig,
    GetArbitraryStorage,
    SetArbitraryStorage,
    GetSensorConfig,
    SetSensorConfig,
    GetSensorValues,
    /// <summary>Body: uint IO word.</summary>
    SetIO,
    /// <summary>Body: double watts, double VARs.</summary>
    SetLoadPower,
    /// <summary>Body: uint seconds.</summary>
    PageUnit,
    /// <summary>Body: uint extended-outputs word.</summary>
    SetEXTIO,
    /// <summary>Body: bool open, uint seconds (0 stops).</summary>
    SetLouver,
    /// <summary>Body: ushort rated volts, double temperature trim °F.</summary>
    SetRatedVolts,
    /// <summary>Body: long clock, Unix seconds UTC.</summary>
    SetRTC,
    /// <summary>Emulator only. Body: EmulatorSettings to set, or empty to read; reply: the settings.</summary>
    EmulatorSettings,
  }

  /// <summary>What an emulator board emulates of its supply, blowers and probes.</summary>
  public class EmulatorSettings
  {
    /// <summary>Temperature read from a remote probe (the trim °F added) rather than the board's own.</summary>
    public bool RemoteTemperature;
    /// <summary>Power the blowers draw while on.</summary>
    public double FanKW, FanKVAR;
    /// <summary>Input volts of the emulated supply; 0 is the tap's own volts.</summary>
    public ushort NominalVolts;
    /// <summary>RMS volts wobble at random within ±RMSFudge percent while on.</summary>
    public bool UseRMSFudge;
    public double RMSFudge;

    public byte[] ToBytes()
    {
      return BitConverter.GetBytes(RemoteTemperature).Concat(BitConverter.GetBytes(FanKW)).Concat(BitConverter.GetBytes(FanKVAR))
        .Concat(BitConverter.GetBytes(NominalVolts)).Concat(BitConverter.GetBytes(UseRMSFudge)).Concat(BitConverter.GetBytes(RMSFudge)).ToArray();
    }

    public static EmulatorSettings FromBytes(byte[] b)
    {
      return new EmulatorSettings { RemoteTemperature = BitConverter.ToBoolean(b, 0), FanKW = BitConverter.ToDouble(b, 1), FanKVAR = BitConverter.ToDouble(b, 9),
        NominalVolts = BitConverter.ToUInt16(b, 17), UseRMSFudge = BitConverter.ToBoolean(b, 19), RMSFudge = BitConverter.ToDouble(b, 20) };
    }
  }

  /// <summary>
  /// The load bank unit protocol. A frame is the command byte, the body length (int32, little
  /// endian) and the body. A reply echoes the command; its body is a ResultStatus (int32) and
  /// then the data asked for.
  /// </summary>
  public static class LoadbankProtocol
  {
    /// <summary>Extended-output bits: master contactor closed, louver opening, louver closing.</summary>
    public const uint ExtOut_MasterContactor = 1u << 0, ExtOut_LouverOpen = 1u << 1, ExtOut_LouverClose = 1u << 2;

    public static void WriteFrame(Stream s, LoadbankCommand cmd, byte[] body)
    {
      body = body ?? new byte[0];
      byte[] f = new byte[5 + body.Length];
      f[0] = (byte)cmd;
      BitConverter.GetBytes(body.Length).CopyTo(f, 1);
      body.CopyTo(f, 5);
      s.Write(f, 0, f.Length);
    }

    /// <summary>Reads one frame; throws IOException when the peer closed.</summary>
    public static LoadbankCommand ReadFrame(Stream s, out byte[] body)
    {
      byte[] head = ReadAll(s, 5);
      body = ReadAll(s, BitConverter.ToInt32(head, 1));
      return (LoadbankCommand)head[0];
    }

    private static byte[] ReadAll(Stream s, int n)
    {
      byte[] b = new byte[n];
      for (int got = 0; got < n;)
      {
        int r = s.Read(b, got, n - got);
        if (r <= 0) throw new IOException("Connection closed");
        got += r;
      }
      return b;
    }

    /// <summary>One request and its reply on a socket; the reply's data goes to data.</summary>
    public static ResultStatus Exchange(Socket socket, LoadbankCommand cmd, byte[] body, out byte[] data)
    {
      NetworkStream ns = new NetworkStream(socket, false);
      WriteFrame(ns, cmd, body);
      byte[] reply;
      if (ReadFrame(ns, out reply) != cmd) throw new IOException("Reply to another command");
      data = reply.Skip(4).ToArray();
      return (ResultStatus)BitConverter.ToInt32(reply, 0);
    }

    /// <summary>A reply body: status and data.</summary>
    public static byte[] Reply(ResultStatus status, byte[] data)
    {
      return BitConverter.GetBytes((int)status).Concat(data ?? new byte[0]).ToArray();
    }

    private static PropertyInfo[] Props(Type t)
    {
      return t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
        .Where(p => p.GetSetMethod(true) != null && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string)))
        .OrderBy(p => p.MetadataToken).ToArray();
    }

    /// <summary>The settable plain properties of a record (numbers, enums, text), in declaration order.</summary>
    public static void Write(BinaryWriter w, object o)
    {
      foreach (PropertyInfo p in Props(o.GetType()))
      {
        object v = p.GetValue(o);
        if (v is string str) w.Write(str);
        else if (v is bool b) w.Write(b);
        else if (v is float f) w.Write(f);
        else if (v is double d) w.Write(d);
        else w.Write(Convert.ToInt64(v));
      }
    }

    /// <summary>Reads what Write wrote into o.</summary>
    public static T Read<T>(BinaryReader r, T o)
    {
      foreach (PropertyInfo p in Props(o.GetType()))
      {
        Type t = p.PropertyType;
        object v;
        if (t == typeof(string)) v = r.ReadString();
        else if (t == typeof(bool)) v = r.ReadBoolean();
        else if (t == typeof(float)) v = r.ReadSingle();
        else if (t == typeof(double)) v = r.ReadDouble();
        else if (t.IsEnum) v = Enum.ToObject(t, r.ReadInt64());
        else v = Convert.ChangeType(r.ReadInt64(), t);
        p.GetSetMethod(true).Invoke(o, new[] { v });
      }
      return o;
    }

    public static byte[] ToBytes(Action<BinaryWriter> write)
    {
      MemoryStream ms = new MemoryStream();
      using (BinaryWriter w = new BinaryWriter(ms)) write(w);
      return ms.ToArray();
    }

    public static T FromBytes<T>(byte[] bytes, Func<BinaryReader, T> read)
    {
      using (BinaryReader r = new BinaryReader(new MemoryStream(bytes))) return read(r);
    }
  }
}
