using System;
using System.Collections.Generic;
using System.Text;

namespace RxMS.Loadbank
{
  /// <summary>
  /// A unit's free storage block, kept as raw bytes. Byte 2 holds the layout type.
  /// </summary>
  public class ArbitraryStorage
  {
    /// <summary>Size of the block in bytes.</summary>
    public const int Size = 512;

    public byte[] Data = new byte[Size];

    /// <summary>The layout type written in the bytes.</summary>
    public virtual ArbitraryStorageTypeEnum StoredInBytesType
    {
      get { return (ArbitraryStorageTypeEnum)Data[2]; }
    }

    /// <summary>Fills the whole block with one byte value (0xff is an erased block).</summary>
    public void WipeData(byte value)
    {
      for (int i = 0; i < Data.Length; i++) Data[i] = value;
    }

    public virtual byte[] ToBytes()
    {
      return (byte[])Data.Clone();
    }

    public static ArbitraryStorage FromBytes(byte[] bytes)
    {
      ArbitraryStorage ret = new ArbitraryStorage();
      if (bytes != null) Array.Copy(bytes, ret.Data, Math.Min(bytes.Length, Size));
      return ret;
    }
  }

  /// <summary>
  /// Step (switch) values of one tap: volts, Hz and a W/VAR pair per switch.
  /// </summary>
  public class TapDefinitionDouble
  {
    /// <summary>One switch's watts and VARs at the tap's volts.</summary>
    public class PowerPair
    {
      public double W_Value;
      public double VAR_Value;
    }

    public double Voltage;
    public double Frequency;
    public List<PowerPair> Values = new List<PowerPair>();

    public double dVoltage { get { return Voltage; } }
    public double dFrequency { get { return Frequency; } }

    /// <summary>Switch i as { kW, kVAR }; { 0, 0 } past the last switch.</summary>
    public double[] GetKValue(int i)
    {
      if (i < 0 || i >= Values.Count) return new double[] { 0, 0 };
      return new double[] { Values[i].W_Value / 1000.0, Values[i].VAR_Value / 1000.0 };
    }

    /// <summary>A tap from step triangles, at the first step's volts and Hz.</summary>
    public static TapDefinitionDouble CreateKWTapFromPowerSteps(PowerTriangle[] steps)
    {
      TapDefinitionDouble ret = new TapDefinitionDouble();
      if (steps != null && steps.Length > 0)
      {
        ret.Voltage = steps[0].SystemVolts;
        ret.Frequency = steps[0].Frequency;
        foreach (PowerTriangle pt in steps)
        {
          ret.Values.Add(new PowerPair() { W_Value = pt?.W ?? 0, VAR_Value = pt?.VAR ?? 0 });
        }
      }
      return ret;
    }
  }

  /// <summary>
  /// Arbitrary storage that holds a model name and the switch values of up to three taps.
  /// Layout: marker 0x5A 0xA5, type, flags (1 kW, 2 kVAR), tap count, switches per tap,
  /// 16-byte name, then per tap volts, Hz and per switch W, VAR (floats); the last two bytes
  /// are the sum of all bytes before them.
  /// </summary>
  public class TapAndNameStorage : ArbitraryStorage
  {
    private const byte Marker0 = 0x5A, Marker1 = 0xA5;
    private const int NameLength = 16, MaxTaps = 3, MaxSwitches = 16, HeaderSize = 6 + NameLength;

    public string LoadbankModelName = "";
    public ArbitraryStorageTypeEnum StorageType;
    public List<TapDefinitionDouble> TheTaps = new List<TapDefinitionDouble>();
    public bool storeKW = true;
    public bool storeKVAR = false;
    /// <summary>True when the bytes this was read from had a good marker and checksum.</summary>
    public bool MarkerAndChecksumGood = false;

    public override ArbitraryStorageTypeEnum StoredInBytesType { get { return StorageType; } }

    public int SwitchesPerTap
    {
      get
      {
        int n = 0;
        foreach (TapDefinitionDouble t in TheTaps) n = Math.Max(n, t.Values.Count);
        return n;
      }
    }

    public TapAndNameStorage() { }

    public TapAndNameStorage(string name)
    {
      LoadbankModelName = name ?? "";
    }

    private static ushort Checksum(byte[] d)
    {
      int sum = 0;
      for (int i = 0; i < Size - 2; i++) sum += d[i];
      return (ushort)sum;
    }

