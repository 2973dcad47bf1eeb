using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Threading;
using RxMS.Loadbank.Extracted;

namespace RxMS.Loadbank
{
  /// <summary>
  /// Connection to one load bank unit: keeps the last model, payload, configuration, storage and
  /// sensor records read from it, and queues IO and load commands. Events are raised on the
  /// context given at construction. A thread started at construction connects to the unit's port
  /// (ConnectPort), polls it every PollRateMS, runs the queued commands when due and reconnects
  /// after a drop; the protocol is LoadbankProtocol's.
  /// </summary>
  public class LoadbankTCPThreadConnection : aTCPThread
  {
    /// <summary>
    /// A connection to the unit at ip. ratedVolts and trimTempF are the group's rated voltage and
    /// remote temperature trim sent to the unit once connected.
    /// </summary>
    public LoadbankTCPThreadConnection(SynchronizationContext context, IPAddress ip, ushort ratedVolts, double trimTempF)
      : base(context, ip, ConnectPort)
    {
      RatedVolts = ratedVolts;
      TrimTemperatureF = trimTempF;
      new Thread(Run) { IsBackground = true, Name = "LB " + ip }.Start();
    }

    /// <summary>TCP port a load bank unit listens on.</summary>
    public const int DefaultPort = 10001;
    /// <summary>Port new connections use (tests point it at a stand-in).</summary>
    public static int ConnectPort { get; set; } = DefaultPort;
    /// <summary>Pause between two polls, ms.</summary>
    public static int PollRateMS { get; set; } = 250;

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
      // The handlers are read when the event is delivered, so a handler attached right after the
      // connection is made still hears of its first connect.
      LoadbankEventArgs e = new LoadbankEventArgs(type);
      if (ThreadInvokerContext == null) AsyncResult?.Invoke(this, e);
      else ThreadInvokerContext.Post(_ => AsyncResult?.Invoke(this, e), null);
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
      Queue(LoadbankCommand.SetIO, BitConverter.GetBytes(io), delayMS, cde);
    }

    /// <summary>Queues a load set-point (W, VAR), written after delayMS.</summary>
    public void SetLoadPower(double watts, double vars, uint delayMS)
    {
      SetLoadPower(watts, vars, delayMS, null);
    }

    /// <summary>Queues a load set-point (W, VAR); cde (if any) is signalled once when written.</summary>
    public void SetLoadPower(double watts, double vars, uint delayMS, CountdownEvent cde)
    {
      Queue(LoadbankCommand.SetLoadPower, BitConverter.GetBytes(watts).Concat(BitConverter.GetBytes(vars)).ToArray(), delayMS, cde);
    }

    /// <summary>Queues the group's rated voltage and remote temperature trim (°F).</summary>
    public void SetRatedVoltsAndTrim(ushort ratedVolts, double trimTempF)
    {
      Queue(LoadbankCommand.SetRatedVolts, BitConverter.GetBytes(ratedVolts).Concat(BitConverter.GetBytes(trimTempF)).ToArray(), 0, null);
    }

    /// <summary>Queues a locate (blink) request for the given seconds.</summary>
    public ResultStatus PageUnitQueued(uint seconds)
    {
      Queue(LoadbankCommand.PageUnit, BitConverter.GetBytes(seconds), 0, null);
      return ResultStatus.NoError;
    }

    /// <summary>Switches between asynchronous polling and synchronous request/response.</summary>
    public void SetSocketStyle(bool isASync)
    {
      pollPaused = !isASync;
    }

    public ResultStatus SetLoadbankConfig(LoadbankConfig config)
    {
      return Request(_sockASYNC, LoadbankCommand.SetLoadbankConfig, config.ToBytes(), out byte[] _);
    }

    public ResultStatus GetLoadbankConfig(out LoadbankConfig config)
    {
      ResultStatus rs = Request(_sockASYNC, LoadbankCommand.GetLoadbankConfig, null, out byte[] d);
      config = rs == ResultStatus.NoError ? LoadbankConfig.FromBytes(d) : null;
      if (config != null) LastConfig = config;
      return rs;
    }

