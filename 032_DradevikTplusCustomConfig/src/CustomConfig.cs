/*
 * Locates, opens and caches the application's connection configuration. LoadConfig builds
 * per-install file paths under the common, local and roaming application data folders from the
 * entry assembly's directory, and opens the file at the requested user level. The DbConfig
 * extension fetches or creates the "dbConfig" section inside such a file. The default
 * Configuration and its DbConfig wrapper are cached in static fields and built lazily, so
 * ReloadDefaultConfig must replace both together.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Dradevik.Tplus.CustomConfig
{
    public static class CustomConfig
    {
        private const string DefaultConfigName = "Connections";
        private const string CompanyId = "Dradevik AG";

        #region load
        /// <summary>
        /// Null until first use, and null again whenever LoadConfig returns null, so the next
        /// DefaultConfig access retries loading.
        /// </summary>
        private static Configuration _defaultConfig = null;

        private static Configuration DefaultConfig
        {
            get
            {
                return _defaultConfig ?? (_defaultConfig =
                    LoadConfig(ConfigurationUserLevel.None, DefaultConfigName));
            }
        }

        /// <summary>
        /// Reloads the default config (ignoring possible changes made by someone else) and returns the new config object.
        /// </summary>
        public static Configuration ReloadDefaultConfig()
        {
            _defaultConfig = LoadConfig(ConfigurationUserLevel.None, DefaultConfigName);
            _defaultDbConfig = new DbConfig(DefaultConfig, true); //important to refresh dbConfig, too
            return _defaultConfig;
        }

        private static DbConfig _defaultDbConfig = null;

        public static DbConfig DefaultDbConfig
        {
            get { return _defaultDbConfig ?? (_defaultDbConfig = new DbConfig(DefaultConfig, true)); }
        }

        public static string DefaultDbConnectionString
        {
            get { return DefaultDbConfig.CurrentConnection.ConnectionString; }
        }

        /// <summary>
        /// Loads the DbConfig from the given file or the default DB connection settings if path is null or empty.
        /// </summary>
        public static DbConfig LoadDbConfig(string path)
        {
            var config = LoadConfig(path);
            return new DbConfig(config);
        }

        /// <summary>
        /// Unlike LoadDbConfig, passes true, so an empty connection list is seeded from the legacy
        /// DAL.config or the built-in default and then saved.
        /// </summary>
        public static DbConfig LoadDbConfigOrLegacy(ConfigurationUserLevel userLevel = ConfigurationUserLevel.None, string configName = DefaultConfigName)
        {
            var loadConfig = LoadConfig(userLevel, configName);
            return new DbConfig(loadConfig, true);
        }

        /// <summary>
        /// Runs on every DbConfig property access. If the file has no "dbConfig" section, one is
        /// created, allowed from machine down to local-user level, added and saved at once in
        /// Minimal mode, so merely reading settings can write the file.
        /// </summary>
        internal static DbConnectionsSection DbConfig(this Configuration config)
        {
            var dbConfig = (DbConnectionsSection)config.GetSection("dbConfig");

            if (dbConfig == null)
            {
                //create a config if its not there
                dbConfig = new DbConnectionsSection();
                dbConfig.SectionInformation.RequirePermission = false;
                dbConfig.SectionInformation.AllowExeDefinition = ConfigurationAllowExeDefinition.MachineToLocalUser;
                config.Sections.Add("dbConfig", dbConfig);
                config.Save(ConfigurationSaveMode.Minimal);
            }

            return dbConfig;
        }

        private static Configuration LoadConfig(ConfigurationUserLevel userLevel = ConfigurationUserLevel.None, string configName = DefaultConfigName)
        {
            // A bare name such as "Connections" becomes "Connections.config"; a name that already
            // has any extension is kept.
            if (!Path.HasExtension(configName))
            {
                configName = Path.ChangeExtension(configName, "config");
            }

            // BaseDirectory ends with a separator, so GetDirectoryName yields that directory
            // itself; the entry assembly location wins whenever one exists.
            var pathExtension = Assembly.GetEntryAssembly() == null ? Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) : Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            // Turns the directory into one path segment, e.g. C:\Apps\Tplus becomes C_Apps_Tplus
            // (/opt/tplus becomes _opt_tplus), so it can sit under the company folder.
            pathExtension = pathExtension.Replace(":", "").Replace("\\", "_").Replace("/", "_");
            pathExtension = Path.Combine(CompanyId, pathExtension, configName);

            var configFileMap = new ExeConfigurationFileMap
            {
                ExeConfigFilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), pathExtension),
                LocalUserConfigFilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), pathExtension),
                RoamingUserConfigFilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), pathExtension)
            };

            try
            {
                // With ConfigurationUserLevel.None only the machine and ExeConfigFilename levels
                // apply; any exception yields null instead of propagating.
                var config = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, userLevel);
                return config;
            }
            catch (Exception)
            {
            }
            return null;
        }

        private static Configuration LoadConfig(string path)
        {
            // A blank path falls back to the default mapped file; otherwise the file is opened
            // directly, and exceptions here are not caught.
            if (string.IsNullOrWhiteSpace(path))
            {
                return LoadConfig(ConfigurationUserLevel.None, DefaultConfigName);
            }
            var fileMap = new ExeConfigurationFileMap { ExeConfigFilename = path };
            return ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
        }
        #endregion
    }
}
