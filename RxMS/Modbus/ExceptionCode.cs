namespace RxMS.Modbus
{
  /// <summary>
  /// Modbus exception codes, with their numbers from the Modbus application protocol.
  /// </summary>
  public enum ExceptionCode : byte
  {
    IllegalFunction = 1,
    IllegalDataAddress = 2,
    IllegalDataValue = 3,
    SlaveDeviceFailure = 4,
    Acknowledge = 5,
  }
}
