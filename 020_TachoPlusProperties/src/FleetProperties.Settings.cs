using System.IO;
using DradeVik.GlobalSetting;

namespace TachoPlus.Properties
{
    /// <summary>
    /// The members of FleetProperties that work on the settings (MainProperties.GSetting).
    /// </summary>
    public static partial class FleetProperties
    {
        /// <summary>
        /// Loads the settings kept in files: every kind GlobalSettings keeps in a file (1 to 4)
        /// from %APPDATA%\&lt;application name&gt;\conf\GSettings&lt;kind&gt;.xml, the files the
        /// login reads (GSettingsUser.xml) and SaveAllXml writes back. A missing file leaves the
        /// defaults and is created by the next save.
        /// </summary>
        public static void InitSettings()
        {
            MainProperties.ApplicationName = Product.ApplicationName;
            string confDir = Path.Combine(AppDataDir.FullName, "conf");
            for (int type = 1; type <= 4; type++)
            {
                STypes sType = (STypes)type;
                MainProperties.GSetting.LoadFromXML(Path.Combine(confDir, "GSettings" + sType + ".xml"), sType);
            }
        }

        /// <summary>
        /// Brings the loaded settings up to the 4.0 store, once per store: the version reached is kept
        /// in the settings (Main, settingsVersion) and raised at the end, as the download defaults of
        /// MainProperties.UpdateSettingsAfterLogin are. No older layout is known that needs moving, so
        /// a store below 4.0 is only marked as upgraded.
        /// </summary>
        public static void CheckAndUpgradeSettingsTo40()
        {
            const int version40 = 40;
            if (MainProperties.GSetting.GetParam("Main", "settingsVersion", 0, STypes.Global) < version40)
            {
                MainProperties.GSetting.SetParam("Main", "settingsVersion", STypes.Global, version40);
            }
        }

        /// <summary>
        /// The folder chosen for police case documents, or the application data folder when none
        /// is set.
        /// </summary>
        public static DirectoryInfo PoliceCaseManagementBaseFolder
        {
            get
            {
                string path = MainProperties.GSetting.PaneBackup.PoliceCaseBasePath;
                return string.IsNullOrEmpty(path) ? AppDataDir : new DirectoryInfo(path);
            }
        }
    }
}
