using System;
using System.Collections.Concurrent;
using System.Net;
using System.Threading;
using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;
using RxMS.Modbus;

namespace Velterex.SigmaAPI
{
  /// <summary>
  /// Load-accept modes of the gateway's load sync; 0 in a field means that mode is on.
  /// </summary>
  public class SigmaLoadSync
  {
    public ushort LoadAcceptReject = 0;
    public ushort LoadAcceptSync = 0;
  }

  /// <summary>
  /// Connection to one Sigma gateway, a Modbus TCP server (port 502), polled on its own thread
  /// through the registers of SigmaModbusMap. It keeps what it last read from the gateway; until
  /// the first read each Last* object is empty (payloads ValidParse Invalid, values NaN) and
  /// LastModbusDeviceID is null (also when the gateway has no device identification).
  /// </summary>
  public class SigmaTCPThreadConnection : aTCPThread
  {
    /// <summary>
    /// Temperature unit (true: °C) that new connections set on their gateway.
    /// </summary>
    public static bool SensorUnitsAreInCByDefault = false;

    public SigmaFullPayload LastGlobalPayload { get; private set; } = new SigmaFullPayload();
    public SigmaSensors LastGlobalSensors { get; private set; } = new SigmaSensors();
    public SigmaVersion LastVersion { get; private set; } = new SigmaVersion();
    public SigmaFullPayload LastPrimaryLB { get; private set; } = new SigmaFullPayload();
    public SigmaFullPayload[] LastChildren { get; private set; } = new SigmaFullPayload[0];
    public SigmaLoadSync LastLoadSync { get; private set; } = new SigmaLoadSync();
    public ReadDeviceInformationResponsePDU LastModbusDeviceID { get; private set; } = null;
    public SigmaAlarmFlags LastLatchedAlarms { get; private set; } = 0;

    public string SerialNumber { get; private set; } = "";
    public string ModelName { get; set; } = "";
    public int TotalReconnectCount { get; private set; } = 0;
    public DateTime LastPayloadResponse { get; private set; } = DateTime.MinValue;
    public DateTime LastReconnectTime { get; private set; } = DateTime.MinValue;

    /// <summary>
    /// Load last asked for, as entered: [0] kW, [1] kVARl, [2] kVARc. The gateway does not
    /// report its applied load, so this stands for it.
    /// </summary>
    public double[] aryPlaceHolderPower = new double[3];

    /// <summary>
    /// MAC of the gateway without colons, from the global payload; empty before the first read.
    /// </summary>
    public string MAC { get { return (LastGlobalPayload?.MACColons ?? "").Replace(":", ""); } }

    public string Version { get { return LastVersion?.vGatewaySoftwareVersion?.ToString() ?? ""; } }

    public SigmaTCPThreadConnection(SynchronizationContext ThreadInvokerContext, IPAddress ip, int port)
      : base(ThreadInvokerContext, ip, port)
    {
      new Thread(PollLoop) { IsBackground = true, Name = "Sigma " + ip }.Start();
    }

    /// <summary>Pause between polls, and before a reconnect, in ms.</summary>
    public static int PollIntervalMS = 250;

    /// <summary>Writes waiting for the poll thread.</summary>
    private readonly ConcurrentQueue<Action<ModbusTCPClient>> commands = new ConcurrentQueue<Action<ModbusTCPClient>>();
    private ModbusTCPClient client = null;

    private void PollLoop()
    {
      bool everConnected = false;
      while (!StopRequested)
      {
        try
        {
          using (client = new ModbusTCPClient(TheIPAddress, Port, 2000))
          {
            byte[] id = client.ReadInputRegisters(SigmaModbusMap.IdentityStart, SigmaModbusMap.IdentityCount);
            string serial;
            LastVersion = SigmaModbusMap.RegistersToVersion(id, out serial);
            SerialNumber = serial;
            try { LastModbusDeviceID = client.ReadDeviceIdentification(); }
            catch (ModbusException) { LastModbusDeviceID = null; }
            client.WriteSingleRegister(SigmaModbusMap.TemperatureUnitRegister, (ushort)(SensorUnitsAreInCByDefault ? 1 : 0));
            SocketConnected = true;
            if (everConnected)
            {
              TotalReconnectCount++;
              LastReconnectTime = DateTime.Now;
              OnReconnected(SerialNumber, "Sigma gateway reconnected");
            }
            everConnected = true;
            while (!StopRequested)
            {
              Action<ModbusTCPClient> cmd;
              while (commands.TryDequeue(out cmd))
                cmd(client);
              Poll(client);
              Thread.Sleep(PollIntervalMS);
            }
          }
        }
        catch (Exception ex)
        {
          if (!StopRequested)
            OnDeviceError("Sigma gateway " + IPAddressString, ex);
        }
        SocketConnected = false;
        // Writes asked for while disconnected are dropped, not sent late on a reconnect.
        while (commands.TryDequeue(out _)) { }
        if (!StopRequested)
          Thread.Sleep(PollIntervalMS * 8);
      }
    }

