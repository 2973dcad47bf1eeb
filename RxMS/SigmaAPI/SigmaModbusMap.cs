using System;
using System.Linq;
using System.Text;
using RxMS.Loadbank;
using RxMS.Modbus;

namespace Velterex.SigmaAPI
{
  /// <summary>
  /// The register map of a Sigma gateway, shared by the connection and the stand-in. Registers
  /// are 16 bits, big-endian; a float takes two registers, high word first; text is ASCII, two
  /// characters a register, padded with 0.
  /// Input registers (function 4):
  ///   0 map version; 1-3 software version major, minor, build; 4-11 vendor id (16 chars);
  ///   12-19 serial number (16 chars);
  ///   100-179 global payload block; 200-279 primary load bank block; 1000 + 80 n child n block;
  ///   300-331 eight sensors of 4 registers: type, value ok, value (float);
  ///   340 load accept reject, 341 load accept sync; 342-343 latched alarms.
  /// A payload block: 0 ValidParse, 1 load bank count, 2 sensor count, 3-4 alarms, 5-6 status,
  ///   7-9 MAC (6 bytes), 10-17 model (16 chars), 20-63 the 22 floats of PayloadFloats.
  /// Holding registers (functions 3, 6, 16):
  ///   0-5 load kW, kVARl, kVARc (floats; a write of all six sets the load);
  ///   10-13 operating tap volts and Hz (floats; a write of all four sets the tap);
  ///   20 locate seconds (a write blinks the displays); 30 temperature unit (1: °C);
  ///   31 command (SigmaCommand).
  /// Function 43 / MEI 14 gives the basic device identification.
  /// </summary>
  public static class SigmaModbusMap
  {
    public const int Port = 502;
    public const ushort MapVersion = 5;

    public const ushort IdentityStart = 0, IdentityCount = 20;
    public const ushort GlobalPayloadStart = 100, PrimaryLBStart = 200, ChildStart = 1000, BlockCount = 80;
    public const ushort SensorsStart = 300, SensorsCount = 44;
    public const ushort LoadStart = 0, TapStart = 10, LocateRegister = 20, TemperatureUnitRegister = 30, CommandRegister = 31;

    /// <summary>The float fields of a payload block, in register order from register 20.</summary>
    private static readonly string[] PayloadFloats =
    {
      "AverageVoltage", "AverageCurrent", "VoltsAB", "VoltsBC", "VoltsCA", "CurrentA", "CurrentB", "CurrentC",
      "TotalWatts", "TotalVAR", "TotalVA", "TotalPowerFactor", "Frequency",
      "OperatingVolts", "NominalVolts", "NominalFrequency", "AvailableWatts", "AvailableVARl", "AvailableVARc",
      "MinimumStepWatts", "MinimumStepVARl", "MinimumStepVARc",
    };

    public static byte[] TextToRegisters(string text, int registers)
    {
      byte[] ret = new byte[registers * 2];
      byte[] b = Encoding.ASCII.GetBytes(text ?? "");
      Array.Copy(b, ret, Math.Min(b.Length, ret.Length));
      return ret;
    }

    public static string RegistersToText(byte[] data, int start, int registers)
    {
      return Encoding.ASCII.GetString(data, start, registers * 2).TrimEnd('\0');
    }

    public static byte[] FloatsToRegisters(params double[] values)
    {
      return ModbusTCPClient.Concat(values.Select(v => abaseModbus.SingleToBytes((float)v)).ToArray());
    }

    /// <summary>Identity registers 0-19.</summary>
    public static byte[] IdentityToRegisters(SigmaVersion ver, string serial)
    {
      return ModbusTCPClient.Concat(abaseModbus.U16ToBytes((ushort)ver.ModbusMapVersion),
        abaseModbus.U16ToBytes((ushort)ver.vGatewaySoftwareVersion.Major),
        abaseModbus.U16ToBytes((ushort)ver.vGatewaySoftwareVersion.Minor),
        abaseModbus.U16ToBytes((ushort)Math.Max(0, ver.vGatewaySoftwareVersion.Build)),
        TextToRegisters(ver.strVendorID, 8), TextToRegisters(serial, 8));
    }

