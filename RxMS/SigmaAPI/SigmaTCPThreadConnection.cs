using System;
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
  /// Connection to one Sigma gateway, a Modbus TCP server (port 502). It keeps what it last
  /// read from the gateway; each Last* object is null until its first read.
  /// </summary>
  public class SigmaTCPThreadConnection : aTCPThread
  {
    /// <summary>
    /// Temperature unit (true: °C) that new connections set on their gateway.
    /// </summary>
    public static bool SensorUnitsAreInCByDefault = false;

    public SigmaFullPayload LastGlobalPayload { get; private set; } = null;
    public SigmaSensors LastGlobalSensors { get; private set; } = null;
    public SigmaVersion LastVersion { get; private set; } = null;
    public SigmaFullPayload LastPrimaryLB { get; private set; } = null;
    public SigmaFullPayload[] LastChildren { get; private set; } = new SigmaFullPayload[0];
    public SigmaLoadSync LastLoadSync { get; private set; } = null;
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
    }

    /// <summary>
    /// Capacity at the operating tap: operating volts, nominal frequency, available W and
    /// inductive VAR. All zero before the first read.
    /// </summary>
    public PowerTriangle ProduceOperatingCapacity()
    {
      SigmaFullPayload sfp = LastGlobalPayload;
      if (sfp == null)
        return PowerTriangle.CreateFromWAndVAR(0, 0, 0, 0);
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
      throw new NotImplementedException();
    }

    /// <summary>
    /// Asks the gateway for a load in kW, inductive kVAR and capacitive kVAR.
    /// </summary>
    public void TriggerSetLoad(double kW, double kVARl, double kVARc)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Sets the operating tap of the gateway's load banks.
    /// </summary>
    public void SetOperatingTAP(double volts, double frequency)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Sets the temperature unit of the gateway's sensors (true: °C, false: °F).
    /// </summary>
    public void TriggerSetFreedomUnit(bool unitsAreInC)
    {
      throw new NotImplementedException();
    }
  }
}
