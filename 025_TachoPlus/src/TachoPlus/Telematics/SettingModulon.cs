/*
 * Holds one connection's client credentials, authorization code, start date and re-export options,
 * on top of the shared interval, proxy and enable fields of SettingsBase. Every setter stores the
 * value and then raises PropertyChanged with the property's name, so bound views see each change.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics
{
    [Serializable()]
    [DataContract]
    [XmlRoot("SettingsModulon")]
    public class SettingModulon : SettingsBase
    {
        public const string SettingName = "netboxparam_modulonSetting";
        public const string UpdateSettingsName = "netboxparam__modulonUpdateSettings";
        public const string SectionName = "Global_ModulonService";

        private string _clientId;
        private string _clientSecret;
        private string _authCode;
        private DateTime? _downloadDataStartDate;
        private int _numDaysBackReExport;
        private bool _reExportChanges;
        /// <summary>
        /// One day in minutes: TimeSpan.FromDays(1).TotalMinutes is 1440.0, cast to 1440.
        /// XmlSerializer does not write readonly fields, so this never appears in the settings
        /// file.
        /// </summary>
        public readonly int DefaultIntervalMinutes = (int)TimeSpan.FromDays(1).TotalMinutes;

        /// <summary>
        /// Static members belong to the type, not to one connection, so all instances share them
        /// and they are never stored in the settings file.
        /// </summary>
        public static string ServiceBaseUrl = @"https://secure.modulonapps.net/ords/rest/";
        public static int SizeToSend = 100000;

        /// <summary>
        /// The base constructor runs first and sets IsEnabled to true. This body then overrides it,
        /// so a new connection starts disabled with a 1440-minute interval.
        /// </summary>
        public SettingModulon()
        {
            IntervalMinutes = DefaultIntervalMinutes;
            IsEnabled = false;
        }
        
        /// <summary>
        /// The XML element is named Username, while the data contract member keeps the name
        /// ClientId. Existing files depend on the element name, so renaming it stops ClientId from
        /// loading.
        /// </summary>
        [DataMember]
        [XmlElement("Username")]
        public string ClientId
        {
            get { return _clientId; }
            set
            {
                _clientId = value;
                OnPropertyChanged("ClientId");
            }
        }

        [DataMember]
        [XmlElement("ClientSecret")]
        public string ClientSecret
        {
            get { return _clientSecret; }
            set
            {
                _clientSecret = value;
                OnPropertyChanged("ClientSecret");
            }
        }

        [DataMember]
        [XmlElement("AuthCode")]
        public string AuthCode
        {
            get { return _authCode; }
            set
            {
                _authCode = value;
                OnPropertyChanged("AuthCode");
            }
        }

        [DataMember]
        [XmlElement("DownloadDataStartDate")]
        public DateTime? DownloadDataStartDate
        {
            get { return _downloadDataStartDate; }
            set
            {
                _downloadDataStartDate = value;
                OnPropertyChanged("DownloadDataStartDate");
            }
        }

        [DataMember]
        [XmlElement("NumDaysBackReExport")]
        public int NumDaysBackReExport
        {
            get { return _numDaysBackReExport; }
            set
            {
                _numDaysBackReExport = value;
                OnPropertyChanged("NumDaysBackReExport");
            }
        }

        [DataMember]
        [XmlElement("ReExportChanges")]
        public bool ReExportChanges
        {
            get { return _reExportChanges; }
            set
            {
                _reExportChanges = value;
                OnPropertyChanged("ReExportChanges");
            }
        }
    }
}
