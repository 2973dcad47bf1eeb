using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace LoadBankUI
{
    /// <summary>One beacon from a temperature probe.</summary>
    public class UDPTDBeaconEventArgs : EventArgs
    {
        public uint ProbeID;
        public IPAddress IP;
        public double Temperature;
        public DateTime Timestamp;
    }

    /// <summary>Keeps the last beacon of each temperature probe heard on the network.</summary>
    public static class UDPLBNetworkScan
    {
        private static readonly Dictionary<uint, UDPTDBeaconEventArgs> dicBeacons = new Dictionary<uint, UDPTDBeaconEventArgs>();

        /// <summary>The last beacon of every probe heard, by probe ID.</summary>
        public static UDPTDBeaconEventArgs[] ReportAllTHBeacons()
        {
            lock (dicBeacons)
            {
                return dicBeacons.Values.OrderBy(b => b.ProbeID).ToArray();
            }
        }
    }
}
