/*
 * Describes one FTP or SFTP source: its host, login, SSL use, start directory, recursion, deletion
 * after download and the file extensions to fetch. Each setter stores its value and raises
 * PropertyChanged with the property's name, and the data contract members and XML elements use the
 * same names.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics
{
    [Serializable]
    [XmlRoot("SettingsFTP")]
    [DataContract]
    public class SettingFtp : SettingsBase
    {
        /// <summary>
        /// Runs after the base constructor, so IsEnabled ends up false and the interval 30. When
        /// the list is loaded, XmlSerializer calls this constructor first and then overwrites only
        /// the elements present in the file, so these values remain for any element that is absent.
        /// </summary>
        public SettingFtp()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
            // This is a single comma-separated string, not a list, and the text is stored exactly
            // as given.
            FileExtensionFilter = "DDD,C1B,V1B,ESM,TGD,A1B,FTF,CCF";
        }

        private string _username;
        private string _password;
        private string _host;
        private bool _isSFtp;
        private bool _enableSsl;
        private bool _deleteFilesAfterDownload;
        private bool _recursiveDownload;
        private string _fileExtensionFilter;
        private string _startDirectory;

        [DataMember]
        [XmlElement("Username")]
        public string Username
        {
            get { return _username; }
            set
            {
                _username = value;
                OnPropertyChanged("Username");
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
                OnPropertyChanged("Password");
            }
        }

        [DataMember]
        [XmlElement("Host")]
        public string Host
        {
            get { return _host; }
            set
            {
                _host = value;
                OnPropertyChanged("Host");
            }
        }

        [DataMember]
        [XmlElement("IsSFtp")]
        public bool IsSFtp
        {
            get { return _isSFtp; }
            set
            {
                _isSFtp = value;
                OnPropertyChanged("IsSFtp");
            }
        }
        
        [DataMember]
        [XmlElement("EnableSsl")]
        public bool EnableSsl
        {
            get { return _enableSsl; }
            set
            {
                _enableSsl = value;
                OnPropertyChanged("EnableSsl");
            }
        }

        [DataMember]
        [XmlElement("DeleteFilesAfterDownload")]
        public bool DeleteFilesAfterDownload
        {
            get { return _deleteFilesAfterDownload; }
            set
            {
                _deleteFilesAfterDownload = value;
                OnPropertyChanged("DeleteFilesAfterDownload");
            }
        }

        [DataMember]
        [XmlElement("RecursiveDownload")]
        public bool RecursiveDownload
        {
            get { return _recursiveDownload; }
            set
            {
                _recursiveDownload = value;
                OnPropertyChanged("RecursiveDownload");
            }
        }

        /// <summary>
        /// A null value is left out of the XML on save, so after a reload the property falls back
        /// to the default set in the constructor. An empty string, by contrast, is written and
        /// kept.
        /// </summary>
        [DataMember]
        [XmlElement("FileExtensionFilter")]
        public string FileExtensionFilter
        {
            get { return _fileExtensionFilter; }
            set
            {
                _fileExtensionFilter = value;
                OnPropertyChanged("FileExtensionFilter");
            }
        }

        [DataMember]
        [XmlElement("StartDirectory")]
        public string StartDirectory
        {
            get { return _startDirectory; }
            set
            {
                _startDirectory = value;
                OnPropertyChanged("StartDirectory");
            }
        }
    }
}
