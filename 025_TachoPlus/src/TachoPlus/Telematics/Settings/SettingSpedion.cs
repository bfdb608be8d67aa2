/*
 * Holds login details, a company card group name and two boolean switches, GetFiles and
 * GetMessages, for a provider reached at the fixed ServiceUrl. Every property setter stores its
 * value and then calls OnPropertyChanged with the property's name.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingSpedion")]
    [DataContract]
    public class SettingSpedion : SettingsBase
    {
        /// <summary>
        /// As a const this endpoint is compiled into callers and cannot be changed from the stored
        /// settings.
        /// </summary>
        public const string ServiceUrl = "https://services.spedion.de/DTCODownloadWebservice/6/DTCODownloadService.asmx";

        private string _username;
        private string _password;
        /// <summary>
        /// Has no default, so it stays null until it is set.
        /// </summary>
        private string _companyCardGroupName;
        private bool _getFiles;
        private bool _getMessages;

        public SettingSpedion()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
            // Both switches start true in a new instance, and setting them through the properties
            // also calls OnPropertyChanged during construction.
            GetFiles = true;
            GetMessages = true;
        }

        /// <summary>
        /// The attribute order differs from the later properties, but it has no effect on how they
        /// serialize.
        /// </summary>
        [DataMember]
        [XmlElement("Username")]
        public string Username
        {
            get { return _username; }
            set
            {
                _username = value;
                OnPropertyChanged(nameof(Username));
            }
        }

        [DataMember]
        [XmlElement("Password")]
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        [DataMember]
        [XmlElement("CompanyCardGroupName")]
        public string CompanyCardGroupName
        {
            get { return _companyCardGroupName; }
            set
            {
                _companyCardGroupName = value;
                OnPropertyChanged(nameof(CompanyCardGroupName));
            }
        }

        [XmlElement("GetFiles")]
        [DataMember]
        public bool GetFiles
        {
            get { return _getFiles; }
            set
            {
                _getFiles = value;
                OnPropertyChanged(nameof(GetFiles));
            }
        }

        [XmlElement("GetMessages")]
        [DataMember]
        public bool GetMessages
        {
            get { return _getMessages; }
            set
            {
                _getMessages = value;
                OnPropertyChanged(nameof(GetMessages));
            }
        }
    }
}