    private void Poll(ModbusTCPClient c)
    {
      SigmaFullPayload global = SigmaModbusMap.RegistersToPayload(c.ReadInputRegisters(SigmaModbusMap.GlobalPayloadStart, SigmaModbusMap.BlockCount));
      SigmaFullPayload primary = SigmaModbusMap.RegistersToPayload(c.ReadInputRegisters(SigmaModbusMap.PrimaryLBStart, SigmaModbusMap.BlockCount));
      SigmaLoadSync sync;
      SigmaAlarmFlags latched;
      SigmaSensors sensors = SigmaModbusMap.RegistersToSensors(c.ReadInputRegisters(SigmaModbusMap.SensorsStart, SigmaModbusMap.SensorsCount), out sync, out latched);
      var children = new SigmaFullPayload[global.LoadbankCount];
      for (int n = 0; n < children.Length; n++)
        children[n] = SigmaModbusMap.RegistersToPayload(c.ReadInputRegisters((ushort)(SigmaModbusMap.ChildStart + SigmaModbusMap.BlockCount * n), SigmaModbusMap.BlockCount));
      LastPrimaryLB = primary;
      LastGlobalSensors = sensors;
      LastLoadSync = sync;
      LastLatchedAlarms = latched;
      LastChildren = children;
      LastGlobalPayload = global;
      LastPayloadResponse = DateTime.Now;
    }

    /// <summary>
    /// Queues a write for the poll thread; it is sent before the next poll, or dropped when the
    /// connection is down.
    /// </summary>
    private void Send(Action<ModbusTCPClient> cmd)
    {
      if (SocketConnected)
        commands.Enqueue(cmd);
    }

    public override void QuickStopNoWait()
    {
      base.QuickStopNoWait();
      client?.Dispose();
    }

    /// <summary>
    /// Capacity at the operating tap: operating volts, nominal frequency, available W and
    /// inductive VAR. All zero before the first read.
    /// </summary>
    public PowerTriangle ProduceOperatingCapacity()
    {
      SigmaFullPayload sfp = LastGlobalPayload;
      return PowerTriangle.CreateFromWAndVAR(sfp.OperatingVolts, sfp.NominalFrequency, sfp.AvailableWatts, sfp.AvailableVARl);
    }

    /// <summary>
    /// The load last asked for (aryPlaceHolderPower) at the given volts, net VAR inductive minus
    /// capacitive.
    /// </summary>
    public PowerTriangle ProduceApplied(double volts)
    {
      double hz = LastGlobalPayload?.NominalFrequency ?? 0;
      double var = (aryPlaceHolderPower[1] - aryPlaceHolderPower[2]) * 1000.0;
      return PowerTriangle.CreateFromWAndVAR(volts, hz, aryPlaceHolderPower[0] * 1000.0, var);
    }

    /// <summary>
    /// Blinks the displays of the gateway and its load banks for the given seconds.
    /// </summary>
    public void LocateAll(ushort seconds)
    {
      Send(c => c.WriteSingleRegister(SigmaModbusMap.LocateRegister, seconds));
    }

    /// <summary>
    /// Asks the gateway for a load in kW, inductive kVAR and capacitive kVAR.
    /// </summary>
    public void TriggerSetLoad(double kW, double kVARl, double kVARc)
    {
      aryPlaceHolderPower = new double[] { kW, kVARl, kVARc };
      Send(c => c.WriteMultipleRegisters(SigmaModbusMap.LoadStart, SigmaModbusMap.FloatsToRegisters(kW, kVARl, kVARc)));
    }

    /// <summary>
    /// Sets the operating tap of the gateway's load banks.
    /// </summary>
    public void SetOperatingTAP(double volts, double frequency)
    {
      Send(c => c.WriteMultipleRegisters(SigmaModbusMap.TapStart, SigmaModbusMap.FloatsToRegisters(volts, frequency)));
    }

    /// <summary>
    /// Sets the temperature unit of the gateway's sensors (true: °C, false: °F).
    /// </summary>
    public void TriggerSetFreedomUnit(bool unitsAreInC)
    {
      Send(c => c.WriteSingleRegister(SigmaModbusMap.TemperatureUnitRegister, (ushort)(unitsAreInC ? 1 : 0)));
    }

    /// <summary>
    /// Asks the gateway to scan for children, re-read them, or drive them as three-phase.
    /// </summary>
    public void TriggerCommand(SigmaCommand cmd)
    {
      Send(c => c.WriteSingleRegister(SigmaModbusMap.CommandRegister, (ushort)cmd));
    }
  }
}