    /// <summary>Writes the name and taps into the bytes and returns them.</summary>
    public override byte[] ToBytes()
    {
      WipeData(0);
      Data[0] = Marker0;
      Data[1] = Marker1;
      Data[2] = (byte)StorageType;
      Data[3] = (byte)((storeKW ? 1 : 0) | (storeKVAR ? 2 : 0));
      int taps = Math.Min(TheTaps.Count, MaxTaps);
      int sw = Math.Min(SwitchesPerTap, MaxSwitches);
      Data[4] = (byte)taps;
      Data[5] = (byte)sw;
      byte[] name = Encoding.ASCII.GetBytes(LoadbankModelName ?? "");
      Array.Copy(name, 0, Data, 6, Math.Min(name.Length, NameLength));
      int o = HeaderSize;
      for (int t = 0; t < taps; t++)
      {
        TapDefinitionDouble tap = TheTaps[t];
        PutFloat(ref o, tap.Voltage);
        PutFloat(ref o, tap.Frequency);
        for (int i = 0; i < sw; i++)
        {
          bool has = i < tap.Values.Count;
          PutFloat(ref o, has ? tap.Values[i].W_Value : 0);
          PutFloat(ref o, has ? tap.Values[i].VAR_Value : 0);
        }
      }
      ushort cs = Checksum(Data);
      Data[Size - 2] = (byte)(cs & 0xff);
      Data[Size - 1] = (byte)(cs >> 8);
      return (byte[])Data.Clone();
    }

    private void PutFloat(ref int o, double v)
    {
      Array.Copy(BitConverter.GetBytes((float)v), 0, Data, o, 4);
      o += 4;
    }

    /// <summary>
    /// Reads a storage block as name and taps; null for null. MarkerAndChecksumGood tells
    /// whether the bytes held such a block.
    /// </summary>
    public static TapAndNameStorage FromArbitraryStorage(ArbitraryStorage a)
    {
      if (a == null) return null;
      if (a is TapAndNameStorage tns) return tns;
      TapAndNameStorage ret = new TapAndNameStorage();
      Array.Copy(a.Data, ret.Data, Math.Min(a.Data.Length, Size));
      byte[] d = ret.Data;
      ushort cs = (ushort)(d[Size - 2] | (d[Size - 1] << 8));
      ret.MarkerAndChecksumGood = d[0] == Marker0 && d[1] == Marker1 && cs == Checksum(d);
      ret.StorageType = (ArbitraryStorageTypeEnum)d[2];
      if (!ret.MarkerAndChecksumGood) return ret;
      ret.storeKW = (d[3] & 1) != 0;
      ret.storeKVAR = (d[3] & 2) != 0;
      int taps = Math.Min((int)d[4], MaxTaps), sw = Math.Min((int)d[5], MaxSwitches);
      ret.LoadbankModelName = Encoding.ASCII.GetString(d, 6, NameLength).TrimEnd('\0');
      int o = HeaderSize;
      for (int t = 0; t < taps; t++)
      {
        TapDefinitionDouble tap = new TapDefinitionDouble();
        tap.Voltage = BitConverter.ToSingle(d, o); o += 4;
        tap.Frequency = BitConverter.ToSingle(d, o); o += 4;
        for (int i = 0; i < sw; i++)
        {
          double w = BitConverter.ToSingle(d, o); o += 4;
          double var = BitConverter.ToSingle(d, o); o += 4;
          tap.Values.Add(new TapDefinitionDouble.PowerPair() { W_Value = w, VAR_Value = var });
        }
        ret.TheTaps.Add(tap);
      }
      return ret;
    }

    /// <summary>A tap from kW (or kVAR when isKVAR) switch values.</summary>
    private static TapDefinitionDouble Tap(double volts, double hz, double[] k, bool isKVAR, double resolution = double.NaN)
    {
      TapDefinitionDouble t = new TapDefinitionDouble() { Voltage = volts, Frequency = hz };
      foreach (double v in k ?? new double[0])
      {
        double kv = (double.IsNaN(resolution) || resolution <= 0) ? v : Math.Round(v / resolution) * resolution;
        t.Values.Add(new TapDefinitionDouble.PowerPair() { W_Value = isKVAR ? 0 : kv * 1000, VAR_Value = isKVAR ? kv * 1000 : 0 });
      }
      return t;
    }

    private static TapAndNameStorage Make(string name, ArbitraryStorageTypeEnum type, bool isKVAR, params TapDefinitionDouble[] taps)
    {
      TapAndNameStorage ret = new TapAndNameStorage(name) { StorageType = type, storeKW = !isKVAR, storeKVAR = isKVAR };
      ret.TheTaps.AddRange(taps);
      return ret;
    }

    public static TapAndNameStorage Create_DoubleKWTapAndNameStorage(string name, SupportedHWConfigs model, double v0, double hz0, double[] kw0, double v1, double hz1, double[] kw1)
    {
      return Make(name, ArbitraryStorageTypeEnum.DoubleTap_KW, false, Tap(v0, hz0, kw0, false), Tap(v1, hz1, kw1, false));
    }

    public static TapAndNameStorage Create_SingleKWTapAndNameStorage(string name, SupportedHWConfigs model, double v0, double hz0, double[] kw0)
    {
      return Make(name, ArbitraryStorageTypeEnum.SingleTap_KW, false, Tap(v0, hz0, kw0, false));
    }

