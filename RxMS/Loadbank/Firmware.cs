using System;

namespace RxMS.Loadbank
{
    /// <summary>Firmware image files for the load bank boards.</summary>
    public static class Firmware
    {
        /// <summary>The file name of the bundled firmware for a board.</summary>
        public static string DefaultFirmwareName(BoardRevision whatboard)
        {
            throw new NotImplementedException();
        }

        /// <summary>Reads the version information from a firmware image file.</summary>
        public static FirmwareInfo GetInfoForFirmware(string strFullFilename)
        {
            throw new NotImplementedException();
        }
    }
}
