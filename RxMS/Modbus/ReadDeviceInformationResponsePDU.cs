namespace RxMS.Modbus
{
  /// <summary>
  /// One object of a Read Device Identification answer (function 43, MEI type 14).
  /// </summary>
  public class DeviceInfoObject
  {
    /// <summary>
    /// Object ids of the basic identification, numbered as in the Modbus protocol.
    /// </summary>
    public enum ObjectIDEnum : byte
    {
      VendorName = 0x00,
      ProductCode = 0x01,
      MajorMinorRevision = 0x02,
    }

    public ObjectIDEnum ObjectID = ObjectIDEnum.VendorName;
    public string Value = "";
  }

  /// <summary>
  /// A Read Device Identification answer: the objects it carried.
  /// </summary>
  public class ReadDeviceInformationResponsePDU
  {
    public DeviceInfoObject[] aryDeviceInfoObjects = new DeviceInfoObject[0];
  }
}
