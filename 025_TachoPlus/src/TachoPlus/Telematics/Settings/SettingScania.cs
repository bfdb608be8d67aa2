/*
 * Holds credentials, a base address, a nullable last-download timestamp and a request delay in
 * hours for one provider. The setters follow the same pattern of storing the field and then
 * calling OnPropertyChanged. CurrentProcessEndDatetime differs: it has no backing field, no
 * notification and no DataMember mark. Only XmlSerializer's default handling of public properties
 * would include it.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingScania")]
    [DataContract]
    public class SettingScania : SettingsBase
    {
        public const string SettingName = "netboxparam_scaniaSetting";
        public const string UpdateSettingsName = "netboxparam_scaniaUpdateSettings";
        public const string SectionName = "Global_ScaniaService";
        /// <summary>
        /// Private, so callers cannot read this default of 4 hours; the constructor applies it
        /// through the RequestDelayHours setter.
        /// </summary>
        private const int DefaultRequestDelayHours = 4;

        private string _username;
        private string _password;
        private DateTime? _lastDownloadedDatetime;
        /// <summary>
        /// Stored as a short, which caps the delay at 32767.
        /// </summary>
        private short _requestDelayHours;
        /// <summary>
        /// Has no initializer, so BaseUrl stays null until it is loaded or set.
        /// </summary>
        private string _baseUrl;

        public SettingScania()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
            // Going through the setter means OnPropertyChanged is already called while the object
            // is being built.
            RequestDelayHours = DefaultRequestDelayHours;
        }

        [XmlElement("Username")]
        [DataMember]
        public string Username
        {
            get { return _username; }
            set
            {
                _username = value;
                OnPropertyChanged(nameof(Username));
            }
        }

        [XmlElement("Password")]
        [DataMember]
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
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

        /// <summary>
        /// The address of the tachograph file service (the generated client's own default is not in the repository).
        /// </summary>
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
