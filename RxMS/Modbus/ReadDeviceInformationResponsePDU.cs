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

    /// <summary>
    /// The answer's data after the function code: MEI type 14, read code 1, conformity 1, no
    /// more to follow, then each object as id, length and ASCII text.
    /// </summary>
    public byte[] ToResponseData()
    {
      var ret = new System.Collections.Generic.List<byte> { 0x0E, 1, 1, 0, 0, (byte)aryDeviceInfoObjects.Length };
      foreach (DeviceInfoObject o in aryDeviceInfoObjects)
      {
        byte[] text = System.Text.Encoding.ASCII.GetBytes(o.Value);
        ret.Add((byte)o.ObjectID);
        ret.Add((byte)text.Length);
        ret.AddRange(text);
      }
      return ret.ToArray();
    }
  }
}
