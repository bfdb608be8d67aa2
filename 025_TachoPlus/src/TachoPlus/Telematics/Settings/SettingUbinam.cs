/*
 * Holds the login, service address and download progress for one Ubinam connection; each setter
 * stores its value, then raises PropertyChanged under the property's own name, which the XML
 * elements and data contract members also use.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    /// <summary>
    /// Settings for the Ubinam exporter; progress is tracked by the file index the exporter
    /// returns, null until a download records one (the exporter then lists from the start).
    /// </summary>
    [Serializable]
    [XmlRoot("SettingUbinam")]
    [DataContract]
    public class SettingUbinam : SettingsBase
    {
        private string _username;
        private string _password;
        private long? _lastDownloadedIx;
        /// <summary>
        /// XmlSerializer runs field initializers and the constructor before it reads elements, so
        /// this address stays unless the file has a BaseUrl element; DataContractSerializer runs
        /// neither, so a missing member leaves it null.
        /// </summary>
        private string _baseUrl = "https://tl.ubinam.eu/tracking_live_exporter/rest/v3/";

        /// <summary>
        /// These defaults hold for any element a loaded XML file lacks.
        /// </summary>
        public SettingUbinam()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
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

        /// <summary>
        /// Being nullable, an index of 0 stays a real value, distinct from null (nothing recorded
        /// yet).
        /// </summary>
        [XmlElement("LastDownloadedIx")]
        [DataMember]
        public long? LastDownloadedIx
        {
            get { return _lastDownloadedIx; }
            set
            {
                _lastDownloadedIx = value;
                OnPropertyChanged(nameof(LastDownloadedIx));
            }
        }
    }
}
