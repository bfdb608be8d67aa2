/*
 * Holds one provider account's username, password and last download time, on top of the interval
 * and enable flag from SettingsBase. Each setter stores the value and then calls OnPropertyChanged
 * with its own property name, and every XML element name matches its property.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingAma")]
    [DataContract]
    public class SettingAma : SettingsBase
    {
        /// <summary>
        /// 3 here, against 1 and 12 in sibling settings classes. As a const, it cannot be
        /// overridden by stored settings.
        /// </summary>
        public const int DefaultMonthsBack = 3;

        public SettingAma()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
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

        /// <summary>
        /// Nullable, so it stays null until something assigns or loads it.
        /// </summary>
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
    }
}
