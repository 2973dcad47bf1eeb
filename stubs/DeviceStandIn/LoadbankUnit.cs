// Stands in for one load bank unit (its controller board, an emulator unless the firmware version
// given lacks "EMU": then a K64 board for 1.x, an RT1024 board after): it listens on
// its TCP port at one address and answers the RxMS.Loadbank protocol from the state it keeps
// (IO bits, extended IO, config, storage, sensor config, locate and louver timers, emulator
// settings). An ohm meter model measures the phase pair its IO word selects on a cold load of
// the phase resistances given (ohms=A/B/C).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RxMS.Loadbank;

namespace DeviceStandIn
{
  public class LoadbankUnit : IStandIn
  {
    /// <summary>Options: model (SupportedHWConfigs name or number), serial, version.</summary>
    public static IStandIn Create(IPAddress ip, int? port, Dictionary<string, string> opts)
    {
      string v;
      SupportedHWConfigs model = opts.TryGetValue("model", out v) ? (SupportedHWConfigs)Enum.Parse(typeof(SupportedHWConfigs), v, true) : SupportedHWConfigs.LC20;
      return new LoadbankUnit(ip, port ?? LoadbankTCPThreadConnection.DefaultPort, model,
        opts.TryGetValue("serial", out v) ? v : "1000", opts.TryGetValue("version", out v) ? v : "5.2.0 EMU")
      { PhaseOhms = opts.TryGetValue("ohms", out v) ? v.Split('/').Select(double.Parse).ToArray() : new double[] { 4.8, 4.8, 4.8 } };
    }

    public LoadbankUnit(IPAddress ip, int port, SupportedHWConfigs model, string serial, string version)
    {
      listener = new TcpListener(ip, port);
      byte[] mac = new byte[] { 2, 0 }.Concat(ip.GetAddressBytes()).ToArray();
      Model = new LoadbankModelData { ValidParse = ValidParseEnum.Valid, iModel = (int)model, SerialNumber = serial, Version = version,
        _BoardGeneration = version.Contains("EMU") ? BoardRevision.Emulator : version.StartsWith("1.") ? BoardRevision.RT1020 : BoardRevision.RT1024,
        supportsPagingCommand = true };
      Model.SetMAC(mac, 0);
      Model.oVersion.ParseVersion(version);
      aHardwareConfig hw = aHardwareConfig.GetAConfigFromModelIndex((int)model);
      Config = new LoadbankConfig { ValidParse = ValidParseEnum.Valid, ConfigVersion = 11, Model = (int)model, RxSerialNumber = serial, OverVoltPercent = hw.OverVoltagePercent };
      Config.SetMAC(Model.MAC);
      Storage = ArbitraryStorage.FromBytes(hw.tnsDefaultType.ToBytes());
      SensorConfig = abaseSensorStruct.GetPreBuiltSensorConfig(model, hw.Name);
    }

    public LoadbankModelData Model { get; private set; }
    public LoadbankConfig Config { get; private set; }
    public ArbitraryStorage Storage { get; private set; }
    public LoadbankSensorConfig SensorConfig { get; private set; }
    public uint IO { get; private set; }
    public uint ExtendedOutputs { get; private set; }
    public uint ExtendedInputs { get; private set; }
    public ushort RatedVolts { get; private set; }
    public EmulatorSettings Emulator { get; private set; } = new EmulatorSettings();
    /// <summary>The locate light blinks (a PageUnit command's seconds have not run out).</summary>
    public bool Paged => pagedUntil > DateTime.Now;
    /// <summary>Phase resistances A, B, C an ohm meter model measures, ohm.</summary>
    public double[] PhaseOhms { get; set; } = { 4.8, 4.8, 4.8 };

    private readonly TcpListener listener;
    private readonly List<TcpClient> clients = new List<TcpClient>();
    private readonly object lockState = new object();
    private double cmdWatts, cmdVars, trimF;
    private readonly Random wobble = new Random();
    /// <summary>Clock minus PC time, Unix seconds; the clock starts at 2000-01-01 (no RTC battery).</summary>
    private long rtcOffset = 946684800 - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    private DateTime pagedUntil = DateTime.MinValue, louverUntil = DateTime.MinValue;

    public void Start()
    {
      listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
      listener.Start();
      new Thread(() =>
      {
        try
        {
          while (true)
          {
            TcpClient c = listener.AcceptTcpClient();
            lock (clients) clients.Add(c);
            new Thread(() => Serve(c)) { IsBackground = true }.Start();
          }
        }
        catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException) { }
      }) { IsBackground = true }.Start();
    }

    public void Stop()
    {
      listener.Stop();
      lock (clients)
      {
        foreach (TcpClient c in clients) c.Close();
        clients.Clear();
      }
    }