    public ResultStatus GetModelData(out LoadbankModelData model)
    {
      ResultStatus rs = Request(_sockASYNC, LoadbankCommand.GetModelData, null, out byte[] d);
      model = rs == ResultStatus.NoError ? LoadbankModelData.FromBytes(d) : null;
      LoadbankModelData was = LastModel;
      if (model != null && !(was.ValidParse == model.ValidParse && was.iModel == model.iModel && was.SerialNumber == model.SerialNumber
        && was.MAC == model.MAC && was.Version == model.Version))
      {
        LastModel = model;
        dtLastModelUpdated = DateTime.Now;
        ModelDataIsDirty = true;
      }
      return rs;
    }

    public ResultStatus GetPayloadData(out LoadbankPayloadData payload)
    {
      ResultStatus rs = Request(_sockASYNC, LoadbankCommand.GetPayloadData, null, out byte[] d);
      payload = rs == ResultStatus.NoError ? LoadbankPayloadData.FromBytes(d) : null;
      if (payload != null) { LastPayload = payload; LastPayloadResponse = DateTime.Now; }
      return rs;
    }

    public ResultStatus SetArbitraryStorage(ArbitraryStorage storage)
    {
      return Request(_sockASYNC, LoadbankCommand.SetArbitraryStorage, storage.ToBytes(), out byte[] _);
    }

    public ResultStatus GetArbitraryStorage(out ArbitraryStorage storage)
    {
      ResultStatus rs = Request(_sockASYNC, LoadbankCommand.GetArbitraryStorage, null, out byte[] d);
      storage = rs == ResultStatus.NoError ? ArbitraryStorage.FromBytes(d) : null;
      if (storage != null) LastArbitraryStorage = storage;
      return rs;
    }

    /// <summary>Sends a sensor configuration over the given socket and reads the reply.</summary>
    public ResultStatus SetPeriphSensorConfig(Socket socket, LoadbankSensorConfig config)
    {
      return Request(socket, LoadbankCommand.SetSensorConfig, config.ToBytes(), out byte[] _);
    }

    /// <summary>Asks the polling thread to re-read the sensor configuration.</summary>
    public void SetRequest_RefreshPeripheralConfig()
    {
      refreshSensorConfig = true;
    }

    /// <summary>A second socket to the unit, for one exchange outside the polling thread.</summary>
    public Socket GiveMeAnotherSocket(bool connect)
    {
      Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { ReceiveTimeout = TimeoutMS, SendTimeout = TimeoutMS };
      try
      {
        if (connect) s.Connect(TheIPAddress, Port);
      }
      catch (SocketException ex)
      {
        OnDeviceError("GiveMeAnotherSocket", ex);
      }
      return s;
    }

    /// <summary>Writes the extended-outputs word.</summary>
    public ResultStatus SetEXTIOState(uint extendedOutputs)
    {
      return Request(_sockASYNC, LoadbankCommand.SetEXTIO, BitConverter.GetBytes(extendedOutputs), out byte[] _);
    }

    /// <summary>Extended-outputs word with the model's bit for the action set or cleared.</summary>
    public uint ComputeIO2ForChange(aHardwareConfig.ModelSpecificActionEnum action, bool on)
    {
      uint bit = action == aHardwareConfig.ModelSpecificActionEnum.SET_MasterContactor ? LoadbankProtocol.ExtOut_MasterContactor : 0;
      uint now = LastPayload?.ExtendedOutputsBits ?? 0;
      return on ? now | bit : now & ~bit;
    }

    /// <summary>Master contactor state from the last payload; null when unknown.</summary>
    public bool? GetMasterContactorState()
    {
      LoadbankPayloadData lpd = LastPayload;
      if (!SocketConnected || lpd == null || lpd.ValidParse != ValidParseEnum.Valid) return null;
      return (lpd.ExtendedOutputsBits & LoadbankProtocol.ExtOut_MasterContactor) != 0;
    }

    public aHardwareConfig.LouverBitState GetLouverControlState()
    {
      uint o = LastPayload?.ExtendedOutputsBits ?? 0;
      if ((o & LoadbankProtocol.ExtOut_LouverOpen) != 0) return aHardwareConfig.LouverBitState.Opening;
      if ((o & LoadbankProtocol.ExtOut_LouverClose) != 0) return aHardwareConfig.LouverBitState.Closing;
      return aHardwareConfig.LouverBitState.Idle;
    }

