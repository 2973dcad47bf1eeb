namespace RxMS.Modbus
{
  /// <summary>
  /// Modbus exception codes, with their numbers from the Modbus application protocol.
  /// </summary>
  public enum ExceptionCode : byte
  {
    IllegalDataAddress = 2,
    Acknowledge = 5,
  }
}
