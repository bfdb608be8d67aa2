/*
 * Holds a provider's customer, username and password, plus one timestamp for driver card data, for
 * both XmlSerializer and DataContractSerializer. The three string constants name a setting, an
 * update-settings entry and a section. Like every const, they stay out of serialized output. Every
 * setter stores the value and then raises OnPropertyChanged.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingAstrata")]
    [DataContract]
    public class SettingAstrata : SettingsBase
    {
        public const string SettingName = "netboxparam_astrataSetting";
        public const string UpdateSettingsName = "netboxparam_astrataUpdateSettings";
        public const string SectionName = "Global_AstrataService";

        string _customer;
        string _username;
        string _password;
        /// <summary>
        /// This is the only timestamp in the class. It is tied to driver card data rather than
        /// being a general last download time.
        /// </summary>
        DateTime? _lastDownloadedDatetimeDriverCardData;

        /// <summary>
        /// The 30-minute interval and disabled state apply only when a constructor runs. A
        /// data-contract load skips it and keeps whatever the data holds, or the defaults of the
        /// types.
        /// </summary>
        public SettingAstrata()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
        }

        [XmlElement("Customer")]
        [DataMember]
        public string Customer
        {
            get
            {
                return _customer;
            }
            set
            {
                _customer = value;
                OnPropertyChanged("Customer");
            }
        }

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

        [XmlElement("LastDownloadedDatetimeDriverCardData")]
        [DataMember]
        public DateTime? LastDownloadedDatetimeDriverCardData
        {
            get
            {
                return _lastDownloadedDatetimeDriverCardData;
            }
            set
            {
                _lastDownloadedDatetimeDriverCardData = value;
                OnPropertyChanged("LastDownloadedDatetimeDriverCardData");
            }
        }
    }
}
