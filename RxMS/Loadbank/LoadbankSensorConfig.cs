using System.Collections.Generic;

namespace RxMS.Loadbank
{
  /// <summary>
  /// A unit's sensor configuration: a header test word and ten sensor slots.
  /// </summary>
  public class LoadbankSensorConfig
  {
    public byte[] ToBytes() => LoadbankProtocol.ToBytes(w => { LoadbankProtocol.Write(w, this); foreach (var s in Sensors) LoadbankProtocol.Write(w, s); });
    public static LoadbankSensorConfig FromBytes(byte[] bytes) => LoadbankProtocol.FromBytes(bytes, r =>
    {
      LoadbankSensorConfig c = LoadbankProtocol.Read(r, new LoadbankSensorConfig());
      foreach (var s in c.Sensors) LoadbankProtocol.Read(r, s);
      return c;
    });

    /// <summary>Header word a valid configuration carries.</summary>
    internal const uint TestPattern = 0x98765432;
    internal const int SlotCount = 10;

    public LoadbankSensorConfig()
    {
      Sensors = new LoadbankSensorConfigItem[SlotCount];
      for (int i = 0; i < Sensors.Length; i++) Sensors[i] = new LoadbankSensorConfigItem();
    }

    public ValidParseEnum ValidParse { get; set; } = ValidParseEnum.NotChecked;
    public uint Test { get; set; }
    public byte Version { get; set; }
    public LoadbankSensorConfigItem[] Sensors { get; }

    /// <summary>True when the header test word is the expected pattern.</summary>
    public bool TestMatches => Test == TestPattern;

    /// <summary>
    /// Indexes of valid sensors whose reading is out of limits. With low-flow mode on in the
    /// unit's config, its minimum flow is the flow sensors' low limit; ignoreLowFlow skips the
    /// low limit of flow sensors altogether.
    /// </summary>
    public int[] GetAlarmed(LoadbankSensorValues values, LoadbankConfig config, bool ignoreLowFlow)
    {
      List<int> ret = new List<int>();
      if (values?.Values == null) return ret.ToArray();
      bool lowFlowMode = config != null && config.LowFlowMakesSense() && config.LowFlow_ModeEnable != 0;
      for (int i = 0; i < Sensors.Length && i < values.Values.Length; i++)
      {
        LoadbankSensorConfigItem s = Sensors[i];
        if (s == null) continue;
        double low = s.AlarmLow;
        if (s.SensorType == SupportedSensorType.FlowRateStandard)
        {
          if (ignoreLowFlow) low = double.NegativeInfinity;
          else if (lowFlowMode) low = config.LowFlow_MinGPM;
        }
        if (s.ThisValueIsInAlarm(values.Values[i], low)) ret.Add(i);
      }
      return ret.ToArray();
    }

    /// <summary>
    /// True when both hold the same sensors slot by slot; slots that are not valid sensors count
    /// as equal. Two nulls are the same, one null is not.
    /// </summary>
    public static bool isSame(LoadbankSensorConfig a, LoadbankSensorConfig b)
    {
      if (a == null || b == null) return a == null && b == null;
      int n = System.Math.Max(a.Sensors.Length, b.Sensors.Length);
      for (int i = 0; i < n; i++)
      {
        LoadbankSensorConfigItem x = i < a.Sensors.Length ? a.Sensors[i] : null;
        LoadbankSensorConfigItem y = i < b.Sensors.Length ? b.Sensors[i] : null;
        bool xv = x?.isProbablyAValidSensor ?? false;
        bool yv = y?.isProbablyAValidSensor ?? false;
        if (xv != yv) return false;
        if (!xv) continue;
        if (x.SensorType != y.SensorType || x.subsensortype != y.subsensortype || x.safety != y.safety
          || x.RangeLow != y.RangeLow || x.RangeHigh != y.RangeHigh
          || x.AlarmLow != y.AlarmLow || x.AlarmHigh != y.AlarmHigh)
          return false;
      }
      return true;
    }
  }

  /// <summary>
  /// A unit's sensor readings, slot by slot as in its LoadbankSensorConfig; NaN is no reading.
  /// </summary>
  public class LoadbankSensorValues
  {
    public byte[] ToBytes() => LoadbankProtocol.ToBytes(w => { w.Write(Values.Length); foreach (double v in Values) w.Write(v); });
    public static LoadbankSensorValues FromBytes(byte[] bytes) => LoadbankProtocol.FromBytes(bytes, r =>
    {
      LoadbankSensorValues sv = new LoadbankSensorValues { Values = new double[r.ReadInt32()] };
      for (int i = 0; i < sv.Values.Length; i++) sv.Values[i] = r.ReadDouble();
      return sv;
    });

    public LoadbankSensorValues()
    {
      Values = new double[LoadbankSensorConfig.SlotCount];
      for (int i = 0; i < Values.Length; i++) Values[i] = double.NaN;
    }
    public double[] Values { get; set; }
  }
}
