/*
 * Defines the shapes of REST requests and responses and the data objects they carry, with
 * hand-built JSON output. Every response carries a version string, an error message and a
 * ServerInfo, and derived responses add arrays of loadbank or group objects. ServerInfo fills
 * itself from the clock, the local time zone, program-wide version values and Modbus settings as
 * soon as it is constructed. Several objects append their JSON to a StringBuilder the caller
 * passes in. Where they emit doubles, the values go through Nodes.D2J before formatting.
 */
using System;
using System.Net;
using System.Text;

namespace LoadBankUI.Http.REST
{
    public class RESTRequest
    {
        /// <summary>
        /// Credentials default to empty strings rather than null, so a request built without them
        /// still has usable values.
        /// </summary>
        public string Username = "";
        public string Password = "";
    }

    /// <summary>
    /// Adds no fields; only the type tells an emergency-stop request apart from the base request.
    /// </summary>
    public class RESTRequest_ESTOP : RESTRequest
    {
    }

    public class RESTResponse
    {
        /// <summary>
        /// RESTVersion defaults to "1" and ErrorMessage to empty, but serverInfo stays null until
        /// the caller assigns one.
        /// </summary>
        public String RESTVersion = "1";
        public String ErrorMessage = "";
        public ServerInfo serverInfo;
    }

    public class RESTResponse_ESTOP : RESTResponse
    {
    }

    public class RESTResponse_Loadbanks : RESTResponse
    {
        public LoadbankObject[] Loadbanks;
    }

    public class RESTResponse_Groups : RESTResponse
    {
        public GroupObject[] Groups;
    }


    /// instanced classes below

    public class ServerInfo
    {
        public String BuildCode = "";

        public String DataTimestampHuman = "";
        public ulong DataTimestamp = 0;  //Milliseconds UTC = Millseconds since 1970-JAN-01

        public int TZOffset = 0;   //seconds, such as -28,800 for PST, -25,200 for PDT
        public uint Uptime = 0;

        public String vUI = "";
        public String ModbusAssignedID = "";
        public String vLoadbank_K64 = "";
        public String vLoadbank_RT1024 = "";
        public String vGateway_RT1024 = "";

        /// <summary>
        /// Calls Populate right away, so a new instance is already filled. It reads static state on
        /// Program and SettingsHandler, which must be set up before any ServerInfo is created.
        /// </summary>
        public ServerInfo()
        {
            Populate(DateTime.Now);
        }
        public void Populate(DateTime dtNow) /// Of NOTE - could be given timestamp same as loadbank
        {
            // The gap between dtNow and the server's epoch, in milliseconds, cut down to a whole
            // number by the cast to ulong.
            ulong dwMilliseconds = (ulong)(dtNow - TheHTTPServer.dtEPOCH).TotalMilliseconds;
            // The UTC offset is taken for dtNow's own date, so daylight saving in force on that
            // date is included.
            TimeSpan spanTZO = TimeZone.CurrentTimeZone.GetUtcOffset(dtNow);
            DateTime dtBuild = Program.LinkerTimeStamp;

            // The "o" round-trip format gives an ISO 8601 text that keeps the full precision of
            // the link time.
            BuildCode = dtBuild.ToString("o");

            DataTimestampHuman = dtNow.ToString("yyyy-MM-dd HH:mm:ss");
            DataTimestamp = dwMilliseconds;

            TZOffset = (int)spanTZO.TotalSeconds;//Not time diff - but timezone shift
            // Whole seconds since startup, with the fraction dropped by the cast: for example,
            // 90.7 seconds becomes 90.
            Uptime = (uint)(dtNow - Program.StartupTime).TotalSeconds;

            vUI = Program.vUI.ToString();
            // TrimEnd drops trailing whitespace, so an ID padded with spaces comes out bare.
            ModbusAssignedID = SettingsHandler.ModbusServer.User_AssignedID.TrimEnd();
            vLoadbank_K64 = Program.vLoadbank_K64.ToString();
            vLoadbank_RT1024 = Program.vLoadbank_RT1024.ToString();
            vGateway_RT1024 = Program.vGateway_RT1024.ToString();
        }

