namespace RxMS.Loadbank
{
  /// <summary>
  /// How far a record read from a device parsed.
  /// </summary>
  public enum ValidParseEnum
  {
    NotChecked = 0,
    Invalid = 1,
    /// <summary>Parsed in full.</summary>
    Valid = 2,
    True = Valid,
    Success = Valid,
    Full = Valid,
    YES = Valid,
    /// <summary>Filled from a payload or log only, not read from the unit.</summary>
    PayloadOnly = 3,
  }

  /// <summary>
  /// Result of a request to a unit; 0 is success, negative values are failures.
  /// </summary>
  public enum ResultStatus : int
  {
    NoErrorsFound = 0,
    NoError = NoErrorsFound,
    SUCCESS = NoErrorsFound,
    UnknownError_Negative10 = -10,
    OperationCancelled = -100,
  }

  /// <summary>
  /// Controller board of a unit; picks the bundled firmware it is compared with.
  /// </summary>
  public enum BoardRevision
  {
    BoardRevisionUnknown1 = 0,
    RT1020 = 1,
    RT1020_CAN = 2,
    RT1024 = 3,
    RT1024_CAN = 4,
    RT1024_G = 5,
    Emulator = 6,
    UnsupportedBoard = 255,
  }

  /// <summary>
  /// Power meter fitted to a unit (LoadbankConfig.MeterChoice).
  /// </summary>
  public enum PowerMeterTypeEnum : int
  {
    INVALID = -1,
    aNotUsed = 0,
    None = aNotUsed,
    LPM_TIPPLER_SHUNT = 1,
  }

  /// <summary>
  /// Baud rate of a unit's serial port (LoadbankConfig.UARTBaud).
  /// </summary>
  public enum UARTBaudRateEnum : int
  {
    INVALID = -1,
    Auto = 0,
    UART_2400_BAUD = 2400,
  }

  /// <summary>
  /// Stop bits of a unit's serial port (LoadbankConfig.UARTStopBits).
  /// </summary>
  public enum UARTStopBitsEnum : int
  {
    INVALID = -1,
    None = 0,
    STOP_BIT_ONE = 1,
  }

  /// <summary>
  /// What a load bank sensor slot measures.
  /// </summary>
  public enum SupportedSensorType
  {
    NotConfigured = 0,
    FlowRateStandard = 1,
    TankPressure = 2,
    Temperature = 3,
  }

  /// <summary>
  /// Kind of LoadbankEventArgs a connection raises.
  /// </summary>
  public enum LoadbankNotifyEventType
  {
    StatusChanged,
    TransactionInterrupted,
    ReadComplete,
  }

  /// <summary>
  /// Layout of a unit's switch/name storage. The Type* names are the same layouts as drawn:
  /// the single-tap layouts, then the two-tap layouts.
  /// </summary>
  public enum ArbitraryStorageTypeEnum
  {
    DoubleTap_KW = 1,
    SingleTap_KW = 2,
    SingleTap_KVAR = 3,
    DoubleTap_KVAR = 4,
    ResolutionDoubleTap_KW = 5,
    SingleTap_Labels = 6,
    DoubleTap_Labels__KW = 7,
    DoubleTap_Labels__KVAR = 8,

    TypeSingleTapWPairs = SingleTap_KW,
    TypeSingleTapWPairs_AndElapsedTime = SingleTap_KVAR,
    TypeSingleTapWPairs_AndECUGateway = SingleTap_Labels,
    TypeDoubleTapWPairs = DoubleTap_KW,
    TypeDoubleTapWPairs_AndElapsedTime = DoubleTap_KVAR,
    TypeDoubleTapWPairs_AndECUGateway = ResolutionDoubleTap_KW,
    TypeTripleTapWPairs = DoubleTap_Labels__KW,
    TypeTripleTapWPairs_AndECUGateway = DoubleTap_Labels__KVAR,
  }

  /// <summary>
  /// Which tap range of a two-range layout is kept in the storage bytes.
  /// </summary>
  public enum ValueStorageFormatEnum
  {
    RangeAInStoredInBytes = 0,
    RangeBInStoredInBytes = 1,
  }

  /// <summary>
  /// Phase pair an ohm meter measures (carried in its IO word).
  /// </summary>
  public enum ThreePhaseTestPosition : uint
  {
    Off = 0,
    AB = 1,
    BC = 2,
    CA = 3,
  }

  /// <summary>
  /// Names of the ohm-meter test positions.
  /// </summary>
  public static class ThreePhaseTest
  {
    /// <summary>Display name of a test position.</summary>
    public static string GetTestPositionName(ThreePhaseTestPosition position)
    {
      switch (position)
      {
        case ThreePhaseTestPosition.Off: return "Off";
        case ThreePhaseTestPosition.AB: return "A-B";
        case ThreePhaseTestPosition.BC: return "B-C";
        case ThreePhaseTestPosition.CA: return "C-A";
        default: return "Unknown (" + (uint)position + ")";
      }
    }
  }
}
