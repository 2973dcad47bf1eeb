// Stands in for a Sigma gateway: a Modbus TCP server (port 502) serving the register map of
// Velterex.SigmaAPI.SigmaModbusMap from the state of the child load banks it simulates, and
// obeying the writes (load, operating tap, locate; of the commands, force 3P sets the three-phase
// status). The temperature unit and the scan and refresh commands are only kept as written: the
// children are read afresh on every request and the sensors report in °F.
// Args: children (count, default 2), model (default LC20), serial, kw and kvar (rated per child
// at the nominal volts, default 500 and 375), step (kW and kVAR step, default 5), volts (nominal
// and first operating volts, default 480), hz (default 60).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using RxMS.Loadbank;
using RxMS.Modbus;
using Velterex.SigmaAPI;

namespace DeviceStandIn
{
  public class SigmaGateway : IStandIn
  {
    public static IStandIn Create(IPAddress ip, int? port, Dictionary<string, string> args)
    {
      return new SigmaGateway(ip, port ?? SigmaModbusMap.Port, args);
    }

    readonly ModbusTCPServer server;
    readonly byte[] ipBytes;
    readonly DateTime started = DateTime.Now;
    public readonly string Serial, Model;
    public readonly double RatedW, RatedVAR, Step, NominalVolts;
    public double OperatingVolts, Hz;
    /// <summary>Applied load of each child at the operating volts: W, VARl, VARc.</summary>
    public readonly double[][] Children;
    public DateTime LocateUntil = DateTime.MinValue;
    public bool ThreePhase = false;
    /// <summary>Holding registers 0-39.</summary>
    readonly byte[] holding = new byte[80];

    SigmaGateway(IPAddress ip, int port, Dictionary<string, string> args)
    {
      Func<string, string, string> arg = (k, d) => args.TryGetValue(k, out string v) ? v : d;
      ipBytes = ip.GetAddressBytes();
      Serial = arg("serial", "SG" + ipBytes[3].ToString("000"));
      Model = arg("model", "LC20");
      RatedW = double.Parse(arg("kw", "500")) * 1000;
      RatedVAR = double.Parse(arg("kvar", "375")) * 1000;
      Step = double.Parse(arg("step", "5")) * 1000;
      NominalVolts = OperatingVolts = double.Parse(arg("volts", "480"));
      Hz = double.Parse(arg("hz", "60"));
      Children = Enumerable.Range(0, int.Parse(arg("children", "2"))).Select(i => new double[3]).ToArray();
      server = new ModbusTCPServer(ip, port);
      server.Request += Server_Request;
    }

    public void Start() { server.Start(); }

    public void Stop() { server.Stop(); }

    /// <summary>Capacity of one child at the operating tap.</summary>
    PowerTriangle Capacity
    {
      get { return PowerTriangle.CreateFromWAndVAR(NominalVolts, Hz, RatedW, RatedVAR).DerateValues(OperatingVolts, Hz); }
    }

    /// <summary>
    /// Spreads a load over the children, filling each in turn in whole steps up to its capacity.
    /// </summary>
    void SetLoad(int which, double total, double capacity)
    {
      foreach (double[] child in Children)
      {
        child[which] = Math.Floor(Math.Min(total, capacity) / Step) * Step;
        total -= child[which];
      }
    }

    SigmaFullPayload Payload(string model, string mac, PowerTriangle applied, int count, double scale)
    {
      PowerTriangle cap = Capacity;
      double va = applied.VA;
      return new SigmaFullPayload
      {
        ValidParse = ValidParseEnum.Full, Model = model, MACColons = mac, LoadbankCount = count, SensorCount = count > 0 ? 8 : 0,
        AverageVoltage = OperatingVolts, VoltsAB = OperatingVolts, VoltsBC = OperatingVolts, VoltsCA = OperatingVolts,
        AverageCurrent = applied.SystemAmps, CurrentA = applied.SystemAmps, CurrentB = applied.SystemAmps, CurrentC = applied.SystemAmps,
        Status = ThreePhase ? SigmaStatusFlags.ThreePhaseMode : 0, TotalWatts = applied.W, TotalVAR = applied.VAR, TotalVA = va, TotalPowerFactor = va > 0 ? applied.W / va : 1, Frequency = Hz,
        OperatingVolts = OperatingVolts, NominalVolts = NominalVolts, NominalFrequency = Hz,
        AvailableWatts = cap.W * scale, AvailableVARl = cap.VAR * scale, AvailableVARc = cap.VAR * scale,
        MinimumStepWatts = Step, MinimumStepVARl = Step, MinimumStepVARc = Step,
      };
    }

    string Mac(int kind, int n)
    {
      return string.Join(":", new byte[] { 0x02, 0x53, (byte)kind, ipBytes[2], ipBytes[3], (byte)n }.Select(b => b.ToString("X2")));
    }

