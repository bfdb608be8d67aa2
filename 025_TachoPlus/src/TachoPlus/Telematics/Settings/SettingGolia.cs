/*
 * Holds a provider account's username and password, plus the start of the last requested period.
 * Each setter stores the value and then calls OnPropertyChanged, and the constructor sets a
 * 30-minute interval and disabled state.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingGolia")]
    [DataContract]
    public class SettingGolia : SettingsBase
    {
        /// <summary>
        /// 30 here, against 31 in two sibling classes. As consts, both values are fixed at compile
        /// time and are not part of stored settings.
        /// </summary>
        public const int MaxPeriodRequestInDays = 30;
        public const int RequestCompanyListEveryHour = 24;
        public SettingGolia()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
        }

        string _username;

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

        string _password;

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
        /// Records a period start rather than a download time. It stays null until first set.
        /// </summary>
        DateTime? _lastPeriodStartDatetime;

        [XmlElement("LastPeriodStartDatetime")]
        [DataMember]
        public DateTime? LastPeriodStartDatetime
        {
            get { return _lastPeriodStartDatetime; }
            set
            {
                _lastPeriodStartDatetime = value;
                OnPropertyChanged("LastPeriodStartDatetime");
            }
        }
    }
}
