using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace RxMS.Loadbank
{
    /// <summary>Firmware image files for the load bank boards.</summary>
    public static class Firmware
    {
        /// <summary>The file name of the bundled firmware for a board.</summary>
        public static string DefaultFirmwareName(BoardRevision whatboard)
        {
            switch (whatboard)
            {
                case BoardRevision.RT1024:
                case BoardRevision.RT1024_CAN:
                    return "Loadbank_RT1024.bin";
                case BoardRevision.RT1024_G:
                    return "Gateway_RT1024.bin";
                default:
                    return "Loadbank_K64.bin";
            }
        }

        /// <summary>
        /// The build string an image carries as text: its version and build date, as a unit
        /// reports them (e.g. "1.1.23 Mar 31 2026 15:14:22"); empty when none is found.
        /// </summary>
        public static FirmwareInfo GetInfoForFirmware(string strFullFilename)
        {
            string text = Encoding.GetEncoding("iso-8859-1").GetString(File.ReadAllBytes(strFullFilename));
            Match m = Regex.Match(text, @"\d+\.\d+\.\d+\w* [A-Z][a-z]{2} [ \d]\d \d{4}( \d\d:\d\d:\d\d)?");
            return new FirmwareInfo { FileName = strFullFilename, BuildDate = m.Value };
        }
    }
}
