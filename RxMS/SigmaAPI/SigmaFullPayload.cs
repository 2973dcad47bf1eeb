using System;
using RxMS.Loadbank;

namespace Velterex.SigmaAPI
{
  /// <summary>
  /// One read of a Sigma gateway's power block: the whole system (global), or one of its load
  /// banks (child). Power in W and VAR, VARl inductive and VARc capacitive.
  /// </summary>
  public class SigmaFullPayload
  {
    public ValidParseEnum ValidParse = ValidParseEnum.Invalid;
    public string Model = "";
    public string MACColons = "";
    public int LoadbankCount = 0;
    public int SensorCount = 0;
    public SigmaAlarmFlags Alarms = 0;
    public SigmaStatusFlags Status = 0;

    public double AverageVoltage = double.NaN, AverageCurrent = double.NaN;
    public double VoltsAB = double.NaN, VoltsBC = double.NaN, VoltsCA = double.NaN;
    public double CurrentA = double.NaN, CurrentB = double.NaN, CurrentC = double.NaN;
    public double TotalWatts = double.NaN, TotalVAR = double.NaN, TotalVA = double.NaN;
    public double TotalPowerFactor = double.NaN, Frequency = double.NaN;

    public double OperatingVolts = 0, NominalVolts = 0, NominalFrequency = 0;
    public double AvailableWatts = 0, AvailableVARl = 0, AvailableVARc = 0;
    public double MinimumStepWatts = 0, MinimumStepVARl = 0, MinimumStepVARc = 0;

    public double KW { get { return TotalWatts / 1000.0; } }
    public double KVAR { get { return TotalVAR / 1000.0; } }

    /// <summary>
    /// Smallest reactive step, taken as the inductive one (positive VAR).
    /// </summary>
    public double MinimumStepVAR { get { return MinimumStepVARl; } }

    public string AlarmsBinary { get { return Convert.ToString((long)Alarms, 2).PadLeft(16, '0'); } }

    public bool isAlarmsOrFaulted { get { return Alarms != 0 || StatusCheck(SigmaStatusFlags.Faulted); } }

    public bool StatusCheck(SigmaStatusFlags flag)
    {
      return (Status & flag) == flag;
    }

    /// <summary>
    /// Text of the payload, one value per line, for the gateway box or a child's box.
    /// </summary>
    public string eToString(bool isChild)
    {
      string[] lines = new string[]
      {
        (isChild ? "Loadbank: " : "Gateway: ") + Model + " [" + MACColons + "]",
        isChild ? $"Parse: {ValidParse}" : $"Parse: {ValidParse}, Loadbanks: {LoadbankCount}, Sensors: {SensorCount}",
        $"Volts: {AverageVoltage:0.0} ({VoltsAB:0.0} / {VoltsBC:0.0} / {VoltsCA:0.0})",
        $"Amps: {AverageCurrent:0.0} ({CurrentA:0.0} / {CurrentB:0.0} / {CurrentC:0.0})",
        $"Power: {KW:0.0#} kW, {KVAR:0.0#} kVAR, {TotalVA / 1000.0:0.0#} kVA, PF {TotalPowerFactor:0.00}",
        $"Frequency: {Frequency:0.0#} Hz",
        $"Operating: {OperatingVolts:0} V, Nominal: {NominalVolts:0} V {NominalFrequency:0} Hz",
        $"Available: {AvailableWatts / 1000.0:0.0#} kW, {AvailableVARl / 1000.0:0.0#} kVARl, {AvailableVARc / 1000.0:0.0#} kVARc",
        $"Min Step: {MinimumStepWatts / 1000.0:0.0#} kW, {MinimumStepVARl / 1000.0:0.0#} kVARl, {MinimumStepVARc / 1000.0:0.0#} kVARc",
        $"Alarms: {AlarmsBinary}, Status: {Status}",
      };
      return string.Join("\r\n", lines);
    }
  }
}
