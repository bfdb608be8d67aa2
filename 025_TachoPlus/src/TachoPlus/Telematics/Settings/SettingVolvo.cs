using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    /// <summary>
    /// Settings for the Volvo provider (same tachograph file API as Renault): basic-auth
    /// credentials, the content filter and file name type sent with each request, and the time of
    /// the last received file.
    /// </summary>
    [Serializable]
    [XmlRoot("SettingVolvo")]
    [DataContract]
    public class SettingVolvo : SettingsBase
    {
        private string _username;
        private string _password;
        private DateTime? _lastDownloadedDatetime;
        private List<string> _contentFilter;
        private string _fileNameType;
        private string _baseUrl;

        public SettingVolvo()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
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

        [XmlElement("ContentFilter")]
        [DataMember]
        public List<string> ContentFilter
        {
            get { return _contentFilter; }
            set
            {
                _contentFilter = value;
                OnPropertyChanged(nameof(ContentFilter));
            }
        }

        [XmlElement("FileNameType")]
        [DataMember]
        public string FileNameType
        {
            get { return _fileNameType; }
            set
            {
                _fileNameType = value;
                OnPropertyChanged(nameof(FileNameType));
            }
        }
    }
}