        public void AppendJSON(StringBuilder sbJSON)
        {
            // Each field goes on its own line. Every field after the first starts with a comma,
            // which avoids a trailing comma before the closing brace. Text fields are wrapped in
            // quotes, while DataTimestamp, TZOffset and Uptime are written as bare numbers.
            sbJSON.AppendLine("{");
            sbJSON.AppendFormat("\"BuildCode\":\"{0}\"", BuildCode).AppendLine();
            sbJSON.AppendFormat(",\"DataTimestampHuman\":\"{0}\"", DataTimestampHuman).AppendLine();
            sbJSON.AppendFormat(",\"DataTimestamp\":{0}", DataTimestamp).AppendLine();
            sbJSON.AppendFormat(",\"TZOffset\":{0}", TZOffset).AppendLine();
            sbJSON.AppendFormat(",\"Uptime\":{0}", Uptime).AppendLine();

            sbJSON.AppendFormat(",\"vUI\":\"{0}\"", vUI).AppendLine();
            sbJSON.AppendFormat(",\"ModbusAssignedID\":\"{0}\"", ModbusAssignedID).AppendLine();
            sbJSON.AppendFormat(",\"vLoadbank_K64\":\"{0}\"", vLoadbank_K64).AppendLine();
            sbJSON.AppendFormat(",\"vLoadbank_RT1024\":\"{0}\"", vLoadbank_RT1024).AppendLine();
            sbJSON.AppendFormat(",\"vGateway_RT1024\":\"{0}\"", vGateway_RT1024).AppendLine();

            sbJSON.AppendLine("}");
        }
    }

    public class LoadbankObject
    {
        public String IPAddress = "";
        public uint uIPAddress = 0;
        public bool SocketConnected = false;

        public String GroupName = "";
        public String Nickname = "";
        public String ConnectonType = "";

        public String Model = "";
        public int iModel = -1;
        public String HWConfig = "";
        public String SerialNumber = "";
        public String Version = "";

        public String LastResponse = "";
        public ulong iLastResponse = 0;

        public int SecondsSinceConnectionChange = 0;
        public int TotalReconnectCount = 0;
        public int FailedConnectionAttempts = 0;
        public int MessagesWaiting = 0;
        public int TriggerTimeoutCount = 0;

        public PayloadObject Payload = null;
        /// <summary>
        /// These arrays and the ones below start empty rather than null, so code that reads them
        /// can take their Length without a null check.
        /// </summary>
        public object[] ModelSpecificAction = new object[] { };
        public object[] ModelSpecificSense = new object[] { };

        public PowerTriangleObject Capacity = null;
        public PowerTriangleObject CapacityDerated = null;
        public PowerTriangleObject Applied = null;
        public Int32[] UserSwitchEnables = new Int32[] { };
        public uint AmpLimit = 0;
        public SimplePowerObject[] SwitchValues = new SimplePowerObject[] { };

        public void AppendJSON(StringBuilder sbJSON)
        {
            sbJSON.AppendLine("{");



            sbJSON.AppendLine("}");
        }
    }

    public class SimplePowerObject
    {
        /// <summary>
        /// NaN marks a value as not yet set. Each one passes through Nodes.D2J before it is
        /// written.
        /// </summary>
        public double KVA = Double.NaN;
        public double KW = Double.NaN;
        public double KVAR = Double.NaN;

        public void AppendJSON(StringBuilder sbJSON)
        {
            var o = this;
            // Writes a bare three-item array in the order KVA, KW, KVAR. If D2J returns a number,
            // "0.0##" shows one to three decimals: 5 becomes 5.0 and 12.34567 becomes 12.346. A
            // string result ignores the format.
            sbJSON.AppendFormat("[{0:0.0##}, {1:0.0##}, {2:0.0##}]", Nodes.D2J(o.KVA), Nodes.D2J(o.KW), Nodes.D2J(o.KVAR));
        }
    }

    public class PowerTriangleObject
    {
        public double Voltage = double.NaN;
        public double Frequency = double.NaN;

        public double VA = double.NaN;
        public double W = double.NaN;
        public double VAR = double.NaN;
        public double Amps = double.NaN;

        public Boolean Mode_1P = false;

        public void AppendJSON(StringBuilder sbJSON)
        {
            var o = this;
            // Unlike ServerInfo, this object is written on a single line with no line breaks. That
            // lets it sit inline inside a larger JSON value.
            sbJSON.Append("{");
            sbJSON.AppendFormat("\"Voltage\":{0}", Nodes.D2J(o.Voltage));
            sbJSON.AppendFormat(",\"Frequency\":{0}", Nodes.D2J(o.Frequency));
            sbJSON.AppendFormat(",\"VA\":{0}", Nodes.D2J(o.VA));
            sbJSON.AppendFormat(",\"W\":{0}", Nodes.D2J(o.W));
            sbJSON.AppendFormat(",\"VAR\":{0}", Nodes.D2J(o.VAR));
            sbJSON.AppendFormat(",\"Amps\":{0}", Nodes.D2J(o.Amps));
            // The bool is written as a quoted string ("True" or "False") rather than as a JSON
            // true or false, so readers must compare it as text.
            sbJSON.AppendFormat(",\"Mode_1P\":\"{0}\"", o.Mode_1P);
            sbJSON.Append("}");
        }
    }

