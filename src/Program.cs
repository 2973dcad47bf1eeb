/*
 * Hosts the WinForms entry point and the application-wide static state that the forms share. Main
 * loads settings, widens the DataSet allowed-type list, loads branding and hardware
 * configurations, creates MainForm, runs it, and relaunches the program elevated if a restart was
 * requested while it ran. Packaged firmware and emulator version strings are parsed into
 * System.Version values and compared against the version a device reports for its board revision.
 * File lookups for firmware and logos walk one ordered list of candidate folders. Privilege
 * changes, script-state changes and loadbank notifications are relayed to subscribers or to
 * MainForm. A greedy routine picks load steps whose parallel conductance stays within a requested
 * resistance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using LoadBankUI.LiveCharts;
using LoadBankUI.ModbusServer;
using RxMS.Dialogs;
using RxMS.Loadbank;
using RxMS.Loadbank.Extracted;

namespace LoadBankUI
{
    /// <summary>
    /// Static holder for the entry point, shared UI references, version data, privilege state and
    /// the step-selection helpers. Its static fields are initialised the first time the class is
    /// touched, before Main runs.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Assigned in Main just before Application.Run. The Launch/Close forwarders do nothing
        /// while it is null. The SelectUIPage_* methods and lttc_AsyncResult expect it to be set.
        /// </summary>
        public static MainForm frmMainForm = null;

        /// <summary>
        /// Typed as a 16-bit unsigned value, which is the width of one Modbus register.
        /// </summary>
        public const System.UInt16 MODBUS_MAP_VERSION = 2;
        /// <summary>
        /// Update this with Version of last K64 Build
        /// </summary>
        public const string strRealLB_K64 = "1.1.23";
        /// <summary>
        /// Update this with Version of last RT1024 Build
        /// </summary>
        public const string strRealLB_RT1024 = "2.0.11";
        /// <summary>
        /// Update this with Version of last Gateway Build
        /// </summary>
        public const string strRealGateway_RT1024 = "4.0.1";
        /// <summary>
        /// Four-part version that vEmulator parses. Both version comparers report Same for emulator
        /// boards, so this value shows up mainly in LongVersionToString when the emulator line is
        /// requested.
        /// </summary>
        public const string strEmuLB = "3.0.3.0";

        /// <summary>
        /// A new array is built on every read. IsThisVersionUnsafe matches each entry exactly
        /// against the full reported string, build stamp included, so a bare version number will
        /// not match an entry that carries a stamp.
        /// </summary>
        public static string[] DoNotWorkWithTheseVersions
        {
            get { return new string[]{ "1.0.0 Apr 10 2017 11:17:39" , }; }
        }

        #region Properties
        /// <summary>
        /// The single UserPriv instance for the process. Change it through SetUserState so that
        /// lock-status listeners are notified.
        /// </summary>
        public static UserPriv UserState
        {
            get { return _UserState; }
        }

        /// <summary>
        /// Updates the privilege level first and then raises LockStatusSet, with the first open
        /// form as sender. The event is invoked directly, so it needs at least one subscriber. Main
        /// attaches Program_LockStatusSet early, which keeps it non-null before any form can call
        /// this.
        /// </summary>
        public static void SetUserState(StateEnum newState)
        {
            UserState.SetUserState(newState);
            LockStatusSet(FormForIOwner, new System.EventArgs());
        }

        /// <summary>
        /// Recognises exactly two keys, "MainTitle" and "SerialNumber". Each returns the branding
        /// text when myBranding.isValid is true and fixed fallback text otherwise. Any other key,
        /// including null, returns an empty string. For the two known keys it reads myBranding,
        /// which Main creates before MainForm exists.
        /// </summary>
        public static string GetBrandingText(string strField)
        {
            string ret = "";
            if (strField == "MainTitle")
            {
                if (myBranding.isValid)
                {
                    ret = myBranding.TitleText;
                }
                else
                {
                    ret = "Loadbank Control System";
                }
            }
            else if (strField == "SerialNumber")
            {
                if (myBranding.isValid)
                {
                    ret = myBranding.AlternateSerialNumberText;
                }
                else
                {
                    ret = "Serial#";
                }
            }
            return ret;
        }

        /// <summary>
        /// Release history, newest first. The head entry's version must stay in step with
        /// strRealGateway_RT1024, just as the RT1024 and K64 lists below start with
        /// strRealLB_RT1024 and strRealLB_K64. Entries may carry a build stamp after the version.
        /// </summary>
        public static readonly string[] _pastVersionsGateway = { "4.0.1 Feb 11 2026 12:54:05",
                                                                 "4.0.0",
                                                               };
        public static readonly string[] _pastVersionsRT1024 = { "2.0.11 Mar 31 2026 15:15:31",
                                                                "2.0.10 Sep 24 2025 17:13:03",
                                                                "2.0.9 Aug  5 2025",
                                                                "2.0.8 May 21 2025",
                                                                "2.0.7 Mar 17 2025 16:33:52",
                                                                "2.0.6 --",
                                                                "2.0.5 --",
                                                                "2.0.4 Nov 07 2024",
                                                                "2.0.3 --",
                                                                "2.0.2 Oct 24 2023 15:41:02",
                                                                "2.0.1 Aug 21 2023 11:27:20",
                                                                "2.0.0 Aug 18 2023 13:48:55",
                                                                "2.0.0x Jul 26 2023 11:53:33",
                                                              };
        /// <summary>
        /// The oldest entry here is the same string that DoNotWorkWithTheseVersions lists. Some
        /// entries reuse a version number with different build stamps, so entries are not unique by
        /// version alone.
        /// </summary>
        public static readonly string[] _pastVersionsK64 = { "1.1.23 Mar 31 2026 15:14:22",
                                                             "1.1.22 Sep 24 2025 10:13:34",
                                                             "1.1.21 Aug  5 2025",
                                                             "1.1.20 May 21 2025",
                                                             "1.1.19 Mar 17 2025 16:33:30",
                                                             "1.1.18 ---",
                                                             "1.1.17 ---",
                                                             "1.1.16 ---",
                                                             "1.1.15 Oct 24 2023 10:49:01",
                                                             "1.1.14 Aug 17 2023 12:43:02",
                                                             "1.1.12 Jun 29 2023 16:25:00",
                                                             "1.1.11 Sep 15 2022 15:45:38",
                                                             "1.1.10 Aug  1 2022 10:19:42",
                                                             "1.1.9 Mar 30 2022 15:42:44",
                                                             "1.1.8 Aug 10 2020 10:26:29",
                                                             "1.1.7 Aug  3 2020 11:42:49",
                                                             "1.1.7 Jul 23 2020 15:35:27",
                                                             "1.1.6 Jan 30 2020 13:26:00",
                                                             "1.1.5 Feb 22 2019 10:51:23",
                                                             "1.1.4 Oct 16 2018 10:05:07",
                                                             "1.1.3 Sep 27 2018 15:08:25",
                                                             "1.1.2 Sep 11 2018 10:15:33",
                                                             "1.1.1 Jul 30 2018 10:19:43",
                                                             "1.1.0 Jun 29 2018 13:25:11",
                                                             "1.0.4 Aug  1 2017 15:40:00",
                                                             "1.0.3 Jul 25 2017 15:23:22",
                                                             "1.0.2 Jun 27 2017 10:58:24",
                                                             "1.0.1 May  4 2017 15:05:34",
                                                             "1.0.0 Apr 10 2017 11:17:39",
                                                           };
        /// <summary>
        /// Starts with the same value as strEmuLB. Several entries end in a trailing space, so an
        /// exact string comparison against them differs from a comparison against the trimmed text.
        /// </summary>
        public static readonly string[] _pastEmulatorVersions = { "3.0.3.0",
                                                                  "3.0.2.15",
                                                                  "3.0.2.14",
                                                                  "3.0.2.13",
                                                                  "3.0.2.12",
                                                                  "3.0.2.11",
                                                                  "3.0.2.10",
                                                                  "3.0.2.9",
                                                                  "3.0.2.8 ",
                                                                  "3.0.2.7 ",
                                                                  "3.0.2.6 ",
                                                                  "3.0.2.5 03/12/21 11:27:19",
                                                                  "3.0.2.4",
                                                                  "3.0.2.3 03/10/21 12:23:28",
                                                                  "3.0.2.2 06/ 3/20 11:27:34",
                                                                  "3.0.2.1",
                                                                  "3.0.2.0 12/20/19 17:13:58",
                                                                  "3.0.1.8",
                                                                  "3.0.1.7 02/18/19 15:23:04",
                                                                  "3.0.1.6",
                                                                  "3.0.1.5 09/14/18 14:49:14",
                                                                  "3.0.1.4 06/11/18 17:11:51",
                                                                  "3.0.1.0 06/15/17 10:39:01",
                                                                };

        /// <summary>
        /// Reads the file version from the executing assembly's file on disk and parses it with
        /// aHardwareConfig.ToVersion. When no assembly is returned, the result stays new Version(),
        /// which is 0.0.
        /// </summary>
        public static System.Version vUI
        {
            get
            {
                System.Version ret = new System.Version();
                System.Reflection.Assembly ass = System.Reflection.Assembly.GetExecutingAssembly();
                if (ass != null)
                {
                    System.Diagnostics.FileVersionInfo vinfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(ass.Location);
                    ret = RxMS.Loadbank.aHardwareConfig.ToVersion(vinfo?.FileVersion);
                }
                return ret;
            }
        }

        /// <summary>
        /// Parsed from the constant on every read; the same holds for the three properties below.
        /// </summary>
        public static System.Version vLoadbank_K64
        {
            get { return RxMS.Loadbank.aHardwareConfig.ToVersion(strRealLB_K64); }
        }

        public static System.Version vLoadbank_RT1024
        {
            get { return RxMS.Loadbank.aHardwareConfig.ToVersion(strRealLB_RT1024); }
        }

        public static System.Version vGateway_RT1024
        {
            get { return RxMS.Loadbank.aHardwareConfig.ToVersion(strRealGateway_RT1024); }
        }

        public static System.Version vEmulator
        {
            get { return RxMS.Loadbank.aHardwareConfig.ToVersion(strEmuLB); }
        }

        /// <summary>
        /// The values line up with the sign that System.Version.CompareTo returns, so both
        /// comparers cast its result directly. Older means the tested version sorts below the
        /// packaged one.
        /// </summary>
        public enum VersionCompare
        {
            Older = -1,
            Same = 0,
            Newer = 1
        }

        /// <summary>
        /// Chooses the packaged version for the board. RT1024 and RT1024_CAN use the RT1024 build,
        /// RT1024_G uses the gateway build, and Emulator uses the emulator version and is treated
        /// as a simulator. Every other value falls to K64. A simulator, whether flagged by the
        /// board or by the device's own isSimulator, always compares Same. Otherwise a beta build
        /// with a matching number is ranked Older. For example, a device reporting 2.0.11 beta on
        /// RT1024 gets CompareTo 0, which is turned into Older.
        /// </summary>
        public static VersionCompare CompareVersionToPackagedVersion(RxVersion rxvTest, RxMS.Loadbank.BoardRevision whatBoardRev)
        {
            VersionCompare ret = VersionCompare.Older;
            // A null argument becomes a default RxVersion, so the property reads below always have
            // an object to work on.
            if (rxvTest is null) { rxvTest = new RxVersion(); }
            bool bIsSimulator = false;
            System.Version vf = vLoadbank_K64;
            switch (whatBoardRev)
            {
                // The default label shares the K64 branch, so a revision added to the enum later
                // compares against the K64 version unless it is given its own case.
                default:
                case RxMS.Loadbank.BoardRevision.BoardRevisionUnknown1:
                case RxMS.Loadbank.BoardRevision.RT1020:
                case RxMS.Loadbank.BoardRevision.RT1020_CAN:
                case RxMS.Loadbank.BoardRevision.UnsupportedBoard:
                    vf = vLoadbank_K64;
                    break;
                case RxMS.Loadbank.BoardRevision.RT1024:
                case RxMS.Loadbank.BoardRevision.RT1024_CAN:
                    vf = vLoadbank_RT1024;
                    break;
                case RxMS.Loadbank.BoardRevision.RT1024_G:
                    vf = vGateway_RT1024;
                    break;
                case RxMS.Loadbank.BoardRevision.Emulator:
                    vf = vEmulator;
                    bIsSimulator = true;
                    break;
            }

            // The device's own simulator flag overrides the board choice, so a simulated RT1024
            // also reports Same.
            if (rxvTest.isSimulator)
            {
                bIsSimulator = true;
            }

            if (bIsSimulator)
            {
                ret = VersionCompare.Same;
            }
            else
            {
                ret = (VersionCompare)rxvTest.Version.CompareTo(vf);
                if (ret == VersionCompare.Same)
                {
                    // A beta that carries the released number sorts below the release, so it is
                    // reported as needing to move up to the packaged build.
                    if (rxvTest.isBetaVersion)
                    {
                        ret = VersionCompare.Older;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// String-based variant. A null or empty string, or one that ToVersion cannot turn into a
        /// Version, leaves the result at Older. The do* locals switch each family's comparison on
        /// or off, and a family switched off reports Same. With doEv false, Emulator always gives
        /// Same. There is no beta or simulator handling here, and BoardRevisionUnknown1, RT1020 and
        /// RT1020_CAN go through the default branch to K64.
        /// </summary>
        public static VersionCompare _CompareVersionToPackagedVersion(string VerStr, RxMS.Loadbank.BoardRevision whatBoard)
        {
            VersionCompare ret = VersionCompare.Older;

            bool doEv                = false;
            bool doK64v              = true;
            bool doRTv               = true;
            bool doGv                = true;

            if (!string.IsNullOrEmpty(VerStr))
            {
                System.Version vl = vLoadbank_K64;
                System.Version vr = vLoadbank_RT1024;
                System.Version vg = vGateway_RT1024;
                System.Version ve = vEmulator;
                // Only a non-null parse reaches the switch; otherwise the method returns the
                // initial Older.
                System.Version v = RxMS.Loadbank.aHardwareConfig.ToVersion(VerStr);
                if (v != null)
                {
                    switch (whatBoard)
                    {
                        case RxMS.Loadbank.BoardRevision.Emulator:
                            ret = (VersionCompare)(doEv ? v.CompareTo(ve) : 0);
                            break;

                        case RxMS.Loadbank.BoardRevision.RT1024:
                        case RxMS.Loadbank.BoardRevision.RT1024_CAN:
                            ret = (VersionCompare)(doRTv ? v.CompareTo(vr) : 0);
                            break;

                        case RxMS.Loadbank.BoardRevision.RT1024_G:
                            ret = (VersionCompare)(doGv ? v.CompareTo(vg) : 0);
                            break;

                        default:
                        case RxMS.Loadbank.BoardRevision.UnsupportedBoard:
                            ret = (VersionCompare)(doK64v ? v.CompareTo(vl) : 0);
                            break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// A linear, exact, case-sensitive match against DoNotWorkWithTheseVersions. A null
        /// argument never matches, because the string Equals call returns false for null, so the
        /// method returns false.
        /// </summary>
        public static bool IsThisVersionUnsafe(string strVer)
        {
            bool bRet = false;
            foreach (string s in DoNotWorkWithTheseVersions)
            {
                if (s.Equals(strVer))
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Builds multi-line text: the linker timestamp in round-trip ("o") format, then the UI,
        /// K64, RT1024 and gateway versions, and the emulator line only on request. While a
        /// debugger is attached it also lists every .bin file found in the install directory's
        /// Firmware folder.
        /// </summary>
        public static string LongVersionToString(bool IncludeEmulator = false)
        {
            System.Text.StringBuilder sb = new StringBuilder("");
            bool bDebug = isDebug;
            System.DateTime LinkerTime = LinkerTimeStamp;

            sb.AppendLine("BuildCode: ");
            sb.AppendFormat("   {0}", LinkerTime.ToString("o")).AppendLine();
            sb.AppendLine("Supports: ");
            sb.AppendFormat("   UI: {0}", vUI).AppendLine();
            sb.AppendFormat("   Firmware K64: {0}", vLoadbank_K64).AppendLine();
            sb.AppendFormat("   Firmware RT1024: {0}", vLoadbank_RT1024).AppendLine();
            sb.AppendFormat("   Firmware RT1024-G: {0}", vGateway_RT1024).AppendLine();
            if (IncludeEmulator)
            {
                sb.AppendFormat("   Emulator: {0}", vEmulator).AppendLine();
            }
            if (bDebug)
            {
                // TryFindingBundledInstalledFirmware returns an empty array rather than null, so
                // Length can be read directly.
                RxMS.Loadbank.FirmwareInfo[] owned = Program.TryFindingBundledInstalledFirmware();
                if (owned.Length > 0)
                {
                    sb.AppendLine("Bundled: ");
                    foreach (RxMS.Loadbank.FirmwareInfo bb in owned)
                    {
                        sb.AppendFormat("   {0}", bb.ToString()).AppendLine();
                    }
                }
            }
            
            return sb.ToString();
        }
        #region Options
        /// <summary>
        /// These options read through to SettingsHandler on every access, so they reflect settings
        /// changes without a restart.
        /// </summary>
        public static bool OPTION_AllowTemperatureDevices { get { return SettingsHandler.Connection.AllowTemperatureDevices; } }
        public static bool OPTION_AllowLiveCharts { get { return SettingsHandler.LiveCharts.LiveChartsIsAvailable; } }
        public static bool OPTION_SysLogOnUserPrivilegeChange { get { return SettingsHandler.SysLog.SendUserPrivilegeChange; } }
        #endregion

        #endregion

        #region Statics and Events
        /// <summary>
        /// ScriptRunningState hands this context to EventSync.SyncEvent when it raises
        /// ScriptStateChanged.
        /// </summary>
        public static SynchronizationContext UIContext
        {
            get { return _UIContext; }
            set { _UIContext = value; }
        }

        /// <summary>
        /// Index 0 of Application.OpenForms, or null when no form is open. SetUserState, OKUSA,
        /// ScriptRunningState and the password dialog use it as sender or owner.
        /// </summary>
        public static System.Windows.Forms.Form FormForIOwner
        {
            get
            {
                return System.Windows.Forms.Application.OpenForms.Count > 0
                            ? System.Windows.Forms.Application.OpenForms[0]
                            : null;
            }
        }

        /// <summary>
        /// Depends only on an attached debugger, not on the build configuration. A release build
        /// started under the debugger still runs the debug-only paths.
        /// </summary>
        public static bool isDebug
        {
            get { return System.Diagnostics.Debugger.IsAttached; }
        }

        public static bool OKUSA
        {
            get { return bOKUSA(FormForIOwner); }
        }

        /// <summary>
        /// All four conditions must hold: the form is non-null, it is neither disposing nor
        /// disposed, it is Enabled, and the global Flag_IAmAllowedToUpdateDataRows is set. A null
        /// form returns false before any member is read.
        /// </summary>
        public static bool bOKUSA(System.Windows.Forms.Form f)
        {
            bool bRet = (f != null) && !(f.Disposing || f.IsDisposed) && f.Enabled && Flag_IAmAllowedToUpdateDataRows;
            return bRet;
        }

        /// <summary>
        /// The setter raises ScriptStateChanged on every assignment, even when the value does not
        /// change. Handlers see the new value because the field is stored first.
        /// </summary>
        public static bool ScriptRunningState
        {
            get { return _ScriptRunningState; }
            set
            {
                _ScriptRunningState = value;
                RxMS.Loadbank.Extracted.EventSync.SyncEvent(Program.UIContext, ScriptStateChanged, Program.FormForIOwner, new PropertyChangedEventArgs("ScriptRunningState"));
            }
        }

        /// <summary>
        /// True when the current Windows principal belongs to either of the two fixed SIDs in
        /// sidAdmin and sidUsr. Any exception while building the identity, principal or SIDs leaves
        /// the result false.
        /// </summary>
        public static bool AreYouAnRxUser()
        {
            bool bRet = false;
            try
            {
                System.Security.Principal.WindowsIdentity wi = System.Security.Principal.WindowsIdentity.GetCurrent();
                System.Security.Principal.WindowsPrincipal wp = new System.Security.Principal.WindowsPrincipal(wi);
                System.Security.Principal.SecurityIdentifier sidAdmin = new SecurityIdentifier("S-1-5-21-358911511-2355602558-535453223-512");
                System.Security.Principal.SecurityIdentifier sidUsr = new SecurityIdentifier("S-1-5-21-358911511-2355602558-535453223-513");
                bool RxAdmin = wp.IsInRole(sidAdmin.Value);
                bool RxUser = wp.IsInRole(sidUsr.Value);
                bRet = RxAdmin || RxUser;
            }
            catch
            {

            }
            return bRet;
        }

        /// <summary>
        /// Writes diagnostic lines to the console for every group of the current identity.
        /// SecurityIdentifier entries print their value with the account, domain-users and
        /// domain-admins checks; NTAccount entries print their name. The index in brackets is the
        /// position in Groups.
        /// </summary>
        private static void List_ActiveDirectoryType_SID()
        {
            System.Security.Principal.WindowsIdentity id = System.Security.Principal.WindowsIdentity.GetCurrent();
            System.Security.Principal.WindowsPrincipal wp = new System.Security.Principal.WindowsPrincipal(id);
            System.Security.Principal.SecurityIdentifier sidAdmin = new SecurityIdentifier("S-1-5-21-3996436560-4238354871-525277497-512");
            System.Security.Principal.SecurityIdentifier sidUsr = new SecurityIdentifier("S-1-5-21-3996436560-4238354871-525277497-513");
            bool RxAdmin = wp.IsInRole(sidAdmin.Value);
            bool RxUser = wp.IsInRole(sidUsr.Value);
            System.Security.Principal.WindowsIdentity myIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();

            for (int i = 0; i < myIdentity.Groups.Count; i++)
            {
                System.Security.Principal.IdentityReference idf = myIdentity.Groups[i];
                System.Security.Principal.SecurityIdentifier sid = (idf as System.Security.Principal.SecurityIdentifier);
                System.Security.Principal.NTAccount nta = (idf as System.Security.Principal.NTAccount);
                if (sid != null)
                {
                    bool bIsAcct = sid.IsAccountSid();
                    bool bDomUser = sid.IsWellKnown(WellKnownSidType.AccountDomainUsersSid);
                    bool bDomAdmin = sid.IsWellKnown(WellKnownSidType.AccountDomainAdminsSid);

                    System.Console.WriteLine("[{0}] SecurityIdentifier:: {1} => isAccount:{2}, isDomainUser:{3}, isDomainAdmin:{4} ",
                        i, sid.Value, bIsAcct, bDomUser, bDomAdmin);
                }
                if (nta != null)
                {
                    string s1 = nta.ToString();
                    string s2 = nta.Value;
                    System.Console.WriteLine("[{0}] NTAccount:: {1} => {2}", i, nta.Value, s1);
                }
            }
        }

        /// <summary>
        /// Returns Environment.UserDomainName. strDefault is used only when reading it throws; an
        /// empty domain name is returned as it is.
        /// </summary>
        public static string ___GetDomainName(string strDefault = "")
        {
            string strRet = strDefault;
            try
            {
                strRet = System.Environment.UserDomainName;
            }
            catch
            {
            }

            return strRet;
        }

        /// <summary>
        /// Same pattern as ___GetUserName's sibling above: Environment.UserName, with strDefault
        /// used only when the read throws.
        /// </summary>
        public static string ___GetUserName(string strDefault = "")
        {
            string strRet = strDefault;
            try
            {
                strRet = System.Environment.UserName;
            }
            catch
            {
            }

            return strRet;
        }

        /// <summary>
        /// Caches the answer in the nullable isAdmin, so the Windows role check runs once unless
        /// ForceUpdate is passed. The single | evaluates both operands, which has no side effect
        /// here. A failed check caches false until the next forced update.
        /// </summary>
        public static bool IsAdministrator(bool ForceUpdate = false)
        {
            if ((isAdmin == null) | ForceUpdate)
            {
                try
                {
                    System.Security.Principal.WindowsIdentity wi = System.Security.Principal.WindowsIdentity.GetCurrent();
                    System.Security.Principal.WindowsPrincipal wp = new System.Security.Principal.WindowsPrincipal(wi);
                    isAdmin = wp.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
                }
                catch
                {
                    isAdmin = false;
                }
            }
            return isAdmin.Value;
        }

        /// <summary>
        /// Sets the flag and then closes the first open form. When that is the form passed to
        /// Application.Run, Run returns and Main sees the flag and calls RestartAsAdmin. The order
        /// matters: the flag must be set before Close ends the message loop.
        /// </summary>
        public static void TriggerRestartAsAdmin()
        {
            Flag_RestartAsAdmin = true;
            FormForIOwner.Close();
        }

        /// <summary>
        /// Builds candidate paths in priority order: the application's base directory, then the
        /// install directory from the registry when one is recorded, then the vendor folder under
        /// Program Files (x86), then under Program Files. Callers take the first hit, so a copy
        /// next to the executable wins. Path.Combine skips empty segments, so an empty file name
        /// yields the folder path itself.
        /// </summary>
        private static System.Collections.Generic.List<string> GatherSearchLocations(string strSubDir, string strFilename)
        {
            System.Collections.Generic.List<string> ret = new List<string>();
            string strStart = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strSubDir, strFilename);
            ret.Add(strStart);

            string installFrom = GetInstallDirectory();

            string strG = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
            string strG2 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86);

            if (!string.IsNullOrEmpty(installFrom))
            {
                ret.Add(System.IO.Path.Combine(installFrom, strSubDir, strFilename));
            }
            if (!string.IsNullOrEmpty(strG2))
            {
                ret.Add(System.IO.Path.Combine(strG2, "Northwind Controls", "Loadbank Systems", strSubDir, strFilename));
            }
            if (!string.IsNullOrEmpty(strG))
            {
                ret.Add(System.IO.Path.Combine(strG, "Northwind Controls", "Loadbank Systems", strSubDir, strFilename));
            }

            return ret;
        }

        /// <summary>
        /// Returns the first existing "Brand" folder among the candidates, or an empty string when
        /// none exists.
        /// </summary>
        public static string LocationToSaveOverrideLogo()
        {
            string strRet = "";

            System.Collections.Generic.List<string> possibles = GatherSearchLocations("Brand", "");

            foreach (string s in possibles)
            {
                if (System.IO.Directory.Exists(s))
                {
                    strRet = s;
                    break;
                }
            }

            return strRet;
        }


        /// <summary>
        /// Tries each candidate Logo.png in order and returns a clone of the first one that loads,
        /// disposing the loaded instance. A file that fails to load is traced and the next
        /// candidate is tried. The method returns null when no file loads.
        /// </summary>
        public static System.Drawing.Bitmap FindCustomOverrideLogo()
        {
            System.Drawing.Bitmap binaryFW = null;

            System.Collections.Generic.List<string> possibles = GatherSearchLocations("Brand", "Logo.png");

            foreach (string s in possibles)
            {
                if (System.IO.File.Exists(s))
                {
                    try
                    {
                        Bitmap tmp = (Bitmap)Bitmap.FromFile(s);
                        binaryFW = (Bitmap)tmp.Clone();
                        tmp.Dispose();
                        break;
                    }
                    catch (System.Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine("Failed to load Custom Logo => " + e.Message);
                    }
                }
            }

            return binaryFW;
        }

        /// <summary>
        /// The expected version comes from the board: RT1024/RT1024_CAN, RT1024_G, or otherwise K64
        /// (which includes Emulator). The file name comes from Firmware.DefaultFirmwareName. The
        /// first existing candidate whose BuildDate parses, via ToVersion, to exactly that version
        /// is returned. A file whose text does not parse gives null, and Version.CompareTo(null) is
        /// 1, so that file is skipped. If nothing matches, the result is null.
        /// </summary>
        public static RxMS.Loadbank.FirmwareInfo FindFirmware(RxMS.Loadbank.BoardRevision whatboard)
        {
            RxMS.Loadbank.FirmwareInfo ret = null;
            System.Version vLook = vLoadbank_K64;
            switch (whatboard)
            {
                case RxMS.Loadbank.BoardRevision.RT1024:
                case BoardRevision.RT1024_CAN:
                    vLook = vLoadbank_RT1024;
                    break;
                case BoardRevision.RT1024_G:
                    vLook = vGateway_RT1024;
                    break;
                default:
                    break;
            }

            string fileName = RxMS.Loadbank.Firmware.DefaultFirmwareName(whatboard);

            System.Collections.Generic.List<string> possibles = GatherSearchLocations("Firmware", fileName);
            
            foreach (string s in possibles)
            {
                if (System.IO.File.Exists(s))
                {
                    RxMS.Loadbank.FirmwareInfo fv = RxMS.Loadbank.Firmware.GetInfoForFirmware(s);
                    System.Version v = RxMS.Loadbank.aHardwareConfig.ToVersion(fv.BuildDate);
                    if (vLook.CompareTo(v) == 0)
                    {
                        ret = fv;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads InstallDir under the current user's product registry key. It returns an empty
        /// string when the key or the value is missing, or when the read throws; the exception is
        /// traced.
        /// </summary>
        public static string GetInstallDirectory()
        {
            string ret = "";
            try
            {
                // The using statement has no braces, so it governs the following if statement, and
                // the key stays open until the value has been read.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Northwind Controls\LB-View"))
                if (key != null)
                {
                    ret = key.GetValue("InstallDir")?.ToString() ?? "";
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("GetInstallDirectory() => " + ex);
            }

            return ret;
        }

        /// <summary>
        /// True only when the QuickCreateControls value's text is exactly "True", case included.
        /// For example, "true" or "1" gives false, and so does a missing key or value.
        /// </summary>
        public static bool isAllowedQuickCreateControlsInLoadbankConfig()
        {
            bool bRet = false;
            try
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Northwind Controls\Loadbank Systems"))
                if (key != null)
                {
                    string val = key.GetValue("QuickCreateControls")?.ToString() ?? "";
                    bRet = val == "True";
                }
            }
            catch
            {
            }
            return bRet;
        }
        /// <summary>
        /// Reads FirmwareInfo for every *.bin in the install directory's Firmware subfolder, in the
        /// order GetFiles returns them. An exception part-way is traced, and the entries collected
        /// so far are still returned. The result is empty when no install directory is recorded.
        /// </summary>
        public static RxMS.Loadbank.FirmwareInfo[] TryFindingBundledInstalledFirmware()
        {
            System.Collections.Generic.List<RxMS.Loadbank.FirmwareInfo> ret = new List<RxMS.Loadbank.FirmwareInfo>();
            try
            {
                string pfad = GetInstallDirectory();
                if (!string.IsNullOrEmpty(pfad))
                {
                    System.IO.DirectoryInfo dirBase = new DirectoryInfo(pfad);
                    System.IO.DirectoryInfo dirFW = new DirectoryInfo(System.IO.Path.Combine(pfad, "Firmware"));
                    if (dirBase.Exists && dirFW.Exists)
                    {
                        System.IO.FileInfo[] files = dirFW.GetFiles("*.bin");
                        foreach (System.IO.FileInfo fi in files)
                        {
                            RxMS.Loadbank.FirmwareInfo fwInfo = RxMS.Loadbank.Firmware.GetInfoForFirmware(fi.FullName);
                            ret.Add(fwInfo);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("TryFindingBundledInstalledFirmware() => " + ex);
            }
            return ret.ToArray();
        }

        /// <summary>
        /// This method and the forwarders below pass the call to MainForm and silently do nothing
        /// before Main has created it.
        /// </summary>
        public static void LaunchFeatureControlWindow()
        {
            if (frmMainForm != null)
            {
                frmMainForm.LaunchFeatureControlWindow();
            }
        }

        public static void CloseFeatureControlWindow()
        {
            if (frmMainForm != null)
            {
                frmMainForm.CloseFeatureControlWindow();
            }
        }

        public static void LaunchTemperatureProbeWindow(bool ShowDetails)
        {
            if (frmMainForm != null)
            {
                frmMainForm.LaunchTemperatureProbeWindow(ShowDetails);
            }
        }

        public static void CloseTemperatureProbeWindow()
        {
            if (frmMainForm != null)
            {
                frmMainForm.CloseTemperatureProbeWindow();
            }
        }

        public static LoadBankUI.LiveCharts._SettingsLiveChart LiveChartSettings = null;

        public static void LaunchLiveChartWindow()
        {
            if (frmMainForm != null)
            {
                frmMainForm.LaunchLiveChartWindow();
            }
        }

        public static void CloseLiveChartWindow()
        {
            if (frmMainForm != null)
            {
                frmMainForm.CloseLiveChartWindow();
            }
        }

        public static void SetLeftBarLockState(bool isLocked)
        {
            if (frmMainForm != null)
            {
                frmMainForm.SetLeftBarLockState(isLocked);
            }
        }


        /// <summary>
        /// Private, so within this class only SetUserState raises it. Outside code subscribes
        /// through AttachHandlerToLockStatusChangedEvent; there is no matching detach method.
        /// </summary>
        private static event System.EventHandler LockStatusSet;
        /// <summary>
        /// Raised through EventSync from the ScriptRunningState setter; subscribers attach with
        /// AttachHandlerToScriptRunningStateChanged.
        /// </summary>
        private static event EventHandler<PropertyChangedEventArgs> ScriptStateChanged;

        public static void AttachHandlerToScriptRunningStateChanged(System.EventHandler<System.ComponentModel.PropertyChangedEventArgs> evtH)
        {
            ScriptStateChanged += evtH;
        }

        /// <summary>
        /// The handler is attached only once frmHandleSplashEStop exists, which happens in Main
        /// after MainForm is built. Earlier calls are dropped without notice.
        /// </summary>
        public static void AttachHandlerToESTOPClickedEvent(System.EventHandler evtH)
        {
            if (frmHandleSplashEStop != null)
            {
                frmHandleSplashEStop.ESTOPClicked += evtH;
            }
        }

        public static void AttachHandlerToLockStatusChangedEvent(System.EventHandler evtH)
        {
            LockStatusSet += evtH;
        }

        /// <summary>
        /// Routed to MainForm through its iSplashESTOP interface; it does nothing before Main
        /// assigns frmHandleSplashEStop.
        /// </summary>
        public static void SetSplash(string strMessage)
        {
            if (frmHandleSplashEStop != null)
            {
                frmHandleSplashEStop.SetSplash(strMessage);
            }
        }

        #endregion

        /// <summary>
        /// Captured in local time when the class's static fields initialise, that is, on first use
        /// of Program, which comes shortly before Main's first statement.
        /// </summary>
        public static System.DateTime StartupTime = System.DateTime.Now;
        /// <summary>
        /// Holds the same MainForm instance as frmMainForm, seen through iSplashESTOP, so the
        /// splash and ESTOP calls need no cast.
        /// </summary>
        private static LoadBankUI.iSplashESTOP frmHandleSplashEStop = null;
        private static SynchronizationContext _UIContext = null;

        /// <summary>
        /// Internal storage for the customer branding instance
        /// </summary>
        public static RxCustomerBrand myBranding = null;
        public static ModbusTCPServer MBTCP = null;
        
        
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles and the text-rendering default are set before any window is created;
            // WinForms rejects SetCompatibleTextRenderingDefault once a window exists.
            System.Windows.Forms.Application.EnableVisualStyles();

            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            // Settings load first because the override switches, option properties and branding
            // fallbacks below all read SettingsHandler.
            SettingsHandler.RunOnLoadForForce();
            // Widens the DataSet allowed-type list before any data is loaded, so that later
            // DataSet XML reads accept the added types.
            AddXMLSerializationSupport();
            // Branding is created before MainForm so that GetBrandingText has an object to query.
            // When isValid is false, it returns its fallback text.
            myBranding = new RxCustomerBrand("Owner.resource");
            Nodes.AutoLoadCluster();

            // Runs in two passes. With both overrides enabled, it records the full set of allowed
            // models and sub-models in _MaxConfigsDefined. It then refreshes again with the user's
            // low-voltage and medium-voltage override settings, so the active list can be narrower
            // than the maximum.
            RxMS.Loadbank.aHardwareConfig.SetOverrideSwitchValues(true, true);
            RxMS.Loadbank.aHardwareConfig.RefreshDefinedConfigs();
            RxMS.Loadbank.aHardwareConfig._MaxConfigsDefined = RxMS.Loadbank.aHardwareConfig.GetAllowedModelsAndSubModels();

            RxMS.Loadbank.aHardwareConfig.SetOverrideSwitchValues(SettingsHandler.Main.LVUnitsCanOverrideSwitchValues, SettingsHandler.Main.MVUnitsCanOverrideSwitchValues);
            RxMS.Loadbank.aHardwareConfig.RefreshDefinedConfigs();

            // Attaching this empty handler keeps LockStatusSet non-null, because SetUserState
            // invokes the event without a null check.
            AttachHandlerToLockStatusChangedEvent(Program_LockStatusSet);

            RxMS.Loadbank.aHardwareConfig.ForceStaticConstructor(); //Ensures everything is in place before two threads get access at it

            // Runs only under a debugger. It builds sample PowerTriangle values, runs the
            // step-selection experiment in MS_ConstantCurrentTheory, and sets en-us as the default
            // thread culture and UI culture when no default has been set.
            if (isDebug)
            {                
                RxMS.Loadbank.PowerTriangle pt_temp = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(13600, 60, 1000000, 0);
                ColdTest.Thruple r_1 = ColdTest.Calculate(44, 44, 44);
                ColdTest.Thruple r_2 = ColdTest.Calculate(35, 34.96, 6.13);
                ColdTest.Thruple r_3 = ColdTest.Calculate(System.Double.NaN, System.Double.NaN, 7.06);

                RxMS.Loadbank.PowerTriangle ptsp120 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(240, 60, 50000, 0);
                RxMS.Loadbank.PowerTriangle ptsp240 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(480, 60, 50000, 0);
                string strsp120 = SinglePhase(ptsp120, 120);

                RxMS.Loadbank.PowerTriangle pt48020 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(480, 60, 85000, 17000);
                RxMS.Loadbank.PowerTriangle pt4x10 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(480, 60, 500000, 375000);
                double ztaggedW4 = ptsp240.WhatIfIWereSinglePhase(480);

                
                RxMS.Loadbank.PowerTriangle ptsp120b = ptsp240.DerateValues(120, System.Double.NaN);
                double ptsp240W = ptsp240.WhatIfIWereSinglePhase(120);
                double ptsp120W = ptsp120b.WhatIfIWereSinglePhase(120);

                RxMS.Loadbank.PowerTriangle ptsp240b = ptsp240.DerateValues(240, System.Double.NaN);
                double ptsp240_2 = ptsp240.WhatIfIWereSinglePhase(240);
                double ptsp240b_2 = ptsp240b.WhatIfIWereSinglePhase(240);

                RxMS.Loadbank.PowerTriangle ptsp160c = ptsp120.DerateValues(240, System.Double.NaN);
                double ptsp120_2 = ptsp120.WhatIfIWereSinglePhase(240);
                double ptsp160c_2 = ptsp160c.WhatIfIWereSinglePhase(240);

                uint mx = UInt32.MaxValue;
                Int32 mxSgn = (Int32)mx;

                RxMS.Loadbank.PowerTriangle ptlow = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(470, 60, 50000, 0);
                RxMS.Loadbank.PowerTriangle ptnew480 = ptlow.DerateValues(480, System.Double.NaN);
                RxMS.Loadbank.PowerTriangle ptnew = new RxMS.Loadbank.PowerTriangle(ptlow.R, ptlow.L, 480, 60);

                System.DateTime x = System.DateTime.Now.AddDays(-2374);

                RxMS.Loadbank.PowerTriangle ssub120 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(480, 60, 50000, 0);
                RxMS.Loadbank.PowerTriangle ssub3p = ssub120.DerateValues(480, System.Double.NaN);
                RxMS.Loadbank.PowerTriangle ssub1pOnSys = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(ssub3p.SystemVolts, ssub3p.Frequency, 10000, 3000);
                RxMS.Loadbank.PowerTriangle ssub1pOn3PNew = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(ssub3p.SystemVolts, ssub3p.Frequency, ssub3p.W + ssub1pOnSys.W, ssub3p.VAR + ssub1pOnSys.VAR);

                RxMS.Loadbank.PowerTriangle ssub1pOn3Padd = RxMS.Loadbank.PowerTriangle.Add(ssub120, ssub1pOnSys);

                float[] wordStoRound = { 0.9f, 9.9f, 99.9f, 101.3f, 111.3f };

                RxMS.Loadbank.PowerTriangle ptThing = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(480, 60, 50000, 0);
                RxMS.Loadbank.PowerTriangle ptT2 = RxMS.Loadbank.PowerTriangle.CreateFromDeltaR(ptThing.SystemVolts, ptThing.Frequency, ptThing.R_In_Delta);

                System.Globalization.CultureInfo ciii = System.Globalization.CultureInfo.InvariantCulture;
                System.Globalization.CultureInfo cic = System.Globalization.CultureInfo.CurrentCulture;
                System.Globalization.CultureInfo ciuic = System.Globalization.CultureInfo.CurrentUICulture;
                System.Globalization.CultureInfo cisuic = System.Globalization.CultureInfo.InstalledUICulture;
                System.Globalization.CultureInfo cien = System.Globalization.CultureInfo.GetCultureInfo("en-us");
                System.Globalization.CultureInfo cidtc = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
                System.Globalization.CultureInfo cidtuic = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture;

                // A null default means that threads follow the system culture. Setting en-us here
                // gives consistent number and date formatting while debugging, whatever the
                // machine's locale.
                if (cidtc == null) { System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cien; }
                if (cidtuic == null) { System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cien; }


                SoftIOBitMask testDefault = SoftIOBitMask.none;
                SoftIOBitMask iicuDefault = SoftIOBitMask.none;

                testDefault = SoftIOBitMask.WhatStep0b;
                iicuDefault = SoftIOBitMask.WhatStep25b;

                RxMS.Loadbank.PowerTriangle load = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(408, 60, 550000, 0);
                RxMS.Loadbank.PowerTriangle work = load.DerateValues(430, System.Double.NaN);
                RxMS.Loadbank.PowerTriangle work2 = load.DerateValues(384, System.Double.NaN);

                double sa = load.SystemAmps;
                double mcemcem = work.SystemAmps;
                double mlem = work2.SystemAmps;

                MS_ConstantCurrentTheory();

                double ampStartingPoint = 21.839999999999996;
                double voltStartingPoint = 1.3;
                RxMS.Loadbank.PowerTriangle test1 = new PowerTriangle(ampStartingPoint+ voltStartingPoint, 0, 150, 60);
                RxMS.Loadbank.PowerTriangle test2 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(150, 60, 375000, 0);
                double fvalue = test2.RForPP;
                double fvalueD = test2.R_In_Delta;
                double fvalueY = test2.R_In_WYE;
                
                int xXx = 1;
            }
            // The form is stored in both static fields before Run, so the forwarders, ESTOP
            // hookups and page selectors work as soon as it is shown.
            frmMainForm = new LoadBankUI.MainForm();
            frmHandleSplashEStop = frmMainForm;
            // Blocks until the form passed here closes.
            System.Windows.Forms.Application.Run(frmMainForm);
            // The flag is cleared before relaunching. RestartAsAdmin starts a new elevated
            // process, and this one exits when Main returns.
            if (Flag_RestartAsAdmin)
            {
                Flag_RestartAsAdmin = false;
                RestartAsAdmin();
            }
        }

        /// <summary>
        /// Sums the steps selected in onSteps. Bit i, counting from 4, maps to arySteps[i - 4], so
        /// the flag with value 16 selects arySteps[0], and a mask holding 16 and 64 gives
        /// arySteps[0] + arySteps[2]. The sum starts from PowerTriangle(0, 0, volts, frequency)
        /// taken from the first step. At most 28 entries are read. An empty array returns null.
        /// </summary>
        private static RxMS.Loadbank.PowerTriangle GetLoadFromSteps(RxMS.Loadbank.PowerTriangle[] arySteps, RxMS.Loadbank.SoftIOBitMask onSteps)
        {
            RxMS.Loadbank.PowerTriangle ret = null;

            if (arySteps.Length > 0)
            {
                ret = new RxMS.Loadbank.PowerTriangle(0, 0, arySteps[0].SystemVolts, arySteps[0].Frequency);
                for (int i = 4; i < 32; i++)
                {
                    int iSoftStepVal = (int)(System.Math.Pow(2, i));
                    int iArrayIndex = i - 4;
                    RxMS.Loadbank.SoftIOBitMask whichStep = (RxMS.Loadbank.SoftIOBitMask)iSoftStepVal;

                    // Flags beyond the array's length are ignored, so a mask can name more steps
                    // than a shorter array holds.
                    if (iArrayIndex < arySteps.Length)//if the array we are using HAS enough steps
                    {
                        bool bselected = onSteps.HasFlag(whichStep);
                        if (bselected)
                        {
                            ret += arySteps[iArrayIndex];
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// One candidate step for GetLoadFromOhms: its bit, its load, whether the greedy pass chose
        /// it (InUse), and whether the load came from the alternate array (IsAFold).
        /// </summary>
        public class PowerStep
        {
            public override string ToString()
            {
                string folds = "";
                if (this.InUse) { folds += "Used "; }
                if (this.IsAFold) { folds += "Folded "; }
                return $"[{this.WhatStep}] {Load?.KW ?? 0} KW, {Load?.SystemAmps ?? 0} Amps, {folds}";
            }
            public RxMS.Loadbank.SoftIOBitMask WhatStep = RxMS.Loadbank.SoftIOBitMask.none;
            public RxMS.Loadbank.PowerTriangle Load = null;
            public bool InUse = false;
            public bool IsAFold = false;
        }

        /// <summary>
        /// Result of a step selection. The bits are split by which array the chosen load came from,
        /// and WhichValuesFavored picks what ToString reports: the delta resistance for "OHMS", and
        /// kW and amps otherwise.
        /// </summary>
        public class LoadResult
        {
            /// <summary>
            /// Only RT1024G_SUBMODEL_BASIC produces switches; every other model returns none. For
            /// that model, both bit sets are merged, and folded steps 256b, 512b and 4096b each add
            /// one extra partner bit: 131072b, 262144b and 524288b. For example, FoldedSteps of
            /// 512b yields 512b | 262144b plus any unfolded bits.
            /// </summary>
            public RxMS.Loadbank.SoftIOBitMask GetSwitchesPerModel(RxMS.Loadbank.SupportedHWConfigs Model)
            {
                RxMS.Loadbank.SoftIOBitMask ret = RxMS.Loadbank.SoftIOBitMask.none;

                switch (Model)
                {
                    case RxMS.Loadbank.SupportedHWConfigs.RT1024G_SUBMODEL_BASIC:
                        ret |= UnfoldedSteps;
                        ret |= FoldedSteps;
                        if (FoldedSteps.HasFlag(SoftIOBitMask.WhatStep256b)) { ret |= SoftIOBitMask.WhatStep131072b; }
                        if (FoldedSteps.HasFlag(SoftIOBitMask.WhatStep512b)) { ret |= SoftIOBitMask.WhatStep262144b; }
                        if (FoldedSteps.HasFlag(SoftIOBitMask.WhatStep4096b)) { ret |= SoftIOBitMask.WhatStep524288b; }
                        break;
                    default:
                        break;
                }
                return ret;
            }
            public override string ToString()
            {
                string strRet = "";
                strRet += "Unfolded: [" + UnfoldedSteps.ToString() + "]\r\n";
                strRet += "FoldedSteps: [" + FoldedSteps.ToString() + "]\r\n";

                if (WhichValuesFavored == "OHMS")
                {
                    strRet += $"{Load?.R_In_Delta ?? 0} R in Delta";
                }
                else
                {
                    strRet += $"{Load?.KW ?? 0} KW, {Load?.SystemAmps ?? 0} Amps";
                }
                return strRet;
            }
            public string WhichValuesFavored = "Power";
            public RxMS.Loadbank.SoftIOBitMask UnfoldedSteps = RxMS.Loadbank.SoftIOBitMask.none;
            public RxMS.Loadbank.SoftIOBitMask FoldedSteps = RxMS.Loadbank.SoftIOBitMask.none;
            public RxMS.Loadbank.PowerTriangle Load = null;
        }

        /// <summary>
        /// Picks steps so that their parallel conductance approaches 1/OhmsRequestedA without
        /// exceeding it. Index i of both arrays describes the same switch, bit 2^(i+4), so
        /// arySteps2 needs at least as many entries as arySteps. arySteps must be non-empty,
        /// because ptSum is read below. Each slot gets an alternate candidate: the arySteps2 entry
        /// when its SystemAmps is above zero (NaN fails that test), otherwise the arySteps entry
        /// again.
        /// </summary>
        private static LoadBankUI.Program.LoadResult GetLoadFromOhms(RxMS.Loadbank.PowerTriangle[] arySteps, RxMS.Loadbank.PowerTriangle[] arySteps2, double OhmsRequestedA)
        {
            LoadBankUI.Program.LoadResult ret = new LoadResult() { WhichValuesFavored = "OHMS" };

            bool assumeWYENotDelta = true;
            
            RxMS.Loadbank.PowerTriangle ptSum = null;
            System.Collections.Generic.List<LoadBankUI.Program.PowerStep> steps = new System.Collections.Generic.List<LoadBankUI.Program.PowerStep>();
            System.Collections.Generic.List<LoadBankUI.Program.PowerStep> steps_unfolded = new System.Collections.Generic.List<LoadBankUI.Program.PowerStep>();

            for (int i = 0; i < arySteps.Length; i++)
            {
                RxMS.Loadbank.SoftIOBitMask whichStep = (RxMS.Loadbank.SoftIOBitMask)(System.Math.Pow(2, (i + 4)));
                RxMS.Loadbank.PowerTriangle step = arySteps[i].Clone();
                if (ptSum is null)
                {
                    ptSum = step;
                }
                else
                {
                    ptSum += step;
                }
                LoadBankUI.Program.PowerStep azPS = new LoadBankUI.Program.PowerStep() { WhatStep = whichStep, Load = step };
                steps.Add(azPS);

                LoadBankUI.Program.PowerStep psUnfolded = new LoadBankUI.Program.PowerStep() { WhatStep = whichStep };
                if (arySteps2[i].SystemAmps > 0)
                {
                    psUnfolded.Load = arySteps2[i].Clone();
                    psUnfolded.IsAFold = true;
                }
                else
                {
                    psUnfolded.Load = step;//folded step is zero here, revert to unfolded
                }
                steps_unfolded.Add(psUnfolded);
            }
            // Resistances are handled as conductances because parallel steps add directly, as
            // 1/R_total = sum of 1/R_i. For example, 0.24 Ω becomes about 4.167 S.
            double locOhmsUserWants = 1 / OhmsRequestedA;
            // The combined conductance of every primary step. If the target is larger than this,
            // the primary steps alone cannot reach it, so the alternate list is used.
            double locNetFoldsRt_WYE = 1 / ptSum.R_In_Delta;

            System.Collections.Generic.List<LoadBankUI.Program.PowerStep> ordering = steps;
            // assumeWYENotDelta is fixed to true above, so this comparison always decides which
            // list is used.
            if(assumeWYENotDelta)
            {
                if (locOhmsUserWants > locNetFoldsRt_WYE)
                {
                    ordering = steps_unfolded;
                }
            }

            // Sorting by delta resistance in descending order and then walking from the end visits
            // the lowest-resistance, highest-conductance steps first. Example with steps of 2, 1
            // and 0.5 Ω and a 0.4 Ω target (2.5 S): 0.5 Ω adds 2 S; 1 Ω would make 3 S and is
            // skipped; 2 Ω adds 0.5 S, for exactly 2.5 S.
            LoadBankUI.Program.PowerStepSorting pss = new LoadBankUI.Program.PowerStepSorting() { SortType = "RDELTA", Direction = "DESC" };
            ordering.Sort(pss);

            double totalRStepsWhatIfWeUseThese = 0;
            for (int i = ordering.Count - 1; i >= 0; i--)
            {
                LoadBankUI.Program.PowerStep ps = ordering[i];
                double p2 = 1 / ps.Load.R_In_Delta;
                // The p2 > 0 test rejects NaN and zero conductance. The <= test keeps the running
                // total at or below the target, so the chosen parallel resistance is never below
                // the request.
                if ((p2 > 0) && ((p2 + totalRStepsWhatIfWeUseThese) <= locOhmsUserWants))
                {
                    ps.InUse = true;

                    totalRStepsWhatIfWeUseThese += p2;

                    if(ps.IsAFold)
                    {
                        ret.FoldedSteps |= ps.WhatStep;
                    }
                    else
                    {
                        ret.UnfoldedSteps |= ps.WhatStep;
                    }

                    // The first chosen load is cloned, so the += operations that follow do not act
                    // on a step object held in the lists. When nothing fits, Load stays null.
                    if (ret.Load == null)
                    {
                        ret.Load = ps.Load.Clone();
                    }
                    else
                    {
                        ret.Load += ps.Load;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Converts a voltage and current into the resistance target: r2 = V/I, then r2 multiplied
        /// by √3. For example, 200 V at 1443.9 A gives r2 ≈ 0.13851 and r3 ≈ 0.23991 Ω. Zero amps
        /// gives an infinite target resistance, a conductance of 0, no chosen steps and a null
        /// Load.
        /// </summary>
        private static LoadBankUI.Program.LoadResult GetLoadFromAmpsVolts(RxMS.Loadbank.PowerTriangle[] arySteps, RxMS.Loadbank.PowerTriangle[] arySteps2, double DeratedVolts, double AmpsRequested)
        {
            double r2 = DeratedVolts / AmpsRequested;
            double r3 = r2 * System.Math.Sqrt(3);

            return GetLoadFromOhms(arySteps, arySteps2, r3);
        }

        /// <summary>
        /// Orders steps by kW, by step bit or by delta resistance, chosen by the SortType text
        /// ("KW", "STEP", "RDELTA"). An unknown SortType treats all steps as equal. Direction
        /// "DESC" negates the result.
        /// </summary>
        public class PowerStepSorting : System.Collections.Generic.IComparer<LoadBankUI.Program.PowerStep>
        {
            public string SortType = "KW";
            public string Direction = "ASC";

            static int CompareKW(LoadBankUI.Program.PowerStep x, LoadBankUI.Program.PowerStep y)
            {
                // A null step or a null load compares as NaN. Double.CompareTo places NaN before
                // every number, so such steps sort first in ascending order and last in descending
                // order.
                return (x?.Load?.KW ?? System.Double.NaN).CompareTo(y?.Load?.KW ?? System.Double.NaN);
            }
            static int CompareRDeltaOhm(LoadBankUI.Program.PowerStep x, LoadBankUI.Program.PowerStep y)
            {
                return (x?.Load?.R_In_Delta ?? System.Double.NaN).CompareTo(y?.Load?.R_In_Delta ?? System.Double.NaN);
            }
            static int CompareStepEnum(LoadBankUI.Program.PowerStep x, LoadBankUI.Program.PowerStep y)
            {
                // A null step counts as 0. The flags are compared as unsigned values, so high bits
                // sort above low bits.
                ulong xx = (ulong)(x?.WhatStep ?? 0);
                ulong yy = (ulong)(y?.WhatStep ?? 0);
                return (xx).CompareTo(yy);
            }


            public int Compare(LoadBankUI.Program.PowerStep x, LoadBankUI.Program.PowerStep y)
            {
                int compare = 0;
                if (this.SortType == "KW")
                {
                    compare = CompareKW(x, y);

                }
                else if (this.SortType == "STEP")
                {
                    compare = CompareStepEnum(x, y);
                }
                else if (this.SortType == "RDELTA")
                {
                    compare = CompareRDeltaOhm(x, y);
                }

                if (Direction == "DESC")
                {
                    compare = compare * -1;
                }

                return compare;
            }
        }

        /// <summary>
        /// A debug experiment at 600 V and 60 Hz. The nine primary steps are 100, 100, 100, 300,
        /// 300, 300, 600, 600 and 600 kW, 3000 kW in all. The alternate list carries 1200, 1200 and
        /// 2400 kW only at indices 4, 5 and 8; its NaN entries make GetLoadFromOhms fall back to
        /// the primary step for those slots. The method then selects for amps and voltage targets
        /// and for direct ohm targets, and formats per-unit comparisons of derated step
        /// combinations.
        /// </summary>
        private static void MS_ConstantCurrentTheory()
        {
            int nominal = 600;
            int initialFrequency = 60;
            double xxx = Double.NaN;
            double[] KWords4 = new double[9]
                { 100.0
                , 100.0
                , 100.0
                , 300.0
                , 300.0
                , 300.0
                , 600.0
                , 600.0
                , 600.0
                };
            double[] KWords4_s2 = new double[9]
                { xxx
                , xxx
                , xxx
                , xxx
                , 1200.0
                , 1200.0
                , xxx
                , xxx
                , 2400.0
                };

            List<RxMS.Loadbank.PowerTriangle> stepRamListC = new List<RxMS.Loadbank.PowerTriangle>();
            List<RxMS.Loadbank.PowerTriangle> stepRamListC_Unfolded = new List<RxMS.Loadbank.PowerTriangle>();
            foreach (double k in KWords4)
            {
                stepRamListC.Add(RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, (k * 1000), 0));
            }
            foreach (double x in KWords4_s2)
            {
                stepRamListC_Unfolded.Add(RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, (x * 1000), 0));
            }

            RxMS.Loadbank.PowerTriangle z100 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 100000, 0);
            RxMS.Loadbank.PowerTriangle z101 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 100000, 0);
            RxMS.Loadbank.PowerTriangle z102 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 100000, 0);
            RxMS.Loadbank.PowerTriangle z104 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 300000, 0);
            RxMS.Loadbank.PowerTriangle z106 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 300000, 0);
            RxMS.Loadbank.PowerTriangle z108 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 300000, 0);

            RxMS.Loadbank.PowerTriangle z1010 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 600000, 0);
            RxMS.Loadbank.PowerTriangle z1011 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 600000, 0);
            RxMS.Loadbank.PowerTriangle z1012 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 600000, 0);

            RxMS.Loadbank.PowerTriangle z1013 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 1200000, 0);
            RxMS.Loadbank.PowerTriangle z1014 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 1200000, 0);

            RxMS.Loadbank.PowerTriangle z1015 = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(nominal, initialFrequency, 2400000, 0);

            RxMS.Loadbank.PowerTriangle forcomp = stepRamListC[0] + stepRamListC[1] + stepRamListC[2] + stepRamListC[3] + stepRamListC[4] + stepRamListC[5] + stepRamListC[6] + stepRamListC[7] + stepRamListC[8];
            RxMS.Loadbank.PowerTriangle forcomp_unFolded = stepRamListC_Unfolded[0] + stepRamListC_Unfolded[1] + stepRamListC_Unfolded[2] + stepRamListC_Unfolded[3] + stepRamListC_Unfolded[4] + stepRamListC_Unfolded[5] + stepRamListC_Unfolded[6] + stepRamListC_Unfolded[7] + stepRamListC_Unfolded[8];

            // 200 V at 1443.9 A turns into a target of about 0.2399 Ω inside GetLoadFromAmpsVolts;
            // at 150 V the target is about 0.1799 Ω.
            LoadBankUI.Program.LoadResult r600 = GetLoadFromAmpsVolts(stepRamListC.ToArray(), stepRamListC_Unfolded.ToArray(), 200, 1443.9);
            LoadBankUI.Program.LoadResult r450 = GetLoadFromAmpsVolts(stepRamListC.ToArray(), stepRamListC_Unfolded.ToArray(), 150, 1443.9);
            LoadBankUI.Program.LoadResult r450v3 = GetLoadFromOhms(stepRamListC.ToArray(), stepRamListC_Unfolded.ToArray(), 0.24);
            LoadBankUI.Program.LoadResult r450v4 = GetLoadFromOhms(stepRamListC.ToArray(), stepRamListC_Unfolded.ToArray(), (180.0 / 1000.0));

            RxMS.Loadbank.PowerTriangle ztest2 = GetLoadFromSteps(stepRamListC.ToArray(), RxMS.Loadbank.SoftIOBitMask.MaskEverythingInThisRowRamOnly);

            // Each fixed combination is derated to a lower system voltage and formatted by PUStr
            // under the labels written in announce.
            RxMS.Loadbank.PowerTriangle zs_1024 = (z104 + z1010 + z1011).DerateValues(600, System.Double.NaN);
            RxMS.Loadbank.PowerTriangle zs_925 = (z100 + z101 + z106 + z108 + z1010 + z1011).DerateValues(450, System.Double.NaN);
            RxMS.Loadbank.PowerTriangle zs_825 = (z100 + z101 + z102 + z104 + z106 + z108 + z1010 + z1011 + z1012).DerateValues(300, System.Double.NaN);
            RxMS.Loadbank.PowerTriangle zs_625 = (z104 + z106 + z108 + z1010 + z1011 + z1015).DerateValues(200, System.Double.NaN);
            RxMS.Loadbank.PowerTriangle zs_425 = (z100 + z101 + z102 + z104 + z1013 + z1014 + z1010 + z1015).DerateValues(150, System.Double.NaN);

            string announce = "";
            announce += "1.0 PU Configuration: 600V" + "\r\n";
            announce += "Expected: 1500 kW,\t1443.32 Amps,\tz = 0.4157 Ohms" + "\r\n";
            announce += PUStr(zs_1024) + "\r\n";
            announce += "0.75 PU Configuration: 450V" + "\r\n";
            announce += "Expected: 1125 kW,\t1443.32 Amps,\tz = 0.3118 Ohms" + "\r\n";
            announce += PUStr(zs_925) + "\r\n";
            announce += "0.50 PU Configuration: " + "300V" + "\r\n" + PUStr(zs_825) + "\r\n";
            announce += "0.33 PU Configuration: " + "200V" + "\r\n" + PUStr(zs_625) + "\r\n";
            announce += "0.25 PU Configuration: " + "15V" + "\r\n" + PUStr(zs_425) + "\r\n";

            int xXx = 1;
        }

        /// <summary>
        /// One summary line: volts, kW with one to three decimals, system amps with two decimals,
        /// and R_One_Line_Parallel with three or four decimals. It ends with CRLF, and the callers
        /// add another, which leaves a blank line between entries.
        /// </summary>
        private static string PUStr(RxMS.Loadbank.PowerTriangle PU)
        {
            return $"[{PU.SystemVolts}V] By KW: {PU.KW:0.0##} kW,\t{PU.SystemAmps:0.00} Amps,\tz = {PU.R_One_Line_Parallel:0.000#} Ohms\r\n";
        }

        /// <summary>
        /// Compares a load before and after derating from startV to endV. powOfRatio is 2 raised to
        /// the voltage ratio, not the ratio squared. For example, 480 V to 240 V gives voltRatio 2,
        /// voltsOverRatio 240 and powOfRatio 4, so a 100 kW start gives kwOverPow 25.
        /// </summary>
        private static void DoThingsWithRatios(double startKW, double startV, double endV)
        {
            RxMS.Loadbank.PowerTriangle ptStart = RxMS.Loadbank.PowerTriangle.CreateFromWAndVAR(startV, 60, startKW * 1000, 0);
            RxMS.Loadbank.PowerTriangle ptEnd = ptStart.DerateValues(endV, System.Double.NaN);
            double voltRatio = ptStart.SystemVolts / ptEnd.SystemVolts;
            double voltsOverRatio = ptStart.SystemVolts / voltRatio;
            double powOfRatio = System.Math.Pow(2, voltRatio);
            double kwOverPow = ptStart.KW / powOfRatio;
            double kwRatio = ptStart.KW / ptEnd.KW;
            double inverseVoltRatio = ptEnd.SystemVolts / ptStart.SystemVolts;
            double inverseKwRatio = ptEnd.KW / ptStart.KW;
            int xXx = 1;
        }

        /// <summary>
        /// Lays out a float as a six-byte ASCII field: the hundreds digit at [1], tens at [2],
        /// units at [3], '.' at [4] and tenths at [5], with spaces elsewhere. The minus sign goes
        /// into the rightmost free slot among [2], [1] and [0]. Digits are produced for magnitudes
        /// up to 999.9. The field is printed to the console, and nc counts six increments, so the
        /// return value is always 6.
        /// </summary>
        public static uint Insert6Point1Float(float x)
        {
            int xx;//the 1/10s place
            int yy;
            bool bNegative = x < 0;
            if (bNegative)
            {
                // Tenths are truncated, not rounded. For example, -5.5 gives 55 % 10 = 5 and a
                // whole part of 5, which prints as "  -5.5".
                xx = (int)((x * -1F * 10F)) % 10;
                yy = (int)(-1F * x);
            }
            else
            {
                xx = (int)((x * 10F)) % 10;
                yy = (int)(x);
            }

            byte[] bb = new byte[6];
            bb[0] = 32;
            bb[1] = 32;
            bb[2] = 32;
            bb[3] = 32;
            bb[4] = 32;
            bb[5] = 32;

            uint nc = 0;
            bool bTwoDigitMask = yy > 99;
            nc++;
            if (yy > 99)
            {
                bb[1] = (byte)(((yy / 100) + 48));
                yy = yy % 100;
                // A zero is written in the tens slot first, so a value such as 105.0 prints as "
                // 105.0" rather than leaving a space between the hundreds and units digits.
                bb[2] = 48;
            }

            nc++;

            // For example, 12.3 sets [2] to '1' and leaves 2 for the units slot, giving "  12.3".
            if (yy > 9)
            {
                bb[2] = (byte)(((yy / 10) + 48));
                yy = yy % 10;
            }

            nc++;
            bb[3] = (byte)(yy + 48);
            nc++;
            bb[4] = (byte)46;//.
            nc++;
            bb[5] = (byte)(xx + 48);
            nc++;

            if (bNegative)
            {
                if (bb[2] == 32)
                {
                    bb[2] = (byte)45;//-
                }
                else if (bb[1] == 32)
                {
                    bb[1] = (byte)45;
                }
                else
                {
                    bb[0] = (byte)45;
                }
            }

            string test = System.Text.Encoding.ASCII.GetString(bb);
            System.Console.WriteLine($"{nameof(Insert6Point1Float)}({x}) => [{test}]");

            return nc;
        }

        /// <summary>
        /// Keeps the list free of duplicates, so listing typeof(object) twice still leaves one
        /// entry.
        /// </summary>
        private static void TryAdd(System.Collections.Generic.List<System.Type> ary, System.Type t)
        {
            if (!ary.Contains(t))
            {
                ary.Add(t);
            }
        }

        /// <summary>
        /// Merges CxHandler and object with whatever is already stored under the AppDomain key
        /// "System.Data.DataSetDefaultAllowedTypes" and writes the combined array back. The DataSet
        /// and DataTable XML readers on .NET Framework consult that key for the types they will
        /// accept. Existing entries keep their place after the added ones, and any failure is only
        /// traced.
        /// </summary>
        private static void AddXMLSerializationSupport()
        {
            System.Collections.Generic.List<System.Type> ret = new List<Type>();

            TryAdd(ret, typeof(RxMS.SimpleCx.CxHandler));
            TryAdd(ret, typeof(object));
            TryAdd(ret, typeof(object));

            try
            {
                System.Type[] d = AppDomain.CurrentDomain.GetData("System.Data.DataSetDefaultAllowedTypes") as System.Type[];
                if (d != null)
                {
                    foreach (System.Type s in d)
                    {
                        TryAdd(ret, s);
                    }
                }
                AppDomain.CurrentDomain.SetData("System.Data.DataSetDefaultAllowedTypes", ret.ToArray());
                System.Type[] f = AppDomain.CurrentDomain.GetData("System.Data.DataSetDefaultAllowedTypes") as System.Type[];
            }
            catch (System.Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Error AddXMLSerializationSupport() => " + e.ToString());
            }
        }

        /// <summary>
        /// Refreshes the cached process object first, because Process keeps stale figures until
        /// Refresh is called. It then reports the working set and paged memory in MiB. For example,
        /// 104857600 bytes shows as 100.0.
        /// </summary>
        public static string pMEM(string str)
        {
            System.Diagnostics.Process p = Program.currentProcess;
            p.Refresh();
            double p1 = (p.WorkingSet64) / 1024.0 / 1024.0;
            double p2 = (p.PagedMemorySize64) / 1024.0 / 1024.0;
            return $"[{str}] WS: {p1:0.0##}, PM: {p2:0.0##}";
        }

        /// <summary>
        /// Captured once during static initialisation; pMEM refreshes it before every read.
        /// </summary>
        public static System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();

        /// <summary>
        /// DoEvents and a half-second pause let the closing form finish before the executable is
        /// started again with the "runas" verb, which asks Windows for elevation. On success it
        /// waits up to five seconds for the new process to reach an idle message loop, and this
        /// process then returns through Main and exits.
        /// </summary>
        private static void RestartAsAdmin()
        {
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(500);
            string CurProcessPath = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;

            System.Diagnostics.ProcessStartInfo eu = new System.Diagnostics.ProcessStartInfo(CurProcessPath);
            eu.Verb = "runas";
            System.Diagnostics.Process procV = null;
            try
            {
                procV = System.Diagnostics.Process.Start(eu);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // The elevation prompt was declined: this copy just exits.
                System.Diagnostics.Trace.WriteLine("RestartAsAdmin() => " + ex.Message);
                return;
            }
            procV.WaitForInputIdle(5000); 
            procV.Refresh();
        }

        /// <summary>
        /// Empty on purpose: its subscription in Main is what keeps LockStatusSet non-null for
        /// SetUserState.
        /// </summary>
        private static void Program_LockStatusSet(object sender, EventArgs e)
        {
        }

        private static UserPriv _UserState = new UserPriv();
        /// <summary>
        /// Null means the role check has not run yet; see IsAdministrator.
        /// </summary>
        private static bool? isAdmin = null;
        private static bool _ScriptRunningState = false;

        public static bool Flag_RestartAsAdmin = false;
        /// <summary>
        /// One of the four conditions bOKUSA requires; clearing it makes OKUSA false for every
        /// form.
        /// </summary>
        public static bool Flag_IAmAllowedToUpdateDataRows = true;
        /// <summary>
        /// When true, lttc_AsyncResult also forwards ReadComplete events, not only status and
        /// interruption events.
        /// </summary>
        public static bool frmLoadbanks_WantsPayloads = false;

        public static RxMS.Loadbank.PowerTriangle ptLastScriptStep = null;

        /// <summary>
        /// Saved row selections keyed by the named column. oSavedSelectionForLoadbanks returns this
        /// same object, so the Connect and Loadbanks pages share one saved selection.
        /// </summary>
        public static Nodes.UniqueDataRowID oSavedSelectionForConnect = new Nodes.UniqueDataRowID("IPAddress", null);
        public static Nodes.UniqueDataRowID oSavedSelectionForGroupsAvailable = new Nodes.UniqueDataRowID("IPAddress", null);
        public static Nodes.UniqueDataRowID oSavedSelectionForGroupsInGroup   = new Nodes.UniqueDataRowID("IPAddress", null);
        public static Nodes.UniqueDataRowID oSavedSelectionForGroupsList      = new Nodes.UniqueDataRowID("GroupName", null);
        public static Nodes.UniqueDataRowID oSavedSelectionForLoadbanks
        {
            get { return oSavedSelectionForConnect; }
        }

        /// <summary>
        /// Selects a page by simulating a click on MainForm's button, which runs the same handler
        /// as a user click; frmMainForm must already be set.
        /// </summary>
        public static void SelectUIPage_Loadbanks()
        {
            frmMainForm.pbLoadBanks.PerformClick();
        }

        public static void SelectUIPage_Groups()
        {
            frmMainForm.pbGroups.PerformClick();
        }

        public static void SelectUIPage_Connect()
        {
            frmMainForm.pbConnect.PerformClick();
        }

        /// <summary>
        /// Embeds a form as a borderless child that fills cParent. TopLevel must be false before
        /// the form is added, because WinForms refuses to add a top-level control to another
        /// control. The form starts disabled and sent to the back, and is enabled only when the
        /// linked button is selected. The button's Tag points at the form, even a null one, and the
        /// button is enabled only when a form exists.
        /// </summary>
        public static void AddFormToSidePanel(System.Windows.Forms.Control cParent, System.Windows.Forms.Form f, LoadBankUI.PictureButton pbLinked, bool DoShow = true)
        {
            if (f != null)
            {
                f.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                f.TopLevel = false;
                f.Enabled = false;
                cParent.Controls.Add(f);
                f.Dock = System.Windows.Forms.DockStyle.Fill;
                if (DoShow)
                {
                    f.Show();
                }
                f.SendToBack();
                if (pbLinked != null)
                {
                    f.Enabled = pbLinked.Selected;
                }
            }
            if (pbLinked != null)
            {
                pbLinked.Tag = f;
                pbLinked.Enabled = (f != null);
            }
        }

        /// <summary>
        /// The admin button toggles privilege. From RegularUser it asks for a password: the text is
        /// compared exactly, in a fixed order, against four strings, each mapped to one elevated
        /// state, and a wrong entry or Esc leaves RegularUser. From any other state no prompt
        /// appears, so iAfter stays RegularUser and the click locks back down. Any other
        /// PictureButton brings forward, enables and selects the form stored in its Tag.
        /// </summary>
        public static void MasterButtons_Click(object sender, object pbAdmin)
        {
            string _combPassword = "<EVEN_MORE_UNLOCKED_PASSWORD>";
            string _complexPassword = "<FULL_UNLOCK_PASSWORD>";
            string _maintPassword = "<MAINTENANCE_PASSWORD>";
            string _powerPassword = "<POWER_USER_PASSWORD>";
            System.Windows.Forms.Form whatFormControls = null;
            PictureButton pb = sender as PictureButton;
            if (pb != null)
            {
                System.Console.WriteLine("Clicked [" + pb.Name + "] pb.Selected=" + pb.Selected.ToString());
            }
            // This is a reference comparison, so only the exact button object passed as pbAdmin
            // counts as the admin button.
            if (pb == pbAdmin)
            {
                var iHere = UserState.State;
                StateEnum iAfter = StateEnum.RegularUser; /* <== this is KEY; confirmed passwords will bump this up to something higher */

                if(iHere == StateEnum.RegularUser)
                { 
                    RxMS.Dialogs.InputBox theLock = UITheme.InputBox();
                    System.Windows.Forms.DialogResult dr = theLock.ShowDialog(Program.FormForIOwner, "Enter password to unlock an elevated mode.\r\n([Esc] to Cancel)", "Elevated Privileges",
                        "", true);
                    if (dr == System.Windows.Forms.DialogResult.OK)
                    {
                        string now = theLock.strResponse;
                        if (now.Equals(_complexPassword))
                        {
                            iAfter = StateEnum.FullUnlockedUser;
                        }
                        else if (now.Equals(_maintPassword))
                        {
                            iAfter = StateEnum.MaintenanceUser;
                        }
                        else if (now.Equals(_powerPassword))
                        {
                            iAfter = StateEnum.PowerUser;
                        }
                        else if (now.Equals(_combPassword))
                        {
                            iAfter = StateEnum.EvenMoreUnlockedUser;
                        }
                    }
                }

                // Logged only when the option is on and the state actually changes. SetUserState
                // is still called either way, so lock listeners fire even when the state stays the
                // same.
                if (Program.OPTION_SysLogOnUserPrivilegeChange && (iAfter != iHere))
                {
                    SysLogger.SendLocal("ELEVATE [CHANGE] " + iHere.ToString() + " => " + iAfter.ToString());
                }
                Program.SetUserState(iAfter);
            }
            else if (pb != null)
            {
                whatFormControls = pb.Tag as System.Windows.Forms.Form;
                if (whatFormControls != null)
                {
                    whatFormControls.Enabled = true;
                    whatFormControls.BringToFront();
                    whatFormControls.Select();
                }
            }
        }

        /// <summary>
        /// Builds four lines comparing the three-phase kW at the base voltage and at newVolts with
        /// WhatIfIWereSinglePhase's result. Those results are divided by 1000, which turns their
        /// watts into kW.
        /// </summary>
        private static string SinglePhase(RxMS.Loadbank.PowerTriangle pt, double newVolts)
        {
            string ra = "";

            RxMS.Loadbank.PowerTriangle pt2 = pt.DerateValues(newVolts, System.Double.NaN);
            double pt_1p = pt.WhatIfIWereSinglePhase(pt.SystemVolts);
            double pt_1p_d = pt.WhatIfIWereSinglePhase(newVolts);
            double pt2_1p = pt2.WhatIfIWereSinglePhase(newVolts);

            ra += "3P Base: " + pt.SystemVolts.ToString() + " => " + pt.KW.ToString() + " KW " + "\r\n";
            ra += "1P Base: " + pt.SystemVolts.ToString() + " => " + (pt_1p / 1000).ToString() + " KW " + "\r\n";
            ra += "3P Derated: " + pt2.SystemVolts.ToString() + " => " + pt2.KW.ToString() + " KW " + "\r\n";
            ra += "1P Derated: " + pt2.SystemVolts.ToString() + " => " + (pt2_1p / 1000).ToString() + " KW " + "\r\n";
            return ra;
        }

        /// <summary>
        /// Forwards only StatusChanged and TransactionInterrupted events, plus ReadComplete while
        /// frmLoadbanks_WantsPayloads is set, to MainForm's loadbank page. All other events are
        /// dropped, and so is everything that arrives before MainForm exists.
        /// </summary>
        public static void lttc_AsyncResult(object sender, RxMS.Loadbank.LoadbankEventArgs e)
        {
            if (frmMainForm != null)
            {
                if ((e.EventType == LoadbankNotifyEventType.StatusChanged) ||
                    (e.EventType == LoadbankNotifyEventType.TransactionInterrupted) ||
                    ((e.EventType == LoadbankNotifyEventType.ReadComplete) && frmLoadbanks_WantsPayloads))//we want frequent updates for the Diagnostics Window
                {
                    frmMainForm.frmLoadbanks.lttc_AsyncResult(sender, e);
                }
            }
        }

        /// <summary>
        /// For each manifest resource of the entry assembly, the last extension is dropped to get a
        /// base name; for example, "LoadBankUI.MainForm.resources" becomes "LoadBankUI.MainForm".
        /// The entries for the current UI culture are counted, and any failure is recorded as an
        /// ERROR line under the same name. The report goes to the console and is also returned.
        /// </summary>
        private static string RunThroughResources()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("");

            string strInAss = "";
            System.Reflection.Assembly ass = System.Reflection.Assembly.GetEntryAssembly();
            string[] resources = ass.GetManifestResourceNames();
            for (int i = 0; i < resources.Length; i++)
            {
                try
                {
                    strInAss = Path.GetFileNameWithoutExtension(resources[i]);
                    ResourceManager rm = new ResourceManager(strInAss, ass);
                    System.Collections.DictionaryEntry[] items = ResourceToArray(rm);
                    sb.AppendFormat("Resource[{0}] has {1} item(s).{2}",strInAss, items.Length, System.Environment.NewLine);
                }
                catch (System.Exception x)
                {
                    sb.AppendFormat("Resource[{0}] has ERROR: {1}{2}",strInAss, x.Message,System.Environment.NewLine);
                }
            }
            System.Console.WriteLine(sb.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// A null ResourceManager gives a null set and so an empty array. createIfNotExists and
        /// tryParents are both true, so a missing culture falls back to a parent culture.
        /// </summary>
        private static System.Collections.DictionaryEntry[] ResourceToArray(System.Resources.ResourceManager rm)
        {
            ResourceSet rs = rm?.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            return ResourceToArray(rs);
        }


        /// <summary>
        /// Copies each DictionaryEntry of the set into an array; a null set gives an empty array.
        /// </summary>
        private static System.Collections.DictionaryEntry[] ResourceToArray(System.Resources.ResourceSet rs)
        {
            List<System.Collections.DictionaryEntry> result = new List<System.Collections.DictionaryEntry>();
            if (rs != null)
            {
                foreach (System.Collections.DictionaryEntry d in rs)
                {
                    result.Add(d);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// A console demonstration of async void. DemoHowAsyncWorks prints its "Returned" line as
        /// soon as the callee reaches its first await. The callee's "end" line follows about three
        /// seconds later, once LongRunningTask finishes on a thread-pool thread started by
        /// Task.Run.
        /// </summary>
        private class ExampleAsync
        {
            private void DemoHowAsyncWorks()
            {
                System.Console.WriteLine(DateTime.Now.ToString() + " ::: Calling the func");
                this.FunctionThatReturnsRightAwayButWillFinishLater();
                System.Console.WriteLine(DateTime.Now.ToString() + " ::: Returned from the func");
            }

            /// <summary>
            /// async void cannot be awaited by the caller, so control returns to DemoHowAsyncWorks
            /// at the await below.
            /// </summary>
            private async void FunctionThatReturnsRightAwayButWillFinishLater()
            {
                System.Console.WriteLine(DateTime.Now.ToString() + " ::: FunctionThatReturnsRightAwayButWillFinishLater() start");

                // Run the task on another thread 
                string ThingIWaitFor = await System.Threading.Tasks.Task.Run(() => LongRunningTask());

                System.Console.WriteLine(DateTime.Now.ToString() + " ::: FunctionThatReturnsRightAwayButWillFinishLater() end: (" + ThingIWaitFor + ")");
            }

            private string LongRunningTask()
            {
                System.Console.WriteLine(DateTime.Now.ToString() + " ::: LongRunningTask() start");
                System.Threading.Thread.Sleep(3000);
                System.Console.WriteLine(DateTime.Now.ToString() + " ::: LongRunningTask() end");
                return "can return any object type";
            }
        }

        /// <summary>
        /// Computed lazily from the file of the assembly that calls this getter, using
        /// DateTime.MinValue as the "not yet read" marker. If the lookup itself yields MinValue, it
        /// is repeated on the next read.
        /// </summary>
        public static DateTime LinkerTimeStamp
        {
            get
            {
                if (_LinkerTimerStamp.Equals(System.DateTime.MinValue))
                {
                    string strFullPathName = System.Reflection.Assembly.GetCallingAssembly()?.Location;

                    _LinkerTimerStamp = RxMS.Loadbank.Utility.RetrieveLinkerTimestamp(strFullPathName);
                }
                return _LinkerTimerStamp;
            }
        }
        private static System.DateTime _LinkerTimerStamp = System.DateTime.MinValue;
    }
}
