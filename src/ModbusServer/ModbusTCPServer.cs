/*
 * Serves Modbus TCP requests from an in-memory AddressMap and keeps that map current. Each request
 * from the RxMS server reaches Answer. Answer raises Request, then reads or writes Map under a
 * lock on Map and replies. A write that touches the Setup block is parsed and saved into the
 * user's Modbus settings. Poll, called from outside, builds the identity, Setup, totals and
 * per-unit maps from the live connections and writes them under the same lock, so a request never
 * sees a half-written poll.
 */
using RxMS.Loadbank;
using RxMS.Modbus;
using System;
using System.Linq;
using System.Net;
using Velterex.SigmaAPI;

namespace LoadBankUI.ModbusServer
{
  /// <summary>
  /// The program's Modbus TCP server (Program.MBTCP): answers register reads and writes from the
  /// banks of Map, which each Poll fills with the maps of this folder.
  /// </summary>
  public class ModbusTCPServer
  {
    /// <summary>
    /// Shared by Answer and Poll; every access to it in this class holds lock(Map).
    /// </summary>
    public readonly AddressMap Map = new AddressMap();

    /// <summary>Raised with each request before it is answered.</summary>
    public event EventHandler<ModbusRequestEventArgs> Request;

    private readonly RxMS.Modbus.ModbusTCPServer server;

    public ModbusTCPServer(int port)
    {
      // Listens on every local interface at the given port, and each request is handed to Answer.
      server = new RxMS.Modbus.ModbusTCPServer(IPAddress.Any, port);
      server.Request += (s, e) => Answer(e);
    }

    /// <summary>Starts listening; a port already taken (e.g. by a Sigma gateway here) is logged.</summary>
    public void Start()
    {
      try { server.Start(); }
      catch (System.Net.Sockets.SocketException ex) { SysLogger.SendLocal("Modbus TCP server: " + ex.Message); }
    }

    public void Stop() { server.Stop(); }

    private void Answer(ModbusServerRequestEventArgs e)
    {
      // Raised before the lock on Map is taken, with this server as Tag.
      Request?.Invoke(this, new ModbusRequestEventArgs { Tag = this, WhoFrom = e.WhoFrom, MTCP = e.MTCP, TheRequest = e.TheRequest });
      byte[] d = e.TheRequest.Data;
      ExceptionCode ec;
      lock (Map)
      {
        // These are the Modbus function codes: 3 and 4 read holding and input registers, 6 writes
        // one register, and 16 writes several; any other code gets IllegalFunction. Acknowledge is
        // the success result throughout.
        switch (e.TheRequest.FunctionCode)
        {
          case 3:
          case 4:
            byte[] regs = null;
            // Only a read of 1 to 125 registers reaches the map; a count of 0 or 126 is answered
            // with IllegalDataValue first.
            ec = (e.CountOrValue < 1 || e.CountOrValue > 125) ? ExceptionCode.IllegalDataValue
              : (e.TheRequest.FunctionCode == 3) ? Map.GetHoldingRegisters(e.Address, e.CountOrValue, out regs) : Map.GetInputRegisters(e.Address, e.CountOrValue, out regs);
            if (ec == ExceptionCode.Acknowledge)
              e.ReplyRegisters(regs);
            break;
          case 6:
            ec = Map.WriteRegister(e.Address, e.CountOrValue);
            break;
          case 16:
            // For 16, Data holds the address, the count, a byte count at index 4, then the values.
            // Writing 2 registers needs d[4] == 4 and at least 9 bytes, and the 4 value bytes from
            // index 5 are written. A count above 123 is refused.
            ec = (e.CountOrValue < 1 || e.CountOrValue > 123 || d.Length < 5 + d[4] || d[4] != e.CountOrValue * 2) ? ExceptionCode.IllegalDataValue
              : Map.WriteRegister(e.Address, d.Skip(5).Take(d[4]).ToArray());
            break;
          default:
            ec = ExceptionCode.IllegalFunction;
            break;
        }
        if (ec != ExceptionCode.Acknowledge)
          e.ReplyException(ec);
        else if (e.TheRequest.FunctionCode == 6 || e.TheRequest.FunctionCode == 16)
        {
          // A successful write echoes the first four data bytes: address and value for 6, address
          // and count for 16.
          e.Reply(d.Take(4).ToArray());
          int count = (e.TheRequest.FunctionCode == 6) ? 1 : e.CountOrValue;
          // Tests the written range [Address, Address+count) for overlap with the Setup block. Say
          // the block sits at 100 with 20 bytes (registers 100 to 109): 3 registers written at 98
          // overlap, since 98 < 110 and 101 > 100.
          if (e.Address < SetupMap.Address + SetupMap.TheByteCount / 2 && e.Address + count > SetupMap.Address)
            SetupWritten();
        }
      }
    }

