using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace ExportCommons
{
    /// <summary>
    /// Keeps the export library's settings (Properties.Settings) in a file of their own, so that every program that hosts
    /// the export panels reads the same values: by default beside the user's other settings under the entry program's
    /// name, or, after SetGlobalConfigPath, in one folder of that name for all programs.
    /// </summary>
    public class CustomSettingsProvider : SettingsProvider
    {
        private const string FileName = "user.config";

        private static string _configFolder;

        public override string ApplicationName { get; set; } = "ExportCommons";

        /// <summary>The file the settings are read from and saved to.</summary>
        public static string ConfigFilePath => Path.Combine(_configFolder, FileName);

        /// <summary>
        /// Sets the default folder (the user's application data, under the entry program's name) unless a folder is set.
        /// </summary>
        public static void InitializeSettings()
        {
            if (_configFolder == null)
            {
                var program = Assembly.GetEntryAssembly()?.GetName().Name ?? AppDomain.CurrentDomain.FriendlyName;
                _configFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), program, "ExportCommons");
            }
        }

        /// <summary>The settings of every program that calls this with the same name go to one folder of that name.</summary>
        public static void SetGlobalConfigPath(string name)
        {
            _configFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name);
        }

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(string.IsNullOrEmpty(name) ? nameof(CustomSettingsProvider) : name, config);
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            InitializeSettings();
            var stored = File.Exists(ConfigFilePath) ? XDocument.Load(ConfigFilePath).Root : null;
            var values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in collection)
            {
                var value = new SettingsPropertyValue(property) { IsDirty = false };
                var element = stored?.Element(property.Name);
                // Without a stored value the property keeps its default (DefaultSettingValue).
                if (element != null)
                    value.SerializedValue = element.Value;
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            InitializeSettings();
            var root = File.Exists(ConfigFilePath) ? XDocument.Load(ConfigFilePath).Root : new XElement("settings");
            // Each value in the invariant form it is read back in; one never read nor set is its default (its serialized
            // form is then empty or null, and an empty date came back as DateTime.MinValue, which no date picker takes).
            foreach (SettingsPropertyValue value in collection)
                root.SetElementValue(value.Name, value.PropertyValue == null ? string.Empty
                    : TypeDescriptor.GetConverter(value.Property.PropertyType).ConvertToInvariantString(value.PropertyValue));
            Directory.CreateDirectory(_configFolder);
            root.Save(ConfigFilePath);
        }
    }
}
