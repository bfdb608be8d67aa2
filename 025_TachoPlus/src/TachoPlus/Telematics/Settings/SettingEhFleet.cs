/*
 * Holds a fleet web service account: username, password, device id, service address, an integer
 * last downloaded index and a day count for failed item expiry. Unlike most sibling settings, it
 * tracks progress with an int index rather than a timestamp. Its constructor leaves IsEnabled at
 * whatever SettingsBase gives. Each setter stores the value and then calls OnPropertyChanged.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    /// <summary>
    /// The XML root name differs from the class name. Stored files carry this root, so changing it
    /// would stop XmlSerializer from reading them.
    /// </summary>
    [Serializable]
    [XmlRoot("SettingEhFleetFuhrPark")]
    [DataContract]
    public class SettingEhFleet : SettingsBase
    {
        /// <summary>
        /// 300 days. Being private, it only seeds DayUntilFailedItemExpiration in the constructor,
        /// and other code reads the property instead.
        /// </summary>
        const int DefaultDayUntilFailedItemExpiration = 300; //days

        public SettingEhFleet()
        {
            IntervalMinutes = 30;
            DayUntilFailedItemExpiration = DefaultDayUntilFailedItemExpiration;
        }

        string _password;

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

        string _username;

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

        string _deviceId;

        [XmlElement("DeviceId")]
        [DataMember]
        public string DeviceId
        {
            get
            {
                return _deviceId;
            }
            set
            {
                _deviceId = value;
                OnPropertyChanged("DeviceId");
            }
        }

        /// <summary>
        /// Starts at 0, the int default, and is changed only through its setter or by loading.
        /// </summary>
        int _lastDownloadedIx;

        [XmlElement("LastDownloadedIx")]
        [DataMember]
        public int LastDownloadedIx
        {
            get
            {
                return _lastDownloadedIx;
            }
            set
            {
                _lastDownloadedIx = value;
                OnPropertyChanged("LastDownloadedIx");
            }
        }

        int _dayUntilFailedItemExpiration;
        [XmlElement("DayUntilFailedItemExpiration")]
        [DataMember]
        public int DayUntilFailedItemExpiration
        {
            get
            {
                return _dayUntilFailedItemExpiration;
            }
            set
            {
                _dayUntilFailedItemExpiration = value;
                OnPropertyChanged("DayUntilFailedItemExpiration");
            }
        }

        /// <summary>
        /// Has no default, so it stays null until set or loaded.
        /// </summary>
        string _serviceUrl;
        [XmlElement("ServiceUrl")]
        [DataMember]
        public string ServiceUrl
        {
            get
            {
                return _serviceUrl;
            }
            set
            {
                _serviceUrl = value;
                OnPropertyChanged("ServiceUrl");
            }
        }
    }
}
