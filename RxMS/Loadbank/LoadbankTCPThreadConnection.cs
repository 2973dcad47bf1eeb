using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using RxMS.Loadbank.Extracted;

namespace RxMS.Loadbank
{
  /// <summary>
  /// Connection to one load bank unit: keeps the last model, payload, configuration, storage and
  /// sensor records read from it, and queues IO and load commands. Events are raised on the
  /// context given at construction.
  /// </summary>
  public class LoadbankTCPThreadConnection : aTCPThread
  {
    /// <summary>
    /// A connection to the unit at ip. ratedVolts and trimTempF are the group's rated voltage and
    /// remote temperature trim sent to the unit once connected.
    /// </summary>
    public LoadbankTCPThreadConnection(SynchronizationContext context, IPAddress ip, ushort ratedVolts, double trimTempF)
      : base(context, ip, DefaultPort)
    {
      RatedVolts = ratedVolts;
      TrimTemperatureF = trimTempF;
    }

    /// <summary>TCP port a load bank unit listens on.</summary>
    public const int DefaultPort = 10001;

    /// <summary>Rated voltage given at construction.</summary>
    protected ushort RatedVolts { get; }
    /// <summary>Remote temperature trim given at construction, °F.</summary>
    protected double TrimTemperatureF { get; }

    public LoadbankModelData LastModel { get; protected set; } = new LoadbankModelData();
    public LoadbankPayloadData LastPayload { get; protected set; } = new LoadbankPayloadData();
    public LoadbankConfig LastConfig { get; protected set; } = new LoadbankConfig();
    public LoadbankSensorConfig LastSensorConfig { get; protected set; } = new LoadbankSensorConfig();
    public LoadbankSensorValues LastSensorValues { get; protected set; } = new LoadbankSensorValues();
    public GatewayNamePlates LastNamePlates { get; protected set; } = new GatewayNamePlates();
    /// <summary>Switch/name storage last read; null until read.</summary>
    public ArbitraryStorage LastArbitraryStorage { get; protected set; }

    /// <summary>Hardware description of the unit's model.</summary>
    public aHardwareConfig LastHardwareConfig => aHardwareConfig.GetAConfigFromModelIndex(LastModel?.iModel ?? -1);

    /// <summary>Set when model data changed; the reader clears it.</summary>
    public bool ModelDataIsDirty { get; set; }
    /// <summary>When LastModel was last replaced.</summary>
    public DateTime dtLastModelUpdated { get; protected set; } = DateTime.MinValue;
    /// <summary>When the last payload reply arrived.</summary>
    public DateTime LastPayloadResponse { get; protected set; } = DateTime.MinValue;

    public double MaxRoundTripMS { get; protected set; }
    public double AvgRoundTripMS { get; protected set; }
    public int TotalReconnectCount { get; protected set; }
    public int MessagesWaiting { get; protected set; }
    public int TriggerTimeoutCount { get; protected set; }

    /// <summary>True while a queued load or IO write is still in progress.</summary>
    public bool isBusy_SettingLoad { get; protected set; }

    /// <summary>Socket of the asynchronous polling exchange; null while not connected.</summary>
    public Socket _sockASYNC { get; protected set; }

    public event EventHandler<LoadbankEventArgs> AsyncResult;
    public event EventHandler<DeviceIPAndMessageEventArgs> TimeResetOnRTC;

    /// <summary>
    /// Enable states of the 28 load steps. With low-flow mode on and no flow detected, the steps
    /// in the config's low-flow mask are low-flow disabled.
    /// </summary>
    public SwitchEnableStates[] GetSwitchEnableStates()
    {
      LoadbankConfig lc = LastConfig;
      bool lowFlow = lc != null && lc.LowFlow_ModeEnable != 0 && lc.LowFlowMakesSense()
        && !(LastPayload?.IO ?? 0).IsSet(SoftIOBitMask.FLOW_RATE_DETECTED);
      SwitchEnableStates[] ret = new SwitchEnableStates[28];
      for (int i = 0; i < ret.Length; i++)
      {
        ret[i] = new SwitchEnableStates { LowFlowDisabled = lowFlow && i < 16 && ((lc.LowFlow_SwitchMask >> i) & 1) != 0 };
      }
      return ret;
    }