    /// <summary>Opens or closes the louver, powering it for the given seconds.</summary>
    public ResultStatus SetLouverWithTimer(bool open, uint seconds)
    {
      return Request(_sockASYNC, LoadbankCommand.SetLouver, BitConverter.GetBytes(open).Concat(BitConverter.GetBytes(seconds)).ToArray(), out byte[] _);
    }

    /// <summary>Sets the operating (rated) volts the unit reports, keeping the temperature trim.</summary>
    public ResultStatus SetOperatingVoltage(ushort volts)
    {
      return Request(_sockASYNC, LoadbankCommand.SetRatedVolts, BitConverter.GetBytes(volts).Concat(BitConverter.GetBytes(TrimTemperatureF)).ToArray(), out byte[] _);
    }

    /// <summary>Writes an emulator's settings (null only reads them) and gives back what the unit then holds.</summary>
    public ResultStatus EmulatorSettings(EmulatorSettings set, out EmulatorSettings now)
    {
      now = null;
      ResultStatus rs = Request(_sockASYNC, LoadbankCommand.EmulatorSettings, set?.ToBytes(), out byte[] data);
      if (rs == ResultStatus.NoError && data != null && data.Length >= 28) now = Loadbank.EmulatorSettings.FromBytes(data);
      return rs;
    }

    public override void StopThread()
    {
      base.StopThread();
      CloseSocket();
    }

    private const int TimeoutMS = 2000;
    private readonly object lockExchange = new object();
    private readonly List<Queued> queued = new List<Queued>();
    private volatile bool pollPaused, refreshSensorConfig;
    private double totalRoundTripMS;
    private long roundTrips;
    private bool everConnected;
    private int polls;
    /// <summary>Polls between two reads of model, config, storage and sensor config.</summary>
    private const int SlowPollEvery = 20;
    /// <summary>A unit clock further than this from the PC's is set (seconds).</summary>
    private const long RTCToleranceSeconds = 60;

    private class Queued
    {
      public LoadbankCommand Cmd;
      public byte[] Body;
      public DateTime Due;
      public CountdownEvent Cde;
    }

    private void Queue(LoadbankCommand cmd, byte[] body, uint delayMS, CountdownEvent cde)
    {
      lock (queued)
      {
        DateTime due = DateTime.Now.AddMilliseconds(delayMS);
        if (queued.Count > 0 && queued[queued.Count - 1].Due > due) due = queued[queued.Count - 1].Due;
        queued.Add(new Queued { Cmd = cmd, Body = body, Due = due, Cde = cde });
        MessagesWaiting = queued.Count;
        isBusy_SettingLoad = true;
      }
    }

    /// <summary>One exchange under the exchange lock; a failure drops the socket and is reported.</summary>
    private ResultStatus Request(Socket socket, LoadbankCommand cmd, byte[] body, out byte[] data)
    {
      data = null;
      if (socket == null) return ResultStatus.UnknownError_Negative10;
      lock (lockExchange)
      {
        Stopwatch sw = Stopwatch.StartNew();
        try
        {
          ResultStatus rs = LoadbankProtocol.Exchange(socket, cmd, body, out data);
          double ms = sw.Elapsed.TotalMilliseconds;
          MaxRoundTripMS = Math.Max(MaxRoundTripMS, ms);
          AvgRoundTripMS = (totalRoundTripMS += ms) / ++roundTrips;
          return rs;
        }
        catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
        {
          if (socket == _sockASYNC) CloseSocket();
          OnDeviceError(cmd.ToString(), ex);
          OnAsyncResult(LoadbankNotifyEventType.TransactionInterrupted);
          return ResultStatus.UnknownError_Negative10;
        }
      }
    }

    private void CloseSocket()
    {
      Socket s = _sockASYNC;
      _sockASYNC = null;
      bool was = SocketConnected;
      SocketConnected = false;
      s?.Close();
      if (was) OnAsyncResult(LoadbankNotifyEventType.StatusChanged);
    }

