/*
 * Keeps a list of provider settings objects and writes it to or reads it from one XML file. The
 * constructor records the path, SaveToDisk writes the list, and LoadFromDisk replaces the list
 * with the file's contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingsTelematic")]
    [XmlInclude(typeof(List<SettingsBase>))]
    public class SettingsTelematic
    {
        [XmlElement("SettingTelematics")]
        public List<SettingsBase> SettingTelematics;

        public SettingsTelematic(FileInfo settingPath)
        {
            SettingTelematics = new List<SettingsBase>();
            SettingsPath = settingPath;
        }

        /// <summary>
        /// This property is static, so all instances share one path. The most recently constructed
        /// instance decides which file every instance saves to and loads from.
        /// </summary>
        private static FileInfo SettingsPath { get; set; }

        public void SaveToDisk()
        {
            // The serializer is built for the list, not this class, so the file's root element
            // takes the list's default name rather than this class's XmlRoot.
            var xs = new XmlSerializer(typeof(List<SettingsBase>));
            string xmlOut;
            using (var textWriter = new StringWriter())
            {
                // Serializing to a string first means a serialization error is thrown before the
                // file is touched, so the old file stays intact.
                xs.Serialize(textWriter, SettingTelematics);
                xmlOut = textWriter.ToString();
            }

            File.WriteAllText(SettingsPath.FullName, xmlOut);
        }

        public void LoadFromDisk()
        {
            // A missing file or directory is swallowed and the current list is kept unchanged.
            // Other failures, such as unreadable XML, reach the caller.
            var xs = new XmlSerializer(typeof(List<SettingsBase>));
            try
            {
                using (TextReader textReader = new StreamReader(SettingsPath.FullName))
                {
                    var obj = xs.Deserialize(textReader);
                    SettingTelematics = (List<SettingsBase>)obj;
                }
            }
            catch (FileNotFoundException)
            {
                // just dismiss
            }
            catch (DirectoryNotFoundException)
            {
            }
        }
    }
}
