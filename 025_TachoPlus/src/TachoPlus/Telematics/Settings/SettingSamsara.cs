/*
 * Holds an API token, a base address, a nullable last-download timestamp and a request delay in
 * hours for one provider. The four stored properties notify through OnPropertyChanged.
 * CurrentProcessEndDatetime is a plain auto-property with no notification and no DataMember mark,
 * so a data contract serializer leaves it out. XmlSerializer still writes it as a public
 * read/write property.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingSamsara")]
    [DataContract]
    public class SettingSamsara : SettingsBase
    {
        public const string SettingName = "netboxparam_samsaraSetting";
        public const string UpdateSettingsName = "netboxparam_samsaraUpdateSettings";
        public const string SectionName = "Global_SamsaraService";
        /// <summary>
        /// RequestDelayHours starts at the literal 4 in the constructor. That equals
        /// DefaultRequestDelayHours, but changing this constant alone would not change the start
        /// value.
        /// </summary>
        public const int DefaultMonthsBack = 3;
        public const int DefaultRequestDelayHours = 4;

        private string _apiToken;
        private DateTime? _lastDownloadedDatetime;
        /// <summary>
        /// Stored as a short, so the delay can go no higher than 32767 hours.
        /// </summary>
        private short _requestDelayHours;
        /// <summary>
        /// The default address comes from the field initializer and is replaced when a stored
        /// BaseUrl is loaded.
        /// </summary>
        private string _baseUrl = "https://api.eu.samsara.com/";

        public SettingSamsara()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
            RequestDelayHours = 4;
        }

        [XmlElement("BaseUrl")]
        [DataMember]
        public string BaseUrl
        {
            get { return _baseUrl; }
            set
            {
                _baseUrl = value;
                OnPropertyChanged(nameof(BaseUrl));
            }
        }

        [XmlElement("ApiToken")]
        [DataMember]
        public string ApiToken
        {
            get { return _apiToken; }
            set
            {
                _apiToken = value;
                OnPropertyChanged(nameof(ApiToken));
            }
        }

        [XmlElement("LastDownloadedDatetime")]
        [DataMember]
        public DateTime? LastDownloadedDatetime
        {
            get { return _lastDownloadedDatetime; }
            set
            {
                _lastDownloadedDatetime = value;
                OnPropertyChanged(nameof(LastDownloadedDatetime));
            }
        }

        [XmlElement("RequestDelayHours")]
        [DataMember]
        public short RequestDelayHours
        {
            get { return _requestDelayHours; }
            set
            {
                _requestDelayHours = value;
                OnPropertyChanged(nameof(RequestDelayHours));
            }
        }

        public DateTime? CurrentProcessEndDatetime { get; set; }
    }
}
