/*
 * Holds settings for a provider reached with username and password, plus four flags. The flags
 * pair marking as read and deleting with two cases: files read successfully and files with a
 * stream error. Both service addresses are constants. Every setter stores the value and then calls
 * OnPropertyChanged.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingGpsOverIp")]
    [DataContract]
    public class SettingGpsOverIp : SettingsBase
    {
        /// <summary>
        /// Both addresses are const and end with a slash. Unlike BaseUrl in some sibling classes,
        /// they cannot be changed per installation or through stored XML.
        /// </summary>
        public const string BaseUrl = "https://www.apioverip.de/";
        public const string BaseLiveUrl = "https://live.apioverip.de/";

        public SettingGpsOverIp()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
            // Both mark flags start true and both delete flags false. Each assignment goes through
            // a setter and raises OnPropertyChanged. XmlSerializer then overwrites them with
            // stored values. DataContractSerializer skips the constructor, so data lacking these
            // members leaves all four false.
            MarkFilesAsRead = true;
            MarkFilesWithStreamErrorAsRead = true;
            DeleteFilesAfterSuccessfulRead = false;
            DeleteFilesWithStreamError = false;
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
        /// Each of the four flags is stored independently, so any combination of mark and delete
        /// settings is possible.
        /// </summary>
        bool _markFilesAsRead;
        [XmlElement("MarkFilesAsRead")]
        [DataMember]
        public bool MarkFilesAsRead
        {
            get
            {
                return _markFilesAsRead;
            }
            set
            {
                _markFilesAsRead = value;
                OnPropertyChanged("MarkFilesAsRead");
            }
        }

        bool _markFilesWithStreamErrorAsRead;
        [XmlElement("MarkFilesWithStreamErrorAsRead")]
        [DataMember]
        public bool MarkFilesWithStreamErrorAsRead
        {
            get
            {
                return _markFilesWithStreamErrorAsRead;
            }
            set
            {
                _markFilesWithStreamErrorAsRead = value;
                OnPropertyChanged("MarkFilesWithStreamErrorAsRead");
            }
        }

        bool _deleteFilesAfterSuccessfulRead;
        [XmlElement("DeleteFilesAfterSuccessfulRead")]
        [DataMember]
        public bool DeleteFilesAfterSuccessfulRead
        {
            get
            {
                return _deleteFilesAfterSuccessfulRead;
            }
            set
            {
                _deleteFilesAfterSuccessfulRead = value;
                OnPropertyChanged("DeleteFilesAfterSuccessfulRead");
            }
        }

        bool _deleteFilesWithStreamError;
        [XmlElement("DeleteFilesWithStreamError")]
        [DataMember]
        public bool DeleteFilesWithStreamError
        {
            get
            {
                return _deleteFilesWithStreamError;
            }
            set
            {
                _deleteFilesWithStreamError = value;
                OnPropertyChanged("DeleteFilesWithStreamError");
            }
        }
    }
}
