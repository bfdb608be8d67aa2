/*
 * Holds settings for a provider reached with an API token. It keeps separate last download times
 * for driver data and vehicle data, so each can be updated without touching the other. Each setter
 * stores the value and then calls OnPropertyChanged.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    /// <summary>
    /// The XML root element name differs from the class name. Stored files depend on that root, so
    /// changing it would stop them from loading.
    /// </summary>
    [Serializable]
    [XmlRoot("SettingSamsara")]
    [DataContract]
    public class SettingMobileObjects : SettingsBase
    {
        /// <summary>
        /// 3 here. As a const, it cannot be changed through stored settings.
        /// </summary>
        public const int DefaultMonthsBack = 3;

        public SettingMobileObjects()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
        }

        string _apiToken;

        [XmlElement("ApiToken")]
        [DataMember]
        public string ApiToken
        {
            get
            {
                return _apiToken;
            }
            set
            {
                _apiToken = value;
                OnPropertyChanged("ApiToken");
            }
        }

        /// <summary>
        /// Null until set or loaded. The vehicle timestamp below works the same way on its own.
        /// </summary>
        DateTime? _lastDownloadedDriverDatetime;

        [XmlElement("LastDownloadedDriverDatetime")]
        [DataMember]
        public DateTime? LastDownloadedDriverDatetime
        {
            get
            {
                return _lastDownloadedDriverDatetime;
            }
            set
            {
                _lastDownloadedDriverDatetime = value;
                OnPropertyChanged("LastDownloadedDriverDatetime");
            }
        }

        DateTime? _lastDownloadedVehicleDatetime;

        [XmlElement("LastDownloadedVehicleDatetime")]
        [DataMember]
        public DateTime? LastDownloadedVehicleDatetime
        {
            get
            {
                return _lastDownloadedVehicleDatetime;
            }
            set
            {
                _lastDownloadedVehicleDatetime = value;
                OnPropertyChanged("LastDownloadedVehicleDatetime");
            }
        }
    }
}