    /// <summary>Input registers from the state, up to the last child's block.</summary>
    byte[] InputRegisters()
    {
      byte[] regs = new byte[(SigmaModbusMap.ChildStart + SigmaModbusMap.BlockCount * Children.Length) * 2];
      Action<int, byte[]> put = (reg, b) => Array.Copy(b, 0, regs, reg * 2, b.Length);
      var ver = new SigmaVersion { ModbusMapVersion = SigmaModbusMap.MapVersion, vGatewaySoftwareVersion = new Version(2, 1, 0), strVendorID = "Velterex" };
      put(SigmaModbusMap.IdentityStart, SigmaModbusMap.IdentityToRegisters(ver, Serial));
      PowerTriangle total = PowerTriangle.CreateFromWAndVAR(OperatingVolts, Hz, 0, 0);
      for (int n = 0; n < Children.Length; n++)
      {
        PowerTriangle applied = PowerTriangle.CreateFromWAndVAR(OperatingVolts, Hz, Children[n][0], Children[n][1] - Children[n][2]);
        total += applied;
        byte[] block = SigmaModbusMap.PayloadToRegisters(Payload(Model, Mac(0x4C, n), applied, 0, 1));
        put(SigmaModbusMap.ChildStart + SigmaModbusMap.BlockCount * n, block);
        if (n == 0)
          put(SigmaModbusMap.PrimaryLBStart, block);
      }
      put(SigmaModbusMap.GlobalPayloadStart, SigmaModbusMap.PayloadToRegisters(Payload("Sigma", Mac(0x47, 0), total, Children.Length, Children.Length)));

      // Sensors: 0-1 flow, 2 inlet, 3 outlet (rises with load), 4-5 and 6-7 tank pressure and
      // temperature, in °F, PSI and GPM, moving slowly.
      double t = (DateTime.Now - started).TotalSeconds, loadShare = RatedW > 0 ? total.W / (RatedW * Math.Max(1, Children.Length)) : 0;
      var types = new[] { SigmaSensorType.FlowRateStandard, SigmaSensorType.FlowRateStandard, SigmaSensorType.TankTemperature, SigmaSensorType.TankTemperature,
        SigmaSensorType.TankPressure, SigmaSensorType.TankTemperature, SigmaSensorType.TankPressure, SigmaSensorType.TankTemperature };
      var bases = new[] { 120.0, 120.0, 70.0, 75.0 + 40 * loadShare, 30.0, 72.0 + 20 * loadShare, 30.0, 72.0 + 20 * loadShare };
      var ss = new SigmaSensors();
      for (int i = 0; i < 8; i++)
      {
        ss.Sensors[i].SensorType = types[i];
        ss.Sensors[i].Value = bases[i] + 2 * Math.Sin(t / 5 + i);
        ss.Sensors[i].ValueIsOk = true;
      }
      put(SigmaModbusMap.SensorsStart, SigmaModbusMap.SensorsToRegisters(ss, new SigmaLoadSync(), 0));
      return regs;
    }

    /// <summary>Acts on a write of holding registers start..start+count-1.</summary>
    void Obey(int start, int count)
    {
      Func<int, bool> covers = (reg) => start <= reg && reg < start + count;
      Func<int, double> f = (reg) => abaseModbus.ToSingle(holding, reg * 2);
      if (covers(SigmaModbusMap.LoadStart) && covers(SigmaModbusMap.LoadStart + 5))
      {
        SetLoad(0, f(0) * 1000, Capacity.W);
        SetLoad(1, f(2) * 1000, Capacity.VAR);
        SetLoad(2, f(4) * 1000, Capacity.VAR);
        Console.WriteLine($"sigma {Serial}: load asked {f(0)} kW {f(2)} kVARl {f(4)} kVARc, applied {Children.Sum(c => c[0]) / 1000} kW");
      }
      if (covers(SigmaModbusMap.TapStart) && covers(SigmaModbusMap.TapStart + 3))
      {
        OperatingVolts = f(10);
        Hz = f(12);
        Console.WriteLine($"sigma {Serial}: tap {OperatingVolts} V {Hz} Hz");
      }
      if (covers(SigmaModbusMap.LocateRegister))
      {
        LocateUntil = DateTime.Now.AddSeconds(abaseModbus.ToUI16(holding, SigmaModbusMap.LocateRegister * 2));
        Console.WriteLine($"sigma {Serial}: locate until {LocateUntil:T}");
      }
      if (covers(SigmaModbusMap.CommandRegister))
      {
        var cmd = (SigmaCommand)abaseModbus.ToUI16(holding, SigmaModbusMap.CommandRegister * 2);
        if (cmd == SigmaCommand.ForceThreePhaseMode) ThreePhase = true;
        Console.WriteLine($"sigma {Serial}: {cmd}, {Children.Length} children");
      }
    }

    void Server_Request(object sender, ModbusServerRequestEventArgs e)
    {
      lock (this)
      {
        byte fc = e.TheRequest.FunctionCode;
        if (fc == 43)
        {
          e.Reply(new ReadDeviceInformationResponsePDU
          {
            aryDeviceInfoObjects = new[] {
              new DeviceInfoObject { ObjectID = DeviceInfoObject.ObjectIDEnum.VendorName, Value = "Velterex" },
              new DeviceInfoObject { ObjectID = DeviceInfoObject.ObjectIDEnum.ProductCode, Value = "Sigma " + Serial },
              new DeviceInfoObject { ObjectID = DeviceInfoObject.ObjectIDEnum.MajorMinorRevision, Value = "2.1" } }
          }.ToResponseData());
          return;
        }
        if (fc != 3 && fc != 4 && fc != 6 && fc != 16)
          return;
        int start = e.Address, count = fc == 6 ? 1 : e.CountOrValue;
        byte[] regs = fc == 4 ? InputRegisters() : holding;
        if (start + count > regs.Length / 2)
        {
          e.ReplyException(ExceptionCode.IllegalDataAddress);
          return;
        }
        if (fc == 3 || fc == 4)
        {
          e.ReplyRegisters(regs.Skip(start * 2).Take(count * 2).ToArray());
          return;
        }
        Array.Copy(e.TheRequest.Data, fc == 6 ? 2 : 5, holding, start * 2, count * 2);
        Obey(start, count);
        e.Reply(e.TheRequest.Data.Take(4).ToArray());
      }
    }
  }
}
