using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    /// <summary>
    /// Settings for an FTP or SFTP file source; the XML root name differs from the class name, so
    /// keep it when renaming the class.
    /// </summary>
    [Serializable]
    [XmlRoot("SettingsFTP")]
    [DataContract]
    public class SettingFtp : SettingsBase
    {
        public const int DefaultMonthsBack = 12;

        private string _username;
        private string _password;
        private string _host;
        private bool _isSFtp;
        private bool _enableSsl;
        private bool _deleteFilesAfterDownload;
        private bool _recursiveDownload;
        private string _fileExtensionFilter;
        private string _startDirectory;
        private bool _manuallyCrawlDirectories;
        private DateTime? _lastDownloadedDatetime;

        public SettingFtp()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
            // Default extension list, comma separated with no spaces; values loaded from the file
            // replace it.
            FileExtensionFilter = "DDD,C1B,V1B,ESM,TGD,A1B,FTF,CCF";
        }

        /// <summary>
        /// The username required via the login prompt to access the FTP account
        /// </summary>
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

        /// <summary>
        /// The password required via the login prompt to access the FTP account
        /// </summary>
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

        /// <summary>
        /// The FTP hostname to connect to
        /// </summary>
        [XmlElement("Host")]
        [DataMember]
        public string Host
        {
            get { return _host; }
            set
            {
                _host = value;
                OnPropertyChanged(nameof(Host));
            }
        }

        /// <summary>
        /// Determines whether to use SFTP or normal FTP protocol
        /// </summary>
        [XmlElement("IsSFtp")]
        [DataMember]
        public bool IsSFtp
        {
            get { return _isSFtp; }
            set
            {
                _isSFtp = value;
                OnPropertyChanged(nameof(IsSFtp));
            }
        }

        /// <summary>
        /// Determines whether to use SSL or normal FTP protocol - unused for SFTP
        /// </summary>
        [XmlElement("EnableSsl")]
        [DataMember]
        public bool EnableSsl
        {
            get { return _enableSsl; }
            set
            {
                _enableSsl = value;
                OnPropertyChanged(nameof(EnableSsl));
            }
        }

        /// <summary>
        /// After successfully downloading a File from the FTP server into a remote tacho, this determines
        /// whether to delete it from the FTP server
        /// </summary>
        [XmlElement("DeleteFilesAfterDownload")]
        [DataMember]
        public bool DeleteFilesAfterDownload
        {
            get { return _deleteFilesAfterDownload; }
            set
            {
                _deleteFilesAfterDownload = value;
                OnPropertyChanged(nameof(DeleteFilesAfterDownload));
            }
        }

        /// <summary>
        /// Whether to recursively check the start directory and all sub directories for valid
        /// tach files to download.
        /// </summary>
        [XmlElement("RecursiveDownload")]
        [DataMember]
        public bool RecursiveDownload
        {
            get { return _recursiveDownload; }
            set
            {
                _recursiveDownload = value;
                OnPropertyChanged(nameof(RecursiveDownload));
            }
        }

        /// <summary>
        /// A comma delimited list of file extensions to download, all other extensions will be ignored
        /// </summary>
        [XmlElement("FileExtensionFilter")]
        [DataMember]
        public string FileExtensionFilter
        {
            get { return _fileExtensionFilter; }
            set
            {
                _fileExtensionFilter = value;
                OnPropertyChanged(nameof(FileExtensionFilter));
            }
        }

        /// <summary>
        /// The start directory to begin crawling from - handy if not recursively looking through all folders
        /// </summary>
        [XmlElement("StartDirectory")]
        [DataMember]
        public string StartDirectory
        {
            get { return _startDirectory; }
            set
            {
                _startDirectory = value;
                OnPropertyChanged(nameof(StartDirectory));
            }
        }

        /// <summary>
        /// Sets whether to automatically determine which directory to start from, or use the StartDirectory
        /// </summary>
        [XmlElement("ManuallyCrawlDirectories")]
        [DataMember]
        public bool ManuallyCrawlDirectories
        {
            get { return _manuallyCrawlDirectories; }
            set
            {
                _manuallyCrawlDirectories = value;
                OnPropertyChanged(nameof(ManuallyCrawlDirectories));
            }
        }

        /// <summary>
        /// Unlike the other properties this one has no XmlElement attribute and its setter raises
        /// no change notification, so edits to it are not announced to listeners.
        /// </summary>
        [DataMember]
        public DateTime? LastDownloadedDatetime
        {
            get { return _lastDownloadedDatetime; }
            set
            {
                _lastDownloadedDatetime = value;
            }
        }
    }
}
