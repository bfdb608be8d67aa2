/*
 * Holds a provider's client id and secret, with separate last download times for its main data and
 * for vehicles. The base address and token path are constants, so they are fixed at compile time.
 * TokenPath starts with a slash and BaseUrl has none at its end. Each setter stores the value and
 * then calls OnPropertyChanged.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingOmniplus")]
    [DataContract]
    public class SettingOmniplus : SettingsBase
    {
        public const int DefaultMonthsBack = 3;
        /// <summary>
        /// These are the names of a setting, an update-settings entry and a section. All are const
        /// and never serialized.
        /// </summary>
        public const string SettingName = "netboxparam_omniplusSetting";
        public const string UpdateSettingsName = "netboxparam_omniplusUpdateSettings";
        public const string SectionName = "Global_OmniplusService";
        public const string BaseUrl = "https://omniplus-on.com";
        public const string TokenPath = "/oauth/token";

        public SettingOmniplus()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
        }

        /// <summary>
        /// Null until set or loaded, because nothing assigns a default.
        /// </summary>
        string _clientId;

        [XmlElement("ClientId")]
        [DataMember]
        public string ClientId
        {
            get
            {
                return _clientId;
            }
            set
            {
                _clientId = value;
                OnPropertyChanged("ClientId");
            }
        }

        string _clientSecret;

        [XmlElement("ClientSecret")]
        [DataMember]
        public string ClientSecret
        {
            get
            {
                return _clientSecret;
            }
            set
            {
                _clientSecret = value;
                OnPropertyChanged("ClientSecret");
            }
        }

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

        /// <summary>
        /// Kept apart from LastDownloadedDatetime, so vehicle downloads track their own point in
        /// time. Both start as null.
        /// </summary>
        DateTime? _lastDownloadedDatetimeVehicles;

        [XmlElement("LastDownloadedDatetimeVehicles")]
        [DataMember]
        public DateTime? LastDownloadedDatetimeVehicles
        {
            get
            {
                return _lastDownloadedDatetimeVehicles;
            }
            set
            {
                _lastDownloadedDatetimeVehicles = value;
                OnPropertyChanged("LastDownloadedDatetimeVehicles");
            }
        }
    }
}
