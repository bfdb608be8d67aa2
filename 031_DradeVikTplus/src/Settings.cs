/*
 * Gives read access to settings held in an XmlDocument that callers supply, and keeps a settings
 * file on disk. Settings looks up items by id with XPath over one shared document and returns the
 * given default when an item is missing or unusable. SettingsStore finds a conf folder, either
 * from StartupDir or from the application base folder. Load fixes the file path that Store later
 * writes to, so Load must run before Store.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

using DradeVik.Configuration;
using DradeVik.GlobalSetting;

namespace DradeVik.Tplus
{
    /// <summary>
    /// singleton for parameters management
    /// </summary>
    [Obsolete("Use MainProperties.GSetting, only to use to parse old settings.xml")]
    public class Settings
    {
        /// <summary>
        /// Created by the static constructor, so it is already set when any member of Settings is
        /// first used.
        /// </summary>
        public static GlobalSettings GSetting = null;
        private static ClientInfo _client = null;

        /// <summary>
        /// source of settings parameters
        /// </summary>
        private static XmlDocument _settingsXml;

        #region System: initializing
        private static bool NeedsReload = false;
        #endregion

        #region XPaths
        private static string _xpathExpKey = "/config";
        #endregion

        static Settings()
        {
            GSetting = new GlobalSettings();
        }

        /// <summary>
        /// Returns a fresh copy parsed from the shared document's markup, so the caller's changes
        /// never reach the shared document; SetXmlSource must have been called first or this
        /// throws.
        /// </summary>
        public static XmlDocument GetXmlSource()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(_settingsXml.InnerXml);

            return doc;
        }

        public static void SetXmlSource(XmlDocument xmlDoc)
        {
            // Keeps the reference itself, so later changes the caller makes to xmlDoc are seen by
            // every lookup.
            _settingsXml = xmlDoc;
        }


        /// <summary>
        /// get sections whose 
        /// ID starts with elemId
        /// </summary>
        /// <param name="elemId"></param>
        /// <returns></returns>
        public static XmlNodeList GetSections_old(string elemId)
        {
            // Matches every section whose id begins with elemId, so "db" returns both "db" and
            // "dbMain".
            return _settingsXml.SelectNodes("//section[starts-with(@id,'" + elemId + "')]");
        }


        /// <summary>
        /// Retourne l'element XML dont l'attribut ID est spécifié en paramètre
        /// </summary>
        /// <param name="elemId"></param>
        /// <param name="defaultVal"></param>
        /// <returns></returns>
        [Obsolete("Use MainProperties.GSetting")]
        public static string GetParamO(string elemId, string defaultVal)
        {
            XmlElement elem = (XmlElement)_settingsXml.SelectSingleNode("//item[@id='" + elemId + "']");
            // An item that exists but has empty text counts as missing, so defaultVal is returned.
            if (elem == null || elem.InnerText == "") return defaultVal;
            return elem.InnerText.ToString();
        }

        [Obsolete("Use MainProperties.GSetting")]
        public static bool GetParamO(string elemId, bool defaultVal)
        {
            XmlElement elem = (XmlElement)_settingsXml.SelectSingleNode("//item[@id='" + elemId + "']");
            if (elem == null) return defaultVal;
            try
            {
                // Boolean.Parse accepts only true or false, in any case, so text such as "1" or
                // "yes" throws and falls back to defaultVal.
                return Boolean.Parse(elem.InnerText);
            }
            catch
            {
                return defaultVal;
            }
        }
    }

    /// <summary>
    /// Store settings locally
    /// </summary>
    public class SettingsStore
    {
        private static string confDir = string.Empty;
        public static string StartupDir
        {
            set
            {
                // Trailing separators are removed before "conf" is appended, so "C:\app\" and
                // "C:\app" both give "C:\app\conf".
                confDir = value.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + "conf";
            }
        }
        private static string _settingsFileName = "settings.xml";
        private static string _settingsFilePath = string.Empty;

        /// <summary>
        /// Load settings from settings.xml file
        /// ... confDir : where settings.xml is placed
        /// ... defaultSettings : content written when settings.xml does not exist
        /// </summary>
        /// <param name="defaultSettings"></param>
        /// <returns></returns>
        public static Stream Load(string defaultSettings)
        {
            DefaultSettings = defaultSettings;
            
            if (confDir.Equals(string.Empty))
            {
                // When BaseDirectory ends with a separator, GetDirectoryName yields the base
                // folder itself, so "C:\app\" gives "C:\app".
                confDir = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
                confDir.TrimEnd(Path.DirectorySeparatorChar);
                confDir = confDir + Path.DirectorySeparatorChar + "conf";
            }
            // Store writes to this path, so it always targets the file chosen by the most recent
            // Load.
            _settingsFilePath = confDir + Path.DirectorySeparatorChar + _settingsFileName;

            // The caller owns the returned open stream and must close it; while it is open, Store
            // cannot reopen the file for writing.
            return ReadStream();
        }

        private static Stream ReadStream()
        {
            if (!Directory.Exists(confDir))
            {
                Directory.CreateDirectory(confDir);
            }
            Stream stream;
            if (File.Exists(_settingsFilePath))
            {
                stream = new FileStream(_settingsFilePath, FileMode.Open);
            }
            else
            {
                // After the defaults are written, the stream is closed and the file reopened, so
                // the caller reads it from the start.
                stream = new FileStream(_settingsFilePath, FileMode.CreateNew);
                byte[] innerStrb = Encoding.UTF8.GetBytes(DefaultSettings);
                stream.Write(innerStrb, 0, innerStrb.Length);
                stream.Close();
                stream = new FileStream(_settingsFilePath, FileMode.Open);
            }
            return stream;
        }

        private static string DefaultSettings;

        public static void Store(string settings)
        {
            // Create truncates any existing file, so the given text replaces the old content
            // completely.
            FileStream stream = new FileStream(_settingsFilePath, FileMode.Create);
            byte[] innerStrb = Encoding.UTF8.GetBytes(settings);
            stream.Write(innerStrb, 0, innerStrb.Length);
            stream.Close();
        }
    }
}
