/*
 * Keeps every connection's settings in one list and saves or loads that list as XML at a path
 * given once in the constructor. SettingsBase carries the fields shared by all connection types
 * and names each derived type with XmlInclude, which lets the list hold any mix of them. The
 * expected order is: construct, call LoadFromDisk, change entries, then call SaveToDisk. Because
 * the path is static, the most recently constructed SettingsTelematic decides which file every
 * instance reads and writes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics
{
    [XmlInclude(typeof(List<SettingsBase>))]
    [Serializable]
    [XmlRoot("SettingsTelematic")]    
    public class SettingsTelematic
    {
		[XmlElement("SettingTelematics")]
		public List<SettingsBase> SettingTelematics;

        #region SaveMethods
        public SettingsTelematic(FileInfo settingPath)
        {
            SettingTelematics = new List<SettingsBase>();
            SettingsPath = settingPath;
        }

        private static FileInfo SettingsPath { get; set; }

        /// <summary>
        /// Serializes only the list, not this wrapper, so the root element is the list's default
        /// one. Each entry is written as a base element with an xsi:type naming its actual class.
        /// StreamWriter creates or overwrites the file, and failures such as a missing directory
        /// are not caught here, so they reach the caller.
        /// </summary>
        public void SaveToDisk()
        {
            var writer = new XmlSerializer(typeof(List<SettingsBase>));
            using (TextWriter streamWriter = new StreamWriter(SettingsPath.FullName))
            {
                writer.Serialize(streamWriter, SettingTelematics);
            }
        }

		/// <summary>
		/// A missing file or directory is caught and ignored, which leaves SettingTelematics as it
		/// was (an empty list for a fresh instance). Other failures, such as unreadable XML or an
		/// unknown type, reach the caller.
		/// On success the loaded list replaces the old one.
		/// </summary>
		public void LoadFromDisk()
		{
			var reader = new XmlSerializer(typeof(List<SettingsBase>));
			try
			{
				using (TextReader streamReader = new StreamReader(SettingsPath.FullName))
				{
					var fromDisk = reader.Deserialize(streamReader);
			        SettingTelematics = (List<SettingsBase>)fromDisk;
				}
			}
			catch (FileNotFoundException)
			{
			}
			catch (DirectoryNotFoundException)
			{
			}
		}
        #endregion
    }

    /// <summary>
    /// Every derived settings type must be named here. Otherwise XmlSerializer throws when it meets
    /// that type in the list, on save or on load.
    /// </summary>
    [DataContract]
    [XmlInclude(typeof(SettingModulon))]
    [XmlInclude(typeof(Settings.SettingEhFleet))]
    [XmlInclude(typeof(SettingFleetboard))]
    [XmlInclude(typeof(Settings.SettingOmniplus))]
    [XmlInclude(typeof(Settings.SettingScania))]
    [XmlInclude(typeof(Settings.SettingSpedion))]
    [XmlInclude(typeof(SettingRIO))]
    [XmlInclude(typeof(SettingFtp))]
    [XmlInclude(typeof(Settings.SettingAstrata))]
    [XmlInclude(typeof(Settings.SettingVolvo))]
    [XmlInclude(typeof(Settings.SettingRenault))]
    [XmlInclude(typeof(Settings.SettingTachoShare))]
    [XmlInclude(typeof(SettingLordeLor))]
    [XmlInclude(typeof(Settings.SettingSamsara))]
    [XmlInclude(typeof(Settings.SettingUbinam))]
    [XmlInclude(typeof(Settings.SettingCleverGps))]
    [Serializable]
    public class SettingsBase : INotifyPropertyChanged
    {
        public const int DefaultIntervalInMinutes = 30;
        #region Fields

        private int _intervalMinutes;
        private int _defaultDriverGroupId;
        private int _defaultVehicleGroupId;
        private string _proxyHost = "";
        private int _proxyPort;
        private string _proxyUserName = "";
        private string _proxyPassword = "";
        private string _name;
        private bool _isEnabled;

        #endregion

        /// <summary>
        /// Runs before every derived constructor, so a subclass that sets IsEnabled or
        /// IntervalMinutes in its own constructor overrides these values. IntervalMinutes stays 0
        /// unless a subclass sets it. Events raised here reach no handler, because none can be
        /// attached yet.
        /// </summary>
        public SettingsBase()
        {
            Name = "";
            IsEnabled = true;
        }

        #region Properties

        [XmlElement("Name")]
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        [XmlElement("IsEnabled")]
        [DataMember]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        [XmlElement("IntervalMinutes")]
        [DataMember]
        public int IntervalMinutes
        {
            get { return _intervalMinutes; }
            set
            {
                _intervalMinutes = value;
                OnPropertyChanged("IntervalMinutes");
            }
        }

        [XmlElement("DefaultDriverGroupId")]
        [DataMember]
        public int DefaultDriverGroupId
        {
            get { return _defaultDriverGroupId; }
            set
            {
                _defaultDriverGroupId = value;
                OnPropertyChanged("DefaultDriverGroupId");
            }
        }

        [XmlElement("DefaultVehicleGroupId")]
        [DataMember]
        public int DefaultVehicleGroupId
        {
            get { return _defaultVehicleGroupId; }
            set
            {
                _defaultVehicleGroupId = value;
                OnPropertyChanged("DefaultVehicleGroupId");
            }
        }

        [XmlElement("ProxyHost")]
        [DataMember]
        public string ProxyHost
        {
            get { return _proxyHost; }
            set
            {
                _proxyHost = value;
                OnPropertyChanged("ProxyHost");
            }
        }

        [XmlElement("ProxyPort")]
        [DataMember]
        public int ProxyPort
        {
            get { return _proxyPort; }
            set
            {
                _proxyPort = value;
                OnPropertyChanged("ProxyPort");
            }
        }

        [XmlElement("ProxyUserName")]
        [DataMember]
        public string ProxyUserName
        {
            get { return _proxyUserName; }
            set
            {
                _proxyUserName = value;
                OnPropertyChanged("ProxyUserName");
            }
        }

        [XmlElement("ProxyPassword")]
        [DataMember]
        public string ProxyPassword
        {
            get { return _proxyPassword; }
            set
            {
                _proxyPassword = value;
                OnPropertyChanged("ProxyPassword");
            }
        }

        /// <summary>
        /// XmlSerializer ignores this property and it is not a data member, so it exists only at
        /// runtime and is null after every load.
        /// </summary>
        [XmlIgnore]
        public DateTime? NextExecution { get; set; } = null;

        #endregion

        /// <summary>
        /// The attribute targets the compiler-generated delegate field, so binary serialization
        /// skips the subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
