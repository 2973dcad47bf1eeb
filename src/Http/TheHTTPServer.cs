/*
 * Runs a small embedded HTTP server on an HttpListener that serves the loadbank UI web pages, JSON
 * snapshots of device state, logo images and browsable log folders, and takes a few control and
 * REST commands. StartUp creates the listener on the chosen port, sets KeepGoing and hands off to
 * TaskLoop on a worker task. TaskLoop takes one request at a time and passes it to ProcessContext.
 * ProcessContext routes on the URL path and on query words, builds a body, a content type and a
 * status code, and ends each handled request with one SendData call. Folder routes resolve paths
 * through FigureOutWhat and list folders with GetHTMLDirectoryListing. Stop clears KeepGoing and
 * closes the listener, which makes the blocked GetContext throw and so ends the loop.
 */
using LoadBankUI.LiveCharts;
using RxMS.Loadbank;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace LoadBankUI.Http
{
    /// <summary>
    /// All state is static, so the process holds at most one listener at a time, and StartUp, Stop
    /// and the loop thread all share the fields below.
    /// </summary>
    public static class TheHTTPServer
    {
        #region Public Members
        /// <summary>
        /// Reports true only while the loop flag is set and a listener object exists. A failed
        /// StartUp sets KeepGoing before listener.Start throws and then drops the listener, so this
        /// reports false even though the flag stayed true.
        /// </summary>
        public static bool AmIRunning()
        {
            bool result = KeepGoing;
            result &= listener != null;
            return result;
        }

        /// <summary>
        /// Set to the local time at the start of every ProcessContext call, even for a context with
        /// no request; stays null until the first request arrives.
        /// </summary>
        public static Nullable<DateTime> LastActivity = null;

        /// <summary>
        /// Callback shape for serving a named resource as raw bytes; GetSysLog is the one field of
        /// this type.
        /// </summary>
        public delegate byte[] GetResource(string pathstr);
        #endregion
        #region Private Members
        /// <summary>
        /// Loop flag that TaskLoop checks on every pass. StartUp sets it just before the listener
        /// starts, and it is cleared by Stop or by any exception that reaches the loop's outer
        /// catch.
        /// </summary>
        public static bool KeepGoing = false;
        /// <summary>
        /// null means no server exists; StartUp builds a new listener only when this is null, and
        /// Stop sets it back to null.
        /// </summary>
        public static HttpListener listener = null;
        /// <summary>
        /// Holds the exception from the last failed StartUp attempt and is reset to null at the
        /// start of each attempt, so a caller can check it after AmIRunning reports false.
        /// </summary>
        public static Exception eeStartup = null;
        /// <summary>
        /// Supplied by the host code. The /syslog.txt route passes it the name "syslog.txt" and
        /// sends whatever bytes come back with the default text/plain type.
        /// </summary>
        public static GetResource GetSysLog = null;

        /// <summary>
        /// Port StartUp uses when the caller gives none.
        /// </summary>
        public const ushort Default_Port = 8001;

        /// <summary>
        /// Picks where 404 log lines go: Trace when the setting is on, Console otherwise. It is
        /// read from settings on each access, so a change applies to the next 404.
        /// </summary>
        public static bool OPTION_404_Sends_Trace { get { return SettingsHandler.HttpServer.SendTraceOn404; } }

        /// <summary>
        /// Port given to the latest StartUp that got as far as creating the listener. It is set
        /// before listener.Start, so it still holds that port if Start then fails.
        /// </summary>
        public static UInt16 ActivePort { get; private set; }

        #endregion
        #region Methods
        /// <summary>
        /// Being async void, this returns to the caller at the await, once the listener is started
        /// and the loop task is queued. The caller gets no task to wait on, and the exit log line
        /// runs only after TaskLoop returns. Calling it while a server is running, with KeepGoing
        /// true and a listener present, does nothing.
        /// </summary>
        public async static void StartUp(UInt16 ListenPort = Default_Port)
        {
            // On a platform without HttpListener support it logs and returns before touching any
            // field, so listener, KeepGoing and eeStartup keep their old values.
            if (!HttpListener.IsSupported)
            {
                Trace.WriteLine(DateTime.Now.ToString() + " ::: Windows XP SP2 or Server 2003 is required to use the HttpListener class.");
                return;
            }
            // A listener left behind after the loop stopped on an error (KeepGoing false, listener
            // still set) is closed here so that a fresh one is created below.
            if (!KeepGoing && listener != null)
            {
                Stop();
            }

            if (listener == null)
            {
                try
                {
                    eeStartup = null;
                    listener = new HttpListener();
                    // Add the prefixes.
                    listener.Prefixes.Add("http://*:" + ListenPort.ToString() + "/");
                    ActivePort = ListenPort;
                    // KeepGoing must be true before the loop task starts, or TaskLoop's while test
                    // would fail at once and the loop would end with the listener still open.
                    KeepGoing = true;
                    listener.Start();
                    // TaskLoop runs on a thread-pool thread and blocks in GetContext; the await
                    // completes only when that loop returns, after Stop or after an error in the
                    // loop.
                    await Task.Run(() => TaskLoop());
                    Console.WriteLine(DateTime.Now.ToString() + " ::: TheHTTPServer => Exiting");
                }
                catch (Exception ee)
                {
                    // Any failure while building or starting the listener is kept in eeStartup and
                    // the listener is dropped, so AmIRunning reports false and a later StartUp can
                    // try again from a clean state.
                    eeStartup = ee;
                    listener = null;
                }
            }
        }

        /// <summary>
        /// Does nothing when no listener exists. KeepGoing is cleared before listener.Stop, so when
        /// the blocked GetContext in TaskLoop throws, the loop's catch sees the flag already false
        /// and the while exits instead of taking another pass.
        /// </summary>
        public static void Stop()
        {
            if (listener != null)
            {
                Console.WriteLine(DateTime.Now.ToString() + " ::: TheHTTPServer => Stop()");
                KeepGoing = false;
                listener.Stop();
                listener.Close();
                listener = null;
            }
        }

        /// <summary>
        /// Serves requests one at a time on one thread: GetContext blocks until a request comes in,
        /// and the next request is not taken until ProcessContext and its SendData finish, so a
        /// slow request delays the ones behind it.
        /// </summary>
        private static void TaskLoop()
        {
            Console.WriteLine(DateTime.Now.ToString() + " ::: TheHTTPServer => Loop:Started");
            while (KeepGoing)
            {
                try
                {
                    // When the listener is null or not listening, nothing is taken and the while
                    // checks KeepGoing again.
                    if (listener?.IsListening ?? false)
                    {
                        // Blocks until a request arrives. After Stop it throws instead, and the
                        // outer catch ends the loop.
                        HttpListenerContext ctx = listener?.GetContext();
                        // Do Process
                        try
                        {
                            ProcessContext(ctx);
                        }
                        catch (Exception eP)
                        {
                            // One failed request is answered with 500; the loop goes on.
                            Console.WriteLine(DateTime.Now.ToString() + " ::: TheHTTPServer.ProcessContext()=>" + eP.ToString());
                            // An exception from this SendData call is not caught here; it goes to
                            // the outer catch, which stops the loop.
                            SendData(ctx, "text/plain", Encoding.UTF8.GetBytes("500 - error"), HttpStatusCode.InternalServerError);
                        }
                    }
                }
                catch (Exception eE)
                {
                    // Any exception outside a single request's handling, including the one
                    // GetContext throws after Stop, ends the loop by clearing KeepGoing. The
                    // listener itself is not closed here; the next StartUp call closes it before
                    // making a new one.
                    Console.WriteLine(DateTime.Now.ToString() + " ::: TheHTTPServer(" + KeepGoing.ToString() + ")=>" + eE?.ToString());
                    KeepGoing = false;
                }
            }
            Console.WriteLine(DateTime.Now.ToString() + " ::: TheHTTPServer => Loop:Ended");
        }

        /// <summary>
        /// Copies every file in the Http/Files folder two levels above the working directory into
        /// Http/Files under the working directory and overwrites files of the same name. Subfolders
        /// are not copied. Both paths are resolved against the current directory, and only the
        /// /DebugUpdate route calls this.
        /// </summary>
        public static void Debug_UpdateFiles()
        {
            // from this directory
            string srcDir = Path.GetFullPath(@"./../../Http/Files");
            // to this directory
            string tgtDir = Path.GetFullPath(@"./Http/Files");

            var dir = new DirectoryInfo(srcDir);

            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string tempPath = Path.Combine(tgtDir, file.Name);
                file.CopyTo(tempPath, true);
            }
        }

        /// <summary>
        /// Saves the icon into a memory stream so that the Icon(Stream, Size) constructor can
        /// choose the image in the icon data that best fits the requested size. The caller owns the
        /// returned icon and must dispose it.
        /// </summary>
        public static Icon GetIconSized(Icon icon, Size size)
        {
            Icon returnValue = null;
            using (MemoryStream ms = new MemoryStream())
            {
                icon.Save(ms);
                // Rewinding is needed because Save leaves the stream position at the end, and
                // reading from there would find no icon data.
                ms.Position = 0;
                returnValue = new Icon(ms, size);
            }
            return returnValue;
        }

        /// <summary>
        /// Builds the /favicon.ico body from the logo icon resource at 16 by 16 in .ico format.
        /// Both icons are disposed after their bytes are copied out. The empty array is returned
        /// only if nothing is assigned, which happens only when a step throws, and then the
        /// exception propagates instead.
        /// </summary>
        public static byte[] GetFavIcon()
        {
            byte[] baImage = new byte[0];
            using (Icon logoIcon = Properties.Resources.LogoIcon)
            using (Icon resizedIcon = GetIconSized(logoIcon, new Size(16, 16)))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    resizedIcon.Save(ms);
                    baImage = ms.ToArray();
                }
            }
            return baImage;
        }

        /// <summary>
        /// Encodes the bitmap chosen by MainForm.DetermineLogo as PNG for /logo.png and disposes
        /// the bitmap after encoding.
        /// </summary>
        public static byte[] GetLogo()
        {
            byte[] baImage = new byte[0];
            using (Bitmap bmpToDisplay = MainForm.DetermineLogo())
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    bmpToDisplay.Save(ms, ImageFormat.Png);
                    baImage = ms.ToArray();
                }
            }
            return baImage;
        }

        /// <summary>
        /// Same PNG encoding as GetLogo, using the bitmap from UITheme.GetLogoBMP, for /logoRx.png.
        /// </summary>
        public static byte[] GetLogoRx()
        {
            byte[] baImage = new byte[0];
            using (Bitmap bmpToDisplay = UITheme.GetLogoBMP())
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    bmpToDisplay.Save(ms, ImageFormat.Png);
                    baImage = ms.ToArray();
                }
            }
            return baImage;
        }

        /// <summary>
        /// Same PNG encoding for the bitmap resource this method is named after, served by the
        /// third logo route in ProcessContext.
        /// </summary>
        public static byte[] GetLogoVelterex()
        {
            byte[] baImage = new byte[0];
            using (Bitmap bmpToDisplay = Properties.Resources.VelterexPowerSolutions_1550)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    bmpToDisplay.Save(ms, ImageFormat.Png);
                    baImage = ms.ToArray();
                }
            }
            return baImage;
        }

        /// <summary>
        /// Encodes the Warning3D bitmap resource as PNG for /disconnect.png.
        /// </summary>
        public static byte[] GetDisconnectedImage()
        {
            byte[] baImage = new byte[0];
            using (Bitmap bmpToDisplay = LoadBankUI.Properties.Resources.Warning3D)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    bmpToDisplay.Save(ms, ImageFormat.Png);
                    baImage = ms.ToArray();
                }
            }
            return baImage;
        }

        /// <summary>
        /// Joins the ServerInfo block and the live chart data into one JSON object of the form
        /// {"ServerInfo": {...}, "LiveChart": chart}. The chart text from LiveChartHandler is
        /// inserted unchanged, so it must itself be a valid JSON value for the result to parse.
        /// </summary>
        public static byte[] GetChartJSON(LiveChartType ChartType = LiveChartType.GroupStack)
        {
            StringBuilder sbJSON = new StringBuilder("{");
            sbJSON.AppendLine();
            ServerInfoJSON(sbJSON);
            // The leading comma follows the ServerInfo block, which closes its brace without a
            // trailing comma.
            sbJSON.AppendFormat(", \"LiveChart\": ").AppendLine();
            string LiveChartJSON = LiveChartHandler.ChartDataToJSON(ChartType);
            sbJSON.AppendLine(LiveChartJSON);
            sbJSON.AppendLine("}");
            return Encoding.UTF8.GetBytes(sbJSON.ToString());
        }

        /// <summary>
        /// Appends a "ServerInfo" member, name and object, with no comma before it, so it must be
        /// the first member of the object being built. Callers start every member after it with a
        /// comma.
        /// </summary>
        public static void ServerInfoJSON(StringBuilder sbJSON)
        {
            DateTime dtNOW = DateTime.Now;
            // dtEPOCH has no time zone, so this counts local clock milliseconds since the epoch,
            // not UTC. At UTC+2 the value is 7,200,000 ms ahead of true UTC epoch time, and
            // TZOffset below is 7200, so a client can subtract TZOffset times 1000 to get UTC.
            ulong uDataTimestamp = (ulong)dtNOW.Subtract(dtEPOCH).TotalMilliseconds;
            // Offset of the local zone at this moment in seconds, daylight saving included,
            // written below as a whole number.
            TimeSpan tsTZOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(dtNOW);

            DateTime dtAssemblyBuildTimestamp = Program.LinkerTimeStamp;
            sbJSON.Append("\"ServerInfo\": ");
            sbJSON.AppendLine("{");
            sbJSON.AppendFormat("\"BuildCode\":\"{0}\"", dtAssemblyBuildTimestamp.ToString("o")).AppendLine();
            sbJSON.AppendFormat(",\"DataTimestampHuman\": \"{0:yyyy-MM-dd HH:mm:ss}\"", dtNOW).AppendLine();
            sbJSON.AppendFormat(",\"DataTimestamp\": {0}", uDataTimestamp).AppendLine();
            sbJSON.AppendFormat(",\"TZOffset\": {0}", (int)tsTZOffset.TotalSeconds).AppendLine();
            // Uptime is whole seconds since Program.StartupTime; the fraction is cut off by the
            // cast.
            sbJSON.AppendFormat(",\"Uptime\": {0}", (UInt32)(dtNOW - Program.StartupTime).TotalSeconds).AppendLine();
            // Trailing whitespace is removed from the assigned ID before it is written.
            sbJSON.AppendFormat(",\"ModbusAssignedID\": \"{0}\"", SettingsHandler.ModbusServer.User_AssignedID.TrimEnd()).AppendLine();
            sbJSON.AppendFormat(",\"vUI\": \"{0}\"", Program.vUI).AppendLine();
            sbJSON.AppendFormat(",\"vLoadbank_K64\": \"{0}\"", Program.vLoadbank_K64).AppendLine();
            sbJSON.AppendFormat(",\"vLoadbank_RT1024\": \"{0}\"", Program.vLoadbank_RT1024).AppendLine();
            sbJSON.AppendFormat(",\"vGateway_RT1024\": \"{0}\"", Program.vGateway_RT1024).AppendLine();
            sbJSON.AppendLine("}");

        }

        /// <summary>
        /// Builds the /data.json body. ServerInfo is always present, and each true flag adds one
        /// member in a fixed order: Loadbanks, Groups, TemperatureDevices, then ModbusSettings.
        /// This differs from the parameter order, which puts groups first. With every flag false
        /// the result is just {"ServerInfo": {...}}.
        /// </summary>
        public static byte[] GetDataJSON(
            bool includeGroups,
            bool includeLoadbanks,
            bool includeTemperatureDevices,
            bool includeModbusSettings
            )
        {
            bool includeDeviceMessages = false;



            StringBuilder sbJSON = new StringBuilder("{");
            sbJSON.AppendLine();
            #region ServerInfo
            ServerInfoJSON(sbJSON);
            #endregion ServerInfo

            #region Observers
            if (includeLoadbanks)
            {
                // Each optional member starts with ", " because ServerInfo always comes first. The
                // named helper appends the value after the colon.
                sbJSON.AppendFormat(", \"Loadbanks\": ");
                Nodes.Poller.PollerDataToJSON(sbJSON);
            }
            if (includeGroups)
            {
                sbJSON.AppendFormat(", \"Groups\": ");
                Nodes.Groups.GroupsDataToJSON(sbJSON);
            }
            #endregion Observers

            #region THDevices
            if(includeTemperatureDevices)
            {
                sbJSON.AppendFormat(", \"TemperatureDevices\": [");
                sbJSON.AppendLine();
                // A beacon whose timestamp is more than this many milliseconds older than now is
                // marked as out of contact.
                const Int32 COMM_EXPIRES_MS = 5000;
                UDPTDBeaconEventArgs[] udbeas = UDPLBNetworkScan.ReportAllTHBeacons();
                bool need_Comma = false;
                // Each beacon becomes one JSON object. need_Comma puts the separator before every
                // object except the first, so an empty beacon list gives an empty array.
                foreach (UDPTDBeaconEventArgs u in udbeas)
                {
                    if (need_Comma)
                    {
                        sbJSON.Append(", ");
                    }
                    sbJSON.Append("{");
                    // The serial number is the probe ID with a TD prefix, so ProbeID 12 gives
                    // "TD12".
                    sbJSON.AppendFormat("\"SerialNumber\": \"TD{0}\"", u.ProbeID);
                    sbJSON.AppendFormat(", \"ProbeID\": {0}", u.ProbeID);
                    sbJSON.AppendFormat(", \"IPAddress\":\"{0}\"", u.IP);
                    sbJSON.AppendFormat(", \"Temperature\": {0:0.00}", u.Temperature);
                    sbJSON.AppendFormat(", \"Timestamp\": {0}", (ulong)u.Timestamp.Subtract(dtEPOCH).TotalMilliseconds);
                    // Age is DateTime.Now minus the beacon's Timestamp. A beacon last heard 5001
                    // ms ago gets both the "_" and "COMM" markers, and one heard 4000 ms ago gets
                    // neither.
                    if ((DateTime.Now - u.Timestamp).TotalMilliseconds > COMM_EXPIRES_MS)
                    {
                        sbJSON.AppendFormat(", \"_\":\"COMM\"");
                        sbJSON.AppendFormat(", \"COMM\":\"COMM\"");
                    }
                    sbJSON.Append("}").AppendLine();
                    need_Comma = true;
                }
                sbJSON.AppendLine("]");
            }

            #endregion THDevices
            #region Debug_DeviceMessages
            if (includeDeviceMessages)
            {
                string[] sRT1024Messages = Nodes.GetDeviceMessages();
                sbJSON.AppendFormat(", \"DeviceMessages\": ");
                sbJSON.AppendLine();
                sbJSON.AppendLine("{");
                sbJSON.AppendFormat("\"Count\": {0}", sRT1024Messages.Length).AppendLine();
                sbJSON.AppendFormat(", \"Messages\": [").AppendLine();
                for (int index = 0; index < sRT1024Messages.Length; index++)
                {
                    if (index > 0)
                    {
                        sbJSON.AppendFormat(", ");
                    }
                    sbJSON.AppendFormat("\"{0}\"", sRT1024Messages[index]).AppendLine();
                }
                sbJSON.AppendLine("]");
                sbJSON.AppendLine("}");
            }
            #endregion Debug_DeviceMessages
            #region ModbusSettings
            if (includeModbusSettings)
            {
                sbJSON.AppendFormat(", \"ModbusSettings\": ");
                sbJSON.AppendLine();
                sbJSON.AppendLine("{");

                // ModbusMapVersion is always written as the number 2.
                sbJSON.AppendFormat("\"ModbusMapVersion\": {0}", 2).AppendLine();
                sbJSON.AppendFormat(",\"UserAssignedID\": \"{0}\"", SettingsHandler.ModbusServer.User_AssignedID.TrimEnd()).AppendLine();
                // Each numeric setting goes through Nodes.F2J2 before formatting: Frequency with
                // two decimals, and rated voltage and the kW and kVAR limits with three.
                sbJSON.AppendFormat(",\"Frequency\": {0:0.00}", Nodes.F2J2(SettingsHandler.ModbusServer.User_Frequency)).AppendLine();
                sbJSON.AppendFormat(",\"RatedVoltage\": {0:0.000}", Nodes.F2J2(SettingsHandler.ModbusServer.User_RatedVoltage)).AppendLine();
                sbJSON.AppendFormat(",\"MaxAllowedKW\": {0:0.000}", Nodes.F2J2(SettingsHandler.ModbusServer.User_MaxAllowedKW)).AppendLine();
                sbJSON.AppendFormat(",\"MaxAllowedKVAR\": {0:0.000}", Nodes.F2J2(SettingsHandler.ModbusServer.User_MaxAllowedKVAR)).AppendLine();
                // The load sharing algorithm is written twice: once as the enum's integer value
                // and once as the text its ToString gives.
                sbJSON.AppendFormat(",\"iLoadSharingAlgorithm\": {0}", (int)SettingsHandler.ModbusServer.LoadSharingAlgorithm).AppendLine();
                sbJSON.AppendFormat(",\"LoadSharingAlgorithm\": \"{0}\"", SettingsHandler.ModbusServer.LoadSharingAlgorithm).AppendLine();
                sbJSON.AppendLine("}");
            }
            #endregion ModbusSettings

            sbJSON.AppendLine("}");

            return Encoding.UTF8.GetBytes(sbJSON.ToString());
        }

        /// <summary>
        /// Default web app manifest, sent when no custom manifest is served. It sets scope "/",
        /// fullscreen landscape display and /Files/index.html as the start page. ASCII encoding is
        /// enough because every string in it is ASCII.
        /// </summary>
        public static byte[] GetWebManifest()
        {
            StringBuilder sbJSON = new StringBuilder("");


            string LongName = "Loadbank UI: WebView";
            string ShortName = "LoadbankUIWeb";
            string ManifestID = "loadbankuiweb";

            sbJSON.AppendLine("{")
                  .Append("\"lang\": \"en\", \"dir\": \"ltr\", \"scope\": \"/\"");
            sbJSON.AppendLine();
            sbJSON.AppendFormat(", \"name\": \"{0}\"", LongName).AppendLine();
            sbJSON.AppendFormat(", \"short_name\": \"{0}\"", ShortName).AppendLine();
            sbJSON.AppendLine(@", ""display"": ""fullscreen""");
            sbJSON.AppendLine(@", ""orientation"": ""landscape""");
            sbJSON.AppendLine(@", ""theme_color"": ""aliceblue""");
            sbJSON.AppendLine(@", ""background_color"": ""red""");
            sbJSON.AppendFormat(", \"id\": \"{0}\"", ManifestID).AppendLine();
            sbJSON.AppendLine(@", ""start_url"": ""/Files/index.html""");

            sbJSON.AppendLine("}");



            return Encoding.ASCII.GetBytes(sbJSON.ToString());
        }

        /// <summary>
        /// Epoch start with unspecified Kind. Subtracting it from a local DateTime counts local
        /// clock time, which is why TZOffset goes out with each timestamp.
        /// </summary>
        public static DateTime dtEPOCH = new DateTime(1970, 1, 1);

        /// <summary>
        /// Routes one request. Branches are tested in order and the first match wins, so the
        /// exact-path tests for /Files/ and /CustomHTML/ must stay above their prefix branches.
        /// Each branch only sets body, content type, status and headers, and the single SendData at
        /// the end writes them. The returned value is always null and TaskLoop ignores it; the
        /// response is fully sent before the method returns.
        /// </summary>
        public static Task ProcessContext(HttpListenerContext ctx)
        {
            // Recorded before anything else, so even a request that fails later counts as
            // activity.
            LastActivity = DateTime.Now;


            HttpListenerRequest request = ctx?.Request;
            if (request != null)
            {
                // LocalPath is the decoded path without the query, so route tests never see query
                // text.
                string myPath = ctx.Request.Url?.LocalPath ?? "";
                // Url.Query is empty or begins with '?'. The appended space lets Substring(1) work
                // on an empty query. For "?ALL&Type=Object" this gives ["ALL", "Type=Object"], and
                // an empty query gives [""]. Words are not URL-decoded and are matched exactly and
                // case-sensitively, so "type=object" does not count.
                string[] qs_Split = (ctx.Request.Url.Query + " ").Substring(1).Trim().Split('&');

                // Type=Object makes the JSON routes answer as application/json instead of
                // text/plain.
                bool bObjectRequested = qs_Split.Contains("Type=Object");
                bool bRequestGroups = false;
                bool bRequestLoadbanks = false;
                bool bRequestTHDevices = false;
                bool bRequestModbusConfig = false;
                // ALL turns on all four data sections. The single words add their own section, so
                // any mix such as GROUPS&MODBUS works.
                if(qs_Split.Contains("ALL"))
                {
                    bRequestGroups = true;
                    bRequestLoadbanks = true;
                    bRequestTHDevices = true;
                    bRequestModbusConfig = true;
                }
                if (qs_Split.Contains("GROUPS"))
                {
                    bRequestGroups = true;
                }
                if (qs_Split.Contains("LOADBANKS"))
                {
                    bRequestLoadbanks = true;
                }
                if (qs_Split.Contains("TEMPERATURE"))
                {
                    bRequestTHDevices = true;
                }
                if (qs_Split.Contains("MODBUS"))
                {
                    bRequestModbusConfig = true;
                }

                // Folder listings sort by name ascending unless DIR=DES or SORT=MODIFIED or
                // SORT=SIZE appear. The listing page's own script sends SORT=NAME, which matches
                // neither test and so keeps the name default.
                string strSortName = "Name";
                string strDirection = "ASC";
                // Read from the query through REST.RESTActions.GetPair and used only by the
                // credential check in the /REST/ branch.
                string strUsername = REST.RESTActions.GetPair(qs_Split, "Username");
                string strPassword = REST.RESTActions.GetPair(qs_Split, "Password");
                {
                    if (qs_Split.Contains("DIR=DES"))
                    {
                        strDirection = "DES";
                    }
                    if (qs_Split.Contains("SORT=MODIFIED"))
                    {
                        strSortName = "Modified";
                    }
                    else if (qs_Split.Contains("SORT=SIZE"))
                    {
                        strSortName = "Size";
                    }
                }

                bool _DEBUG_REQUEST = false;

                bool bCaseSensitive = false;
                // Index redirects apply only to /CustomHTML/; the Trending, Logs and SysLog
                // branches pass false instead of this value.
                bool bCheckIndex = true;

                if (myPath.Equals("/Files/index.html") & _DEBUG_REQUEST)
                {
                    Console.WriteLine("Headers:");
                    string[] skeys = request.Headers.AllKeys;
                    foreach (string skey in skeys)
                    {
                        Console.WriteLine("\t{0} = {1}", skey, request.Headers[skey]);
                    }
                }
                // Response defaults: text/plain, 200 and an empty body. Each branch overrides what
                // it needs, and redirect branches leave the body empty.
                string ContentType = "text/plain";

                HttpStatusCode hsc = HttpStatusCode.OK;
                byte[] baResponse = new byte[0];

                // The root path redirects with 302. It goes to the custom index when
                // UserHTMLIsDefault is on and the custom folder holds index.html, and to the
                // built-in /Files/index.html otherwise.
                if (myPath.Equals("/"))
                {
                    string _Adjusted = "/Files/index.html";
                    if (SettingsHandler.HttpServer.UserHTMLIsDefault)
                    {
                        string _AdjustedTest = Path.Combine(Nodes.Get_CustomHTML_Directory(), "index.html");
                        if (File.Exists(_AdjustedTest))
                        {
                            _Adjusted = "/CustomHTML/index.html";
                        }
                    }

                    hsc = HttpStatusCode.Found;
                    ctx.Response.Headers.Set("Location", _Adjusted);
                }
                else if (myPath.Equals("/manifest.webmanifest"))
                {
                    // A custom manifest is used only when the setting is on and the file exists.
                    // The length check below also makes an empty custom file fall back to the
                    // built-in manifest.
                    if (SettingsHandler.HttpServer.UserHTMLIsDefault)
                    {
                        string _AdjustedTest = Path.Combine(Nodes.Get_CustomHTML_Directory(), "manifest.webmanifest");
                        if (File.Exists(_AdjustedTest))
                        {
                            baResponse = File.ReadAllBytes(_AdjustedTest);
                            ContentType = ContentTypeByExtension(_AdjustedTest);
                        }
                    }

                    if (baResponse.Length == 0)
                    {
                        baResponse = TheHTTPServer.GetWebManifest();
                        ContentType = "application/manifest+json";
                    }
                }
                else if (myPath.Equals("/data.json"))
                {
                    // Arguments follow the parameter order (groups, loadbanks, temperature,
                    // modbus), which differs from the order the members are written in.
                    baResponse = TheHTTPServer.GetDataJSON(
                        bRequestGroups,
                        bRequestLoadbanks,
                        bRequestTHDevices,
                        bRequestModbusConfig
                    );
                    ContentType = bObjectRequested ? "application/json" : "text/plain";
                }
                else if (myPath.Equals("/livechart.json"))
                {
                    baResponse = TheHTTPServer.GetChartJSON(LiveChartType.GroupStack);
                    ContentType = bObjectRequested ? "application/json" : "text/plain";
                }
                else if (myPath.StartsWith("/logo.png"))
                {
                    baResponse = GetLogo();
                    ContentType = "image/png";
                }
                else if (myPath.StartsWith("/logoRx.png"))
                {
                    baResponse = GetLogoRx();
                    ContentType = "image/png";
                }
                else if (myPath.StartsWith("/logoVelterex.png"))
                {
                    baResponse = GetLogoVelterex();
                    ContentType = "image/png";
                }
                else if (myPath.Equals("/syslog.txt"))
                {
                    // Sent with the default text/plain type; no content type is set here.
                    baResponse = GetSysLog.Invoke(@"syslog.txt");
                }
                else if (myPath.StartsWith("/disconnect.png"))
                {
                    baResponse = GetDisconnectedImage();
                    ContentType = "image/png";
                }
                else if (myPath.StartsWith("/favicon.ico"))
                {
                    baResponse = GetFavIcon();
                    ContentType = "image/x-icon";
                }
                else if (myPath.Equals("/Files/"))
                {
                    hsc = HttpStatusCode.Found;
                    ctx.Response.Headers.Set("Location", "/Files/index.html");
                }
                else if (myPath.Equals("/CustomHTML/"))
                {
                    hsc = HttpStatusCode.Found;
                    ctx.Response.Headers.Set("Location", "/CustomHTML/index.html");
                }
                else if (myPath.Equals("/DebugUpdate"))
                {
                    bool _FilesInDebug = false;
                    if (Program.isDebug)
                    {
                        Debug_UpdateFiles();
                        _FilesInDebug = true;
                    }
                    else
                    {
                        hsc = HttpStatusCode.ServiceUnavailable;
                    }
                    baResponse = Encoding.ASCII.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ::: " + (_FilesInDebug ? "Ok" : "Nope."));
                }
                else if (myPath.StartsWith("/CustomHTML/"))
                {
                    // path2 keeps its leading slash: /CustomHTML/css/a.css gives "/css/a.css",
                    // which FigureOutWhat appends to the custom folder path.
                    string path1 = Nodes.Get_CustomHTML_Directory();
                    string path2 = myPath.Substring("/CustomHTML".Length);
                    try
                    {
                        string PathAdj = "";
                        // "Dir" sends a listing, "File" sends the file, and "Redirect" sends a 302
                        // to the folder's index.html. "Missing" and "Error" both end in 404.
                        string sWhat = FigureOutWhat(path1, path2, bCaseSensitive, bCheckIndex, out PathAdj);
                        if (sWhat == "Dir")
                        {
                            baResponse = Encoding.UTF8.GetBytes(GetHTMLDirectoryListing(PathAdj, myPath, strSortName, strDirection));
                            ContentType = "text/html";
                        }
                        else if (sWhat == "File")
                        {
                            baResponse = File.ReadAllBytes(PathAdj);
                            ContentType = ContentTypeByExtension(PathAdj);
                        }
                        else if (sWhat == "Redirect")
                        {
                            hsc = HttpStatusCode.Found;
                            // For a redirect PathAdj holds the request-relative path that
                            // FigureOutWhat built, not a file path: "/docs" becomes
                            // "/docs/index.html", so Location is /CustomHTML/docs/index.html.
                            ctx.Response.Headers.Set("Location", "/CustomHTML" + PathAdj);
                        }
                        else
                        {
                            baResponse = Encoding.UTF8.GetBytes("404 - not found");
                            hsc = HttpStatusCode.NotFound;
                        }
                    }
                    catch (Exception ee)
                    {
                        // Any exception, whether from resolving the path or reading the file,
                        // becomes a 404 whose body names the exception type.
                        baResponse = Encoding.UTF8.GetBytes("404 - not found." + "\r\n" + ee.GetType().Name);
                        hsc = HttpStatusCode.NotFound;
                    }
                }
                else if (myPath.StartsWith("/Trending/"))
                {
                    // Trending, Logs and SysLog use the same handling over different folders.
                    // Index redirects are off for all three, so a folder request always gets a
                    // listing.
                    string path1 = Nodes.GetTrendingLogsDirectory();
                    string path2 = myPath.Substring("/Trending".Length);
                    try
                    {
                        string PathAdj = "";
                        string sWhat = FigureOutWhat(path1, path2, bCaseSensitive, false, out PathAdj);
                        if (sWhat == "Dir")
                        {
                            baResponse = Encoding.UTF8.GetBytes(GetHTMLDirectoryListing(PathAdj, myPath, strSortName, strDirection));
                            ContentType = "text/html";
                        }
                        else if (sWhat == "File")
                        {
                            // FileShare.ReadWrite lets the file be opened while another writer
                            // still holds it open for writing, which File.ReadAllBytes would not
                            // allow.
                            using (FileStream fs = new FileStream(PathAdj, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                // The length is read once. A file that grows after this point is
                                // sent cut at the length seen here, and an empty file leaves the
                                // body empty and is sent as a 200 with no content.
                                int fslen = (int)fs.Length;
                                if (fslen > 0)
                                {
                                    baResponse = new byte[fslen];
                                    int loc = 0;
                                    while (loc < fslen)
                                    {
                                        // Read may return fewer bytes than asked, so loc moves
                                        // forward by each count until the whole length is in.
                                        int read = fs.Read(baResponse, loc, baResponse.Length - loc);
                                        // A file cut short while it is read ends the read at what it still holds.
                                        if (read == 0) { Array.Resize(ref baResponse, loc); break; }
                                        loc += read;
                                    }
                                }
                            }
                            ContentType = ContentTypeByExtension(PathAdj);
                        }
                        else
                        {
                            baResponse = Encoding.UTF8.GetBytes("404 - not found");
                            hsc = HttpStatusCode.NotFound;
                        }
                    }
                    catch (Exception ee)
                    {
                        baResponse = Encoding.UTF8.GetBytes("404 - not found." + "\r\n" + ee.GetType().Name);
                        hsc = HttpStatusCode.NotFound;
                    }
                }
                else if (myPath.StartsWith("/Logs/"))
                {
                    // Same handling as the /Trending/ branch, over the loadbank log folder.
                    string path1 = Nodes.Get_LBLogs_Directory();
                    string path2 = myPath.Substring("/Logs".Length);
                    try
                    {
                        string PathAdj = "";
                        string sWhat = FigureOutWhat(path1, path2, bCaseSensitive, false, out PathAdj);
                        if (sWhat == "Dir")
                        {
                            baResponse = Encoding.UTF8.GetBytes(GetHTMLDirectoryListing(PathAdj, myPath, strSortName, strDirection));
                            ContentType = "text/html";
                        }
                        else if (sWhat == "File")
                        {
                            using (FileStream fs = new FileStream(PathAdj, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                int fslen = (int)fs.Length;
                                if (fslen > 0)
                                {
                                    baResponse = new byte[fslen];
                                    int loc = 0;
                                    while (loc < fslen)
                                    {
                                        int read = fs.Read(baResponse, loc, baResponse.Length - loc);
                                        // A file cut short while it is read ends the read at what it still holds.
                                        if (read == 0) { Array.Resize(ref baResponse, loc); break; }
                                        loc += read;
                                    }
                                }
                            }
                            ContentType = ContentTypeByExtension(PathAdj);
                        }
                        else
                        {
                            baResponse = Encoding.UTF8.GetBytes("404 - not found");
                            hsc = HttpStatusCode.NotFound;
                        }
                    }
                    catch (Exception ee)
                    {
                        baResponse = Encoding.UTF8.GetBytes("404 - not found." + "\r\n" + ee.GetType().Name);
                        hsc = HttpStatusCode.NotFound;
                    }
                }
                else if (myPath.StartsWith("/SysLog/"))
                {
                    // Same handling as the /Trending/ branch, over the system log folder.
                    string path1 = Nodes.GetSysLogsDirectory();
                    string path2 = myPath.Substring("/SysLog".Length);
                    try
                    {
                        string PathAdj = "";
                        string sWhat = FigureOutWhat(path1, path2, bCaseSensitive, false, out PathAdj);
                        if (sWhat == "Dir")
                        {
                            baResponse = Encoding.UTF8.GetBytes(GetHTMLDirectoryListing(PathAdj, myPath, strSortName, strDirection));
                            ContentType = "text/html";
                        }
                        else if (sWhat == "File")
                        {
                            using (FileStream fs = new FileStream(PathAdj, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                int fslen = (int)fs.Length;
                                if (fslen > 0)
                                {
                                    baResponse = new byte[fslen];
                                    int loc = 0;
                                    while (loc < fslen)
                                    {
                                        int read = fs.Read(baResponse, loc, baResponse.Length - loc);
                                        // A file cut short while it is read ends the read at what it still holds.
                                        if (read == 0) { Array.Resize(ref baResponse, loc); break; }
                                        loc += read;
                                    }
                                }
                            }
                            ContentType = ContentTypeByExtension(PathAdj);
                        }
                        else
                        {
                            baResponse = Encoding.UTF8.GetBytes("404 - not found");
                            hsc = HttpStatusCode.NotFound;
                        }
                    }
                    catch (Exception ee)
                    {
                        baResponse = Encoding.UTF8.GetBytes("404 - not found." + "\r\n" + ee.GetType().Name);
                        hsc = HttpStatusCode.NotFound;
                    }
                }
                else if (myPath.StartsWith("/Files/"))
                {
                    try
                    {
                        string PathAdj = Path.GetFullPath(@"Http" + myPath);
                        // Only files inside the web folder are served.
                        bool found = PathAdj.StartsWith(Path.GetFullPath(@"Http/Files") + Path.DirectorySeparatorChar) && File.Exists(PathAdj);
                        if (found)
                        {
                            baResponse = File.ReadAllBytes(PathAdj);
                            ContentType = ContentTypeByExtension(PathAdj);
                        }
                        else
                        {
                            baResponse = Encoding.UTF8.GetBytes("404 - not found");
                            hsc = HttpStatusCode.NotFound;
                        }
                    }
                    catch (Exception ee)
                    {
                        baResponse = Encoding.UTF8.GetBytes("500 - not available." + "\r\n" + ee.GetType().Name);
                        hsc = HttpStatusCode.NotFound;
                    }
                }
                else if (myPath.Equals("/control.cgi"))
                {
                    //Control.cgi (GET)
                    //
                    //LocateUnit=<ip as uint>   Blinks locate on the unit
                    //Seconds=<n>               Optional locate duration
                    //
                    hsc = HttpStatusCode.ServiceUnavailable;
                    // Defaults to 503 "Nope." and changes to 200 only when a known command is
                    // found in the query.
                    baResponse = Encoding.UTF8.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ::: Nope.");

                    bool found_cmd = false;
                    //LocateUnit
                    uint uLocateSeconds = 0;
                    uint uDefaultLocateSeconds = SettingsHandler.Connection.LocateTimeSeconds;
                    string sLocateUnit = "";
                    foreach (string ss in qs_Split)
                    {
                        // Each query word is split on '='. LocateUnit= with nothing after it
                        // leaves sLocateUnit empty, so no command runs. A Seconds value of 0 or
                        // one that does not parse keeps the configured locate time.
                        string[] sPair = ss.Split('=');
                        if (ss.StartsWith("LocateUnit="))
                        {
                            sLocateUnit = sPair[1];
                        }
                        else if (ss.StartsWith("Seconds="))
                        {
                            if (uint.TryParse(sPair[1], out uLocateSeconds))
                            {
                                if (uLocateSeconds != 0)
                                {
                                    uDefaultLocateSeconds = uLocateSeconds;
                                }
                            }
                        }
                    }

                    //Response
                    StringBuilder sbJSON = new StringBuilder("");
                    Debug.WriteLine(DateTime.Now.ToString() + " ::: TheHTTPServer.control.cgi");
                    sbJSON.AppendLine("{").AppendLine("\"Control.cgi\":1");
                    if (sLocateUnit != "")
                    {
                        found_cmd = true;
                        string SnLocatedUnit = "";
                        bool sockready = false;
                        uint uIPAddress = 0;
                        // LocateUnit holds an IPv4 address as an unsigned integer. IPAddress takes
                        // its lowest byte as the first octet, so 16777343 (0x0100007F) is
                        // 127.0.0.1. A value that does not parse leaves uIPAddress 0, and no unit
                        // is paged.
                        if (uint.TryParse(sLocateUnit, out uIPAddress))
                        {
                            IPAddress ipaFind = new IPAddress(uIPAddress);

                            // When no connection matches, or it is not a
                            // LoadbankTCPThreadConnection, the serial number stays empty and
                            // Result is 0. The reply is still a 200, because a command was found.
                            LoadbankTCPThreadConnection lbConnection = Nodes.LoadBanks.GetConnectionByIP(ipaFind) as LoadbankTCPThreadConnection;
                            if (lbConnection != null)
                            {
                                SnLocatedUnit = lbConnection.LastModel.SerialNumber;
                                // Result reports whether the socket was connected when the request
                                // came in; the locate page is queued either way.
                                sockready = lbConnection.SocketConnected;
                                lbConnection.PageUnitQueued(uDefaultLocateSeconds);
                            }
                        }
                        // The doubled braces produce literal braces in the JSON object. ID echoes
                        // the raw query value, and uIPAddress is the parsed number.
                        sbJSON.AppendFormat(", \"LocateUnit\":{{ \"ID\":\"{0}\", \"SerialNumber\":\"{1}\", \"Seconds\": {2}, \"uIPAddress\":{3}, \"Result\":{4}}}", sLocateUnit, SnLocatedUnit, uDefaultLocateSeconds, uIPAddress, sockready ? 1 : 0).AppendLine();
                    }
                    sbJSON.AppendLine("}");
                    //
                    if (found_cmd)
                    {
                        hsc = HttpStatusCode.OK;
                        ContentType = bObjectRequested ? "application/json" : "text/plain";
                        baResponse = Encoding.UTF8.GetBytes(sbJSON.ToString());
                    }
                }
                else if (myPath.StartsWith("/REST/"))
                {
                    // Read routes and action routes below all reply as JSON text whose content
                    // type follows Type=Object.
                    ContentType = bObjectRequested ? "application/json" : "text/plain";
                    string sREST = myPath.Substring("/REST".Length);

                    // Each check passes when its setting is empty. With a username set and the
                    // password empty, only the Username query value has to match, compared
                    // case-sensitively.
                    bool bAuthA = true;
                    bool bAuthB = true;
                    if (!string.IsNullOrEmpty(SettingsHandler.HttpServer.RESTUsername))
                    {
                        bAuthA = SettingsHandler.HttpServer.RESTUsername.Equals(strUsername);
                    }
                    if (!string.IsNullOrEmpty(SettingsHandler.HttpServer.RESTPassword))
                    {
                        bAuthB = SettingsHandler.HttpServer.RESTPassword.Equals(strPassword);
                    }
                    //host:port/REST/Loadbanks/
                    if (sREST.StartsWith("/Loadbanks/"))
                    {
                        // The Loadbanks and Groups read routes answer without the credential
                        // check; only the action routes below need it.
                        baResponse = TheHTTPServer.GetDataJSON(false, true, false, false);
                    }
                    //host:port/REST/Groups/
                    else if (sREST.StartsWith("/Groups/"))
                    {
                        baResponse = TheHTTPServer.GetDataJSON(true, false, false, false);
                    }

                    // Actions run only when both checks pass. On failure sAction stays null, and
                    // unless a read route filled the body, the empty-body check below answers 503.
                    if (bAuthA && bAuthB)
                    {
                        string sAction = null;
                        if (sREST.StartsWith("/ESTOP/"))
                        {
                            sAction = REST.RESTActions.ESTOP();
                        }
                        else if (sREST.StartsWith("/SetLoad/"))
                        {
                            sAction = REST.RESTActions.SetLoad(qs_Split);
                        }
                        else if (sREST.StartsWith("/SetFANS/"))
                        {
                            sAction = REST.RESTActions.SetFANS(qs_Split);
                        }
                        else if (sREST.StartsWith("/LocateUnit/"))
                        {
                            sAction = REST.RESTActions.LocateUnit(qs_Split);
                        }
                        // The action's text goes in unchanged after the "REST":1 line and before
                        // the closing brace, so the action helper has to supply its own leading
                        // comma for the object to parse.
                        if (sAction != null)
                        {
                            baResponse = Encoding.UTF8.GetBytes("{" + System.Environment.NewLine + "\"REST\":1" + System.Environment.NewLine + sAction + System.Environment.NewLine + "}" + System.Environment.NewLine);
                        }
                    }
                    // An empty body here covers unknown REST paths and action routes whose
                    // credentials failed; both get the same 503 "Nope." reply.
                    if (baResponse.Length == 0)
                    {
                        hsc = HttpStatusCode.ServiceUnavailable;
                        baResponse = Encoding.ASCII.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ::: Nope.");
                    }
                }
                else
                {
                    baResponse = Encoding.UTF8.GetBytes("404 - not found");
                    hsc = HttpStatusCode.NotFound;
                    // The log line names the remote end point and the decoded path, so unknown
                    // requests can be traced without a debugger.
                    string szRemote = request?.RemoteEndPoint?.ToString() ?? "";
                    string ss404 = DateTime.Now.ToString() + " ::: HttpServer.Request(" + szRemote + ") => [404] '" + myPath + "'";
                    if (OPTION_404_Sends_Trace)
                    {
                        Trace.WriteLine(ss404);
                    }
                    else
                    {
                        Console.WriteLine(ss404);
                    }
                }
                // Every route ends here, redirects included; those send their 302 with an empty
                // body and the Location header set above.
                SendData(ctx, ContentType, baResponse, hsc);
            }

            return null;
        }

        /// <summary>
        /// Walks the part of the path below the base folder one segment at a time and checks that
        /// each name on disk has exactly the case given. diCurrent ends null when a folder segment
        /// differs only in case. fiCurrent is set when a file segment matches exactly. With base
        /// C:\web and path C:\web\Docs\a.txt, where the folder is named docs, diCurrent comes back
        /// null.
        /// </summary>
        private static void CaseCheck(string strBaseDir, string path2, out DirectoryInfo diCurrent, out FileInfo fiCurrent)
        {
            // path2 must start with strBaseDir for the Substring below to give the relative part;
            // FigureOutWhat checks that prefix before calling here.
            DirectoryInfo diBaseDir = new DirectoryInfo(strBaseDir);
            //
            string RelativePath = path2.Substring(strBaseDir.Length);
            //
            string[] sSplitSlash = RelativePath.Split(new char[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            //
            diCurrent = diBaseDir;
            fiCurrent = null;
            for (int x = 0; x < sSplitSlash.Length; x++)
            {
                string sTest = sSplitSlash[x];
                //
                DirectoryInfo[] diFind = diCurrent.GetDirectories(sTest);
                if (diFind.Length > 0)
                {
                    bool caseMatches = diFind[0].Name.Equals(sTest, StringComparison.InvariantCulture);
                    if (caseMatches)
                    {
                        diCurrent = diFind[0];
                    }
                    else
                    {
                        diCurrent = null;
                        return;
                    }
                }
                else
                {
                    // A segment that names neither a folder nor a file leaves both outputs
                    // unchanged, and the walk goes on from the same folder.
                    FileInfo[] fiFind = diCurrent.GetFiles(sTest);
                    if (fiFind.Length > 0)
                    {
                        bool caseMatches = fiFind[0].Name.Equals(sTest, StringComparison.InvariantCulture);
                        if (caseMatches)
                        {
                            fiCurrent = fiFind[0];
                        }
                        else
                        {
                            fiCurrent = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns "Dir", "File", "Redirect", "Missing" or "Error", and sets path2 to the resolved
        /// full local path, except on "Redirect", where path2 becomes the request-relative path
        /// ending in /index.html. Base and relative path are joined as text and parsed as an
        /// absolute URI. LocalPath then gives a file system path with ".." segments removed, so a
        /// request that resolves outside the base folder fails the prefix test and gets "Error".
        /// </summary>
        private static string FigureOutWhat(string strBaseDir, string strAdjPath, bool CaseSensitive, bool CheckForIndexHTML, out string path2)
        {
            string Result = "Error";

            bool bUri = Uri.TryCreate(strBaseDir + strAdjPath, UriKind.Absolute, out Uri path2_cleaner);
            path2 = path2_cleaner.LocalPath;

            // The prefix test ignores case. With base C:\Logs and relative "/../x" the resolved
            // path is C:\x, which fails here and gives "Error".
            if (path2.StartsWith(strBaseDir, StringComparison.InvariantCultureIgnoreCase))
            {
                bool exists = Directory.Exists(path2);
                if (exists)
                {
                    if (CaseSensitive)
                    {
                        DirectoryInfo diCurrent = null;
                        FileInfo fiCurrent = null;
                        CaseCheck(strBaseDir, path2, out diCurrent, out fiCurrent);
                        Result = diCurrent != null ? "Dir" : "Missing";
                    }
                    else
                    {
                        Result = "Dir";
                    }
                    // Only folders that hold an index.html redirect. "/docs" and "/docs/" both
                    // become "/docs/index.html", because a missing slash is added first.
                    if (CheckForIndexHTML && Result == "Dir")
                    {
                        string _AdjustedTest = Path.Combine(path2, "index.html");
                        if (File.Exists(_AdjustedTest))
                        {
                            string _fix = strAdjPath;
                            if (!_fix.EndsWith("/"))
                            {
                                _fix += "/";
                            }
                            _fix += "index.html";
                            path2 = _fix;
                            Result = "Redirect";
                        }
                    }
                }
                else if (File.Exists(path2))
                {
                    // A file that passes the case check becomes "File". Otherwise Result stays
                    // "Error", which callers answer with 404.
                    if (CaseSensitive)
                    {
                        DirectoryInfo diCurrent = null;
                        FileInfo fiCurrent = null;
                        CaseCheck(strBaseDir, path2, out diCurrent, out fiCurrent);
                        if (fiCurrent != null)
                        {
                            Result = "File";
                        }
                    }
                    else
                    {
                        Result = "File";
                    }
                }
                else
                {
                    Result = "Missing";
                }
            }
            else
            {
                Result = "Error";
            }

            return Result;
        }

        /// <summary>
        /// Sets the content type when one is given, then the status and length, writes the body and
        /// closes the output stream through using, which completes the response. Status and length
        /// must be set before the first write, because the headers go out with it. Any failure
        /// while writing is dropped, so the loop moves on to the next request.
        /// </summary>
        private static void SendData(HttpListenerContext ctx, string ContentType, byte[] Data, HttpStatusCode hsc = HttpStatusCode.OK)
        {
            HttpListenerResponse response = ctx.Response; // not disposed: closing its OutputStream ends it, and a second close breaks keep-alive under Mono
            {
                // A null or empty type leaves Content-Type unset; every route in this file passes
                // a non-empty one.
                if (!string.IsNullOrEmpty(ContentType))
                {
                    response.Headers.Set("Content-Type", ContentType);
                }
                try
                {
                    using (Stream ms = response.OutputStream)
                    {
                        ctx.Response.StatusCode = (int)hsc;
                        response.ContentLength64 = Data.Length;
                        ms.Write(Data, 0, Data.Length);
                    }
                }
                catch (Exception ee)
                {
                }
            }
        }

        /// <summary>
        /// .csv and .log files are text/plain, so browsers show them, unless BeObject asks for
        /// text/csv. .webmanifest gets the manifest type, and every other extension is looked up
        /// through System.Web.MimeMapping. The extension tests are case-sensitive, so "A.CSV" goes
        /// to the MimeMapping lookup.
        /// </summary>
        public static string ContentTypeByExtension(string filename, bool BeObject = false)
        {
            string ContentType = "text/plain";

            string sExt = Path.GetExtension(filename);
            if (sExt.Equals(".csv"))
            {
                ContentType = BeObject ? "text/csv" : "text/plain";
            }
            else if (sExt.Equals(".log"))
            {
                ContentType = BeObject ? "text/csv" : "text/plain";
            }
            else if (sExt.Equals(".webmanifest"))
            {
                ContentType = "application/manifest+json";
            }
            else
            {
                ContentType = System.Web.MimeMapping.GetMimeMapping(filename);
            }

            if (string.IsNullOrEmpty(ContentType))
            {
                if (sExt.Equals("html"))
                {
                    ContentType = "text/html";
                }
                else if (sExt.Equals("js"))
                {
                    ContentType = "text/javascript";
                }
            }

            return ContentType;
        }

        /// <summary>
        /// Builds an HTML page that holds the file list as a JSON object in the script variable
        /// oData, with an empty table body. The page's onload only logs oData to the console, so
        /// the table stays empty.
        /// </summary>
        public static string GetMixedDirectoryListing(string strDirectory, string htmlDirectoryStart)
        {
            StringBuilder sb = new StringBuilder("");

            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html lang=\"en\" xmlns=\"http://www.w3.org/1999/xhtml\">");

            //Head
            sb.AppendLine("<head>");
            sb.AppendLine("<meta charset=\"utf-8\" />");
            sb.AppendFormat("<title>Directory: {0}</title>", htmlDirectoryStart).AppendLine();

            sb.AppendLine("<script type=\"text/javascript\">");
            // The JSON text from GetJSONDirectoryListing is inserted as a script statement, so it
            // must be valid script.
            sb.AppendFormat("oData = {0}", GetJSONDirectoryListing(strDirectory, htmlDirectoryStart)).AppendLine();
            sb.AppendLine("function body_onload(e) {");
            sb.AppendLine("console.log(oData);");
            sb.AppendLine("}");
            sb.AppendLine("</script>");

            sb.AppendLine("</head>");

            //Body
            sb.AppendLine("<body onload=\"body_onload(this);\">");
            {
                sb.AppendFormat("<h2 id=\"lblTitle\">Directory: {0}</h2>", htmlDirectoryStart).AppendLine();
                sb.AppendLine("<table cellpadding=\"10\" cellspacing=\"2\" border=\"1\">");
                {
                    sb.AppendLine("<thead><tr><th> Name </th> <th> Size </th> <th> Modified </th> </tr></thead>");

                    sb.AppendLine("<tbody id=\"tblFiles\"></tbody>");
                }
                sb.AppendLine("</table>");
            }
            sb.AppendLine("</body>");

            sb.AppendLine("</html>");


            return sb.ToString();
        }

        /// <summary>
        /// Builds a sortable HTML listing with folders first, in their own tbody, then files. Links
        /// are htmlDirectoryStart plus the entry name, so that prefix has to end in a slash for the
        /// links to resolve under the listed folder. A folder that does not exist gives an empty
        /// string, and any exception gives "Error: " with the exception type name.
        /// </summary>
        public static string GetHTMLDirectoryListing(string strDirectory, string htmlDirectoryStart, string SortName, string strDirection)
        {
            StringBuilder sb = new StringBuilder("");
            // Only the exact text "DES" sorts descending; anything else sorts ascending.
            bool DescSort = (strDirection == "DES");
            try
            {
                DirectoryInfo d = new DirectoryInfo(strDirectory);
                if (d.Exists)
                {
                    sb.AppendLine("<!DOCTYPE html>");
                    sb.AppendLine("<html lang=\"en\" xmlns=\"http://www.w3.org/1999/xhtml\">");
                    //Head
                    sb.AppendLine("<head>");
                    {
                        sb.AppendLine("<meta charset=\"utf-8\" />");
                        sb.AppendFormat("<title>Directory: {0}</title>", htmlDirectoryStart).AppendLine();

                        sb.AppendLine("<script type=\"text/javascript\">");
                        {

                            // SetSort reads SORT and DIR from the current URL, defaulting to NAME
                            // and ASC. Clicking the column already sorted flips the direction,
                            // while another column keeps the current direction. It then reloads
                            // the same path with the new query, whose words match ProcessContext's
                            // SORT= and DIR= tests.
                            sb.AppendLine("function SetSort(SortName){");
                            sb.AppendLine("\turl = new URL(location.href);");
                            sb.AppendLine("\tvar PrevSortName = url.searchParams.get('SORT')||'NAME';");
                            sb.AppendLine("\tvar SortDir = url.searchParams.get('DIR')||'ASC';");
                            sb.AppendLine("\tif(PrevSortName == SortName) {\tSortDir = (SortDir=='ASC')?'DES':'ASC';\t}");
                            sb.AppendLine("\turl.searchParams.set('SORT', SortName);");
                            sb.AppendLine("\turl.searchParams.set('DIR', SortDir);");
                            sb.AppendLine("\tlocation.assign(url.search); ");
                            sb.AppendLine("}");

                        }
                        sb.AppendLine("</script>");
                    }
                    sb.AppendLine("</head>");
                    //Body
                    sb.AppendLine("<body>");
                    {

                        sb.AppendFormat("<h2 id=\"lblTitle\">Directory: {0}</h2>", htmlDirectoryStart).AppendLine();
                        sb.AppendLine("<table cellpadding=\"10\" cellspacing=\"2\" border=\"1\">");
                        {
                            sb.AppendLine("<thead><tr style=\" cursor: pointer;\">");
                            // Descending shows an up arrow and ascending a down arrow, and only
                            // the column named by SortName gets one.
                            string sSortArrow = DescSort ? " &uarr; " : " &darr; ";
                            string SortNameArrow = "";
                            string SortSizeArrow = "";
                            string SortModifiedArrow = "";
                            if (SortName == "Name")
                            {
                                SortNameArrow = sSortArrow;
                            }
                            else if (SortName == "Size")
                            {
                                SortSizeArrow = sSortArrow;
                            }
                            else if (SortName == "Modified")
                            {
                                SortModifiedArrow = sSortArrow;
                            }
                            sb.AppendLine("<th onclick=\"SetSort('NAME');return false;\"> Name " + SortNameArrow + "</th> ");
                            sb.AppendLine("<th onclick=\"SetSort('SIZE');return false;\"> Size " + SortSizeArrow + "</th> ");
                            sb.AppendLine("<th onclick=\"SetSort('MODIFIED');return false;\"> Modified " + SortModifiedArrow + "</th> ");

                            sb.AppendLine("</tr></thead>");

                            // Folders sort by modified time or by name. A Size sort has no folder
                            // size to use, so folders fall back to name order, and the reverse for
                            // descending is applied after whichever sort ran.
                            DirectoryInfo[] di = d.GetDirectories();
                            //Sort Dir
                            if (SortName == "Modified")
                            {
                                Array.Sort(di, (f1, f2) => f1.LastWriteTime.CompareTo(f2.LastWriteTime));
                            }
                            else //default to name
                            {
                                Array.Sort(di, (f1, f2) => f1.Name.CompareTo(f2.Name));
                            }
                            if (DescSort) { Array.Reverse(di); }

                            sb.AppendLine("<tbody id=\"tblDirectories\">");
                            foreach (DirectoryInfo subD in di)
                            {
                                // Folder links get a trailing slash, so following one requests a
                                // path that again ends in a slash and keeps the next listing's
                                // links correct.
                                string sTest2 = subD.Name + @"/";
                                string sTest3 = htmlDirectoryStart + sTest2;
                                sb.AppendLine("<tr>");
                                sb.Append("<td>");
                                sb.AppendFormat("<a href=\"{0}\">{1}</a><br/>", sTest3, sTest2).AppendLine();
                                sb.Append("</td>");
                                sb.Append("<td>");
                                sb.Append("</td>");
                                sb.Append("<td>");
                                sb.Append(subD.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
                                sb.AppendLine("</td>");
                                sb.AppendLine("</tr>");
                            }
                            sb.AppendLine("</tbody>");

                            // Files sort by modified time, byte size or name, and are reversed
                            // afterwards for descending, just as folders are.
                            FileInfo[] fi = d.GetFiles();
                            //Sort Files
                            if (SortName == "Modified")
                            {
                                Array.Sort(fi, (f1, f2) => f1.LastWriteTime.CompareTo(f2.LastWriteTime));
                            }
                            else if (SortName == "Size")
                            {
                                Array.Sort(fi, (f1, f2) => f1.Length.CompareTo(f2.Length));
                            }
                            else //default to name
                            {
                                Array.Sort(fi, (f1, f2) => f1.Name.CompareTo(f2.Name));
                            }
                            if (DescSort) { Array.Reverse(fi); }

                            sb.AppendLine("<tbody id=\"tblFiles\">");
                            foreach (FileInfo f in fi)
                            {
                                string sTest2 = f.Name;
                                string sTest3 = htmlDirectoryStart + sTest2;
                                sb.AppendLine("<tr>");
                                sb.AppendFormat("<td><a href=\"{0}\">{1}</a><br/></td>", sTest3, sTest2).AppendLine();

                                // Sizes under 1024 bytes show as whole bytes. Larger ones are
                                // divided once by 1024 and shown in KB with two decimals, so 1536
                                // bytes gives "1.50 KB", and 5,242,880 bytes gives "5,120.00 KB"
                                // in a culture that groups digits with commas.
                                string sLabel = "bytes";
                                double iSize = f.Length;
                                if (iSize < 1024)
                                {
                                    sb.Append("<td> " + ((long)iSize).ToString() + " " + sLabel + " </td>");
                                }
                                else
                                {
                                    if (iSize >= 1024)
                                    {
                                        iSize = iSize / 1024;
                                        sLabel = "KB";
                                    }
                                    sb.Append("<td> " + iSize.ToString("N2") + " " + sLabel + " </td>");
                                }

                                sb.Append("<td>");
                                sb.Append(f.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
                                sb.AppendLine("</td>");
                                sb.AppendLine("</tr>");
                            }
                            sb.AppendLine("</tbody>");
                        }
                        sb.AppendLine("</table>");
                    }
                    sb.AppendLine("</body>");
                    sb.AppendLine("</html>");
                }
            }
            catch (Exception ee)
            {
                sb.Clear();
                sb.AppendLine("Error: " + ee.GetType().Name);
            }

            string rs = sb.ToString();
            return rs;
        }
        #endregion
        /// <summary>
        /// Lists only the files of a folder, not its subfolders, as a JSON object with Directory
        /// and a Files array. Size and Modified are written as strings, and Modified counts local
        /// clock milliseconds since the epoch, as ServerInfo's DataTimestamp does. A missing folder
        /// gives an empty Files array.
        /// </summary>
        public static string GetJSONDirectoryListing(string strDirectory, string htmlDirectoryStart)
        {
            StringBuilder sb = new StringBuilder("");
            try
            {
                sb.AppendLine("{");

                sb.AppendFormat("\"Directory\": \"{0}\"", htmlDirectoryStart).AppendLine();
                sb.AppendLine(", \"Files\": [");
                DirectoryInfo d = new DirectoryInfo(strDirectory);
                // When the folder does not exist, the Files array is closed with no entries
                // instead of returning an error.
                if (d.Exists)
                {
                    bool comma = false;
                    FileInfo[] fi = d.GetFiles();
                    foreach (FileInfo f in fi)
                    {
                        // Last write time as local milliseconds since dtEPOCH, so it can be
                        // compared with the other timestamps this server sends.
                        UInt64 u64Modified = (UInt64)f.LastWriteTime.Subtract(dtEPOCH).TotalMilliseconds;
                        string sTest2 = f.Name;
                        string sTest3 = htmlDirectoryStart + sTest2;
                        if (comma)
                        {
                            sb.Append(", ");
                        }
                        sb.Append("{");
                        sb.AppendFormat("\"Name\": \"{0}\"", f.Name);
                        sb.AppendFormat(",\"Size\": \"{0}\"", f.Length);
                        sb.AppendFormat(",\"Modified\": \"{0}\"", u64Modified);
                        sb.AppendFormat(",\"ModifiedHuman\": \"{0:yyyy-MM-dd HH:mm:ss}\"", f.LastWriteTime);
                        sb.AppendLine("}");
                        comma = true;
                    }
                }
                sb.AppendLine("]");
                sb.AppendLine("}");
            }
            catch (Exception ee)
            {
                sb.Clear();
                sb.AppendLine("{ Error: \"" + ee.GetType().Name + "\"}");
            }
            return sb.ToString();
        }

    }
}
