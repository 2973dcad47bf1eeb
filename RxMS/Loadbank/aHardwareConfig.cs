using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RxMS.Loadbank
{
  /// <summary>Hardware models a unit can report (its model number).</summary>
  public enum SupportedHWConfigs : int
  {
    INVALID_CONFIG = 0,
    EASY_TEST,
    CUSTOM_CONFIG_1,
    CUSTOM_CONFIG_2,
    CUSTOM_CONFIG_3,
    LC20,
    LC35,
    PreLC_60HzNominal,
    LC_7200_60HzNominal,
    ThreePhaseLoadbank_LL_New,
    ThreePhaseLoadbank_UCLA_New,
    USMC_XLR_200_460,
    USMC_XLR_120_240,
    USMC_XLR_400HZ,
    SinglePhaseLoadbank_1M_DualVolt_USMC,
    USMC_1M_UsesDPS,
    ECUGateway,
    LOAD_BANK_100KVA_100PF_LC20,
    DALLATIA_UPS_HEC_PSC3,
    TORRETEC_MAYFAIR,
    LOAD_BANK_660KVA_80_PF,
    LOAD_BANK_660KVA_100_PF,
    EUROLAB_LIQUID_COOLED_60_400,
    ANY_LIQUID_COOLED,
    RT1024G_SUBMODEL_BASIC,
    DPSVelterexSEL,
    DPSJalrorelSEL,
    OhmsMeter,
    OhmsSensor,
    AlvadexElectroLoadbank,
    LiquidCooledClosedLoop,
    LiquidCooledOpenLoop,
    LiquidCooledFlushing,
    LPH100,
  }

  /// <summary>Where a hardware config takes a value (switch values, tap position, ...) from.</summary>
  public enum ValueComesFrom
  {
    Unknown = 0,
    None,
    /// <summary>Entered by the user in this program.</summary>
    UserSupplied,
    /// <summary>Measured by the unit.</summary>
    Sensor,
    /// <summary>The operating volts the unit's config reports in its payload.</summary>
    Config,
    /// <summary>This program's table (the tap's volts and step values).</summary>
    TapConfig,
    /// <summary>The unit's IO bits.</summary>
    IO,
    /// <summary>The unit's payload.</summary>
    Payload,
    /// <summary>The unit's arbitrary storage, written from the configure dialog.</summary>
    AS,
    UI = AS,
    DataFromARBITRARYSTORAGE = AS,
    /// <summary>The unit's LoadbankConfig.</summary>
    LBC,
    DataFromLOADBANKCONFIG = LBC,
    /// <summary>The tap position set and read with a command.</summary>
    GetSetTapPosition,
    /// <summary>The nameplate (kVA, Hz) decides the tap.</summary>
    HAS_KVA_HZ,
    /// <summary>A command of this program.</summary>
    IntelliTune,
    /// <summary>The unit's own web page.</summary>
    LAN_Page,
  }

  /// <summary>
  /// A hardware model: name, maker, taps (volts, Hz), step values and where its values come
  /// from. Every model is one row of the table below (Table).
  /// </summary>
  public class aHardwareConfig
  {
    /// <summary>Things a model can do.</summary>
    [Flags]
    public enum FeatureEnum : uint
    {
      PeripheralConfig = 1u << 0,
      UseSensorConfigPayloads = 1u << 1,
      ANY_LOADBANK_THAT_BACKS_COPA_AND_SENSORS = 1u << 2,
      Gauges = 1u << 3,
      OnboardDeltaTempSensors = 1u << 4,
      ZeroValuesIfClosedOff = 1u << 5,
    }

    /// <summary>State of a louver command.</summary>
    public enum LouverBitState
    {
      Idle = 0,
      Opening,
      Closing,
    }

    /// <summary>Model-specific commands.</summary>
    public enum ModelSpecificActionEnum
    {
      SET_MasterContactor = 0,
    }

    /// <summary>Default over-voltage alarm percent.</summary>
    public static ushort ui16OverVoltPercent = 10;

    public string Name { get; protected set; }
    public string Manufacturer { get; protected set; }
    public SupportedHWConfigs HWConfig { get; protected set; }
    public FeatureEnum Features { get; protected set; }
    public ValueComesFrom SwitchValuesComesFrom { get; protected set; }
    public ValueComesFrom TapPositionComesFrom { get; protected set; }
    public ValueComesFrom OperatingVoltageComesFrom { get; protected set; }
    public ValueComesFrom AlarmConfigComesFrom { get; protected set; }
    public ValueComesFrom BlowersComesFrom { get; protected set; }
    public ValueComesFrom RemoteModeComesFrom { get; protected set; }
    public ValueComesFrom FaultClearComesFrom { get; protected set; }
    public ValueComesFrom MasterContactorControlComesFrom { get; protected set; }
    public ValueComesFrom LouverControlComesFrom { get; protected set; }
    /// <summary>Alarm bits (SoftAlarmBitMask) this model reports.</summary>
    public uint AlarmsEnabledMask { get; protected set; }
    public ushort OverVoltagePercent { get; protected set; } = ui16OverVoltPercent;
    public ushort KWLimit { get; protected set; }
    public ushort OverPowerPercent { get; protected set; }
    /// <summary>True when only the model's sub-models (with their storage) may be picked.</summary>
    public bool BaseModelCannotBeSelected { get; protected set; }

    private Row row;

    protected aHardwareConfig(SupportedHWConfigs hw) : this(FindRow(hw), true) { }

    private aHardwareConfig(Row r, bool canOverride)
    {
      row = r;
      Name = r.Name;
      Manufacturer = r.Manufacturer;
      HWConfig = r.HW;
      Features = r.Features;
      SwitchValuesComesFrom = r.Switches;
      if (r.Overridable && canOverride) SwitchValuesComesFrom = ValueComesFrom.AS;
      TapPositionComesFrom = r.TapPosition;
      OperatingVoltageComesFrom = r.OperatingVoltage;
      AlarmConfigComesFrom = ValueComesFrom.LBC;
      BlowersComesFrom = ValueComesFrom.IO;
      RemoteModeComesFrom = ValueComesFrom.IO;
      FaultClearComesFrom = r.IntelliTune ? ValueComesFrom.IntelliTune : ValueComesFrom.IO;
      MasterContactorControlComesFrom = r.IntelliTune ? ValueComesFrom.IntelliTune : ValueComesFrom.None;
      LouverControlComesFrom = r.IntelliTune ? ValueComesFrom.IntelliTune : ValueComesFrom.None;
      AlarmsEnabledMask = (uint)SoftAlarmBitMask.Alarms | (r.HW == SupportedHWConfigs.OhmsMeter ? (uint)SoftAlarmBitMask.OhmMeterAtOverVoltage : 0u);
      BaseModelCannotBeSelected = r.BaseLocked;
    }

    #region The table
    /// <summary>One model: taps are { volts, Hz } pairs; every tap has the same kW and kVAR steps.</summary>
    private class Row
    {
      public SupportedHWConfigs HW;
      public string Manufacturer, Name;
      public double[][] Taps;
      public double[] KW, KVAR;
      public ValueComesFrom Switches, TapPosition, OperatingVoltage;
      public FeatureEnum Features;
      public bool IntelliTune, Overridable, Listed, BaseLocked;
    }

    private static Row R(SupportedHWConfigs hw, string manufacturer, string name, double[][] taps, double[] kw, double[] kvar = null,
      ValueComesFrom switches = ValueComesFrom.TapConfig, FeatureEnum features = 0, ValueComesFrom tap = ValueComesFrom.IO,
      ValueComesFrom opVolts = ValueComesFrom.TapConfig, bool intelliTune = false, bool overridable = false, bool listed = true,
      bool baseLocked = false)
    {
      return new Row()
      {
        HW = hw, Manufacturer = manufacturer, Name = name, Taps = taps, KW = kw ?? new double[0], KVAR = kvar ?? new double[0],
        Switches = switches, TapPosition = tap, OperatingVoltage = opVolts, Features = features,
        IntelliTune = intelliTune, Overridable = overridable, Listed = listed, BaseLocked = baseLocked,
      };
    }

    private static double[][] T(params double[] voltsHz)
    {
      double[][] ret = new double[voltsHz.Length / 2][];
      for (int i = 0; i < ret.Length; i++) ret[i] = new double[] { voltsHz[2 * i], voltsHz[2 * i + 1] };
      return ret;
    }

    private const FeatureEnum SENS = FeatureEnum.PeripheralConfig | FeatureEnum.UseSensorConfigPayloads | FeatureEnum.ANY_LOADBANK_THAT_BACKS_COPA_AND_SENSORS;
    private const FeatureEnum LIQ = SENS | FeatureEnum.Gauges | FeatureEnum.OnboardDeltaTempSensors | FeatureEnum.ZeroValuesIfClosedOff;
    private const string VX = "Velterex";
    private static readonly double[] KW100 = { 5, 10, 10, 25, 50 };
    private static readonly double[] KW500 = { 10, 20, 20, 50, 100, 100, 200 };
    private static readonly double[] KW720 = { 20, 50, 100, 150, 200, 200 };
    private static readonly double[] KW1000 = { 50, 100, 150, 200, 250, 250 };
    private static readonly double[] KW1M_DPS = { 25, 50, 75, 100, 150, 200, 200, 200 };

    /// <summary>
    /// Every model. A rated name sets its values (660 kVA at 0.8 PF: 528 kW and 396 kVAR);
    /// other values are plain choices. Overridable rows take their switch values from the
    /// unit's storage when SetOverrideSwitchValues allows it for their voltage class.
    /// </summary>
    private static readonly Row[] Table =
    {
      R(SupportedHWConfigs.INVALID_CONFIG, "Unknown", "Invalid Config", T(480, 60), null, listed: false),
      R(SupportedHWConfigs.EASY_TEST, VX, "Easy Test", T(480, 60, 240, 60), KW500, switches: ValueComesFrom.AS),
      R(SupportedHWConfigs.CUSTOM_CONFIG_1, VX, "Custom Config 1", T(480, 60, 240, 60), KW500, switches: ValueComesFrom.AS, baseLocked: true),
      R(SupportedHWConfigs.CUSTOM_CONFIG_2, VX, "Custom Config 2", T(480, 60), KW1000, switches: ValueComesFrom.AS, baseLocked: true),
      R(SupportedHWConfigs.CUSTOM_CONFIG_3, VX, "Custom Config 3", T(4160, 60), KW1000, switches: ValueComesFrom.AS, baseLocked: true),
      R(SupportedHWConfigs.LC20, VX, "LC20", T(480, 60), KW720, features: LIQ, intelliTune: true, overridable: true),
      R(SupportedHWConfigs.LC35, VX, "LC35", T(480, 60), KW1000, features: LIQ, intelliTune: true, overridable: true),
      R(SupportedHWConfigs.PreLC_60HzNominal, VX, "Pre-LC 60Hz", T(480, 60), KW1000, features: SENS),
      R(SupportedHWConfigs.LC_7200_60HzNominal, VX, "LC 7200 60Hz", T(4160, 60), new double[] { 300, 600, 900, 1200, 1200, 1500, 1500 }, features: LIQ, intelliTune: true),
      R(SupportedHWConfigs.ThreePhaseLoadbank_LL_New, VX, "Three Phase LL", T(480, 60, 240, 60), KW500, overridable: true),
      R(SupportedHWConfigs.ThreePhaseLoadbank_UCLA_New, VX, "Three Phase UCLA", T(480, 60, 240, 60), KW500, overridable: true),
      R(SupportedHWConfigs.USMC_XLR_200_460, "USMC", "XLR 200kW 460V", T(460, 60), new double[] { 10, 20, 20, 50, 100 }),
      R(SupportedHWConfigs.USMC_XLR_120_240, "USMC", "XLR 120/240V", T(240, 60, 120, 60), new double[] { 5, 5, 10, 10 }),
      R(SupportedHWConfigs.USMC_XLR_400HZ, "USMC", "XLR 400Hz", T(200, 400), new double[] { 5, 10, 15, 30 }),
      R(SupportedHWConfigs.SinglePhaseLoadbank_1M_DualVolt_USMC, "USMC", "1MW Dual Volt", T(480, 60, 240, 60), KW1M_DPS, switches: ValueComesFrom.AS),
      R(SupportedHWConfigs.USMC_1M_UsesDPS, "USMC", "1MW DPS", T(480, 60), KW1M_DPS, switches: ValueComesFrom.AS),
      R(SupportedHWConfigs.ECUGateway, VX, "ECU Gateway", T(480, 60, 240, 60), new double[] { 25, 50, 100, 200 }, switches: ValueComesFrom.AS, tap: ValueComesFrom.GetSetTapPosition),
      R(SupportedHWConfigs.LOAD_BANK_100KVA_100PF_LC20, VX, "100kVA 1.0PF LC20", T(480, 60), KW100, features: SENS),
      R(SupportedHWConfigs.DALLATIA_UPS_HEC_PSC3, "Dallatia", "UPS HEC PSC3", T(400, 50), new double[] { 25, 25, 50, 100, 100 }),
      R(SupportedHWConfigs.TORRETEC_MAYFAIR, "Torretec", "Mayfair", T(415, 50), new double[] { 10, 20, 20, 50, 100 }),
      R(SupportedHWConfigs.LOAD_BANK_660KVA_80_PF, VX, "660kVA 0.8PF", T(480, 60), new double[] { 33, 66, 66, 132, 231 }, new double[] { 24.75, 49.5, 49.5, 99, 173.25 }),
      R(SupportedHWConfigs.LOAD_BANK_660KVA_100_PF, VX, "660kVA 1.0PF", T(480, 60), new double[] { 41.25, 82.5, 82.5, 165, 288.75 }),
      R(SupportedHWConfigs.EUROLAB_LIQUID_COOLED_60_400, "Eurolab", "Liquid Cooled 60Hz 400V", T(400, 60), KW1000, features: LIQ, intelliTune: true),
      R(SupportedHWConfigs.ANY_LIQUID_COOLED, VX, "Any Liquid Cooled", T(480, 60), KW720, features: LIQ, intelliTune: true, listed: false),
      R(SupportedHWConfigs.RT1024G_SUBMODEL_BASIC, VX, "RT1024G Basic", T(600, 60), new double[] { 100, 100, 100, 300, 300, 300, 600, 600, 600 }, opVolts: ValueComesFrom.Config),
      R(SupportedHWConfigs.DPSVelterexSEL, VX, "DPS SEL", T(480, 60), KW500, features: SENS, intelliTune: true),
      R(SupportedHWConfigs.DPSJalrorelSEL, "Jalrorel", "DPS SEL", T(480, 60), KW500, features: SENS, intelliTune: true),
      R(SupportedHWConfigs.OhmsMeter, VX, "Ohms Meter", T(480, 60), null, tap: ValueComesFrom.None),
      R(SupportedHWConfigs.OhmsSensor, VX, "Ohms Sensor", T(480, 60), null, tap: ValueComesFrom.None),
      R(SupportedHWConfigs.AlvadexElectroLoadbank, "Alvadex", "Electro Loadbank", T(480, 60), new double[] { 10, 20, 20, 50, 50, 100 }),
      R(SupportedHWConfigs.LiquidCooledClosedLoop, VX, "Liquid Cooled Closed Loop", T(480, 60), KW720, features: LIQ, intelliTune: true),
      R(SupportedHWConfigs.LiquidCooledOpenLoop, VX, "Liquid Cooled Open Loop", T(480, 60), KW720, features: LIQ, intelliTune: true),
      R(SupportedHWConfigs.LiquidCooledFlushing, VX, "Liquid Cooled Flushing", T(480, 60), KW720, features: LIQ, intelliTune: true),
      R(SupportedHWConfigs.LPH100, VX, "LPH100", T(480, 60, 240, 60), KW100, switches: ValueComesFrom.Payload, tap: ValueComesFrom.UserSupplied),
    };
    #endregion

    private static Row FindRow(SupportedHWConfigs hw)
    {
      foreach (Row r in Table) if (r.HW == hw) return r;
      return Table[0];
    }

    private static bool lvCanOverride = false, mvCanOverride = false;
    private static Dictionary<int, aHardwareConfig> defined;
    private static readonly object lockDefined = new object();

    /// <summary>Full model table with both overrides on, kept at start.</summary>
    public static DataTable _MaxConfigsDefined;

    static aHardwareConfig()
    {
      RefreshDefinedConfigs();
    }

    /// <summary>Does nothing; calling it runs the static constructor.</summary>
    public static void ForceStaticConstructor() { }

    /// <summary>Whether low-voltage (up to 1000 V) and medium-voltage units may take their switch values from storage.</summary>
    public static void SetOverrideSwitchValues(bool lvCanOverrideSwitchValues, bool mvCanOverrideSwitchValues)
    {
      lvCanOverride = lvCanOverrideSwitchValues;
      mvCanOverride = mvCanOverrideSwitchValues;
    }

    /// <summary>Builds every model's config from the table and the override settings.</summary>
    public static void RefreshDefinedConfigs()
    {
      Dictionary<int, aHardwareConfig> d = new Dictionary<int, aHardwareConfig>();
      foreach (Row r in Table)
      {
        bool mv = r.Taps.Any(t => t[0] > 1000);
        d[(int)r.HW] = new aHardwareConfig(r, mv ? mvCanOverride : lvCanOverride);
      }
      lock (lockDefined) { defined = d; }
    }

    private static Dictionary<int, aHardwareConfig> Defined
    {
      get { lock (lockDefined) { return defined; } }
    }

    /// <summary>The config of a model number; the invalid config for -1 or an unknown number.</summary>
    public static aHardwareConfig GetAConfigFromModelIndex(int model)
    {
      aHardwareConfig c;
      if (Defined.TryGetValue(model, out c)) return c;
      return Defined[(int)SupportedHWConfigs.INVALID_CONFIG];
    }

    public static string GetNameFromModel(int model)
    {
      aHardwareConfig c;
      return Defined.TryGetValue(model, out c) ? c.Name : $"Unknown Model ({model})";
    }

    public static string GetModelNameFromSupportedHWConfigs(SupportedHWConfigs hw)
    {
      return GetNameFromModel((int)hw);
    }

    /// <summary>
    /// Listed models: columns Manufacturer, ModelName, HWConfig (SupportedHWConfigs) and, when
    /// asked, FullPreBuiltSubModels (CustomPreBuiltModel[]: a storage-backed model's default
    /// storage). The unit's own model is listed even if it is not normally.
    /// </summary>
    public static DataTable GetAllowedLoadbankModels(LoadbankModelData lmd, bool includeSubModels)
    {
      DataTable dt = new DataTable("AllowedModels");
      dt.Columns.Add("Manufacturer", typeof(string));
      dt.Columns.Add("ModelName", typeof(string));
      dt.Columns.Add("HWConfig", typeof(SupportedHWConfigs));
      if (includeSubModels) dt.Columns.Add("FullPreBuiltSubModels", typeof(CustomPreBuiltModel[]));
      int unitModel = lmd?.iModel ?? -1;
      foreach (aHardwareConfig c in Defined.Values.OrderBy(x => (int)x.HWConfig))
      {
        if (!c.row.Listed && (int)c.HWConfig != unitModel) continue;
        DataRow dr = dt.NewRow();
        dr["Manufacturer"] = c.Manufacturer;
        dr["ModelName"] = c.Name;
        dr["HWConfig"] = c.HWConfig;
        if (includeSubModels)
        {
          CustomPreBuiltModel[] subs = new CustomPreBuiltModel[0];
          if (c.SwitchValuesComesFrom == ValueComesFrom.AS)
          {
            subs = new[] { new CustomPreBuiltModel(c.HWConfig, c.tnsDefaultType, (PowerMeterTypeEnum)0, 0) };
          }
          dr["FullPreBuiltSubModels"] = subs;
        }
        dt.Rows.Add(dr);
      }
      return dt;
    }

    /// <summary>Every listed model with its sub-models.</summary>
    public static DataTable GetAllowedModelsAndSubModels()
    {
      return GetAllowedLoadbankModels(null, true);
    }

    /// <summary>Config of the unit's model has the feature.</summary>
    public static bool CanUseThisFeature(LoadbankModelData lmd, FeatureEnum feature)
    {
      if (lmd == null) return false;
      return (GetAConfigFromModelIndex(lmd.iModel).Features & feature) == feature;
    }

    public static bool ModelHasASensorConfig(SupportedHWConfigs hw)
    {
      return (GetAConfigFromModelIndex((int)hw).Features & FeatureEnum.PeripheralConfig) != 0;
    }

    /// <summary>True when the model runs at the operating volts its config reports.</summary>
    public static bool ModelUsesOperatingVoltage(int model)
    {
      return GetAConfigFromModelIndex(model).OperatingVoltageComesFrom == ValueComesFrom.Config;
    }

    public static bool ModelIsALiquidCoolThatShouldHaveGauges(int model)
    {
      return (GetAConfigFromModelIndex(model).Features & FeatureEnum.Gauges) != 0;
    }

    /// <summary>Names of the TEnum flags set in value, then any unnamed bits, joined by separator.</summary>
    public static string ValueToEnumString<TEnum>(uint value, string separator) where TEnum : struct, Enum
    {
      List<string> parts = new List<string>();
      uint named = 0;
      foreach (TEnum e in Enum.GetValues(typeof(TEnum)))
      {
        uint bits = Convert.ToUInt32(e);
        if (bits != 0 && (value & bits) == bits)
        {
          parts.Add(e.ToString());
          named |= bits;
        }
      }
      for (int i = 0; i < 32; i++)
      {
        uint bit = 1u << i;
        if ((value & bit) != 0 && (named & bit) == 0) parts.Add($"Bit{i}");
      }
      return string.Join(separator, parts);
    }

    /// <summary>
    /// A version from text such as "1.2.3.4" or a build date "2023-05-01"; null when it has
    /// fewer than two numbers.
    /// </summary>
    public static Version ToVersion(string text)
    {
      if (string.IsNullOrWhiteSpace(text)) return null;
      string[] nums = System.Text.RegularExpressions.Regex.Match(text, @"\d+(\.\d+){0,3}").Value.Split('.');
      if (nums.Length < 2) return null;
      int[] n = new int[nums.Length];
      for (int i = 0; i < nums.Length; i++)
      {
        if (!int.TryParse(nums[i], out n[i])) return null;
      }
      switch (n.Length)
      {
        case 2: return new Version(n[0], n[1]);
        case 3: return new Version(n[0], n[1], n[2]);
        default: return new Version(n[0], n[1], n[2], n[3]);
      }
    }

    /// <summary>Configs are the same model.</summary>
    public static IEqualityComparer<aHardwareConfig> GetConfigENUMCompare()
    {
      return new ConfigENUMCompare();
    }

    /// <summary>Configs are the same model with the same name and step values.</summary>
    public static IEqualityComparer<aHardwareConfig> GetConfigGenericUnitCompare()
    {
      return new ConfigGenericUnitCompare();
    }

    private class ConfigENUMCompare : IEqualityComparer<aHardwareConfig>
    {
      public bool Equals(aHardwareConfig x, aHardwareConfig y)
      {
        if (x == null || y == null) return x == y;
        return x.HWConfig == y.HWConfig;
      }
      public int GetHashCode(aHardwareConfig obj) { return obj == null ? 0 : (int)obj.HWConfig; }
    }

    private class ConfigGenericUnitCompare : IEqualityComparer<aHardwareConfig>
    {
      public bool Equals(aHardwareConfig x, aHardwareConfig y)
      {
        if (x == null || y == null) return x == y;
        return x.HWConfig == y.HWConfig && x.Name == y.Name && x.row.Taps.Length == y.row.Taps.Length
          && x.row.KW.SequenceEqual(y.row.KW) && x.row.KVAR.SequenceEqual(y.row.KVAR);
      }
      public int GetHashCode(aHardwareConfig obj) { return obj == null ? 0 : ((int)obj.HWConfig ^ (obj.Name ?? "").GetHashCode()); }
    }

    /// <summary>A new storage holding this model's name and table taps (a new copy on every read).</summary>
    public TapAndNameStorage tnsDefaultType
    {
      get
      {
        double[][] t = row.Taps;
        double[] kw = row.KW.Length > 0 ? row.KW : row.KVAR;
        bool kvarOnly = row.KW.Length == 0 && row.KVAR.Length > 0;
        if (t.Length >= 2)
        {
          return kvarOnly
            ? TapAndNameStorage.Create_DoubleKVARTapAndNameStorage(Name, HWConfig, t[0][0], t[0][1], kw, t[1][0], t[1][1], kw)
            : TapAndNameStorage.Create_DoubleKWTapAndNameStorage(Name, HWConfig, t[0][0], t[0][1], kw, t[1][0], t[1][1], kw);
        }
        return kvarOnly
          ? TapAndNameStorage.Create_SingleKVARTapAndNameStorage(Name, HWConfig, t[0][0], t[0][1], kw)
          : TapAndNameStorage.Create_SingleKWTapAndNameStorage(Name, HWConfig, t[0][0], t[0][1], kw);
      }
    }

    #region Capacity
    /// <summary>Each step of a tap at the tap's volts and Hz; empty for a bad tap.</summary>
    public PowerTriangle[] GetTapPositionPowerValuesBase(int tap)
    {
      if (tap < 0 || tap >= row.Taps.Length) return new PowerTriangle[0];
      double v = row.Taps[tap][0], hz = row.Taps[tap][1];
      int n = Math.Max(row.KW.Length, row.KVAR.Length);
      PowerTriangle[] ret = new PowerTriangle[n];
      for (int i = 0; i < n; i++)
      {
        double kw = i < row.KW.Length ? row.KW[i] : 0, kvar = i < row.KVAR.Length ? row.KVAR[i] : 0;
        ret[i] = PowerTriangle.CreateFromWAndVAR(v, hz, kw * 1000, kvar * 1000);
      }
      return ret;
    }

    /// <summary>
    /// Steps of a tap; a step disabled by the user, or by low flow unless ignoreLowFlow, is zero
    /// (index i stays step i).
    /// </summary>
    public PowerTriangle[] GetTapPositionPowerValues(int tap, SwitchEnableStates[] switchEnableStates = null, bool ignoreLowFlow = true)
    {
      PowerTriangle[] steps = GetTapPositionPowerValuesBase(tap);
      for (int i = 0; switchEnableStates != null && i < steps.Length && i < switchEnableStates.Length; i++)
      {
        if (switchEnableStates[i] is SwitchEnableStates s && (s.UserDisabled || (s.LowFlowDisabled && !ignoreLowFlow)))
        {
          steps[i] = PowerTriangle.CreateFromWAndVAR(steps[i].SystemVolts, steps[i].Frequency, 0, 0);
        }
      }
      return steps;
    }

    private PowerTriangle Sum(int tap, PowerTriangle[] steps)
    {
      int t = (tap >= 0 && tap < row.Taps.Length) ? tap : 0;
      PowerTriangle ret = new PowerTriangle(0, 0, row.Taps[t][0], row.Taps[t][1]);
      foreach (PowerTriangle s in steps) ret += s;
      return ret;
    }

    /// <summary>All steps of a tap together; a bad tap gives no load at tap 0's volts.</summary>
    public PowerTriangle GetComputedTapPositionCapacityBase(int tap)
    {
      return Sum(tap, GetTapPositionPowerValuesBase(tap));
    }

    /// <summary>All enabled steps of a tap together.</summary>
    public PowerTriangle GetComputedTapPositionCapacity(int tap, SwitchEnableStates[] switchEnableStates, bool ignoreLowFlow)
    {
      return Sum(tap, GetTapPositionPowerValues(tap, switchEnableStates, ignoreLowFlow));
    }

    /// <summary>
    /// Capacity of a tap at volts (NaN keeps the tap's), with watts held to kwLimit kW when it
    /// is not 0.
    /// </summary>
    public PowerTriangle WhatCapacityCanIMake(int tap, double volts, SwitchEnableStates[] switchEnableStates, bool ignoreLowFlow, ushort kwLimit)
    {
      PowerTriangle cap = GetComputedTapPositionCapacity(tap, switchEnableStates, ignoreLowFlow).DerateValues(volts);
      double w = (kwLimit != 0) ? Math.Min(cap.W, kwLimit * 1000.0) : cap.W;
      return PowerTriangle.CreateFromWAndVAR(cap.SystemVolts, cap.Frequency, w, cap.VAR);
    }

    /// <summary>
    /// Load of the steps switched on in an IO word (step i is bit 4+i), at volts (NaN keeps the
    /// tap's).
    /// </summary>
    public PowerTriangle GetPowerValuesFromIO(int tap, uint io, double volts, SwitchEnableStates[] switchEnableStates, bool ignoreLowFlow)
    {
      PowerTriangle[] steps = GetTapPositionPowerValues(tap, switchEnableStates, ignoreLowFlow);
      List<PowerTriangle> on = new List<PowerTriangle>();
      for (int i = 0; i < steps.Length && i < 28; i++)
      {
        if ((io & (1u << (4 + i))) != 0) on.Add(steps[i]);
      }
      return Sum(tap, on.ToArray()).DerateValues(volts);
    }
    #endregion
  }
}
