/*
 * Holds an address, a login pair and a numeric download position for one provider. Each is a
 * property whose setter stores the value and calls OnPropertyChanged with the property's name.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    /// <summary>
    /// Settings for the LordeLor provider; progress is tracked by an index rather than a timestamp.
    /// </summary>
    [Serializable]
    [XmlRoot("SettingsLordeLor")]
    [DataContract]
    public class SettingLordeLor : SettingsBase
    {
        /// <summary>
        /// The default address comes from the field initializer and is replaced whenever a stored
        /// BaseUrl is loaded.
        /// </summary>
        private string _baseUrl = "https://lostnfound.com/";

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
        /// Starts at 0 until it is loaded or set; being a long, it can count past the int range.
        /// </summary>
        private long _lastDownloadedIx;

        private string _password;
        private string _username;

        public SettingLordeLor()
        {
            // Going through the setters gives empty strings instead of null, and OnPropertyChanged
            // is called for each of them during construction.
            Username = string.Empty;
            Password = string.Empty;
            IntervalMinutes = 30;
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

        [XmlElement("LastDownloadedIx")]
        [DataMember]
        public long LastDownloadedIx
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
