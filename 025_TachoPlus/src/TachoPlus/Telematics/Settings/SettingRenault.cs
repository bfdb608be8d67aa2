/*
 * Holds credentials, a nullable last-download timestamp, a list of content filter strings and a
 * file-name type for one provider. Each property setter stores its value and calls
 * OnPropertyChanged with its own name. The three string constants are fixed keys for callers and
 * are not part of the stored data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingRenault")]
    [DataContract]
    public class SettingRenault : SettingsBase
    {
        public const string SettingName = "netboxparam_RenaultSetting";
        public const string UpdateSettingsName = "netboxparam_RenaultUpdateSettings";
        public const string SectionName = "Global_RenaultService";

        private string _username;
        private string _password;
        private DateTime? _lastDownloadedDatetime;
        /// <summary>
        /// The list is null until assigned, so readers must handle a missing filter. Only the
        /// setter notifies, so adding or removing items in the existing list calls no
        /// OnPropertyChanged.
        /// </summary>
        private List<string> _contentFilter;
        private string _fileNameType;

        public SettingRenault()
        {
            // IsEnabled is cleared explicitly; the other fields keep their type defaults.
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
        /// With XmlElement on a list, XmlSerializer writes each item as its own ContentFilter
        /// element with no wrapping element. An empty or null list therefore writes no elements at
        /// all.
        /// </summary>
        [XmlElement("ContentFilter")]
        [DataMember]
        public List<string> ContentFilter {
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