    private void Run()
    {
      while (!StopRequested)
      {
        if (_sockASYNC == null && !Connect())
        {
          RunQueued(); // not connected: due commands fail (counted) and are dropped
          Thread.Sleep(500);
          continue;
        }
        RunQueued();
        if (!pollPaused) Poll();
        Thread.Sleep(PollRateMS);
      }
      CloseSocket();
    }

    private bool Connect()
    {
      Socket s = GiveMeAnotherSocket(false);
      try
      {
        IAsyncResult ar = s.BeginConnect(TheIPAddress, Port, null, null);
        if (!ar.AsyncWaitHandle.WaitOne(TimeoutMS) || StopRequested) { s.Close(); return false; }
        s.EndConnect(ar);
      }
      catch (SocketException)
      {
        s.Close();
        return false;
      }
      bool again = everConnected;
      if (again) TotalReconnectCount++;
      everConnected = true;
      _sockASYNC = s;
      SocketConnected = true;
      polls = 0;
      if (RatedVolts != 0)
        Request(s, LoadbankCommand.SetRatedVolts, BitConverter.GetBytes(RatedVolts).Concat(BitConverter.GetBytes(TrimTemperatureF)).ToArray(), out byte[] _);
      GetModelData(out LoadbankModelData lmd);
      if (again) OnReconnected(lmd?.SerialNumber, "Reconnected after " + TotalReconnectCount + " drop(s)");
      OnDeviceMessage("Connected to " + lmd?.SerialNumber);
      OnAsyncResult(LoadbankNotifyEventType.StatusChanged);
      return SocketConnected;
    }

    /// <summary>Writes the queued commands that are due, in order; each cde is signalled once.</summary>
    private void RunQueued()
    {
      while (true)
      {
        Queued q;
        lock (queued)
        {
          if (queued.Count == 0 || queued[0].Due > DateTime.Now) break;
          q = queued[0];
          queued.RemoveAt(0);
        }
        if (Request(_sockASYNC, q.Cmd, q.Body, out byte[] _) != ResultStatus.NoError) TriggerTimeoutCount++;
        q.Cde?.Signal();
        lock (queued)
        {
          MessagesWaiting = queued.Count;
          isBusy_SettingLoad = queued.Count > 0;
        }
      }
    }

    /// <summary>Payload and sensor values every poll; model, config, storage and sensor config every SlowPollEvery polls.</summary>
    private void Poll()
    {
      if (polls++ % SlowPollEvery == 0)
      {
        GetModelData(out LoadbankModelData _);
        GetLoadbankConfig(out LoadbankConfig _);
        GetArbitraryStorage(out ArbitraryStorage _);
        refreshSensorConfig = true;
      }
      if (GetPayloadData(out LoadbankPayloadData lpd) != ResultStatus.NoError) return;
      long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
      if (Math.Abs(now - lpd.RTC_UnixSeconds) > RTCToleranceSeconds
        && Request(_sockASYNC, LoadbankCommand.SetRTC, BitConverter.GetBytes(now), out byte[] _) == ResultStatus.NoError)
        OnTimeResetOnRTC("Unit clock " + DateTimeOffset.FromUnixTimeSeconds(lpd.RTC_UnixSeconds).ToString("u") + " set to " + DateTimeOffset.FromUnixTimeSeconds(now).ToString("u"));
      if (refreshSensorConfig && LastModel.supportsFeature(aHardwareConfig.FeatureEnum.PeripheralConfig))
      {
        if (Request(_sockASYNC, LoadbankCommand.GetSensorConfig, null, out byte[] d) == ResultStatus.NoError)
        {
          LastSensorConfig = LoadbankSensorConfig.FromBytes(d);
          refreshSensorConfig = false;
        }
      }
      if (LastModel.supportsFeature(aHardwareConfig.FeatureEnum.UseSensorConfigPayloads)
        && Request(_sockASYNC, LoadbankCommand.GetSensorValues, null, out byte[] v) == ResultStatus.NoError)
        LastSensorValues = LoadbankSensorValues.FromBytes(v);
      OnAsyncResult(LoadbankNotifyEventType.ReadComplete);
    }
  }
}
