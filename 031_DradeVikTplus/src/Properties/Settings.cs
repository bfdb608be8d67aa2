/*
 * Application settings giving the licensing service address, read through one shared instance.
 */
namespace DradeVik.Tplus.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single instance so access to its values is synchronised across
        /// threads; it is created once, when the class is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://licensing.example/Licensing/registration.asmx")]
        public string Tplus_Common_supreg_registration {
            get {
                // Application-scoped, so read-only at run time; when the configuration file has no
                // value, the default given in the attribute applies.
                return ((string)(this["Tplus_Common_supreg_registration"]));
            }
        }
    }
}
