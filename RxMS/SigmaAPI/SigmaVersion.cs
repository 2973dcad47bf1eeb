using System;

namespace Velterex.SigmaAPI
{
  /// <summary>
  /// Version data of a Sigma gateway: its software version and the version of its Modbus map.
  /// </summary>
  public class SigmaVersion
  {
    public int ModbusMapVersion = 0;
    public Version vGatewaySoftwareVersion = new Version(0, 0);
    public string strVendorID = "";

    /// <summary>
    /// The locate (page) command is in the map from version 3 on.
    /// </summary>
    public bool supportsPaging { get { return ModbusMapVersion >= 3; } }
  }
}
