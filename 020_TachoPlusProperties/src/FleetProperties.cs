using System;
using System.IO;
using System.Windows.Forms;
using DradeVik.Tplus.Apps;
using DradeVik.TPlus.Common.Language;
using GaltaFen.DataContract.DayGraphics;

namespace TachoPlus.Properties
{
    /// <summary>
    /// The running product (edition) and what the start-up sets from the command line: silent
    /// mode, database jobs to run and exit, the report to print. Also the program's folders and the
    /// culture helpers the start-up and printing use. FleetProperties.Settings.cs holds the members
    /// that work on the settings (MainProperties.GSetting).
    /// </summary>
    public static partial class FleetProperties
    {
        /// <summary>
        /// The edition; set once at start (MainApp.InitProduct).
        /// </summary>
        public static IApplication Product { get; set; }

        /// <summary>
        /// The edition's main window, created on first use.
        /// </summary>
        public static Form MainForm => Product.MainForm;

        /// <summary>
        /// The licence types that allow the edition to start; the first one is the full licence.
        /// </summary>
        public static int[] LicenceTypes => Product.LicenceTypes;

        /// <summary>
        /// No window, splash or message: set for unattended runs from the command line.
        /// </summary>
        public static bool SilentMode { get; set; }

        public static bool IfScout { get; set; }

        public static bool ChooseDb { get; set; }

        public static bool UpgradeDbAndExit { get; set; }

        public static string UpgradeDbSaUser { get; set; }

        public static string UpgradeDbSaPassword { get; set; }

        public static bool CleanDbAndExit { get; set; }

        /// <summary>
        /// Year and month up to which old data is cleaned (command line); null when not given.
        /// </summary>
        public static int? CleanDbYear { get; set; }

        public static int? CleanDbMonth { get; set; }

        public static string CleanDbTPlusUsername { get; set; }

        public static string CleanDbTPlusPassword { get; set; }

        /// <summary>
        /// The report to produce in an unattended run (-reporttype).
        /// </summary>
        public static ViewModes ReportType { get; set; }

        /// <summary>
        /// Folder of the export in progress; empty when none, and documents are then saved to the
        /// folder last used.
        /// </summary>
        public static string ExportCurrentMasterDirectory { get; set; }

        /// <summary>
        /// The folder of the program (installation): start page, modules, default archive.
        /// </summary>
        public static DirectoryInfo StartupDir => new DirectoryInfo(Application.StartupPath);

        /// <summary>
        /// The product's folder in the user's application data (settings, log):
        /// %APPDATA%\&lt;application name&gt;. It is not created here.
        /// </summary>
        public static DirectoryInfo AppDataDir =>
            new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Product.ApplicationName));

        public static string GetCurrentLangCode()
        {
            return LangSelection.CurrentLangCode;
        }

        /// <summary>
        /// The culture name (for example "de-DE") of a three-letter language code.
        /// </summary>
        public static string GetCultureInfoStr(string langCode)
        {
            return LangSelection.GetCultureInfo(langCode).Name;
        }

        public static void SetCultureInfo()
        {
            LangSelection.SetCultureInfo();
        }

        /// <summary>
        /// True when the current language is written in Cyrillic (its Windows code page is 1251),
        /// so documents need a font with Cyrillic letters.
        /// </summary>
        public static bool IsCurrentCultureInfoCyrillic()
        {
            return LangSelection.GetCurrentCultureInfo().TextInfo.ANSICodePage == 1251;
        }
    }
}
