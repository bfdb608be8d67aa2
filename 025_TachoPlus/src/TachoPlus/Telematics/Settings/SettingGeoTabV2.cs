/*
 * Holds settings for login-based access to a provider server: username, password, server name,
 * database name, a stored session id and the last download time. The constructor points Server at
 * DefaultServer. SessionId is the only plain auto-property, and every other setter stores the
 * value and then calls OnPropertyChanged.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingGeoTabV2")]
    [DataContract]
    public class SettingGeoTabV2 : SettingsBase
    {
        /// <summary>
        /// Compile-time constants. They are not serialized, so stored settings cannot change them.
        /// </summary>
        public const int MaxPeriodRequestInDays = 31;
        public const string DefaultServer = "my.geotab.com";

        public SettingGeoTabV2()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
            // Applies only when a constructor runs. A data-contract load skips the constructor and
            // leaves Server null unless the data has it, while XmlSerializer keeps this default if
            // the element is missing.
            Server = DefaultServer;
        }

        /// <summary>
        /// Setting it raises no OnPropertyChanged. Both serializers still write it, so a stored
        /// session id travels with the other settings.
        /// </summary>
        [XmlElement("SessionId")]
        [DataMember]
        public string SessionId { get; set; }

        string _username;

        [XmlElement("Username")]
        [DataMember]
        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
                OnPropertyChanged("Username");
            }
        }

        string _password;

        [XmlElement("Password")]
        [DataMember]
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        string _server;

        [XmlElement("Server")]
        [DataMember]
        public string Server
        {
            get
            {
                return _server;
            }
            set
            {
                _server = value;
                OnPropertyChanged("Server");
            }
        }

        /// <summary>
        /// No default, so it stays null until set or loaded.
        /// </summary>
        string _database;

        [XmlElement("Database")]
        [DataMember]
        public string Database
        {
            get
            {
                return _database;
            }
            set
            {
                _database = value;
                OnPropertyChanged("Database");
            }
        }

        /// <summary>
        /// Nullable, and null until a value is assigned or loaded.
        /// </summary>
        DateTime? _lastDownloadedDatetime;

        [XmlElement("LastDownloadedDatetime")]
        [DataMember]
        public DateTime? LastDownloadedDatetime
        {
            get
            {
                return _lastDownloadedDatetime;
            }
            set
            {
                _lastDownloadedDatetime = value;
                OnPropertyChanged("LastDownloadedDatetime");
            }
        }
    }
}
