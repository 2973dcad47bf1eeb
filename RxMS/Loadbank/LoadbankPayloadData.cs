using System;
using System.Collections.Generic;

namespace RxMS.Loadbank
{
  /// <summary>
  /// One poll reading of a unit: IO and alarm words, meter values, commanded and applied power.
  /// </summary>
  public class LoadbankPayloadData
  {
    public byte[] ToBytes() => LoadbankProtocol.ToBytes(w => LoadbankProtocol.Write(w, this));
    public static LoadbankPayloadData FromBytes(byte[] bytes) => LoadbankProtocol.FromBytes(bytes, r => LoadbankProtocol.Read(r, new LoadbankPayloadData()));

    public ValidParseEnum ValidParse { get; set; } = ValidParseEnum.NotChecked;

    /// <summary>Soft IO word (see SoftIOBitMask).</summary>
    public uint IO { get; set; }
    /// <summary>Alarm word (see SoftAlarmBitMask).</summary>
    public uint Alarms { get; set; }
    public uint ExtendedOutputsBits { get; set; }
    public uint ExtendedInputsBits { get; set; }
    public bool supportsExtendedInputs { get; set; }
    public bool supportsOperatingVoltage { get; set; }

    public float VoltsAB { get; set; }
    public float VoltsBC { get; set; }
    public float VoltsCA { get; set; }
    public float CurrentA { get; set; }
    public float CurrentB { get; set; }
    public float CurrentC { get; set; }
    public float AverageVoltage { get; set; }
    public float AverageCurrent { get; set; }
    public float TotalWatts { get; set; }
    public float TotalVAR { get; set; }
    public float TotalVA { get; set; }
    public float TotalPowerFactor { get; set; }
    public float Frequency { get; set; }
    /// <summary>Operating voltage the unit was set to; 0 when not set.</summary>
    public float OperatingVoltage { get; set; }
    public float TemperatureF { get; set; }

    /// <summary>Watts and VARs applied by the switched steps.</summary>
    public float appwatts { get; set; }
    public float appvars { get; set; }
    /// <summary>Watts and VARs last commanded.</summary>
    public float cmdwatts { get; set; }
    public float cmdvars { get; set; }

    public int Sockets_Active { get; set; }
    public int Sockets_Max { get; set; }
    /// <summary>The unit's real-time clock, Unix seconds UTC.</summary>
    public long RTC_UnixSeconds { get; set; }

    public double KW => TotalWatts / 1000.0;
    public double KVAR => TotalVAR / 1000.0;

    /// <summary>True when any load step bit is on.</summary>
    public bool hasLoadStepsEnabled => (IO & (uint)SoftIOBitMask.MaskEverythingInThisRowRamOnly) != 0;

    public string IOBinary => ToBinary(IO);
    public string AlarmsBinary => ToBinary(Alarms);
    public string BinaryStringExtendedInputsBinary => ToBinary(ExtendedInputsBits);

    /// <summary>The string cut into pieces of partLength characters (the last may be shorter).</summary>
    public static IEnumerable<string> SplitInParts(string s, int partLength)
    {
      if (s == null) yield break;
      if (partLength <= 0) throw new ArgumentOutOfRangeException(nameof(partLength));
      for (int i = 0; i < s.Length; i += partLength)
        yield return s.Substring(i, Math.Min(partLength, s.Length - i));
    }

    private static string ToBinary(uint v)
    {
      return Convert.ToString(v, 2).PadLeft(32, '0');
    }
  }
}
