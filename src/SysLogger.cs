using System;
using System.IO;

namespace LoadBankUI
{
    /// <summary>The program's own syslog: timestamped lines in SysLog\syslog.txt.</summary>
    public static class SysLogger
    {
        const string strSysLogFilename = "syslog.txt";
        private static readonly object lockFile = new object();

        /// <summary>Appends one timestamped line; never throws.</summary>
        public static void SendLocal(string strMessage)
        {
            try
            {
                string strLine = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + (strMessage ?? "").Replace("\r", " ").Replace("\n", " ");
                string strFile = Path.Combine(Nodes.GetSysLogsDirectory(), strSysLogFilename);
                lock (lockFile)
                {
                    File.AppendAllText(strFile, strLine + System.Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(DateTime.Now.ToString() + " ::: SysLogger.SendLocal() => " + ex.Message);
            }
        }

        /// <summary>A file of the SysLog folder (TheHTTPServer.GetSysLog); empty when it is absent.</summary>
        public static byte[] ReadLocal(string strFilename)
        {
            string strFile = Path.Combine(Nodes.GetSysLogsDirectory(), Path.GetFileName(strFilename));
            lock (lockFile)
            {
                return File.Exists(strFile) ? File.ReadAllBytes(strFile) : new byte[0];
            }
        }
    }
}
