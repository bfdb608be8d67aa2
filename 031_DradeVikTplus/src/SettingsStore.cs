using System;
using System.IO;

namespace DradeVik.Tplus
{
  /// <summary>
  /// Manages the settings file. This object is responsible of check settings existence. If don't
  /// suply it using the default settings string value and settings by default is avalible.
  /// </summary>
  public class SettingsStore
  {
    private static string confDir = string.Empty;
    private static string _settingsFileName = "settings.xml";
    private static string _settingsFilePath = string.Empty;
    private static string DefaultSettings;

    public static string StartupDir
    {
      set
      {
        // Setting StartupDir before Load skips the automatic folder lookup; the settings live in
        // <dir>\conf.
        confDir = value.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + "conf";
      }
    }

    /// <summary>
    /// Returns an stream for the settings file path...
    /// </summary>
    /// <returns>Settings file stream</returns>
    public static Stream Load(string defaultSettings)
    {
      DefaultSettings = defaultSettings;
      // With no StartupDir, the folder defaults to "conf" beside the application base directory.
      if(confDir.Equals(string.Empty))
      {//Auto configuration
        // BaseDirectory normally ends with a separator, so GetDirectoryName returns the base
        // folder itself.
        confDir = Path.GetDirectoryName(System.AppDomain.CurrentDomain.BaseDirectory);
        // TrimEnd returns a new string, so this line does not change confDir.
        confDir.TrimEnd(Path.DirectorySeparatorChar);
        confDir += Path.DirectorySeparatorChar + "conf";
      }
      
      // Set the path settings
      _settingsFilePath=confDir + Path.DirectorySeparatorChar + _settingsFileName;
      return ReadStream();
    }

    /// <summary>
    /// Try to read a stream from a path and create it
    /// if invalid or not found with the default settings.
    /// </summary>
    /// <returns>Input stream for the indicated path</returns>
    private static Stream ReadStream()
    {
      Stream retValue;

      // Create the configuration directory if missing
      if (!Directory.Exists(confDir))
        Directory.CreateDirectory(confDir);

      // The caller owns the returned stream and must close it. The file stays locked while the
      // stream is open.
      if (File.Exists(_settingsFilePath))
        retValue = new FileStream(_settingsFilePath, FileMode.Open);
      else
      {
        // Create a new file with default settings
        retValue = new FileStream(_settingsFilePath, FileMode.CreateNew);
        // The defaults are written only when the file is missing. An existing but invalid file is
        // returned as is.
        byte[] data = System.Text.Encoding.UTF8.GetBytes(DefaultSettings);
        retValue.Write(data, 0, data.Length);
        retValue.Close();

        // Now opens the file created
        retValue = new FileStream(_settingsFilePath, FileMode.Open);
      }
      
      return retValue;
    }

    public static void Store(string settings)
    {
      // FileMode.Create truncates the file. Load must have run first so that _settingsFilePath is
      // set.
      FileStream file= new FileStream(_settingsFilePath, FileMode.Create);
      byte[] data=System.Text.Encoding.UTF8.GetBytes(settings);
      file.Write(data, 0, data.Length);
      file.Close();
    }
  }
}
