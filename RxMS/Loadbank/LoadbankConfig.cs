using System.Text.RegularExpressions;

namespace RxMS.Loadbank
{
  /// <summary>
  /// A unit's stored configuration: model, identity, limits, serial port, coil timings, alarm
  /// words and low-flow settings. ConfigVersion is the layout version the unit reported.
  /// </summary>
  public class LoadbankConfig
  {
    public byte[] ToBytes() => LoadbankProtocol.ToBytes(w => LoadbankProtocol.Write(w, this));
    public static LoadbankConfig FromBytes(byte[] bytes) => LoadbankProtocol.FromBytes(bytes, r => LoadbankProtocol.Read(r, new LoadbankConfig()));

    public ValidParseEnum ValidParse { get; set; } = ValidParseEnum.NotChecked;
    public uint ConfigVersion { get; set; }

    /// <summary>Model number (a SupportedHWConfigs value).</summary>
    public int Model { get; set; } = -1;
    public string RxSerialNumber { get; set; } = "";
    public string SlaveSerialNumber { get; set; } = "";
    /// <summary>MAC as 12 upper-case hex digits; set through SetMAC.</summary>
    public string MAC { get; private set; } = "";

    /// <summary>Log interval, seconds.</summary>
    public ushort LogInterval { get; set; } = 300;
    public byte SlaveMode { get; set; }
    /// <summary>A PowerMeterTypeEnum value.</summary>
    public byte MeterChoice { get; set; }

    public ushort Zone1_ON_MS { get; set; }
    public ushort Zone1_OFF_MS { get; set; }
    public ushort Zone2_ON_MS { get; set; }
    public ushort Zone2_OFF_MS { get; set; }
    public byte Zone1_CoilCount { get; set; }

    /// <summary>Current limit, amps; 0 is no limit.</summary>
    public ushort AmpLimit { get; set; }
    /// <summary>A UARTBaudRateEnum value.</summary>
    public ushort UARTBaud { get; set; }
    /// <summary>A UARTStopBitsEnum value.</summary>
    public ushort UARTStopBits { get; set; }

    /// <summary>Allowed rise above operating voltage, percent.</summary>
    public ushort OverVoltPercent { get; set; }
    /// <summary>kW limit; 0 is no limit.</summary>
    public ushort KWLimit { get; set; }
    public ushort OverPowerPercent { get; set; }
    public ushort AlarmsDontReturnLoad { get; set; }

    public ushort AlarmConfig1 { get; set; }
    public ushort AlarmConfig2 { get; set; }
    public ushort AlarmConfig3 { get; set; }
    public ushort AlarmConfig4 { get; set; }

    public ushort LowFlow_ModeEnable { get; set; }
    /// <summary>Flow below which steps are dropped, GPM.</summary>
    public ushort LowFlow_MinGPM { get; set; }
    /// <summary>Steps the low-flow guard drops.</summary>
    public ushort LowFlow_SwitchMask { get; set; }

    public LoadbankConfig Clone()
    {
      return (LoadbankConfig)MemberwiseClone();
    }

    /// <summary>
    /// Sets MAC from 12 hex digits (':' or '-' separators allowed). False, and MAC unchanged,
    /// when the text is not a MAC.
    /// </summary>
    public bool SetMAC(string mac)
    {
      string digits = (mac ?? "").Replace(":", "").Replace("-", "").Trim();
      if (!Regex.IsMatch(digits, "^[0-9A-Fa-f]{12}$")) return false;
      MAC = digits.ToUpperInvariant();
      return true;
    }

    public ushort GetOverVoltagePercent()
    {
      return OverVoltPercent;
    }

    /// <summary>True when the low-flow settings are usable: a minimum flow and steps to drop.</summary>
    public bool LowFlowMakesSense()
    {
      return LowFlow_MinGPM > 0 && LowFlow_SwitchMask != 0;
    }
  }
}