    private void Serve(TcpClient c)
    {
      try
      {
        NetworkStream ns = c.GetStream();
        while (true)
        {
          LoadbankCommand cmd = LoadbankProtocol.ReadFrame(ns, out byte[] body);
          byte[] reply;
          lock (lockState) reply = Answer(cmd, body);
          LoadbankProtocol.WriteFrame(ns, cmd, reply);
        }
      }
      catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException) { }
      lock (clients) clients.Remove(c);
      c.Close();
    }

    private byte[] Answer(LoadbankCommand cmd, byte[] body)
    {
      byte[] data = null;
      switch (cmd)
      {
        case LoadbankCommand.GetModelData: data = Model.ToBytes(); break;
        case LoadbankCommand.GetPayloadData: data = Payload().ToBytes(); break;
        case LoadbankCommand.GetLoadbankConfig: data = Config.ToBytes(); break;
        case LoadbankCommand.SetLoadbankConfig:
          Config = LoadbankConfig.FromBytes(body);
          Model.iModel = Config.Model;
          Model.SerialNumber = Config.RxSerialNumber;
          break;
        case LoadbankCommand.GetArbitraryStorage: data = Storage.ToBytes(); break;
        case LoadbankCommand.SetArbitraryStorage: Storage = ArbitraryStorage.FromBytes(body); break;
        case LoadbankCommand.GetSensorConfig: data = SensorConfig.ToBytes(); break;
        case LoadbankCommand.SetSensorConfig: SensorConfig = LoadbankSensorConfig.FromBytes(body); break;
        case LoadbankCommand.GetSensorValues: data = SensorValues().ToBytes(); break;
        case LoadbankCommand.SetIO: IO = BitConverter.ToUInt32(body, 0); break;
        case LoadbankCommand.SetLoadPower: SetLoadPower(BitConverter.ToDouble(body, 0), BitConverter.ToDouble(body, 8)); break;
        case LoadbankCommand.PageUnit: pagedUntil = DateTime.Now.AddSeconds(BitConverter.ToUInt32(body, 0)); break;
        case LoadbankCommand.SetEXTIO: ExtendedOutputs = BitConverter.ToUInt32(body, 0); break;
        case LoadbankCommand.SetLouver: SetLouver(BitConverter.ToBoolean(body, 0), BitConverter.ToUInt32(body, 1)); break;
        case LoadbankCommand.SetRatedVolts: RatedVolts = BitConverter.ToUInt16(body, 0); trimF = BitConverter.ToDouble(body, 2); break;
        case LoadbankCommand.EmulatorSettings:
          if (body.Length > 0) Emulator = EmulatorSettings.FromBytes(body);
          data = Emulator.ToBytes();
          break;
        case LoadbankCommand.SetRTC: rtcOffset = BitConverter.ToInt64(body, 0) - DateTimeOffset.UtcNow.ToUnixTimeSeconds(); break;
        default: return LoadbankProtocol.Reply(ResultStatus.UnknownError_Negative10, null);
      }
      return LoadbankProtocol.Reply(ResultStatus.NoError, data);
    }

    private aHardwareConfig HW => aHardwareConfig.GetAConfigFromModelIndex(Model.iModel);

    /// <summary>Tap 1 when the range switch is on and the model has a second tap.</summary>
    private int Tap => IO.IsSet(SoftIOBitMask.is240) && HW.GetTapPositionPowerValuesBase(1).Length > 0 ? 1 : 0;

    /// <summary>Steps switched on carry load only while the unit is powered and its blowers run.</summary>
    private LoadbankPayloadData Payload()
    {
      TickLouver();
      PowerTriangle none = HW.GetComputedTapPositionCapacityBase(Tap);
      bool fans = IO.IsSet(SoftIOBitMask.powerON) && IO.IsSet(SoftIOBitMask.powerFans);
      PowerTriangle pt = fans && !Model.isOhmsMeter
        ? HW.GetPowerValuesFromIO(Tap, IO, double.NaN, null, true)
        : new PowerTriangle(0, 0, none.SystemVolts, none.Frequency);
      double v = Emulator.NominalVolts != 0 ? Emulator.NominalVolts : pt.SystemVolts;
      if (Emulator.UseRMSFudge) v *= 1 + (wobble.NextDouble() * 2 - 1) * Emulator.RMSFudge / 100;
      pt = pt.DerateValues(v) + PowerTriangle.CreateFromWAndVAR(v, pt.Frequency, fans ? Emulator.FanKW * 1000 : 0, fans ? Emulator.FanKVAR * 1000 : 0);
      float volts = (float)pt.SystemVolts, amps = (float)pt.SystemAmps;
      if (Model.isOhmsMeter)
      {
        // The meter's reading of the selected pair goes where the volts A-B go; Off reads open.
        ThreePhaseTestPosition pos = (ThreePhaseTestPosition)IO;
        int a = pos == ThreePhaseTestPosition.AB ? 0 : pos == ThreePhaseTestPosition.BC ? 1 : 2;
        volts = pos == ThreePhaseTestPosition.Off || pos > ThreePhaseTestPosition.CA ? float.PositiveInfinity : (float)(PhaseOhms[a] + PhaseOhms[(a + 1) % 3]);
        amps = 0;
      }
      lock (clients)
      {
        return new LoadbankPayloadData
        {
          ValidParse = ValidParseEnum.Valid, IO = IO, ExtendedOutputsBits = ExtendedOutputs, ExtendedInputsBits = ExtendedInputs,
          supportsExtendedInputs = true, supportsOperatingVoltage = true,
          VoltsAB = volts, VoltsBC = volts, VoltsCA = volts, AverageVoltage = volts,
          CurrentA = amps, CurrentB = amps, CurrentC = amps, AverageCurrent = amps,
          TotalWatts = (float)pt.W, TotalVAR = (float)pt.VAR, TotalVA = (float)pt.VA,
          TotalPowerFactor = pt.VA > 0 ? (float)(pt.W / pt.VA) : 1f, Frequency = (float)pt.Frequency,
          OperatingVoltage = RatedVolts != 0 ? RatedVolts : volts, TemperatureF = (float)(70 + (none.W > 0 ? 50 * pt.W / none.W : 0) + (Emulator.RemoteTemperature ? trimF : 0)),
          appwatts = (float)pt.W, appvars = (float)pt.VAR, cmdwatts = (float)cmdWatts, cmdvars = (float)cmdVars,
          Sockets_Active = clients.Count, Sockets_Max = 8,
          RTC_UnixSeconds = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + rtcOffset,
        };
      }
    }

    /// <summary>Valid sensors read mid-way between their alarm limits; flow reads 0 while the blowers (pump) are off.</summary>
    private LoadbankSensorValues SensorValues()
    {
      LoadbankSensorValues ret = new LoadbankSensorValues();
      for (int i = 0; i < SensorConfig.Sensors.Length && i < ret.Values.Length; i++)
      {
        LoadbankSensorConfigItem s = SensorConfig.Sensors[i];
        if (!s.isProbablyAValidSensor) continue;
        bool noFlow = s.SensorType == SupportedSensorType.FlowRateStandard && !IO.IsSet(SoftIOBitMask.powerFans);
        ret.Values[i] = noFlow ? 0 : (s.AlarmLow + s.AlarmHigh) / 2;
      }
      return ret;
    }

    /// <summary>Switches on the largest steps that fit within the asked watts (and VARs, when asked).</summary>
    private void SetLoadPower(double watts, double vars)
    {
      cmdWatts = watts;
      cmdVars = vars;
      PowerTriangle[] steps = HW.GetTapPositionPowerValuesBase(Tap);
      double w = 0, var = 0;
      uint io = IO & ~(uint)SoftIOBitMask.MaskEverythingInThisRowRamOnly;
      foreach (int i in Enumerable.Range(0, Math.Min(steps.Length, 28)).OrderByDescending(i => steps[i].W))
      {
        if (w + steps[i].W > watts + 1e-6 || (vars > 0 && var + steps[i].VAR > vars + 1e-6)) continue;
        w += steps[i].W;
        var += steps[i].VAR;
        io |= 1u << (4 + i);
      }
      IO = io;
    }

    /// <summary>Powers the louver motor one way for the seconds given; 0 seconds stops it.</summary>
    private void SetLouver(bool open, uint seconds)
    {
      ExtendedOutputs &= ~(LoadbankProtocol.ExtOut_LouverOpen | LoadbankProtocol.ExtOut_LouverClose);
      if (seconds == 0) return;
      ExtendedOutputs |= open ? LoadbankProtocol.ExtOut_LouverOpen : LoadbankProtocol.ExtOut_LouverClose;
      ExtendedInputs &= ~(uint)HardwareConfigs.DPSVelterexSELBits.LouverClosed;
      louverUntil = DateTime.Now.AddSeconds(seconds);
    }

    /// <summary>A louver run that has ended leaves the louver open or closed (closed sets the input bit).</summary>
    private void TickLouver()
    {
      if (louverUntil > DateTime.Now) return;
      if ((ExtendedOutputs & LoadbankProtocol.ExtOut_LouverClose) != 0) ExtendedInputs |= (uint)HardwareConfigs.DPSVelterexSELBits.LouverClosed;
      ExtendedOutputs &= ~(LoadbankProtocol.ExtOut_LouverOpen | LoadbankProtocol.ExtOut_LouverClose);
    }
  }
}
