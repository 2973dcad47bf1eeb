using System;

namespace RxMS.Loadbank
{
  /// <summary>
  /// Sensor units and conversions, and the pre-built sensor configurations of the liquid-cooled
  /// models ("LC20", "LC20_720KW", "LC35"), found by model name or by model.
  /// </summary>
  public abstract class abaseSensorStruct
  {
    /// <summary>Unit text of a sensor type, in the unit's own units or in SI.</summary>
    public static string Unit4Type(SupportedSensorType type, bool useSIUnits = false)
    {
      switch (type)
      {
        case SupportedSensorType.Temperature: return useSIUnits ? "°C" : "°F";
        case SupportedSensorType.TankPressure: return useSIUnits ? "kPa" : "PSI";
        case SupportedSensorType.FlowRateStandard: return useSIUnits ? "L/min" : "GPM";
        default: return "";
      }
    }

    internal static double ToSI(SupportedSensorType type, double value)
    {
      switch (type)
      {
        case SupportedSensorType.Temperature: return (value - 32.0) * 5.0 / 9.0;
        case SupportedSensorType.TankPressure: return value * 6.894757;
        case SupportedSensorType.FlowRateStandard: return value * 3.785411784;
        default: return value;
      }
    }

    /// <summary>A configuration that passes TestMatches with every slot empty.</summary>
    public static LoadbankSensorConfig BlankConfig()
    {
      return new LoadbankSensorConfig { Test = LoadbankSensorConfig.TestPattern, ValidParse = ValidParseEnum.Valid };
    }

    /// <summary>
    /// The pre-built configuration for a model name, or for the model when the name is not one;
    /// a blank configuration when neither has one.
    /// </summary>
    public static LoadbankSensorConfig GetPreBuiltSensorConfig(SupportedHWConfigs model, string name)
    {
      LoadbankSensorConfig ret = BlankConfig();
      Slot[] slots = Find(model, name);
      for (int i = 0; i < slots.Length; i++)
      {
        Slot s = slots[i];
        ret.Sensors[i] = new LoadbankSensorConfigItem
        {
          SensorType = s.Type,
          safety = 1,
          RangeLow = s.RangeLow,
          RangeHigh = s.RangeHigh,
          AlarmLow = s.AlarmLow,
          AlarmHigh = s.AlarmHigh,
        };
      }
      return ret;
    }

    /// <summary>Slot names of the pre-built configuration (see GetPreBuiltSensorConfig).</summary>
    public static string[] GetSensorConfigNames(SupportedHWConfigs model, string name)
    {
      Slot[] slots = Find(model, name);
      string[] ret = new string[slots.Length];
      for (int i = 0; i < slots.Length; i++) ret[i] = slots[i].Name;
      return ret;
    }

    private class Slot
    {
      public Slot(string name, SupportedSensorType type, double rangeLow, double rangeHigh, double alarmLow, double alarmHigh)
      {
        Name = name; Type = type; RangeLow = rangeLow; RangeHigh = rangeHigh; AlarmLow = alarmLow; AlarmHigh = alarmHigh;
      }
      public readonly string Name;
      public readonly SupportedSensorType Type;
      public readonly double RangeLow, RangeHigh, AlarmLow, AlarmHigh;
    }

    private static Slot Flow(double max, double alarmLow) => new Slot("Flow", SupportedSensorType.FlowRateStandard, 0, max, alarmLow, max);
    private static Slot Pressure(string name) => new Slot(name, SupportedSensorType.TankPressure, 0, 100, 2, 60);
    private static Slot Temp(string name, double alarmHigh) => new Slot(name, SupportedSensorType.Temperature, 0, 250, 35, alarmHigh);

    // Slot order follows the dialog's gauge layout: flow, tank(s) (pressure, temperature), inlet, outlet.
    private static readonly Slot[] LC20 =
    {
      Flow(100, 20), Pressure("Tank1 Pressure"), Temp("Tank1 Temp", 180), Pressure("Tank2 Pressure"), Temp("Tank2 Temp", 180),
      Temp("Inlet Temp", 140), Temp("Outlet Temp", 200),
    };
    private static readonly Slot[] LC20_720KW =
    {
      Flow(200, 40), Pressure("Tank1 Pressure"), Temp("Tank1 Temp", 180), Pressure("Tank2 Pressure"), Temp("Tank2 Temp", 180),
      Temp("Inlet Temp", 140), Temp("Outlet Temp", 200),
    };
    private static readonly Slot[] LC35 =
    {
      Flow(100, 20), Pressure("Tank1 Pressure"), Temp("Tank1 Temp", 180), Temp("Inlet Temp", 140), Temp("Outlet Temp", 200),
    };

    private static Slot[] Find(SupportedHWConfigs model, string name)
    {
      switch ((name ?? "").Trim().ToUpperInvariant())
      {
        case "LC20": return LC20;
        case "LC20_720KW": return LC20_720KW;
        case "LC35": return LC35;
      }
      if (model == SupportedHWConfigs.LC20) return LC20;
      if (model == SupportedHWConfigs.LC35) return LC35;
      return new Slot[0];
    }
  }
}