    public class PayloadObject
    {
        public uint AlarmBits = 0;
        public uint SwitchBits = 0;

        /// <summary>
        /// Each array starts with three NaN entries. Code that indexes elements 0 to 2 therefore
        /// finds them present but unset.
        /// </summary>
        public double[] Voltage = { Double.NaN, Double.NaN, Double.NaN };
        public double[] Current = { Double.NaN, Double.NaN, Double.NaN };
        public double TotalWatts = Double.NaN;
        public double TotalVAR = Double.NaN;
        public double TotalVA = Double.NaN;
        public double TotalPowerFactor = Double.NaN;
        public double Frequency = Double.NaN;
        public double TemperatureF = Double.NaN;
        public uint Sockets_Active = 0;
        public uint Sockets_Max = 0;

        public Boolean hasEI = false; //Extended IO
        public uint ExtendedOutputBits = 0;
        public uint ExtendedInputBits = 0;

        public int cmdwatts = 0;
        public int cmdvars = 0;

        public void AppendJSON(StringBuilder sbJSON)
        {
        }
    }

    public class GroupObject
    {
        public String GroupName = "";
        public double VoltMode = Double.NaN;
        public double TapPositionFrequency = Double.NaN;
        public double RatedVoltage = Double.NaN;
        public double MaxKW = Double.NaN;
        public double MaxKVAR = Double.NaN;
        public double OffsetKW = Double.NaN;
        public double OffsetKVAR = Double.NaN;
        public double DesignMaxKW = Double.NaN;
        public double AppliedKW = Double.NaN;
        public double MeasuredKW = Double.NaN;
        public double AppliedKVAR = Double.NaN;
        public double MeasuredKVAR = Double.NaN;

        public Boolean Mode_1P = false;
        public double AppliedAmpsComputed = Double.NaN;
        public double MeasuredAmpsComputed = Double.NaN;


        public void AppendJSON(StringBuilder sbJSON)
        {
            var o = this;
            sbJSON.AppendLine("{");
            // GroupName is quoted. The numeric fields that follow are not, and each is separated
            // by a leading comma and space.
            sbJSON.AppendFormat("\"GroupName\":\"{0}\"", o.GroupName);
            sbJSON.AppendFormat(", \"VoltMode\":{0}", Nodes.D2J(o.VoltMode));
            sbJSON.AppendFormat(", \"TapPositionFrequency\":{0}", Nodes.D2J(o.TapPositionFrequency));
            sbJSON.AppendFormat(", \"RatedVoltage\":{0}", Nodes.D2J(o.RatedVoltage));
            sbJSON.AppendFormat(", \"MaxKW\":{0}", Nodes.D2J(o.MaxKW));
            sbJSON.AppendFormat(", \"MaxKVAR\":{0}", Nodes.D2J(o.MaxKVAR));
            sbJSON.AppendFormat(", \"OffsetKW\":{0}", Nodes.D2J(o.OffsetKW));
            sbJSON.AppendFormat(", \"OffsetKVAR\":{0}", Nodes.D2J(o.OffsetKVAR));
            sbJSON.AppendFormat(", \"DesignMaxKW\":{0}", Nodes.D2J(o.DesignMaxKW));

            sbJSON.AppendFormat(", \"AppliedKW\":{0}", Nodes.D2J(o.AppliedKW));
            sbJSON.AppendFormat(", \"MeasuredKW\":{0}", Nodes.D2J(o.MeasuredKW));
            sbJSON.AppendFormat(", \"AppliedKVAR\":{0}", Nodes.D2J(o.AppliedKVAR));
            sbJSON.AppendFormat(", \"MeasuredKVAR\":{0}", Nodes.D2J(o.MeasuredKVAR));
            sbJSON.AppendFormat(", \"Mode_1P\":\"{0}\"", o.Mode_1P);
            // If D2J returns a number, "0.000" fixes three decimals, so 12.5 becomes 12.500. These
            // two computed-amps fields are the only ones here with a fixed precision.
            sbJSON.AppendFormat(", \"AppliedAmpsComputed\":{0:0.000}", Nodes.D2J(o.AppliedAmpsComputed));
            sbJSON.AppendFormat(", \"MeasuredAmpsComputed\":{0:0.000}", Nodes.D2J(o.MeasuredAmpsComputed));
            // The closing brace ends with a line break, while the opening brace above is on its
            // own line. The field lines in between are not broken.
            sbJSON.AppendLine("}");
        }
    }
}