    public static TapAndNameStorage Create_SingleKVARTapAndNameStorage(string name, SupportedHWConfigs model, double v0, double hz0, double[] kvar0)
    {
      return Make(name, ArbitraryStorageTypeEnum.SingleTap_KVAR, true, Tap(v0, hz0, kvar0, true));
    }

    public static TapAndNameStorage Create_DoubleKVARTapAndNameStorage(string name, SupportedHWConfigs model, double v0, double hz0, double[] kvar0, double v1, double hz1, double[] kvar1)
    {
      return Make(name, ArbitraryStorageTypeEnum.DoubleTap_KVAR, true, Tap(v0, hz0, kvar0, true), Tap(v1, hz1, kvar1, true));
    }

    /// <summary>Double-tap kW values rounded to resolution kW (NaN keeps them as given).</summary>
    public static TapAndNameStorage Create_ResolutionDoubleKWTapAndNameStorage(string name, SupportedHWConfigs model, double resolution, double v0, double hz0, double[] kw0, double v1, double hz1, double[] kw1)
    {
      return Make(name, ArbitraryStorageTypeEnum.ResolutionDoubleTap_KW, false, Tap(v0, hz0, kw0, false, resolution), Tap(v1, hz1, kw1, false, resolution));
    }

    /// <summary>Single tap; RangeBInStoredInBytes stores the values as kVAR.</summary>
    public static TapAndNameStorage FromSingleTapKWSwitches(string name, double v0, double hz0, double[] kw0, ValueStorageFormatEnum format)
    {
      bool kvar = format == ValueStorageFormatEnum.RangeBInStoredInBytes;
      return Make(name, ArbitraryStorageTypeEnum.SingleTap_Labels, kvar, Tap(v0, hz0, kw0, kvar));
    }

    /// <summary>Two taps; RangeBInStoredInBytes stores the values as kVAR.</summary>
    public static TapAndNameStorage FromDefinedDoubleTapKWSwitches(string name, double v0, double hz0, double[] kw0, double v1, double hz1, double[] kw1, ValueStorageFormatEnum format)
    {
      bool kvar = format == ValueStorageFormatEnum.RangeBInStoredInBytes;
      return Make(name, kvar ? ArbitraryStorageTypeEnum.DoubleTap_Labels__KVAR : ArbitraryStorageTypeEnum.DoubleTap_Labels__KW, kvar,
        Tap(v0, hz0, kw0, kvar), Tap(v1, hz1, kw1, kvar));
    }
  }

  /// <summary>Storage that stands for "whatever the unit holds": model matching ignores it.</summary>
  public class IgnoreTheABS : TapAndNameStorage
  {
    public IgnoreTheABS() { }
    public IgnoreTheABS(string name) : base(name) { }
  }

  /// <summary>Storage with a model name and no taps.</summary>
  public class JustNameStorage : TapAndNameStorage
  {
    public JustNameStorage(string name) : base(name) { }
  }

  /// <summary>
  /// A model choice with its switch storage, power meter and limits, as listed in the model tree.
  /// </summary>
  public class CustomPreBuiltModel
  {
    public SupportedHWConfigs Model { get; private set; }
    public TapAndNameStorage ABS { get; private set; }
    public PowerMeterTypeEnum PowerMeter { get; private set; }
    public ushort AmpLimit;
    public ushort KWLimit;
    public ushort OverVoltagePercent = aHardwareConfig.ui16OverVoltPercent;
    public ushort OverPowerPercent;
    public ushort AlarmsDontReturnLoad;
    public LoadbankConfig lbc = new LoadbankConfig();
    /// <summary>When true the alarm configs in lbc are applied with this model.</summary>
    public bool FLAG_PayAttentionToAlarmConfig;

    public CustomPreBuiltModel(SupportedHWConfigs model, TapAndNameStorage abs, PowerMeterTypeEnum powerMeter, ushort ampLimit)
    {
      Model = model;
      ABS = abs;
      PowerMeter = powerMeter;
      AmpLimit = ampLimit;
    }

    /// <summary>
    /// Same model, same storage name (unless either storage is IgnoreTheABS), and optionally
    /// the same power meter and amp limit. A null candidate never matches.
    /// </summary>
    public static bool TestMatch(CustomPreBuiltModel want, CustomPreBuiltModel candidate, bool checkPowerMeter, bool checkMaxCurrentAmps)
    {
      if (want == null || candidate == null) return false;
      if (want.Model != candidate.Model) return false;
      bool absMatch = (want.ABS is IgnoreTheABS) || (candidate.ABS is IgnoreTheABS)
        || (want.ABS == null && candidate.ABS == null)
        || (want.ABS != null && candidate.ABS != null && want.ABS.LoadbankModelName == candidate.ABS.LoadbankModelName);
      if (!absMatch) return false;
      if (checkPowerMeter && want.PowerMeter != candidate.PowerMeter) return false;
      if (checkMaxCurrentAmps && want.AmpLimit != candidate.AmpLimit) return false;
      return true;
    }
  }
}
