using System.IO;

namespace RxMS.Loadbank
{
  /// <summary>
  /// A firmware image file and the build it holds.
  /// </summary>
  public class FirmwareInfo
  {
    /// <summary>Full path of the firmware file.</summary>
    public string FileName { get; set; } = "";

    /// <summary>Version/build string stored in the image.</summary>
    public string BuildDate { get; set; } = "";

    public override string ToString()
    {
      return Path.GetFileName(FileName ?? "") + " [" + BuildDate + "]";
    }
  }
}
