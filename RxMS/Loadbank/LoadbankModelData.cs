using System;
using System.Text;

namespace RxMS.Loadbank
{
  /// <summary>
  /// Identity of a unit as it reports it: model, serial number, MAC, firmware and board.
  /// </summary>
  public class LoadbankModelData
  {
    public byte[] ToBytes() => LoadbankProtocol.ToBytes(w => LoadbankProtocol.Write(w, this));
    public static LoadbankModelData FromBytes(byte[] bytes)
    {
      LoadbankModelData m = LoadbankProtocol.FromBytes(bytes, r => LoadbankProtocol.Read(r, new LoadbankModelData()));
      m.oVersion.ParseVersion(m.Version);
      return m;
    }

    public ValidParseEnum ValidParse { get; set; } = ValidParseEnum.NotChecked;

    /// <summary>Model number (a SupportedHWConfigs value); -1 when no model is known.</summary>
    public int iModel { get; set; } = -1;

    public string SerialNumber { get; set; } = "";

    /// <summary>MAC as 12 upper-case hex digits, no separators; "" when unknown.</summary>
    public string MAC { get; private set; } = "";

    /// <summary>Firmware version string.</summary>
    public string Version { get; set; } = "";

    /// <summary>Parsed firmware version; call ParseVersion after setting Version.</summary>
    public RxVersion oVersion { get; } = new RxVersion();

    /// <summary>Controller board the unit runs on.</summary>
    public BoardRevision _BoardGeneration { get; set; } = BoardRevision.BoardRevisionUnknown1;

    public BoardRevision TheBoardGeneration => _BoardGeneration;

    public string BoardGenerationString => _BoardGeneration.ToString();

    public bool isGateway { get; set; }
    public bool isECUOnGateway { get; set; }
    /// <summary>Load is commanded with SetLoadPower together with the IO word.</summary>
    public bool UseSetPowerWithSetIO { get; set; }
    public bool supportsCANBusPortConfig { get; set; }
    public bool supportsPagingCommand { get; set; }

    public bool isOhmsMeter => iModel == (int)SupportedHWConfigs.OhmsMeter || iModel == (int)SupportedHWConfigs.OhmsSensor;

    public bool isEmulator => _BoardGeneration == BoardRevision.Emulator;

    public bool isSimulator => oVersion.isSimulator;

    /// <summary>Whether this model and firmware offer a feature.</summary>
    public bool supportsFeature(aHardwareConfig.FeatureEnum feature)
    {
      return aHardwareConfig.CanUseThisFeature(this, feature);
    }

    /// <summary>Sets MAC from the 6 bytes at offset; fewer bytes leave it "".</summary>
    public void SetMAC(byte[] bytes, int offset)
    {
      if (bytes == null || offset < 0 || bytes.Length < offset + 6)
      {
        MAC = "";
        return;
      }
      StringBuilder sb = new StringBuilder(12);
      for (int i = 0; i < 6; i++) sb.Append(bytes[offset + i].ToString("X2"));
      MAC = sb.ToString();
    }
  }
}
