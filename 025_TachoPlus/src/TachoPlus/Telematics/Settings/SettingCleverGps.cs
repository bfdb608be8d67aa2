/*
 * Holds settings for a provider reached with an API token: base address, token, last download time
 * and a request delay in hours. The constructor sets a 30-minute interval, disabled state and a
 * 4-hour delay. CurrentProcessEndDatetime is the one property that does not follow the
 * notify-on-set pattern.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingCleverGps")]
    [DataContract]
    public class SettingCleverGps : SettingsBase
    {
        public const int DefaultMonthsBack = 12;
        public const int DefaultRequestDelayHours = 4;
        public SettingCleverGps()
        {
            IntervalMinutes = 30;
            IsEnabled = false;

            // The int constant 4 fits the short property because a constant expression within
            // short's range converts implicitly. Going through the setter raises OnPropertyChanged
            // during construction.
            RequestDelayHours = DefaultRequestDelayHours;
        }

        string _baseUrl = "https://api.clevergps.de";

        [XmlElement("BaseUrl")]
        [DataMember]
        public string BaseUrl
        {
            get { return _baseUrl; }
            set
            {
                _baseUrl = value;
                OnPropertyChanged("BaseUrl");
            }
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
        /// A short, so values above 32767 hours cannot be stored.
        /// </summary>
        short _requestDelayHours;

        [XmlElement("RequestDelayHours")]
        [DataMember]
        public short RequestDelayHours
        {
            get
            {
                return _requestDelayHours;
            }
            set
            {
                _requestDelayHours = value;
                OnPropertyChanged("RequestDelayHours");
            }
        }

        /// <summary>
        /// Without DataMember it is left out of the data contract. XmlSerializer still writes it,
        /// because it is a public read-write property without XmlIgnore. Setting it raises no
        /// notification.
        /// </summary>
        public DateTime? CurrentProcessEndDatetime { get; set; }
    }
}
