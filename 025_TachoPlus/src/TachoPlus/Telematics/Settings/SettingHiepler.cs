/*
 * Holds settings for a provider with two separately tracked feeds, driver-card data and DDD files,
 * plus shared credentials. Each feed has its own service address and its own last-download
 * timestamp. Each property setter stores its field and then calls OnPropertyChanged with its own
 * name. The static SerializeObject and DeserializeObject pair turns a whole instance into a string
 * and back through DataContractSerializationUtils, so the two must be used together. The three
 * name constants are fixed keys for callers and are not stored in the instance.
 */
using DradeVik.Tplus.Utils;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingHiepler")]
    [DataContract]
    public class SettingHiepler : SettingsBase
    {
        public const string HieplerSettingName = "netboxparam_hieplerSetting";
        public const string HieplerUpdateSettingsName = "netboxparam_hieplerUpdateSettings";
        public const string SectionName = "Global_HieplerService";

        /// <summary>
        /// 20 * 60 gives 1200, far above the 30 that the other provider settings start with.
        /// </summary>
        private const int DefaultIntervalMinutes = 20 * 60;

        /// <summary>
        /// Both timestamps are nullable, so null means no value has been recorded yet for that
        /// feed; each feed moves on its own.
        /// </summary>
        private DateTime? _lastDownloadedDatetimeDriverCardData;
        private DateTime? _lastDownloadedDatetimeDddFiles;
        private string _username;
        private string _password;
        /// <summary>
        /// Both addresses get built-in defaults from field initializers. XmlSerializer runs the
        /// constructor first and overwrites them only when the XML has the element.
        /// DataContractSerializer skips initializers and constructors, so members missing from such
        /// data stay null or false instead.
        /// </summary>
        private string _driverCardsServiceAddress = "https://fk.hiepler.com/FKdataServiceDemo/BusinessPartners";
        private string _dddFilesServiceAddress = "https://fk.hiepler.com/FKdataServiceDemo/DddAaaFiles";
        private bool _syncAlwaysReplaceLicenceCategoriesLocally;
        /// <summary>
        /// Has neither an initializer nor a constructor assignment, so the DDD switch starts false
        /// regardless of IsEnabled.
        /// </summary>
        private bool _isDddServiceEnabled;

        public SettingHiepler()
        {
            IntervalMinutes = DefaultIntervalMinutes;
            SyncAlwaysReplaceLicenceCategoriesLocally = true;
            IsEnabled = false;
        }

        [XmlElement("LastDownloadedDatetimeDriverCardData")]
        [DataMember]
        public DateTime? LastDownloadedDatetimeDriverCardData
        {
            get { return _lastDownloadedDatetimeDriverCardData; }
            set
            {
                _lastDownloadedDatetimeDriverCardData = value;
                OnPropertyChanged(nameof(LastDownloadedDatetimeDriverCardData));
            }
        }

        [XmlElement("LastDownloadedDatetimeDddFiles")]
        [DataMember]
        public DateTime? LastDownloadedDatetimeDddFiles
        {
            get { return _lastDownloadedDatetimeDddFiles; }
            set
            {
                _lastDownloadedDatetimeDddFiles = value;
                OnPropertyChanged(nameof(LastDownloadedDatetimeDddFiles));
            }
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

        [XmlElement("DriverCardsServiceAddress")]
        [DataMember]
        public string DriverCardsServiceAddress
        {
            get { return _driverCardsServiceAddress; }
            set
            {
                _driverCardsServiceAddress = value;
                OnPropertyChanged(nameof(DriverCardsServiceAddress));
            }
        }

        [XmlElement("DddFilesServiceAddress")]
        [DataMember]
        public string DddFilesServiceAddress
        {
            get { return _dddFilesServiceAddress; }
            set
            {
                _dddFilesServiceAddress = value;
                OnPropertyChanged(nameof(DddFilesServiceAddress));
            }
        }

        [XmlElement("SyncAlwaysReplaceLicenceCategoriesLocally")]
        [DataMember]
        public bool SyncAlwaysReplaceLicenceCategoriesLocally
        {
            get { return _syncAlwaysReplaceLicenceCategoriesLocally; }
            set
            {
                _syncAlwaysReplaceLicenceCategoriesLocally = value;
                OnPropertyChanged(nameof(SyncAlwaysReplaceLicenceCategoriesLocally));
            }
        }

        [XmlElement("IsDddServiceEnabled")]
        [DataMember]
        public bool IsDddServiceEnabled
        {
            get { return _isDddServiceEnabled; }
            set
            {
                _isDddServiceEnabled = value;
                OnPropertyChanged(nameof(IsDddServiceEnabled));
            }
        }

        /// <summary>
        /// Returns the instance in string form; the format belongs to
        /// DataContractSerializationUtils, so only DeserializeObject should read it back.
        /// </summary>
        public static String SerializeObject(SettingHiepler obj)
        {
            return DataContractSerializationUtils.SerializeCompressObject(obj);
        }

        /// <summary>
        /// Silences only the expression-body style suggestion and has no effect at run time.
        /// </summary>
        [SuppressMessage("Style", "IDE0022:Use expression body for methods", Justification = "<Pending>")]
        public static SettingHiepler DeserializeObject(String objSerialized)
        {
            // The generic argument fixes the result type, so the input must be a string written
            // for SettingHiepler.
            return DataContractSerializationUtils.DeserializeDecompressObject<SettingHiepler>(objSerialized);
        }
    }
}
