// The export library's user settings (written; the part's settings file is not in the repository): the members the export
// panel, the config panel and the Valbelor V2 dialog read, bind and save, kept by CustomSettingsProvider.
namespace ExportCommons.Properties {
    
    
    [global::System.Configuration.SettingsProvider(typeof(global::ExportCommons.CustomSettingsProvider))]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ExportPath {
            get { return ((string)(this["ExportPath"])); }
            set { this["ExportPath"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01 06:00:00")]
        public global::System.DateTime ExportDateTime {
            get { return ((global::System.DateTime)(this["ExportDateTime"])); }
            set { this["ExportDateTime"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime dateTimeFrom {
            get { return ((global::System.DateTime)(this["dateTimeFrom"])); }
            set { this["dateTimeFrom"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime dateTimeTo {
            get { return ((global::System.DateTime)(this["dateTimeTo"])); }
            set { this["dateTimeTo"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public decimal daysToExport {
            get { return ((decimal)(this["daysToExport"])); }
            set { this["daysToExport"] = value; }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpgradeRequired {
            get { return ((bool)(this["UpgradeRequired"])); }
            set { this["UpgradeRequired"] = value; }
        }
    }
}
