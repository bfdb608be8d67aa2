/*
 * Startup, command-line handling, licence checks and update checks for the desktop app, all kept
 * as static state in MainApp. Main calls InitMain, which first parses the raw argument array by
 * position and then the named Arguments. It then starts logging, languages, settings and exception
 * reporting, shows the splash, starts the version check, and forces fixed law and report settings
 * before the main form runs. Two BackgroundWorkers, wired once in the static constructor, validate
 * licences and check for updates at most every seven days, keeping their timestamps and results
 * encrypted under the current user's registry key through the shared _crypter. Exit is the common
 * shutdown path: before the message loop starts it ends the process at once, and afterwards it
 * only asks the loop to stop.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net;
using System.Reflection;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Lifetime;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Microsoft.Win32;
using Dradevik.Tplus.Printing;
using TachoPlus.Properties;

using DradeVik.Configuration;
using DradeVik.GlobalSetting;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Apps;
using DradeVik.Tplus.Application;
using DradeVik.Tplus.Licenses;
using DradeVik.Tplus.Licenses.LicenceUtils;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Utils;
using DradeVik.TPlus.Common.Language;
using DradeVik.Windows.Forms;
using DradeVik;
using DradeVik.Internet;
using TachoPlus.Licensing;
using TachoPlus.Personal;
using GaltaFen.DataContract.DayGraphics;
using TachoPlus.Infringements;

namespace TachoPlus
{
    /// <summary>
    /// All state is static, and the static constructor runs before Main, so the exception mode, the
    /// product object and the worker handlers are set up once per process before any startup code
    /// runs. Static field initializers such as _crypter and the Path2… paths run before that
    /// constructor body, in the order they appear.
    /// </summary>
    public class MainApp
    {
        /// <summary>
        /// Target of the command-line conversion: -pdf selects PDFFile and -print selects Printer.
        /// DTCOFile is the enum's zero value, so OutputType reports it when neither option was
        /// given.
        /// </summary>
        internal enum enumOutputTyp
        {
            DTCOFile,
            PDFFile,
            Printer
        }

        /// <summary>
        /// Chosen by "-xml 0" or "-xml 1"; any other number exits with WrongPara.
        /// </summary>
        internal enum enumOutputXml
        {
            NoXML,
            RemaindingTimes
        }

        /// <summary>
        /// Process exit codes passed to Exit. Zero means success and every failure is negative, so
        /// a calling script can test for a value below zero. RestartApplication exits with
        /// NoDatabase and then with the literal -5, which is the same value.
        /// </summary>
        internal enum ExitCode
        {
            Ok = 0,
            UnkownError = -1,
            NoLicense = -2,
            NoAuth = -3,
            WrongPara = -4,
            NoDatabase = -5,
            ErrorUpgrading = -6
        }

        /// <summary>
        /// Named arguments parsed by InitMain; RestartApplication turns them back into a string to
        /// start the new process with the same options.
        /// </summary>
        public static Arguments cmdArgs;
        /// <summary>
        /// Passed to AttachConsole so that console output of this Windows application goes to the
        /// console of the process that launched it, when that process has one.
        /// </summary>
        const int ATTACH_PARENT_PROCESS = -1;
        /// <summary>
        /// Set by the display settings handler and never cleared here, so once true it stays true
        /// for the rest of the run.
        /// </summary>
        internal static bool DpiHasChanged { get; set; } = false;

        #region static fields

        /// <summary>
        /// Guard for InitProduct. It is set before the print save path is assigned, so even if that
        /// assignment throws, InitProduct does not run its body again.
        /// </summary>
        static bool _initOk;
        /// <summary>
        /// Set only by the digiserv option and read through IsDigiServ.
        /// </summary>
        static bool _unattended;
        static bool _nodbcheck;
        /// <summary>
        /// The log writer created by InitLog; keeping it in a static field keeps it reachable for
        /// the whole run.
        /// </summary>
        static LogFileSaver _logFileSave;
        /// <summary>
        /// Folder given with -moveto; ProcessArgs exits with WrongPara unless it already exists at
        /// startup.
        /// </summary>
        static string _archpath;
        static enumOutputTyp _outputType;
        /// <summary>
        /// Number of report days, set by -days or directly through the ReportNumberofDays setter.
        /// </summary>
        static int _reportNumberofDays;
        static bool _autoLaunchPDF;
        static bool _keepFileName;
        static bool _createPDFIfExistsInfringements;
        static bool _noExtensionFilter;
        static bool _overwrite;
        /// <summary>
        /// Set by -intervall, which the help text describes in seconds; accepted values are 1 to
        /// 2999.
        /// </summary>
        static int _intervall;
        /// <summary>
        /// Shared connection object. Both workers and InternetConn create it on first use and
        /// refresh it on later uses, so whichever runs first creates it.
        /// </summary>
        static InternetConnection _internetConn;
        /// <summary>
        /// Stays NoXML unless "-xml 1" is given.
        /// </summary>
        static enumOutputXml _outputXML = enumOutputXml.NoXML;

        public static bool CreateXMLReportPerPDFReport { get; set; }

        /// <summary>
        /// Time of the latest CheckForValidLicence call, stamped before any licence is examined.
        /// </summary>
        internal static DateTime LastCheckValidLicence { get; set; }

        /// <summary>
        /// Creates the shared connection on first read, and on every later read calls Refresh on it
        /// before returning it, so callers always get the same object in refreshed form. Assigning
        /// a value replaces the object that the workers use too.
        /// </summary>
        public static InternetConnection InternetConn
      {
         get {
            if (_internetConn == null) {
               _internetConn = new InternetConnection();
            }
            else {
               _internetConn.Refresh();
            }

            return _internetConn;
         }
         set => _internetConn = value;
      }

        /// <summary>
        /// Weekly update check. It is started only by CheckForNewVersion and only when not already
        /// running, because RunWorkerAsync throws while a worker is busy. Its DoWork handler runs
        /// on a thread pool thread, not on the UI thread.
        /// </summary>
        static readonly BackgroundWorker worker_check_version = new BackgroundWorker();
        /// <summary>
        /// Weekly licence validation, started only by ValidateLicenses under the same IsBusy guard
        /// and also run on a pool thread.
        /// </summary>
        static readonly BackgroundWorker worker_validate_licence = new BackgroundWorker();

        /// <summary>
        /// Created and loaded by -pdf or -print. While it stays null, the licence worker reports
        /// every driver count as -1. Exit saves it only on a successful exit with
        /// saveGlobalSettings.
        /// </summary>
        public static UsingCounter UsingCounter;

        /// <summary>
        /// Last successful licence validation as read from the registry. The 1900-01-01 value set
        /// at the start of the worker stands for "never" and forces a new validation.
        /// </summary>
        internal static DateTime LastValidation { get; private set; }

        /// <summary>
        /// The company name from the error-report client info, encoded with the system default code
        /// page. It needs the Installation field set by InitExceptionHandler, because that field is
        /// null before then.
        /// </summary>
        internal static byte[] OrgName => Encoding.Default.GetBytes(Installation.ClientInfo.Company);

        /// <summary>
        /// Asks FleetProperties for the culture string belonging to the current three-letter
        /// language code.
        /// </summary>
        internal static string GetCurrentCultureInfoStr()
        {
            return FleetProperties.GetCultureInfoStr(TextResources.CurrentLangCode);
        }

        internal static bool IsDigiServ => _unattended;

        /// <summary>
        /// Source path from -pdf, -print or -sourcefile. ProcessArgs assigns in argument order, so
        /// the last of these on the command line wins.
        /// </summary>
        internal static string InputPath { get; private set; }
        /// <summary>
        /// Destination path, set only by -pdf.
        /// </summary>
        internal static string OutputPath { get; private set; }

        internal static string MoveToPath => _archpath;

        internal static string DBConnection => string.Empty;

        /// <summary>
        /// Read and decrypted from the registry again on every access; null until a version check
        /// has stored all four parts.
        /// </summary>
        internal static Version LastCurrentSoftwareVersion => getLastCurrentSoftwareVersion();
        /// <summary>
        /// Also read from the registry on each access. An empty stored link yields the built-in
        /// download page, and an unreadable one yields null.
        /// </summary>
        internal static Uri LastCurrentSoftwareVersionUrl => getLastCurrentSoftwareVersionUrl();

        static NotificationService _notificationService;

        /// <summary>
        /// Once InitMain has stored the service (desktop mode only), this returns that shared
        /// instance. Before that, or in webservice mode, each read creates a separate new instance
        /// that is not kept.
        /// </summary>
        internal static NotificationService NotificationSrv
        {
            get
            {
                if (_notificationService == null) {
                    return new NotificationService();
                }
                else {
                    return _notificationService;
                }
            }
        }

        internal static enumOutputTyp OutputType => _outputType;

        internal static enumOutputXml OutputXML => _outputXML;

        /// <summary>
        /// The setter writes the field directly, without the range check that -days applies.
        /// </summary>
        internal static int ReportNumberofDays {
            get => _reportNumberofDays;
            set => _reportNumberofDays = value;
        }

        internal static bool AutoLaunchPDF => _autoLaunchPDF;

        internal static bool KeepFileName => _keepFileName;

        internal static bool CreatePDFIfExistsInfringements => _createPDFIfExistsInfringements;

        internal static int Intervall => _intervall;

        internal static bool NoExtensionFilter => _noExtensionFilter;

        internal static bool Overwrite => _overwrite;

        /// <summary>
        /// Creates the log folder under the application data folder on every access if it is
        /// missing, and returns its absolute path.
        /// </summary>
        internal static DirectoryInfo LoggerDir {
            get {
                var logdir = Path.Combine(FleetProperties.AppDataDir.FullName, "log");
                if (!Directory.Exists(logdir)) {
                    Directory.CreateDirectory(logdir);
                }

                return new DirectoryInfo(Path.GetFullPath(logdir));
            }
        }

        /// <summary>
        /// Uses the configured card archive path only when it is set and the folder exists;
        /// otherwise it falls back to CardArchive under the startup folder, which is not created
        /// here. For example, a configured path on a drive that is not plugged in fails
        /// Directory.Exists, so the startup folder's CardArchive is returned.
        /// </summary>
        internal static DirectoryInfo CardArchiveDir {
            get {
                string cardarchdir = MainProperties.GSetting.PaneBackup.CardArchivePath;
                if (string.IsNullOrEmpty(cardarchdir) || !Directory.Exists(cardarchdir)) {
                    cardarchdir = Path.GetFullPath(
                        Path.Combine(FleetProperties.StartupDir.FullName, "CardArchive")
                    );
                }

                return new DirectoryInfo(cardarchdir);
            }
        }

        /// <summary>
        /// Folder under the startup folder that holds the external tools referenced by the Path2…
        /// fields.
        /// </summary>
        internal static DirectoryInfo ModulesDir =>
            new DirectoryInfo(
                Path.Combine(FleetProperties.StartupDir.FullName, "Modules")
            );

        /// <summary>
        /// Asks the backup settings for the backup path, passing Data\Save under the startup folder
        /// as the argument; a new DirectoryInfo is built on each access.
        /// </summary>
        internal static DirectoryInfo BackupDir =>
            new DirectoryInfo(
                MainProperties.GSetting.PaneBackup.GetBackupPath(
                    Path.Combine(FleetProperties.StartupDir.FullName, @"Data\Save")
                )
            );

        /// <summary>
        /// Installation built by InitExceptionHandler; null until InitMain reaches that step.
        /// </summary>
        public static Installation InstConfs => _instConfs;

        private static bool _ignorePoliceLicense = false;

        #endregion

        #region Constructor

        /// <summary>
        /// SetUnhandledExceptionMode must run before any Windows Forms window exists, and the
        /// static constructor guarantees that. CatchException sends UI-thread exceptions to
        /// Application.ThreadException, where InitExceptionHandler later attaches the reporter.
        /// </summary>
        static MainApp()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            InitProduct();
            worker_check_version.DoWork += worker_check_version_DoWork;
            worker_check_version.RunWorkerCompleted += worker_check_version_RunWorkerCompleted;
            worker_validate_licence.DoWork += worker_validate_licence_DoWork;
            worker_validate_licence.RunWorkerCompleted += worker_validate_licence_RunWorkerCompleted;
        }

        /// <summary>
        /// Runs its body only once per process, thanks to _initOk. The edition flags are set before
        /// the Personal product object is created, and the print save path is taken from
        /// CardArchiveDir, which reads the backup settings at that moment.
        /// </summary>
        internal static void InitProduct()
        {
            //init only one time
            if (_initOk) {
                return;
            }

            InitCompilationFlags();
            FleetProperties.Product = new DradeVik.Tplus.Apps.Personal();
            _initOk = true;
            PrinterAdapter.InitialSavePath = CardArchiveDir.FullName;
        }

        #endregion

        #region help functions

        /// <summary>
        /// Subscribed in desktop mode by InitMain and unsubscribed in Exit; it only records that
        /// the display settings changed.
        /// </summary>
        static void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            DpiHasChanged = true;
        }

        /// <summary>
        /// Fixed edition flags for this program; IsPersonal and IsFreeDriver are always true here.
        /// </summary>
        private static void InitCompilationFlags()
        {
            CompilationFlags.IsPersonal = true;
            CompilationFlags.IsFreeDriver = true;
        }

        private bool FileExist(string fileName)
        {
            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication()) {

                return isoStore.FileExists(fileName);
            }
        }
        private static void CreateisolatedStorage()
        {
            string fileName = "MyFile.txt";// The file we want to create 
            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetMachineStoreForDomain()) {
                if (!isoStore.FileExists(fileName)) {// Check if file exists in scope
                    isoStore.CreateFile(fileName).Close(); // Create the file
                }
            }
        }

        /// <summary>
        /// Returns the operating system culture even if this thread's culture was changed.
        /// ClearCachedData drops cached regional data, and a newly created thread starts with the
        /// process default culture rather than the caller's, unless a default thread culture has
        /// been set. The worker thread stores its culture in a State object because a thread cannot
        /// return a value, and Join blocks until it has done so.
        /// </summary>
        public static CultureInfo GetSystemCultureInfo()
        {
            Thread.CurrentThread.CurrentCulture.ClearCachedData();
            Thread t = new Thread((s) => {
                ((State)s).Result = Thread.CurrentThread.CurrentCulture;
            });
            State state = new State();

            t.Start(state);
            t.Join();

            return state.Result;
        }

        /// <summary>
        /// Builds the Installation used for error reports and also stores it in the static
        /// Installation field. The nested object initializers assign properties on the objects
        /// returned by its ErrorReportSettings and ClientInfo properties, so mail, SMTP and user
        /// details from the global settings overwrite what those objects held. The ref parameters
        /// themselves are never reassigned.
        /// </summary>
        private static Installation GetInstallation(
            ref SupportCenter supCenter,
            ref ClientInfo cliInfo,
            ref ErrorReportSettings reportConfs
        )
        {
            Installation inst = new Installation(
                supCenter, cliInfo, reportConfs, CompilationFlags.IsMobatime
            ) {
                ErrorReportSettings = {
                    UsesMail = MainProperties.GSetting.PaneErrorReport.UseMail,
	                NeedsAuthentication =
	                    MainProperties.GSetting.PaneSmtp.NeedAuthentication,
	                Host = MainProperties.GSetting.PaneSmtp.Host,
	                Port = MainProperties.GSetting.PaneSmtp.Port,
	                LoginName = MainProperties.GSetting.PaneSmtp.User,
	                Password = MainProperties.GSetting.PaneSmtp.Password
                },
                ClientInfo = {
                    Mail = MainProperties.GSetting.PaneSmtp.MailSender,
	                PhoneNumber = MainProperties.GSetting.PaneUser.Phone,
	                Company = MainProperties.GSetting.PaneUser.Company
                }
            };
            Installation = inst;
            return inst;
        }

        #endregion

        #region licensing

        /// <summary>
        /// Starts the licence worker in the background and returns at once; its completion handler
        /// does nothing, so callers get no result.
        /// </summary>
        internal static void ValidateLicenses()
        {
            if (!worker_validate_licence.IsBusy)
                worker_validate_licence.RunWorkerAsync();
        }

        private static void worker_validate_licence_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on a pool thread. Enterprise installations that are not resellers skip validation
        /// entirely; all others validate at most once every seven days and only when online. For
        /// each licence (for resellers, only type 93), it gathers driver counts and sends the
        /// licence request string and machine details to the SOAP service, either directly or
        /// through the proxy. It then extends or removes the licence according to the returned
        /// flags and stamps the time.
        /// </summary>
        private static void worker_validate_licence_DoWork(object sender, DoWorkEventArgs e)
        {
            if (LicenceFlags.IsEnterprise && !LicenceFlags.IsReseller) {
                return;
            }

            int errlevel = 0;
            bool v3 = false;
            bool delete = false;

            // Default meaning "never validated". It remains when the registry value is missing or
            // cannot be decrypted or parsed, so validation then runs.
            LastValidation = new DateTime(1900, 1, 1);
            LicenceRegistration registration = new LicenceRegistration();
            try {
                // The stored value is the local time in yyyyMMddHHmmss form, encrypted; it is
                // written in the same form after each processed licence.
                LastValidation = DateTime.ParseExact(_crypter.decryptString((string)RegistryUtils.ReadValue(
                    RegistryRootKeys.HKEY_CURRENT_USER,
                    @"Software\Dradevik\TachoPlus", "lastVal", ""
                )), "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
            }
            catch (Exception ex) {
                // Any read, decrypt or parse failure is ignored, so the sentinel date stands.
                ;
            }

            // Seven-day throttle. If the last validation was 3 days ago, adding 7 days gives a
            // time 4 days in the future, and the worker returns without contacting the service.
            if (LastValidation.AddDays(7) > DateTime.Now)
                return;

            // Same create-or-refresh logic as the InternetConn getter, written out here so the
            // field is set directly.
            if (_internetConn == null) {
                _internetConn = new InternetConnection();
            }
            else {
                _internetConn.Refresh();
            }

            // When offline, the worker returns before writing the timestamp, so the next call
            // tries again instead of waiting another week.
            if (!_internetConn.IsConnected) {
                return;
            }

            // Sent to the service as the set identifier; nothing here ever fills it.
            string setID = "";
            foreach (var licence in LicenceCollection.AllLicences) {
                if (licence == null) {
                    continue;
                }

                try {
                    // A reseller validates only type 93 licences; all others are skipped without a
                    // service call.
                    if (LicenceFlags.IsReseller && licence.LicenceType != 93)
                        continue;

                    // -1 is what the service receives for any count that was not computed, which
                    // happens whenever UsingCounter is null.
                    int UniqueDrivers_Last12Months_TotalUniqueDrivers = -1;
                    int UniqueDrivers_Last12Months_TotalDrivers = -1;

                    int UniqueDrivers_LastMonth_TotalUniqueDrivers = -1;
                    int UniqueDrivers_LastMonth_TotalDrivers = -1;

                    int UniqueDrivers_Thismonth_TotalUniqueDrivers = -1;
                    int UniqueDrivers_Thismonth_TotalDrivers = -1;

                    // Three date windows are queried, each twice (once for the unique count and
                    // once for the total): 13 months back to 1 month back, the single point 1
                    // month back, and the current time. What each window covers beyond these
                    // bounds is decided inside UniqueDriversVehicles.
                    if (UsingCounter != null) {
                        UniqueDrivers_Last12Months_TotalUniqueDrivers =
                            UsingCounter.UniqueDriversVehicles(
                                DateTime.Now.AddMonths(-13),
                                DateTime.Now.AddMonths(-1)
                            ).TotalUniqueDrivers;
                        UniqueDrivers_Last12Months_TotalDrivers =
                            UsingCounter.UniqueDriversVehicles(
                                DateTime.Now.AddMonths(-13),
                                DateTime.Now.AddMonths(-1)
                            ).TotalDrivers;

                        UniqueDrivers_LastMonth_TotalUniqueDrivers =
                            UsingCounter.UniqueDriversVehicles(
                                DateTime.Now.AddMonths(-1),
                                DateTime.Now.AddMonths(-1)
                            ).TotalUniqueDrivers;
                        UniqueDrivers_LastMonth_TotalDrivers =
                            UsingCounter.UniqueDriversVehicles(
                                DateTime.Now.AddMonths(-1),
                                DateTime.Now.AddMonths(-1)
                            ).TotalDrivers;

                        UniqueDrivers_Thismonth_TotalUniqueDrivers =
                            UsingCounter.UniqueDriversVehicles(
                                DateTime.Now.AddMonths(0),
                                DateTime.Now.AddMonths(0)
                            ).TotalUniqueDrivers;
                        UniqueDrivers_Thismonth_TotalDrivers =
                            UsingCounter.UniqueDriversVehicles(
                                DateTime.Now.AddMonths(0),
                                DateTime.Now.AddMonths(0)
                            ).TotalDrivers;
                    }

                    // Built per licence, so each licence is validated with its own request.
                    string requeststr = licence.GetRequestStr();

                    // The direct call passes empty strings for all proxy fields. The proxy call
                    // below fills them and also passes the proxy object itself.
                    if (!_internetConn.IsProxyUsed) {
                        // The counts are sent as two strings. For example, 4 unique of 9 total
                        // drivers in the 12-month window gives "-12U:4;-12T:9", and with no
                        // counter every value is -1. The registry values read here come from the
                        // same user key and default to empty strings. The call may set errlevel
                        // and delete as out parameters.
                        v3 = registration.validateSOAP(
                            requeststr,
                            $"{licence.LicenceNumber}",
                            $"{licence.LicenceType}",
                            Application.ProductVersion,
                            Environment.OSVersion.Version.ToString(),
                            Environment.OSVersion.VersionString,
                            setID,
                            (string)RegistryUtils.ReadValue(
                                RegistryRootKeys.HKEY_CURRENT_USER,
                                @"SOFTWARE\DradeVik\TachoPlus\{56146_32191_54689_2315}", "Name", ""
                            ),
                            Environment.MachineName,
                            "", // pc-id; internal id
                            (string)RegistryUtils.ReadValue(
                                RegistryRootKeys.HKEY_CURRENT_USER,
                                @"SOFTWARE\DradeVik\TachoPlus\{56146_32191_54689_2315}", "Zip", ""
                            ),
                            "",
                            $"-12U:{UniqueDrivers_Last12Months_TotalUniqueDrivers};-12T:{UniqueDrivers_Last12Months_TotalDrivers}",
                            $"-1U:{UniqueDrivers_LastMonth_TotalUniqueDrivers};-1T:{UniqueDrivers_LastMonth_TotalDrivers};0U:{UniqueDrivers_Thismonth_TotalUniqueDrivers};0T:{UniqueDrivers_Thismonth_TotalDrivers}",
                            (string)RegistryUtils.ReadValue(
                                RegistryRootKeys.HKEY_CURRENT_USER,
                                @"SOFTWARE\DradeVik\TachoPlus\{56146_32191_54689_2315}", "Email", ""
                            ),
                            "",
                            "",
                            "",
                            "",
                            "",
                            out errlevel,
                            out delete
                        );
                    }
                    else {
                        // When the connection object exposes no proxy, host and port come from the
                        // configured proxy host text, split at the colon. "name:8080" gives host
                        // "name" and port "8080", while a value without a colon leaves the port
                        // empty. When a proxy object exists, host and port stay empty and only
                        // that object is passed.
                        string proxy_password = "";
                        string proxy_host = "";
                        string proxy_port = "";
                        var proxy = _internetConn.Proxy;

                        if (proxy == null) {
                            if (MainProperties.GSetting.PaneProxy.Host.Contains(":")) {
                                proxy_host = MainProperties.GSetting.PaneProxy.Host.Split(':')[0];
                                proxy_port = MainProperties.GSetting.PaneProxy.Host.Split(':')[1];
                            }
                            else {
                                proxy_host = MainProperties.GSetting.PaneProxy.Host;
                            }
                        }

                        // The proxy password is kept encrypted in the settings; if decryption
                        // fails, an empty password is sent instead of aborting.
                        try {
                            proxy_password = _crypter.decryptString(
                                MainProperties.GSetting.PaneProxy.Password
                            );
                        }
                        catch {
                            proxy_password = "";
                        }

                        // The user name is sent only when the connection reports that the proxy
                        // needs authentication; the password is sent either way.
                        v3 = registration.validateSOAP(
                            requeststr,
                            $"{licence.LicenceNumber}",
                            $"{licence.LicenceType}",
                            Application.ProductVersion,
                            Environment.OSVersion.Version.ToString(),
                            Environment.OSVersion.VersionString,
                            setID,
                            (string)RegistryUtils.ReadValue(
                                RegistryRootKeys.HKEY_CURRENT_USER,
                                @"SOFTWARE\DradeVik\TachoPlus\{56146_32191_54689_2315}", "Name", ""
                            ),
                            Environment.MachineName,
                            "", // pc-id; internal id
                            (string)RegistryUtils.ReadValue(
                                RegistryRootKeys.HKEY_CURRENT_USER,
                                @"SOFTWARE\DradeVik\TachoPlus\{56146_32191_54689_2315}", "Zip", ""
                            ),
                            "",
                            $"-12U:{UniqueDrivers_Last12Months_TotalUniqueDrivers};-12T:{UniqueDrivers_Last12Months_TotalDrivers}",
                            $"-1U:{UniqueDrivers_LastMonth_TotalUniqueDrivers};-1T:{UniqueDrivers_LastMonth_TotalDrivers};0U:{UniqueDrivers_Thismonth_TotalUniqueDrivers};0T:{UniqueDrivers_Thismonth_TotalDrivers}",
                            (string)RegistryUtils.ReadValue(
                                RegistryRootKeys.HKEY_CURRENT_USER,
                                @"SOFTWARE\DradeVik\TachoPlus\{56146_32191_54689_2315}", "Email", ""
                            ),
                            proxy_port,
                            _internetConn.ProxyAuthenticationNeeded
                                ? MainProperties.GSetting.PaneProxy.Username : "",
                            proxy_password,
                            "", //domain
                            proxy_host,
                            proxy,
                            out errlevel,
                            out delete
                        );
                    }

                    // A successful validation of a type 93 or auto-reporter licence moves its
                    // expiry forward from now: 182 days for a reseller and 30 days otherwise.
                    // LastAccess is set one minute in the past, and the licence store is written
                    // back at once.
                    if (v3)
                        if ((licence.LicenceType == 93) || licence.IsAutoReporter) {
                            if (LicenceFlags.IsReseller) {
                                licence.ValidUntil = DateTime.UtcNow.AddDays(182);
                                licence.LastAccess = DateTime.UtcNow.AddMinutes(-1);
                                Licenceing.WriteToRegistry(false);
                            }
                            else {
                                licence.ValidUntil = DateTime.UtcNow.AddDays(30);
                                licence.LastAccess = DateTime.UtcNow.AddMinutes(-1);
                                Licenceing.WriteToRegistry(false);
                            }
                        }

                    // When the call set delete, the licence is removed by its type and number and
                    // the store is rewritten, whether or not the validation itself succeeded.
                    if (delete) {
                        Licenceing.Remove(Convert.ToInt32(licence.LicenceType), Convert.ToInt32(licence.LicenceNumber));
                        Licenceing.WriteToRegistry();
                    }

                    // The timestamp is written after each licence that gets this far, so a single
                    // licence processed without error is enough to start a new seven-day wait.
                    RegistryUtils.WriteValue(
                        RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus", "lastVal",
                        _crypter.encryptString($"{DateTime.Now:yyyyMMddHHmmss}"), true
                    );
                }
                catch {
                    // Errors from one licence are swallowed, so the remaining licences are still
                    // validated; the timestamp is not written for the failing one.
                    ;
                }
            }
        }

        #endregion

        #region softwareversion

        private static void worker_check_version_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Pool-thread update check, throttled to once every seven days and skipped when offline.
        /// It asks the SOAP service for the newest version and shows a notice with a download link,
        /// unless the installation is enterprise or the user chose to hide that exact version. It
        /// then stores the check time, the reported version and the link, encrypted, in the
        /// registry for the getters further down.
        /// </summary>
        private static void worker_check_version_DoWork(object sender, DoWorkEventArgs e)
        {
#pragma warning disable CS0162 // Unreachable code detected
            // Beta releases are never requested from this code.
            bool use_beta = false;
#pragma warning restore CS0162 // Unreachable code detected
            LicenceRegistration reg = new LicenceRegistration();

            Version curr_ver = new Version(Application.ProductVersion);
            DateTime LastCheckversion = new DateTime(1900, 1, 1);

            int ret_vers_major = 0;
            int ret_vers_min = 0;
            int ret_vers_revision = 0;
            int ret_vers_build = 0;

            string ErrorMessage = "";
            string OProductEditionName = "";
            bool update_available = false;

            int errlevel = 0;
            string latest_version_dl_url = "";

            string s_NotShowChkVersWithVers = "";
            // Both registry values are read in one try block, so if the timestamp is missing or
            // unreadable, the hidden version is also left empty and the notice can appear again.
            try {
                LastCheckversion = DateTime.ParseExact(_crypter.decryptString((string)RegistryUtils.ReadValue(
                    RegistryRootKeys.HKEY_CURRENT_USER,
                    @"Software\Dradevik\TachoPlus", "lastChkVers", ""
                )), "yyyyMMddHHmmss", CultureInfo.CurrentCulture);

                s_NotShowChkVersWithVers = _crypter.decryptString((string)RegistryUtils.ReadValue(
                    RegistryRootKeys.HKEY_CURRENT_USER,
                    @"Software\Dradevik\TachoPlus", "NotShowChkVersWithVers", ""
                ));
            }
            catch (Exception ex) {
                ;
            }

            // Same seven-day throttle as the licence worker, using its own lastChkVers timestamp.
            if (LastCheckversion.AddDays(7) > DateTime.Now) {
                return;
            }

            string applicationName = MainProperties.ApplicationName;

            // Any failure in the connection check or the service call ends the check without
            // storing anything, so a later call tries again.
            try {
                if (_internetConn == null) {
                    _internetConn = new InternetConnection();
                }
                else {
                    _internetConn.Refresh();
                }

                if (!_internetConn.IsConnected) {
                    return;
                }

                // Direct call with empty proxy fields; the branch below derives host, port, user
                // and password exactly as the licence worker does.
                if (!_internetConn.IsProxyUsed) {
                    reg.CheckVersionSOAP(
                        applicationName,
                        curr_ver.Major,
                        curr_ver.Minor,
                        curr_ver.Revision,
                        curr_ver.Build,
                        use_beta,
                        out ret_vers_major,
                        out ret_vers_min,
                        out ret_vers_revision,
                        out ret_vers_build,
                        out ErrorMessage,
                        out OProductEditionName,
                        out update_available,
                        "",
                        "",
                        "",
                        "",
                        "",
                        out errlevel,
                        FleetProperties.GetCurrentLangCode(),
                        out latest_version_dl_url
                    );
                }
                else {
                    string proxy_password = "";
                    string proxy_host = "";
                    string proxy_port = "";
                    var proxy = _internetConn.Proxy;

                    if (proxy == null) {
                        if (MainProperties.GSetting.PaneProxy.Host.Contains(":")) {
                            proxy_host = MainProperties.GSetting.PaneProxy.Host.Split(':')[0];
                            proxy_port = MainProperties.GSetting.PaneProxy.Host.Split(':')[1];
                        }
                        else {
                            proxy_host = MainProperties.GSetting.PaneProxy.Host;
                        }
                    }

                    try {
                        proxy_password = _crypter.decryptString(
                            MainProperties.GSetting.PaneProxy.Password
                        );
                    }
                    catch {
                        proxy_password = "";
                    }

                    reg.CheckVersionSOAP(
                        MainProperties.ApplicationName,
                        curr_ver.Major,
                        curr_ver.Minor,
                        curr_ver.Revision,
                        curr_ver.Build,
                        use_beta,
                        out ret_vers_major,
                        out ret_vers_min,
                        out ret_vers_revision,
                        out ret_vers_build,
                        out ErrorMessage,
                        out OProductEditionName,
                        out update_available,
                        proxy_port,
                        _internetConn.ProxyAuthenticationNeeded
                            ? MainProperties.GSetting.PaneProxy.Username
                            : "",
                        proxy_password,
                        "",
                        proxy_host,
                        proxy,
                        out errlevel,
                        FleetProperties.GetCurrentLangCode(),
                        out latest_version_dl_url
                    );
                }
            }
            catch {
                return;
            }

            // When the service returns no link, the built-in download page is used both for the
            // notice and for the stored value.
            if (latest_version_dl_url.Equals("")) {
                latest_version_dl_url = "http://downloads.example/updates";
            }

            if (update_available) {
                string[] snotshowsversion = null;
                bool notshow = false;

                if (s_NotShowChkVersWithVers != "") {
                    snotshowsversion = s_NotShowChkVersWithVers.Split('.');
                }

                if (snotshowsversion != null) {
                    try {
                        if ((snotshowsversion[0] == ret_vers_major.ToString())
                            && (snotshowsversion[1] == ret_vers_min.ToString())
                            && (snotshowsversion[2] == ret_vers_build.ToString())
                            && (snotshowsversion[3] == ret_vers_revision.ToString())
                        )
                            notshow = true;
                    }
                    catch {
                        ;
                    }
                }

                // Enterprise installations never see the notice. The box is shown from the worker
                // thread with no owner window, so it is not tied to the main form.
                if (!notshow && !LicenceFlags.IsEnterprise) {
                    // Placeholders {1} to {4} take major, minor, build and revision in that order,
                    // {5} is a line break and {6} is the running version. The check box text and
                    // the download link are passed as the last two arguments.
                    var res = MessageBoxEx.Show(
                        null,
                        TextResources.GetText(
                            3422,
                            "Eine neuere Version von {0} ist verfügbar:{5}{5}Neue Version: {1}.{2}.{3}.{4}{5}Ihre Version: {6}{5}{5}",
                            Application.ProductName,
                            ret_vers_major.ToString(),
                            ret_vers_min.ToString(),
                            ret_vers_build.ToString(),
                            ret_vers_revision.ToString(),
                            Environment.NewLine,
                            Application.ProductVersion
                        ) + TextResources.GetText(
                            6113,
                            "Sie können den Update über folgenden Link beziehen:"
                        ),
                        TextResources.GetText(
                            3423,
                            "Neue Version von {0} verfügbar",
                            Application.ProductName
                        ),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1,
                        0,
                        TextResources.GetText(
                            3863, "Bis zur nächster Version nicht mehr anzeigen"
                        ),
                        new Uri(latest_version_dl_url)
                    );
                }
            }

            try {
                RegistryUtils.WriteValue(
                    RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus", "lastChkVers",
                    _crypter.encryptString($"{DateTime.Now:yyyyMMddHHmmss}"), true
                );
                RegistryUtils.WriteValue(
                    RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus", "lastCurrentVersionMajor",
                    _crypter.encryptString($"{ret_vers_major}"), true
                );
                RegistryUtils.WriteValue(
                    RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus", "lastCurrentVersionMinor",
                    _crypter.encryptString($"{ret_vers_min}"), true
                );
                RegistryUtils.WriteValue(
                    RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus", "lastCurrentVersionBuild",
                    _crypter.encryptString($"{ret_vers_build}"), true
                );
                RegistryUtils.WriteValue(
                    RegistryRootKeys.HKEY_CURRENT_USER,
                    @"Software\Dradevik\TachoPlus", "lastCurrentVersionRevision",
                    _crypter.encryptString($"{ret_vers_revision}"), true
                );
                RegistryUtils.WriteValue(
                    RegistryRootKeys.HKEY_CURRENT_USER,
                    @"Software\Dradevik\TachoPlus", "lastCurrentDownloadURL",
                    _crypter.encryptString(latest_version_dl_url), true
                );

                // MessageBoxEx.Checked exposes the state of the notice's check box. When it is
                // ticked, the reported version is stored in the same dotted order that the
                // comparison above expects.
                if (MessageBoxEx.Checked) {
                    RegistryUtils.WriteValue(
                        RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus", "NotShowChkVersWithVers",
                        _crypter.encryptString(
                            ret_vers_major + "." + ret_vers_min + "." + ret_vers_build + "." + ret_vers_revision
                        ), true
                    );
                }
            }
            catch (Exception ex) {
                ;
            }
        }

        /// <summary>
        /// Reads the four stored version parts and builds a Version in major, minor, build,
        /// revision order only when all four are non-empty. A missing part gives null, and a
        /// decrypt or number conversion failure is caught and also gives null.
        /// </summary>
        private static Version getLastCurrentSoftwareVersion()
        {
            try {
                string vm = _crypter.decryptString((string)RegistryUtils.ReadValue(
                    RegistryRootKeys.HKEY_CURRENT_USER,
                    @"Software\Dradevik\TachoPlus", "lastCurrentVersionMajor", ""
                ));
                string vn = _crypter.decryptString((string)RegistryUtils.ReadValue(
                    RegistryRootKeys.HKEY_CURRENT_USER,
                    @"Software\Dradevik\TachoPlus", "lastCurrentVersionMinor", ""
                ));
                string vb = _crypter.decryptString((string)RegistryUtils.ReadValue(
                    RegistryRootKeys.HKEY_CURRENT_USER,
                    @"Software\Dradevik\TachoPlus", "lastCurrentVersionBuild", ""
                ));
                string vr = _crypter.decryptString((string)RegistryUtils.ReadValue(
                    RegistryRootKeys.HKEY_CURRENT_USER,
                    @"Software\Dradevik\TachoPlus", "lastCurrentVersionRevision", ""
                ));
                if (!vm.Equals("") && !vn.Equals("") && !vb.Equals("") && !vr.Equals("")) {
                    return new Version(
                        Convert.ToInt32(vm),
                        Convert.ToInt32(vn),
                        Convert.ToInt32(vb),
                        Convert.ToInt32(vr)
                    );
                }
            }
            catch (Exception ex) {
                return null;
            }

            return null;
        }

        /// <summary>
        /// When the decrypted link is empty, the built-in download page is returned. Stored text
        /// that is not a valid absolute URI makes the Uri constructor throw, which is caught and
        /// yields null.
        /// </summary>
        private static Uri getLastCurrentSoftwareVersionUrl()
        {
            try {
                string sLatestVersionDLUrl = _crypter.decryptString((string)RegistryUtils.ReadValue(
                    RegistryRootKeys.HKEY_CURRENT_USER,
                    @"Software\Dradevik\TachoPlus", "lastCurrentDownloadURL", ""
                ));

                if (sLatestVersionDLUrl.Equals("")) {
                    return new Uri("http://downloads.example/updates");
                }
                else {
                    return new Uri(sLatestVersionDLUrl);
                }
            }
            catch (Exception ex) {
                return null;
            }
        }

        /// <summary>
        /// Called from InitMain in desktop mode; the IsBusy guard keeps a second call from throwing
        /// while a check is still running.
        /// </summary>
        private static void CheckForNewVersion()
        {
            if (!worker_check_version.IsBusy)
                worker_check_version.RunWorkerAsync();
        }

        #endregion

        public static string GetDatabaseNameToDisplay()
        {
            return "";
        }

        #region startup/exit

        /// <summary>
        /// Shared by both workers and the registry getters. Every value it encrypts is read back
        /// through this same instance, so values written by one part can be decrypted by the
        /// others.
        /// </summary>
        private static readonly CryptIO _crypter = new CryptIO("CRYPT_KEY_PLACEHOLDER");
        private static Installation _instConfs;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        private const int SW_SHOWNORMAL = 1;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWMAXIMIZED = 3;
        [System.Runtime.InteropServices.DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// The last Installation built by GetInstallation; OrgName reads its client info.
        /// </summary>
        internal static Installation Installation = null;

        internal static bool HasDatabaseConnection = true;

        /// <summary>
        /// Saves the using counter and all settings only when the exit code is Ok and
        /// saveGlobalSettings is true. Inside a running message loop, it stores the code in
        /// Environment.ExitCode, asks the loop to end and returns to the caller, so code after the
        /// call still runs and Main later returns that code. Before the loop exists, as during
        /// argument parsing, Environment.Exit ends the process at once.
        /// </summary>
        internal static void Exit(ExitCode exitCode, bool saveGlobalSettings = false)
        {
            if ((exitCode == ExitCode.Ok) & saveGlobalSettings) {
                if (UsingCounter != null) {
                    UsingCounter.Save();
                }

                MainProperties.GSetting.SaveAllXml();

            }

            SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;

            if (Application.MessageLoop) {
                try {
                    Environment.ExitCode = (int)exitCode;
                    Application.Exit();
                }
                catch (Exception) {
                }
            }
            else {
                Environment.Exit((int)exitCode);
            }
        }

        internal static void StopLicenceMonitor()
        {
        }

        /// <summary>
        /// Replaces the fixed four-language list that InitMain set just before with the languages
        /// LangSelection reports as active.
        /// </summary>
        private static void initLanguages()
        {
            TextResources.LANGS = LangSelection.GetActiveLanguages().ToArray();
        }
        
        /// <summary>
        /// Picks the first licence type present in a fixed order: the two types from
        /// FleetProperties.LicenceTypes, then 10, 16, 49, 40 to 48, and 99. It writes that type to
        /// the client info as "type-number"; for example, type 10 with number 123 gives "10-123".
        /// FleetProperties.LicenceTypes must hold at least two entries.
        /// </summary>
        public static bool CheckForValidLicence(Installation installation)
        {
            LastCheckValidLicence = DateTime.Now;
            int[] lictypes = FleetProperties.LicenceTypes;
            int type = lictypes[0];
            int tempType = lictypes[1];
            int typeCount = LicenceCollection.CheckCount(type);
            int tempTypeCount = LicenceCollection.CheckCount(tempType);


            if (typeCount > 0) {
                installation.ClientInfo.LicNumber = string.Format("{0}-{1}", type, Licenceing.GetNumber(type, 0));
            }
            else if (tempTypeCount > 0) {
                installation.ClientInfo.LicNumber = string.Format("{0}-{1}", tempType, Licenceing.GetNumber(tempType, 0));
            }
            else if (LicenceCollection.CheckCount(10) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 10, Licenceing.GetNumber(10, 0)
                );
            }
            else if (LicenceCollection.CheckCount(16) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 16, Licenceing.GetNumber(16, 0)
                );
            }
            else if (LicenceCollection.CheckCount(49) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 49, Licenceing.GetNumber(49, 0)
                );
            }
            else if (LicenceCollection.CheckCount(40) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 40, Licenceing.GetNumber(40, 0)
                );
            }
            else if (LicenceCollection.CheckCount(41) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 41, Licenceing.GetNumber(41, 0)
                );
            }
            else if (LicenceCollection.CheckCount(42) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 42, Licenceing.GetNumber(42, 0)
                );
            }
            else if (LicenceCollection.CheckCount(43) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 43, Licenceing.GetNumber(43, 0)
                );
            }
            else if (LicenceCollection.CheckCount(44) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 44, Licenceing.GetNumber(44, 0)
                );
            }
            else if (LicenceCollection.CheckCount(45) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 45, Licenceing.GetNumber(45, 0)
                );
            }
            else if (LicenceCollection.CheckCount(46) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 46, Licenceing.GetNumber(46, 0)
                );
            }
            else if (LicenceCollection.CheckCount(47) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 47, Licenceing.GetNumber(47, 0)
                );
            }
            else if (LicenceCollection.CheckCount(48) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 48, Licenceing.GetNumber(48, 0)
                );
            }
            else if (LicenceCollection.CheckCount(99) > 0) {
                installation.ClientInfo.LicNumber = string.Format(
                    "{0}-{1}", 99, Licenceing.GetNumber(99, 0)
                );
            }

            // True only when none of the checked types has a licence. Types 95 and 96 count here
            // as valid but never set the number, and when this is true LicNumber keeps whatever
            // value it had before.
            if (
                typeCount <= 0 &&
                tempTypeCount <= 0 &&
                LicenceCollection.CheckCount(10) <= 0 &&
                LicenceCollection.CheckCount(16) <= 0 &&
                LicenceCollection.CheckCount(40) <= 0 &&
                LicenceCollection.CheckCount(41) <= 0 &&
                LicenceCollection.CheckCount(42) <= 0 &&
                LicenceCollection.CheckCount(43) <= 0 &&
                LicenceCollection.CheckCount(44) <= 0 &&
                LicenceCollection.CheckCount(45) <= 0 &&
                LicenceCollection.CheckCount(46) <= 0 &&
                LicenceCollection.CheckCount(47) <= 0 &&
                LicenceCollection.CheckCount(48) <= 0 &&
                LicenceCollection.CheckCount(49) <= 0 &&
                LicenceCollection.CheckCount(95) <= 0 &&
                LicenceCollection.CheckCount(96) <= 0 &&
                LicenceCollection.CheckCount(99) <= 0
            ) {
                return false;
            }

            return true;
        }

        #region cmd args

        /// <summary>
        /// Writes the usage text to the attached console. It is reached through ProcessArguments on
        /// ? or help, after which the process exits with WrongPara.
        /// </summary>
        private static void ShowArgsHelp()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Parameter:" + Environment.NewLine);
            sb.AppendLine("\t\t[SourcePath] Quellpfad des DTCO Files oder des DTCO Ordners");
            sb.AppendLine("\t\t[OutputPath] Ausgabepath wo das PDF gespeichert werden soll" + Environment.NewLine);

            sb.AppendLine(" -pdf\t\tDTCO File wird eingelesen und als PDF Dokument gespeichert" + Environment.NewLine);
            sb.AppendLine("-print\t\tDie Ausgabe wird an den Drucker ausgegeben (keine PDF Erstellung)" + Environment.NewLine);
            sb.AppendLine("-reporttype\tReportNumber");
            sb.AppendLine("\t\t1: Tagesgrafik Fahrer");
            sb.AppendLine("\t\t2: Wochenübersicht Fahrer");
            sb.AppendLine("\t\t3: Reserve");
            sb.AppendLine("\t\t4: Korrekturprotokoll");
            sb.AppendLine("\t\t5: Tagesgrafik Fahrzeug");
            sb.AppendLine("\t\t6: Wochenübersicht Fahrzeug");
            sb.AppendLine("\t\t20:SstandardBericht mit Restlenkzeiten");
            sb.AppendLine("\t\t21:TungsVognDanmark" + Environment.NewLine);
            sb.AppendLine("-xml\t\tXML-Type: (zusätzlich zu PDF oder Druck)");
            sb.AppendLine("\t\t1: Restlenkzeiten" + Environment.NewLine);
            sb.AppendLine("-days\t\tAnzahl Tage" + Environment.NewLine);
            sb.AppendLine("-launchpdf\t\tÖffnet das PDF nach dem Erstellen");
            sb.AppendLine("-keepfilename\t\tErstellt das PDF mit dem originalen Filename mit der Endung .PDF");
            sb.AppendLine("-infrirequirement\t\tErstellt das PDF nur, falls Übertretungen vorhanden sind.");
            sb.AppendLine("-intervall\t\tPrüft im Sourcepath auf neue Files im Intervall in Sekunden" + Environment.NewLine);
            sb.AppendLine("-moveto\t\t\tVerschiebt das Sourcefile in den definiertem Ordner" + Environment.NewLine);
            sb.AppendLine("-noextensionfilter\tDDD und PDF mit gleichem Namen werden überschrieben." + Environment.NewLine);
            sb.AppendLine("-overwrite\t\tAuch nicht offizielle DTCO Dateiformate werden akzeptiert" + Environment.NewLine);
            sb.AppendLine("-nodbcheck\t\tKein db check am start.");
            sb.AppendLine("-upgradeDbAndExit\tDatenbank aktualisieren und beenden.");
            sb.AppendLine("-sa_uid\t\t\tDatenbank admin Benutzer. Beispiel:  -sauser:sa");
            sb.AppendLine("-sa_pwd\t\tDatenbank admin Passwort.Beispiel:  -sapassword:sapass01");

            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            sb.AppendLine("Beispiele: ");
            sb.AppendLine(
                assemblyName +
                    " -pdf c:\\sourcepath\\C_Mustermann.DDD c:\\outputpathpdf\\ -reporttype 1 -days 28 -xml 1" +
                    Environment.NewLine
            );
            sb.AppendLine(
                assemblyName +
                    " -pdf c:\\sourcepath\\ c:\\outputpathpdf\\ -reporttype 2 -days 28 -intervall 5 -moveto c:\\done\\" +
                    Environment.NewLine
            );
            Console.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Scans the raw arguments by position, so an option's values must follow it directly;
        /// "-pdf c:\sourcepath\file.DDD c:\outputpathpdf\" puts the two paths in InputPath and
        /// OutputPath. A missing value throws IndexOutOfRangeException, which is caught and
        /// reported through ShowParamErrorAndExit. Except for -xml and -sourcefile, option names
        /// are matched case-sensitively. Because this runs before the message loop, every Exit here
        /// ends the process immediately.
        /// </summary>
        private static void ProcessArgs(string[] args)
        {
            for (int i = 0; i < args.Length; i++) {
                if (args[i].Equals("-pdf")) {
                    // Both output options need a loadable usage counter first; without one the
                    // process exits with NoLicense before any path is read.
                    UsingCounter = new UsingCounter();
                    if (!UsingCounter.Load()) {
                        Console.WriteLine($"No valid {UsingCounter.Filename}");
                        Exit(ExitCode.NoLicense);
                    }

                    try {
                        InputPath = args[i + 1];
                        OutputPath = args[i + 2];
                        FleetProperties.SilentMode = true;
                        _outputType = enumOutputTyp.PDFFile;
                    }
                    catch (Exception ex) {
                        ShowParamErrorAndExit(ex);
                    }
                }

                // Printing needs only the source path; OutputPath stays unset.
                if (args[i].Equals("-print")) {
                    UsingCounter = new UsingCounter();
                    if (!UsingCounter.Load()) {
                        Console.WriteLine($"No valid {UsingCounter.Filename}");
                        Exit(ExitCode.NoLicense);
                    }

                    try {
                        InputPath = args[i + 1];
                        FleetProperties.SilentMode = true;
                        _outputType = enumOutputTyp.Printer;
                    }
                    catch (Exception ex) {
                        ShowParamErrorAndExit(ex);
                    }
                }

                // Only 0 and 1 are valid. A non-numeric value throws in Convert.ToInt32 and goes
                // to ShowParamErrorAndExit.
                if (args[i].Equals("-xml", StringComparison.OrdinalIgnoreCase)) {
                    try {
                        switch (Convert.ToInt32(args[i + 1])) {
                            case 0:
                                _outputXML = enumOutputXml.NoXML;
                                break;
                            case 1:
                                _outputXML = enumOutputXml.RemaindingTimes;
                                break;
                            default:
                                _outputXML = enumOutputXml.NoXML;
                                Console.WriteLine(
                                    TextResources.GetText(6009, "XML-Type existiert nicht!"));
                                Exit(ExitCode.WrongPara);
                                break;
                        }
                    }
                    catch (Exception ex) {
                        ShowParamErrorAndExit(ex);
                    }
                }

                if (args[i].Equals("-sourcefile", StringComparison.OrdinalIgnoreCase)) {
                    try {
                        InputPath = args[i + 1];
                    }
                    catch (Exception ex) {
                        ShowParamErrorAndExit(ex);
                    }
                }

                // Accepted report numbers are 1 to 6, 11, 20 and 21, cast straight to ViewModes;
                // any other number exits with WrongPara, so "-reporttype 7" is rejected.
                if (args[i].Equals("-reporttype")) {
                    try {
                        int idx = Convert.ToInt32(args[i + 1]);
                        if ((idx > 0 && idx <= 6) ||
                            idx == 11 || idx == 20 || idx == 21) {
                            FleetProperties.ReportType = (ViewModes)idx;
                        }
                        else {
                            Console.WriteLine(
                                TextResources.GetText(4437,
                                    "Dieser Reporttyp existiert nicht!"));
                            Exit(ExitCode.WrongPara);
                        }
                    }
                    catch (Exception ex) {
                        ShowParamErrorAndExit(ex);
                    }
                }

                // The lower bound is exclusive and the upper bound inclusive: "-days 28" and
                // "-days 185" are accepted, but "-days 1" exits with WrongPara.
                if (args[i].Equals("-days")) {
                    try {
                        int min = 1;
                        int max = 185;
                        int _days = Convert.ToInt32(args[i + 1]);
                        if ((_days > min) && (_days <= max)) {
                            _reportNumberofDays = _days;
                        }
                        else {
                            Console.WriteLine(
                                TextResources.GetText(4438,
                                    "Die Anzahl Tage müssen zwischen {0} und {1} liegen!", min,
                                    max));
                            Exit(ExitCode.WrongPara);
                        }
                    }
                    catch (Exception ex) {
                        ShowParamErrorAndExit(ex);
                    }
                }

                // The folder must already exist; it is not created here.
                if (args[i].Equals("-moveto")) {
                    try {
                        _archpath = args[i + 1];
                        if (!Directory.Exists(_archpath)) {
                            Console.WriteLine(
                                TextResources.GetText(4439,
                                    "Der Verschiebungspfad existiert nicht!"));
                            Exit(ExitCode.WrongPara);
                        }
                    }
                    catch (Exception ex) {
                        ShowParamErrorAndExit(ex);
                    }
                }

                // Accepts 1 to 2999: "-intervall 5" passes and "-intervall 3000" exits with
                // WrongPara. The value is stored before the check, but the process ends when the
                // check fails.
                if (args[i].Equals("-intervall")) {
                    try {
                        int max = 3000;
                        int min = 1;
                        _intervall = Convert.ToInt32(args[i + 1]);
                        if (_intervall < min || _intervall >= max) {
                            Console.WriteLine(
                                TextResources.GetText(4440,
                                    "Der Intervall muss zwischen {0} und {1} liegen", min,
                                    max));
                            Exit(ExitCode.WrongPara);
                        }
                    }
                    catch (Exception ex) {
                        ShowParamErrorAndExit(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the named options through Arguments after ProcessArgs has handled the positional
        /// ones. InitMain has already run AttachConsole, so the help text and error messages written
        /// below reach the launching console. Most options only set a flag, but the clean-database
        /// options validate their values and exit with WrongPara on bad input.
        /// </summary>
        private static void ProcessArguments(Arguments cmdArgs)
        {
            if (cmdArgs.Has("?") || cmdArgs.Has("help")) {
                ShowArgsHelp();
                Exit(ExitCode.WrongPara);
            }

            if (cmdArgs.Has("launchpdf")) {
                _autoLaunchPDF = true;
            }

            if (cmdArgs.Has("keepfilename")) {
                _keepFileName = true;
            }

            if (cmdArgs.Has("infrirequirement")) {
                _createPDFIfExistsInfringements = true;
            }

            if (cmdArgs.Has("noextensionfilter")) {
                _noExtensionFilter = true;
            }

            if (cmdArgs.Has("overwrite")) {
                _overwrite = true;
            }

            if (cmdArgs.Has("digiserv")) {
                _unattended = true;
            }

            if (cmdArgs.Has("nodbcheck")) {
                _nodbcheck = true;
            }

            if (cmdArgs.Has("ignore_police")) {
                LicenceFlags.IgnorePolice = true;
            }

            if (cmdArgs.Has("isjobreportfilesimple")) {
                MainProperties.IsJobReportFileSimple = true;
            }

            if (cmdArgs.Has("webservice")) {
                MainProperties.IfWebservice = true;
            }

            if (cmdArgs.Has("jobplanserviceexpert")) {
                LicenceFlags.IsJobPlanServiceExpert = true;
            }

            if (cmdArgs.Has("scout")) {
                FleetProperties.IfScout = true;
            }

            if (cmdArgs.Has("choosedb")) {
                FleetProperties.ChooseDb = true;
            }

            //upgrade database
            if (cmdArgs.Has("upgradedbandexit")) {
                FleetProperties.UpgradeDbAndExit = true;
            }

            if (cmdArgs.Has("sa_uid")) {
                FleetProperties.UpgradeDbSaUser = cmdArgs["sa_uid"];
            }

            if (cmdArgs.Has("sa_pwd")) {
                FleetProperties.UpgradeDbSaPassword = cmdArgs["sa_pwd"];
            }

            //clean database
            if (cmdArgs.Has("cleandbandexit")) {
                FleetProperties.CleanDbAndExit = true;
            }

            //clean database data older than 5 years
            if (cmdArgs.Has("cleandbyearsback") && !cmdArgs.Has("cleandbmonth") && !cmdArgs.Has("cleandbyear")) {
                DateTime year = DateTime.Now;
                year = year.AddYears(-5);
                FleetProperties.CleanDbYear = year.Year;
                DateTime month = DateTime.Now;
                FleetProperties.CleanDbMonth = month.Month;
            }

            // The year must be an integer, must come with cleandbmonth, and may not be later than
            // last year. Run in year Y, Y-1 is accepted and Y is rejected.
            if (cmdArgs.Has("cleandbyear")) {
                int _year;
                if (!int.TryParse(cmdArgs["cleandbyear"], out _year)) {
                    Console.WriteLine("Year should be of type integer");
                    Exit(ExitCode.WrongPara);
                }

                if (!cmdArgs.Has("cleandbmonth")) {
                    Console.WriteLine("Year can only be specified if cleanDbMonth is specified");
                    Exit(ExitCode.WrongPara);
                }

                if (_year > (DateTime.Now.AddYears(-1).Year)) {
                    Console.WriteLine("Data younger than one year cannot be deleted");
                    Exit(ExitCode.WrongPara);
                }

                FleetProperties.CleanDbYear = _year;
            }

            // Runs after the year block, so CleanDbYear is already set here. The month must be 1
            // to 12, and the last day of the chosen month must lie at least one year back.
            if (cmdArgs.Has("cleandbmonth")) {
                int _month;
                if (!int.TryParse(cmdArgs["cleandbmonth"], out _month)) {
                    Console.WriteLine("Month should be of type integer");
                    Exit(ExitCode.WrongPara);
                }

                if (_month < 1 || _month > 12) {
                    Console.WriteLine(
                        "Month should be a value between 1 (January) and 12 (December)");
                    Exit(ExitCode.WrongPara);
                }

                if (!cmdArgs.Has("cleandbyear")) {
                    Console.WriteLine("Month can only be specified if cleanDbYear is specified");
                    Exit(ExitCode.WrongPara);
                }

                // For last year, a month later than the current one is refused at once, because
                // its end is less than a year ago.
                if (_month > DateTime.Now.Month) {
                    if (FleetProperties.CleanDbYear.Value == DateTime.Now.AddYears(-1).Year) {
                        Console.WriteLine("Data younger than one year cannot be deleted");
                        Exit(ExitCode.WrongPara);
                    }
                }

                // The month's last day is the first of the month plus one month minus one day; the
                // span from that day to now is compared with the length of the past year, 365 or
                // 366 days. Run on the 15th of month 6 in year Y, month 6 of Y-1 ends on the 30th,
                // 350 days ago, and is refused, while month 5 of Y-1 ends 380 days ago and passes.
                TimeSpan ts = DateTime.Now - (new DateTime(FleetProperties.CleanDbYear.Value, _month, 1).AddMonths(1).AddDays(-1));
                if (ts < DateTime.Now - DateTime.Now.AddYears(-1)) {
                    Console.WriteLine("Data younger than one year cannot be deleted");
                    Exit(ExitCode.WrongPara);
                }

                FleetProperties.CleanDbMonth = _month;
            }

            if (cmdArgs.Has("cleandbtplususername")) {
                FleetProperties.CleanDbTPlusUsername = cmdArgs["cleandbtplususername"];
            }

            if (cmdArgs.Has("cleandbtpluspassword")) {
                FleetProperties.CleanDbTPlusPassword = cmdArgs["cleandbtpluspassword"];
            }

            if (cmdArgs.Has("silent")) {
                FleetProperties.SilentMode = true;
            }
        }

        /// <summary>
        /// The debuglevel argument wins and is taken as a level name or number. Otherwise the
        /// loglevel application setting is parsed, which accepts a level name or number. Error is
        /// used when the setting is absent or cannot be parsed.
        /// </summary>
        private static LevelTypes GetLogLevel(Arguments cmdArgs)
        {
            LevelTypes result = LevelTypes.Error; //Default Loglevel
            if (cmdArgs["debuglevel"] != null) {
                if (!Enum.TryParse<LevelTypes>(cmdArgs["debuglevel"], out result)) {
                    result = LevelTypes.Error;
                }
            }
            else if (ConfigurationManager.AppSettings["loglevel"] != null) {
                if (!Enum.TryParse<LevelTypes>(
                        ConfigurationManager.AppSettings["loglevel"], out result
                    )) {
                    result = LevelTypes.Error;
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the licence stick among the drives, reads its serial number and stored licence,
        /// and checks that the stored licence matches the first licence type and that serial. When
        /// it does not match, the user is asked for a release number; a correct number rewrites the
        /// licence file, and anything else ends the process. Whenever it returns, it returns true,
        /// because every failure exits with code 0.
        /// </summary>
        internal static bool isOnInspectionKey()
        {
            uint serNum = 0;
            uint maxCompLen = 0;
            string VolLabel = new String(' ', 256);
            uint VolFlags = 0;
            string FSName = new String(' ', 256);

            MainApp.GetVolumeInformation(
                System.Windows.Forms.Application.StartupPath.Substring(0, 3), VolLabel, 256,
                out serNum, out maxCompLen, out VolFlags, FSName, 256
            );

            string keyID = "";

            // Placeholder kept when no licence file exists or it cannot be read. It never matches
            // the expected digits, so the release prompt appears.
            string lics = "????????????????????????????????????????????????????????????????????????";

            DriveInfo[] drive_list = System.IO.DriveInfo.GetDrives();
            int stick;

            // The loop stops at the first drive that is ready, removable, FAT-formatted and
            // carries one of the two accepted labels. If no drive qualifies, stick ends equal to
            // the drive count.
            for (stick = 0; stick < drive_list.Length; stick++) {
                if (drive_list[stick].IsReady)
                    if (drive_list[stick].DriveType == DriveType.Removable)
                        if (drive_list[stick].DriveFormat.Substring(0, 3).Equals("fat", StringComparison.OrdinalIgnoreCase))
                            if ((drive_list[stick].VolumeLabel.Equals("keytools", StringComparison.OrdinalIgnoreCase))
                                || (drive_list[stick].VolumeLabel.Equals("keytools_ng", StringComparison.OrdinalIgnoreCase)))
                                break;
            }

            // No suitable stick was found: the user is told, and the process ends with code 0.
            if (stick >= drive_list.Length) {
                MessageBox.Show("Inspectionkey Pro not found!");
                System.Environment.Exit(0);
            }

            string serialfilename = drive_list[stick].Name + "serial.txt";

            // A stick with the second label keeps its serial in a differently named file.
            if(drive_list[stick].VolumeLabel.Equals("keytools_ng", StringComparison.OrdinalIgnoreCase))
            {
                serialfilename = drive_list[stick].Name + "serial_ng.txt";
            }

            if (File.Exists(serialfilename)) {
                StreamReader swser = new StreamReader(serialfilename);
                keyID = swser.ReadToEnd();

            }

            if (File.Exists(drive_list[stick].Name + "downloadkeykey.dll")) {
                try {

                    StreamReader sw = new StreamReader(drive_list[stick].Name + "downloadkeykey.dll");
                    lics = sw.ReadToEnd();
                    sw.Close();

                    // Only the first 21 characters are converted. A file shorter than that throws
                    // in Substring and falls back to the placeholder.
                    lics = LicenceUtils.encrypt10to10(lics.Substring(0, 21));

                }
                catch {
                    lics = "????????????????????????????????????????????????????????????????????????";
                }
            }

            string ver1 = LicenceUtils.crypt10to10(
                $"{Convert.ToInt32(keyID):0000000}"
            );
            // The converted licence text must start with the first licence type padded to 12
            // digits, followed by the 7-character serial. With type 7 and serial "0012345", it
            // must start with "0000000000070012345".
            if (lics.Substring(0, 12) != $"{FleetProperties.LicenceTypes[0]:000000000000}" || lics.Substring(12, 7) != keyID) {
                string newsegic = "";

                // Cancelling the prompt shows a message and ends the process.
                if (InputBoxF.Show("TachoPlus Licensing on Key", "Release number for license: " + keyID, ref newsegic) == DialogResult.OK) {
                    // The release number is accepted when, with spaces removed and passed through
                    // encrypt10to10, it equals the serial padded to 7 digits.
                    if ($"{Convert.ToInt32(keyID):0000000}" == LicenceUtils.encrypt10to10(newsegic.Replace(" ", ""))) {

                        try {
                            // The licence file is overwritten with the padded type and serial
                            // passed through crypt10to10. A write failure ends the process.
                            lics = LicenceUtils.crypt10to10(
                                $"{FleetProperties.LicenceTypes[0]:000000000000}{Convert.ToInt32(keyID):0000000}"
                            );
                            StreamWriter stw = new StreamWriter(drive_list[stick].Name + "downloadkeykey.dll");
                            stw.WriteLine(lics);
                            stw.Close();
                        }
                        catch {

                            MessageBox.Show("License not registered!");
                            System.Environment.Exit(0);
                        }

                        MessageBox.Show("License on key registered!");
                    }
                    else {
                        MessageBox.Show("License not registered!");
                        System.Environment.Exit(0);
                    }
                }
                else {
                    MessageBox.Show("Invalid license !");
                    System.Environment.Exit(0);
                }
            }

            // Reached only after a matching stored licence or a successful registration.
            return true;
        }


        /// <summary>
        ///     Retrieves information about the file system and volume associated with the specified root directory.
        ///     http://msdn.microsoft.com/en-us/library/aa364993(VS.85).aspx
        /// </summary>  
        [DllImport("kernel32.dll")]
        private static extern long GetVolumeInformation(
            string PathName,
            string VolumeNameBuffer,
            uint VolumeNameSize,
            out uint VolumeSerialNumber,
            out uint MaximumComponentLength,
            out uint FileSystemFlags,
            string FileSystemNameBuffer,
            uint FileSystemNameSize
        );

        /// <summary>
        /// Called by ProcessArguments with ATTACH_PARENT_PROCESS; its return value is not checked.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int dwProcessId);

        /// <summary>
        ///     Gets the general Application Define RegistryKey MACHINE.
        /// </summary>
        internal static RegistryKey ApplicationRegistryKeyMachine =>
            Registry.LocalMachine.OpenSubKey(TPLUS_WIN_REGKY, true);

        /// <summary>
        /// Subkey path used under both the machine and user hives; the workers use the same path
        /// through RegistryUtils.
        /// </summary>
        private static string TPLUS_WIN_REGKY = @"Software\Dradevik\TachoPlus";


        /// <summary>
        ///     Gets the general Application Define RegistryKey USER.
        /// </summary>
        internal static RegistryKey ApplicationRegistryKeyUser {
            get {
                RegistryKey result = Registry.CurrentUser.OpenSubKey(TPLUS_WIN_REGKY, true);
                if (result == null) {
                    result = Registry.CurrentUser.CreateSubKey(TPLUS_WIN_REGKY);
                }

                return result;
            }
        }

        /// <summary>
        /// -upgradeDbAndExit: checks the configured database (DbRepair.Check, which may repair the user
        /// with the admin login of -sa_uid/-sa_pwd; left out with -nodbcheck) and brings it to the code's
        /// version (013's UpgradeDb, the server assembly from the program's folder). NoDatabase when the
        /// check fails, ErrorUpgrading when the database is locked, newer than the program or a step fails.
        /// </summary>
        internal static ExitCode UpgradeDatabase(string connectionString)
        {
            try {
                var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
                if (!_nodbcheck && new TachoPlus.DbConfigLib.DbRepair(builder).Check(out _, notify: false) < TachoPlus.DbConfigLib.DbStatus.OK) {
                    return ExitCode.NoDatabase;
                }
                using (var connection = new System.Data.SqlClient.SqlConnection(builder.ConnectionString)) {
                    connection.Open();
                    var upgradeDb = new TachoPlus.DbUpgrader.UpgradeDb(builder.ConnectionString);
                    var status = upgradeDb.LoadDBVersion(connection, TachoPlus.DbUpgrader.UpgradeDb.GetLatestVersionInCode());
                    if (status == GaltaFen.DataContract.Message.DbUpgradeStatus.UpToDate) {
                        return ExitCode.Ok;
                    }
                    if (status != GaltaFen.DataContract.Message.DbUpgradeStatus.NeedsUpdate) {
                        return ExitCode.ErrorUpgrading;
                    }
                    var serverDllVersion = Tplus.Server.DbMaintenance.ClrAssemblies.GetTplusServerDllVersionSupportedInSqlServer(connection);
                    var reload = upgradeDb.DBUpgrade(connection, FleetProperties.StartupDir.FullName, upgradeDb.Db_current_ver,
                        upgradeDb.Db_updateTo_ver, upgradeDb.Db_compatible_ver, serverDllVersion);
                    return reload == Tplus.Server.DbMaintenance.ReloadAssemblyStatus.allok ? ExitCode.Ok : ExitCode.ErrorUpgrading;
                }
            }
            catch (System.Data.SqlClient.SqlException ex) {
                new Log().Error("-upgradeDbAndExit: {0}", ex);
                return ExitCode.NoDatabase;
            }
            catch (Exception ex) {
                new Log().Error("-upgradeDbAndExit: {0}", ex);
                return ExitCode.ErrorUpgrading;
            }
        }

        /// <summary>
        /// Starts a new instance with the current arguments, then ends this one. Exit only asks a
        /// running message loop to stop and then returns, so the following Environment.Exit(-5),
        /// the same value as NoDatabase, ends the process at once in either case.
        /// </summary>
        public static void RestartApplication()
        {
            Process.Start(Application.ExecutablePath, cmdArgs.ToString());

            Exit(ExitCode.NoDatabase);
            Environment.Exit(-5);
        }

        internal static void RestartLicenceMonitor()
        {

        }

        #endregion

        #endregion

        #region Main

        /// <summary>
        /// Prepares Windows Forms and a custom synchronization context before any form exists, sets
        /// short remoting lease times, and runs InitMain. Silent mode keeps the main form
        /// invisible. Webservice mode runs a message loop without a form until Exit stops it, while
        /// desktop mode closes the splash, runs FormPersonal2 and saves all settings once it
        /// closes. The returned value is whatever Exit stored in Environment.ExitCode, or 0.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            Process[] police_process = Process.GetProcessesByName("TachoPlus.Police");

            if (police_process.Count() == 0) {
                Process[] personal_process = Process.GetProcessesByName("TachoPlus.Personal");
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            SynchronizationContext.SetSynchronizationContext(new MySynchronizationContext());
            System.Windows.Forms.Application.DoEvents();

            // Process-wide remoting lifetimes: leases last 30 seconds and are checked every 30
            // seconds, each call renews a lease to at least 5 seconds, and sponsors get 5 seconds
            // to answer.
            LifetimeServices.LeaseTime = TimeSpan.FromSeconds(30);
            LifetimeServices.LeaseManagerPollTime = TimeSpan.FromSeconds(30);
            LifetimeServices.RenewOnCallTime = TimeSpan.FromSeconds(5);
            LifetimeServices.SponsorshipTimeout = TimeSpan.FromSeconds(5);
            if (!InitMain(args))
                return 0;

            // The main form is hidden and fully transparent, so no window appears in silent mode.
            if (FleetProperties.SilentMode) {
                FleetProperties.Product.MainForm.Visible = false;
                FleetProperties.Product.MainForm.Opacity = 0;
            }

            if (MainProperties.IfWebservice) {
                System.Windows.Forms.Application.Run();
            }
            else {
                FleetProperties.Product.MainForm.Icon = ResourceTPlusV3.symb_tachoplusv3;

                if (wpfsplash != null)
                    CloseSplash(wpfsplash);

                System.Windows.Forms.Application.Run(new FormPersonal2());

                // Runs after the form closes and saves settings regardless of the exit code,
                // including the fixed values forced in InitMain.
                MainProperties.GSetting.SaveAllXml();
            }

            return System.Environment.ExitCode;
        }

        /// <summary>
        /// Computed once during type initialisation from ModulesDir and the startup folder; these
        /// initializers run before the static constructor body.
        /// </summary>
        internal static string Path2TachoChartExe = Path.Combine(ModulesDir.FullName, "TachoChartArchiv.exe");
        internal static string Path2ScanDocExe = Path.Combine(ModulesDir.FullName, "ScanDoc.exe");
        internal static string Path2DBRappSQLExe = Path.Combine(ModulesDir.FullName, "DBRappSQL.exe");
        internal static string Path2DumpDBoxExe = Path.Combine(FleetProperties.StartupDir.FullName, @"DumpDBox\DumpDBox.exe");
        internal static string Path2DBoxFiles = Path.Combine(FleetProperties.StartupDir.FullName, @"DumpDBox\DownloadDBox");
        /// <summary>Set while a DumpDBox run and its import go on (the Fleet archive view starts one at a time).</summary>
        internal static bool DumpDBoxStarted;


        private const int _BTNSCOUNT = 45;

        private static ImageList _buttonList;

        /// <summary>
        /// Splash window: created by InitMain in desktop mode, shown unless silent, and closed by
        /// Main before the main form runs.
        /// </summary>
        internal static SplashScreenWPF wpfsplash;

        private static Thread splashThreadThread;
        public static Form ScoutForm = null;

        /// <summary>
        /// The order of steps matters here. Positional options are parsed before named ones, and
        /// both before logging, so argument errors exit before a log exists. The language is first
        /// taken from the operating system so that settings load with it, then replaced by the
        /// user's saved language. Exception reporting starts only after the settings are loaded,
        /// because GetInstallation reads the SMTP and user panes. It always returns true.
        /// </summary>
        [STAThread]
        public static bool InitMain(string[] args, string connectionstring = "")
        {

			// Reset so that an earlier value does not leak into the code Main returns.
			System.Environment.ExitCode = 0;
            cmdArgs = new Arguments(args);

            AttachConsole(ATTACH_PARENT_PROCESS);
            ProcessArgs(args);
            ProcessArguments(cmdArgs);

            InitLog(GetLogLevel(cmdArgs));
            // Fixed list, replaced at once by initLanguages.
            TextResources.LANGS = new string[] { "DEU", "FRA", "ITA", "ENG" };
            initLanguages();
            // The three-letter ISO 639-2 code of the operating system culture, for example "deu"
            // for German.
            TextResources.CurrentLangCode = GetSystemCultureInfo().ThreeLetterISOLanguageName;
            FleetProperties.InitSettings();
            // Overrides the operating system language with the one saved in the view settings, now
            // that InitSettings has loaded them.
            TextResources.CurrentLangCode = MainProperties.GSetting.PaneView.UserLang;
            if (MainProperties.IfWebservice) {
                TextResources.BaseName = Assembly.GetExecutingAssembly().GetName().Name;
            }

            FleetProperties.SetCultureInfo();
            InitExceptionHandler();

            //Enable TLS1.2
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            if (FleetProperties.UpgradeDbAndExit) {
                Exit(UpgradeDatabase(Dradevik.Tplus.CustomConfig.CustomConfig.DefaultDbConnectionString));
            }

            if (!MainProperties.IfWebservice) {
                // EnableModelessKeyboardInterop lets the WPF window receive keyboard input while
                // Windows Forms owns the message loop.
                wpfsplash = new SplashScreenWPF();
                ElementHost.EnableModelessKeyboardInterop(wpfsplash);
                if (!FleetProperties.SilentMode) {
                    StartSplash();
                }

                System.Windows.Forms.Application.DoEvents();
            }

            // The settings upgrade runs after InitSettings, while the splash is visible.
            FleetProperties.CheckAndUpgradeSettingsTo40();

            if (!MainProperties.IfWebservice) {
                _notificationService = new NotificationService();
                SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
                // Starts the weekly version check in the background; InitMain does not wait for
                // it.
                CheckForNewVersion();
            }

            // Police control installations get their own window title. When option 99 is 0, a
            // fixed set of view, law, report, backup and scanner settings is also forced,
            // overriding what the user saved.
            if (LicenceFlags.IsPoliceControlIxvoVia) {
                if (LicenceUtils.GetOption(99) == 0) {
                    FleetProperties.Product.MainForm.Text =
                        $"TachoPlus - {TextResources.GetText(7229, "KONTROLLORGAN")}";
                    MainProperties.GSetting.PaneView.PreSelectMonth = true;
                    MainProperties.GSetting.PaneOptionsLawWorktime.WorkHours = "0:00";
                    MainProperties.GSetting.PaneOptionsLawWorktime.DoDrivePeriodCorrection = true;
                    MainProperties.GSetting.PaneInfringements.Country_idx = (int)DradeVik.Tplus.Common.Infringement.InfringementCountry.Germany;
                    MainProperties.GSetting.PaneInfringements.ShowUncheckedInfractionsInPDF = true;
		            MainProperties.GSetting.PaneOptionsLawDrivebreak
		                .DrivePauseMinoration = true;
		            MainProperties.GSetting.PaneOptionsReportLaw
		                .InfReportTrivialMinutes = 5;
		            MainProperties.GSetting.PaneOptionsReportLaw
		                .InfReportTrivialOff = true;
                    MainProperties.GSetting.PaneBackup.BackupOnDispose = false;
		            MainProperties.GSetting.KeyScanner
		                .DeleteFilesAfter = true;
                    MainProperties.GSetting.PaneDDDFileSaveOptions.SelectDestinationGroupWhenReadingFiles = false;
                }
                else {
                    FleetProperties.Product.MainForm.Text =
                        $"TachoPlus - {TextResources.GetText(3918, "B E H Ö R D E")}";
                }
            }

            // These law and report settings are forced on every start, overriding the values
            // loaded from the user's settings, and SaveAllXml writes them back at exit.
            MainProperties.GSetting.PaneInfringements.CurrentLawV2_idx = 2;
		    MainProperties.GSetting.PaneOptionsReportLaw
		        .AddCheckDeparture = false;
		    MainProperties.GSetting.PaneOptionsReportLaw
		        .AddCheckDepatureCheckMin = 5;
            MainProperties.GSetting.PaneOptionsReportLaw
                .AddCheckManualEntry = true;
            MainProperties.GSetting.PaneOptionsReportLaw
                .CheckMinManualEntryTolerance = false;
            MainProperties.GSetting.PaneOptionsReportLaw
                .CheckMaxManualEntryTolerance = false;
            MainProperties.GSetting.PaneOptionsReportLaw
                .AddCheckPlaceEntry = true;
            MainProperties.GSetting.PaneOptionsLawWorktime
                .IntegrateWorkTimeValidation = true;
            MainProperties.GSetting.PaneView
                .SchemaRGBB = true;

            return true;
        }

        /// <summary>
        /// Creates a fresh splash window in place of the one InitMain built and shows it on the
        /// calling thread without blocking.
        /// </summary>
        private static void StartSplash()
        {
            try {
                wpfsplash = new SplashScreenWPF();
                wpfsplash.Show();
            }
            catch (ThreadAbortException) {
                wpfsplash.Close();
            }
        }

        /// <summary>
        /// Closes the window directly when called on its dispatcher's thread; otherwise it marshals
        /// Close synchronously through Invoke. Exceptions are swallowed, so a failed close does not
        /// stop startup.
        /// </summary>
        internal static void CloseSplash(System.Windows.Window w)
        {
            try {
                if (w.Dispatcher.CheckAccess())
                    w.Close();
                else
                    w.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(w.Close));
            }
            catch {
            }
        }

        private static bool StartLicenceMonitor()
        {

            return true;
        }

        /// <summary>
        /// Creates the error-report Installation and keeps it in _instConfs. It routes UI-thread
        /// exceptions, enabled by CatchException in the static constructor, and unhandled
        /// exceptions from other threads to the ExceptionHandler. The AppDomain event only reports;
        /// the runtime still ends the process afterwards.
        /// </summary>
        private static ClientInfo InitExceptionHandler()
        {
            SupportCenter sup = new SupportCenter();
            ClientInfo cli = new ClientInfo();
            ErrorReportSettings rep = new ErrorReportSettings();

            _instConfs = GetInstallation(ref sup, ref cli, ref rep);

            ExceptionHandler xhandler = new ExceptionHandler(true, _instConfs);

            System.Windows.Forms.Application.ThreadException +=
                new ThreadExceptionEventHandler(xhandler.OnThreadException);
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(xhandler.OnDomainException);

            return cli;
        }

        private static void CheckLicences()
        {
            if (CompilationFlags.IsIxvoVia) {
                if (Licenceing.InsertIxvoViaLicence()) {
                    RestartApplication();
                }
            }

            if (Licenceing.HasUnregisteredLicenses(FleetProperties.LicenceTypes)
                && !MainProperties.IfWebservice
            ) {
                new FormLicence();
                if (wpfsplash != null)
                    CloseSplash(wpfsplash);
            }
        }

        /// <summary>
        /// In desktop mode, trims old log files and starts the log writer; in webservice mode no
        /// log file is set up here.
        /// </summary>
        private static void InitLog(LevelTypes loglevel)
        {
            if (!TachoPlus.Properties.MainProperties.IfWebservice) {
                var _directoryInfo = new DirectoryInfo(LoggerDir.FullName);
                // Keeps at most 40 matching log files. With 45 files, the first 5 in the order
                // GetFiles returns them are deleted; with 40 or fewer, the loop does nothing.
                var files = _directoryInfo.GetFiles($"{MainProperties.ApplicationName}*.log");
                for (int i = 0; i < files.Length - 40; i++) {
                    files[i].Delete();
                }

                // Log file names start with this prefix: the log folder, the application name and
                // an underscore.
                _logFileSave = new LogFileSaver(
                    _directoryInfo.FullName + "/" + MainProperties.ApplicationName + "_",
                    loglevel
                );
                new Log().Report("=== Log started ===");
            }
        }

        private static void InitDataStandard(string[] args)
        {
            for (int i = 0; i < args.Length; i++) {
                if (args[i].Equals("-batch")) {
                    try {
                        string arg1 = args[i + 1];
                        string arg2 = args[i + 2];

                        if (File.Exists(arg1)) {
                            if (!arg1.EndsWith(".dse", StringComparison.OrdinalIgnoreCase)) {
                                MessageBox.Show(
                                    "Input muss ein Ordner oder ein *.DSE-File sein\nBatchverarbeitung abgebrochen.");
                                Exit(ExitCode.WrongPara);
                            }

                            if (!arg2.EndsWith(".dsc", StringComparison.OrdinalIgnoreCase)) {
                                arg2 += ".dsc";
                            }
                        }
                        else if (Directory.Exists(arg1)) {
                            if (!Directory.Exists(arg2)) {
                                Directory.CreateDirectory(arg2);
                            }
                        }
                        else {
                            MessageBox.Show(
                                "Input und Output müssen entweder beides Dateien oder beides Ordner sein.\nBatchverarbeitung abgebrochen.");
                            Exit(ExitCode.WrongPara);
                        }

                        InputPath = arg1;
                        OutputPath = arg2;
                        FleetProperties.SilentMode = true;
                    }
                    catch (Exception ex) {
                        Console.WriteLine(ex.Message + "\n\n" + ex.StackTrace);
                        Exit(ExitCode.WrongPara);
                        continue;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Prints the exception message and stack trace to the attached console and exits with
        /// WrongPara; during startup this ends the process.
        /// </summary>
        private static void ShowParamErrorAndExit(Exception ex)
        {
            Console.WriteLine(ex.Message + "\n\n" + ex.StackTrace);
            Exit(ExitCode.WrongPara);
        }

        #endregion

        #region member

        /// <summary>
        /// Date format of the current thread's culture, read again on each access.
        /// </summary>
        internal static DateTimeFormatInfo DateTimeFormatInfo =>
            Thread.CurrentThread.CurrentCulture.DateTimeFormat;

        /// <summary>
        /// Carries the culture found on the worker thread in GetSystemCultureInfo back to the
        /// caller, because the thread's delegate cannot return a value.
        /// </summary>
        private class State
        {
            public CultureInfo Result { get; set; }
        }

        #endregion
    }
}
