/*
 * Holds settings for a provider that needs both client credentials and a user login. It keeps base
 * address, client id and secret, username, password, a test flag and the start of the last
 * requested period. The call-path constants have no leading slash and the default BaseUrl ends
 * with one, so plain concatenation gives exactly one slash. The backing fields drop the underscore
 * prefix, but each setter still stores the value and calls OnPropertyChanged.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingFleetGo")]
    [DataContract]
    public class SettingFleetGo : SettingsBase
    {
        string _baseUrl = "https://api.fleetgo.com/api/";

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

        public const string SessionLoginCallPath = "Session/Login";
        public const string TachoFileGetFileCallPath = "TachoFile/GetFile";
        public const string TachoFileGetListCallPath = "TachoFile/GetList";
        /// <summary>
        /// 31 days. As a const, it is fixed at compile time and never read from stored settings.
        /// </summary>
        public const int MaxPeriodRequestInDays = 31;
        public SettingFleetGo()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
            // Writes the field directly, so unlike the two lines above it raises no change
            // notification. A bool field is already false, so the value does not change.
            isTest = false;
        }

        string clientId;
        string clientSecret;
        string username;
        string password;

        bool isTest;

        [XmlElement("ClientId")]
        [DataMember]
        public string ClientId
        {
            get
            {
                return clientId;
            }
            set
            {
                clientId = value;
                OnPropertyChanged("ClientId");
            }
        }

        [XmlElement("ClientSecret")]
        [DataMember]
        public string ClientSecret
        {
            get
            {
                return clientSecret;
            }
            set
            {
                clientSecret = value;
                OnPropertyChanged("ClientSecret");
            }
        }

        [XmlElement("Username")]
        [DataMember]
        public string Username
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
                OnPropertyChanged("Username");
            }
        }

        [XmlElement("Password")]
        [DataMember]
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
                OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Records the start of a period rather than a download time. It stays null until first
        /// set.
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

        /// <summary>
        /// The XML element and data member names follow the property, not the lowercase backing
        /// field.
        /// </summary>
        [XmlElement("IsTest")]
        [DataMember]
        public bool IsTest
        {
            get
            {
                return isTest;
            }
            set
            {
                isTest = value;
                OnPropertyChanged("IsTest");
            }
        }
    }
}
