/*
 * Keeps the application's settings as one UTF-8 file, settings.xml, in a "conf" directory. That
 * directory is set through StartupDir, or otherwise derived from the application base directory.
 * Load fixes the file path and returns an open stream, creating the directory and seeding the file
 * from the supplied defaults when needed. Store overwrites the file at the path Load fixed, so
 * Load must run first.
 */
using System;
using System.Text;

namespace DradeVik.Tplus
{
    public class SettingsStore
    {
        static string confDir = String.Empty;
        private static string _settingsFileName = "settings.xml";
        private static string _settingsFilePath = String.Empty;
        private static string DefaultSettings;

        public static string StartupDir { set { 
            // Trailing separators are trimmed before "conf" is appended, so "C:\app\" and "C:\app"
            // both give "C:\app\conf".
            confDir = value.TrimEnd(System.IO.Path.DirectorySeparatorChar); 
            confDir = confDir + System.IO.Path.DirectorySeparatorChar + "conf"; 
        }}

        public static System.IO.Stream Load(string defaultSettings) {
            DefaultSettings = defaultSettings;
            if (confDir.Equals(String.Empty)) {
                // For a base directory "C:\app\", GetDirectoryName returns "C:\app", so the result
                // is "C:\app\conf".
                confDir = System.IO.Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
                confDir.TrimEnd(System.IO.Path.DirectorySeparatorChar);
                confDir = confDir + System.IO.Path.DirectorySeparatorChar + "conf";
            }
            _settingsFilePath = confDir + System.IO.Path.DirectorySeparatorChar + _settingsFileName;
           return ReadStream();
        }
        
        /// <summary>
        /// The caller owns the returned stream and must close it.
        /// </summary>
        private static System.IO.Stream ReadStream()
        {
            if (!System.IO.Directory.Exists(confDir))
            {
                System.IO.Directory.CreateDirectory(confDir);
            }
            System.IO.Stream st; 
            if (System.IO.File.Exists(_settingsFilePath))
            {
                st = new System.IO.FileStream(_settingsFilePath, System.IO.FileMode.Open);
             }
            else
            {
                st = new System.IO.FileStream(_settingsFilePath, System.IO.FileMode.CreateNew);
                byte[] dbBytes = Encoding.UTF8.GetBytes(DefaultSettings);
                st.Write(dbBytes, 0, dbBytes.Length);
                st.Close();
                // The writing stream is closed and the file is reopened, so the caller gets a
                // stream at offset zero over the new defaults.
                st = new System.IO.FileStream(_settingsFilePath, System.IO.FileMode.Open);
            }
            return st;
        }

        public static void Store(string settings)
        {
                       
            // FileMode.Create truncates any existing file, so the whole file is replaced, never
            // merged.
            System.IO.FileStream dbContentsFS = new System.IO.FileStream(_settingsFilePath, System.IO.FileMode.Create);
            byte[] dbBytes = Encoding.UTF8.GetBytes(settings);
            dbContentsFS.Write(dbBytes, 0, dbBytes.Length);
            dbContentsFS.Close();
        }
    }
}