    protected void OnAsyncResult(LoadbankNotifyEventType type)
    {
      EventSync.SyncEvent(ThreadInvokerContext, AsyncResult, this, new LoadbankEventArgs(type));
    }

    protected void OnTimeResetOnRTC(string message)
    {
      EventSync.SyncEvent(ThreadInvokerContext, TimeResetOnRTC, this, new DeviceIPAndMessageEventArgs(LastModel?.SerialNumber, TheIPAddress, message));
    }

    /// <summary>Queues an IO word, written after delayMS.</summary>
    public void SetIOState(uint io, uint delayMS)
    {
      SetIOState(io, delayMS, null);
    }

    /// <summary>Queues an IO word, written after delayMS; cde (if any) is signalled once when written.</summary>
    public void SetIOState(uint io, uint delayMS, CountdownEvent cde)
    {
      throw new NotImplementedException();
    }

    /// <summary>Queues a load set-point (W, VAR), written after delayMS.</summary>
    public void SetLoadPower(double watts, double vars, uint delayMS)
    {
      SetLoadPower(watts, vars, delayMS, null);
    }

    /// <summary>Queues a load set-point (W, VAR); cde (if any) is signalled once when written.</summary>
    public void SetLoadPower(double watts, double vars, uint delayMS, CountdownEvent cde)
    {
      throw new NotImplementedException();
    }

    /// <summary>Queues a locate (blink) request for the given seconds.</summary>
    public ResultStatus PageUnitQueued(uint seconds)
    {
      throw new NotImplementedException();
    }

    /// <summary>Switches between asynchronous polling and synchronous request/response.</summary>
    public void SetSocketStyle(bool isASync)
    {
      throw new NotImplementedException();
    }

    public ResultStatus SetLoadbankConfig(LoadbankConfig config)
    {
      throw new NotImplementedException();
    }

    public ResultStatus GetLoadbankConfig(out LoadbankConfig config)
    {
      throw new NotImplementedException();
    }

    public ResultStatus GetModelData(out LoadbankModelData model)
    {
      throw new NotImplementedException();
    }

    public ResultStatus GetPayloadData(out LoadbankPayloadData payload)
    {
      throw new NotImplementedException();
    }

    public ResultStatus SetArbitraryStorage(ArbitraryStorage storage)
    {
      throw new NotImplementedException();
    }

    public ResultStatus GetArbitraryStorage(out ArbitraryStorage storage)
    {
      throw new NotImplementedException();
    }

    /// <summary>Sends a sensor configuration over the given socket and reads the reply.</summary>
    public ResultStatus SetPeriphSensorConfig(Socket socket, LoadbankSensorConfig config)
    {
      throw new NotImplementedException();
    }

    /// <summary>Asks the polling thread to re-read the sensor configuration.</summary>
    public void SetRequest_RefreshPeripheralConfig()
    {
      throw new NotImplementedException();
    }

    /// <summary>A second socket to the unit, for one exchange outside the polling thread.</summary>
    public Socket GiveMeAnotherSocket(bool connect)
    {
      throw new NotImplementedException();
    }

    /// <summary>Writes the extended-outputs word.</summary>
    public ResultStatus SetEXTIOState(uint extendedOutputs)
    {
      throw new NotImplementedException();
    }

    /// <summary>Extended-outputs word with the model's bit for the action set or cleared.</summary>
    public uint ComputeIO2ForChange(aHardwareConfig.ModelSpecificActionEnum action, bool on)
    {
      throw new NotImplementedException();
    }

    /// <summary>Master contactor state from the last payload; null when unknown.</summary>
    public bool? GetMasterContactorState()
    {
      throw new NotImplementedException();
    }

    public aHardwareConfig.LouverBitState GetLouverControlState()
    {
      throw new NotImplementedException();
    }

    /// <summary>Opens or closes the louver, powering it for the given seconds.</summary>
    public ResultStatus SetLouverWithTimer(bool open, uint seconds)
    {
      throw new NotImplementedException();
    }
  }
}