    /// <summary>A write into the Setup block becomes the user's Modbus settings, saved.</summary>
    private void SetupWritten()
    {
      var setup = new SetupMap();
      // Reads the whole block back, so a partial write combines with the bytes Poll last put
      // there. When ParseBytes returns 0, nothing is taken or saved. This runs inside Answer's
      // lock on Map, including the save.
      if (setup.ParseBytes(Map.GetDataBytes4k(SetupMap.Address, SetupMap.TheByteCount)) == 0)
        return;
      SettingsHandler.ModbusServer.User_AssignedID = setup.UserAssignedID;
      SettingsHandler.ModbusServer.User_RatedVoltage = setup.RatedVoltage;
      SettingsHandler.ModbusServer.User_Frequency = setup.Frequency;
      SettingsHandler.ModbusServer.User_MaxAllowedKW = setup.MaxAllowedKW;
      SettingsHandler.ModbusServer.User_MaxAllowedKVAR = setup.MaxAllowedKVAR;
      Nodes.AutoSaveCluster();
    }

    /// <summary>Puts a map's bytes at its register address in both banks.</summary>
    private void Put(int address, byte[] data)
    {
      // Both calls take the same bytes, so the two banks hold equal data at this address.
      Map.WriteRORegister((UInt16)address, data);
      Map.WriteRegister((UInt16)address, data);
    }

    /// <summary>
    /// Writes the identity, Setup, totals and one block per connected unit into the banks.
    /// </summary>
    public void Poll()
    {
      // Makes one entry per active connection, online or not, so block i below stays tied to
      // connection i. A connection of neither type keeps a default IndividualValuesMap and no
      // capacity.
      var units = Nodes.LoadBanks.GetActiveConnections().Select(c =>
      {
        var ivm = new IndividualValuesMap();
        PowerTriangle cap = null;
        if (c is LoadbankTCPThreadConnection lttc)
        {
          ivm.SetFrom(lttc);
          if (lttc.LastHardwareConfig != null)
            cap = lttc.LastHardwareConfig.GetComputedTapPositionCapacity(Nodes.LoadbankDetails.GetCurrentTapPosition(lttc), lttc.GetSwitchEnableStates(), !lttc.LastPayload.IO.IsSet(SoftIOBitMask.SinglePhaseModeEnable));
        }
        else if (c is SigmaTCPThreadConnection sttc)
        {
          ivm.SetFrom(sttc);
          cap = sttc.ProduceOperatingCapacity();
        }
        return new { ivm, cap };
      }).ToList();
      // A unit whose ModelOrTypeOrWhatever is 0xFFFFFFFF still gets its block but is left out of
      // every total.
      var online = units.Where(u => u.ivm.ModelOrTypeOrWhatever != 0xFFFFFFFF).ToList();

      var totals = new TotalPowerValuesMap { ConnectedUnits = (UInt16)online.Count };
      // Average throws on an empty sequence, so the averages are set only when at least one unit
      // is online.
      if (online.Count > 0)
      {
        totals.AverageVoltage = online.Average(u => u.ivm.Volts);
        totals.AverageFrequency = online.Average(u => u.ivm.Hz);
      }
      totals.TotalCurrent = online.Sum(u => u.ivm.Amps);
      totals.CapacityKW = (Single)online.Sum(u => u.cap?.KW ?? 0);
      totals.CapacityKVAR = (Single)online.Sum(u => u.cap?.KVAR ?? 0);
      totals.TotalKW = online.Sum(u => u.ivm.Watts) / 1000;
      totals.TotalKVAR = online.Sum(u => u.ivm.VARs) / 1000;
      // Watts and VARs are summed and divided by 1000 first; 30 kW with 40 kVAR then gives 50 kVA.
      totals.TotalKVA = (Single)Math.Sqrt(totals.TotalKW * totals.TotalKW + totals.TotalKVAR * totals.TotalKVAR);
      // The alarm bits of all online units are ORed together; UnitsInAlarm counts the units with
      // any bit set.
      online.ForEach(u => totals.TotalAlarmState |= u.ivm.Alarms);
      totals.UnitsInAlarm = (UInt16)online.Count(u => u.ivm.Alarms != 0);

      DateTime now = DateTime.Now;
      var info = new BasicInfoMap
      {
        UIVersion = Program.vUI.ToString(),
        ModbusMapVersion = Program.MODBUS_MAP_VERSION,
        PCDateTime = now,
        Uptime = (UInt32)(now - Program.StartupTime).TotalSeconds,
      };
      var setup = new SetupMap
      {
        RatedVoltage = SettingsHandler.ModbusServer.User_RatedVoltage,
        Frequency = SettingsHandler.ModbusServer.User_Frequency,
        MaxAllowedKW = SettingsHandler.ModbusServer.User_MaxAllowedKW,
        MaxAllowedKVAR = SettingsHandler.ModbusServer.User_MaxAllowedKVAR,
      };

      // Every map is built before the lock, so the lock is held only for the writes.
      lock (Map)
      {
        Put(BasicInfoMap.Address, info.ToBytes());
        Put(SetupMap.Address, setup.ToBytes());
        Put(TotalPowerValuesMap.Address, totals.ToBytes());
        // Blocks of units no longer connected are cleared.
        Put(IndividualValuesMap.Address, new byte[AddressMap.RegisterBank_SizeBytes - IndividualValuesMap.Address * 2]);
        // Each block starts TheByteCount/2 registers after the one before it; with 40-byte blocks,
        // unit 2 starts 40 registers after unit 0.
        for (int i = 0; i < units.Count; i++)
          Put(IndividualValuesMap.Address + i * IndividualValuesMap.TheByteCount / 2, units[i].ivm.ToBytes());
      }
    }
  }
}