    public static SigmaVersion RegistersToVersion(byte[] data, out string serial)
    {
      serial = RegistersToText(data, 24, 8);
      return new SigmaVersion
      {
        ModbusMapVersion = abaseModbus.ToUI16(data, 0),
        vGatewaySoftwareVersion = new Version(abaseModbus.ToUI16(data, 2), abaseModbus.ToUI16(data, 4), abaseModbus.ToUI16(data, 6)),
        strVendorID = RegistersToText(data, 8, 8),
      };
    }

    public static byte[] PayloadToRegisters(SigmaFullPayload p)
    {
      byte[] ret = new byte[BlockCount * 2];
      byte[] mac = (p.MACColons ?? "").Split(':').Where(x => x != "").Select(x => Convert.ToByte(x, 16)).ToArray();
      byte[] head = ModbusTCPClient.Concat(abaseModbus.U16ToBytes((ushort)p.ValidParse),
        abaseModbus.U16ToBytes((ushort)p.LoadbankCount), abaseModbus.U16ToBytes((ushort)p.SensorCount),
        abaseModbus.U32ToBytes((uint)p.Alarms), abaseModbus.U32ToBytes((uint)p.Status),
        mac.Concat(new byte[6]).Take(6).ToArray(), TextToRegisters(p.Model, 8));
      Array.Copy(head, ret, head.Length);
      byte[] floats = FloatsToRegisters(PayloadFloats.Select(f => (double)typeof(SigmaFullPayload).GetField(f).GetValue(p)).ToArray());
      Array.Copy(floats, 0, ret, 40, floats.Length);
      return ret;
    }

    public static SigmaFullPayload RegistersToPayload(byte[] data)
    {
      var p = new SigmaFullPayload
      {
        ValidParse = (ValidParseEnum)abaseModbus.ToUI16(data, 0),
        LoadbankCount = abaseModbus.ToUI16(data, 2),
        SensorCount = abaseModbus.ToUI16(data, 4),
        Alarms = (SigmaAlarmFlags)abaseModbus.ToU32(data, 6),
        Status = (SigmaStatusFlags)abaseModbus.ToU32(data, 10),
        MACColons = string.Join(":", data.Skip(14).Take(6).Select(b => b.ToString("X2"))),
        Model = RegistersToText(data, 20, 8),
      };
      for (int i = 0; i < PayloadFloats.Length; i++)
        typeof(SigmaFullPayload).GetField(PayloadFloats[i]).SetValue(p, (double)abaseModbus.ToSingle(data, 40 + 4 * i));
      return p;
    }

    /// <summary>Registers 300-343: sensors, load sync and latched alarms.</summary>
    public static byte[] SensorsToRegisters(SigmaSensors ss, SigmaLoadSync sync, SigmaAlarmFlags latched)
    {
      byte[] ret = new byte[SensorsCount * 2];
      for (int i = 0; i < 8; i++)
      {
        SigmaSingleSensor s = ss.Sensors[i];
        Array.Copy(ModbusTCPClient.Concat(abaseModbus.U16ToBytes((ushort)s.SensorType),
          abaseModbus.U16ToBytes((ushort)(s.ValueIsOk ? 1 : 0)), abaseModbus.SingleToBytes((float)s.Value)), 0, ret, i * 8, 8);
      }
      Array.Copy(ModbusTCPClient.Concat(abaseModbus.U16ToBytes(sync.LoadAcceptReject), abaseModbus.U16ToBytes(sync.LoadAcceptSync),
        abaseModbus.U32ToBytes((uint)latched)), 0, ret, 80, 8);
      return ret;
    }

    public static SigmaSensors RegistersToSensors(byte[] data, out SigmaLoadSync sync, out SigmaAlarmFlags latched)
    {
      var ss = new SigmaSensors();
      for (int i = 0; i < 8; i++)
      {
        ss.Sensors[i].SensorType = (SigmaSensorType)abaseModbus.ToUI16(data, i * 8);
        ss.Sensors[i].ValueIsOk = abaseModbus.ToUI16(data, i * 8 + 2) != 0;
        ss.Sensors[i].Value = abaseModbus.ToSingle(data, i * 8 + 4);
      }
      sync = new SigmaLoadSync { LoadAcceptReject = abaseModbus.ToUI16(data, 80), LoadAcceptSync = abaseModbus.ToUI16(data, 82) };
      latched = (SigmaAlarmFlags)abaseModbus.ToU32(data, 84);
      return ss;
    }
  }
}
