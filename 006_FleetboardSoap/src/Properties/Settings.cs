/*
 * Written (the designer settings of this library are not in the repository): the two service addresses
 * FleetboardServiceMain reads, application settings from the applicationSettings section of the program's config
 * (FleetboardSoap.Properties.Settings). The service's real addresses are not in the repository, so they have no default.
 */
namespace FleetboardSoap.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BasicServiceUrl
        {
            get { return ((string)(this["BasicServiceUrl"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DownloadServiceUrl
        {
            get { return ((string)(this["DownloadServiceUrl"])); }
        }
    }
}
