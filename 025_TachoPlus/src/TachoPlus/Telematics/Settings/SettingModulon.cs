/*
 * Holds settings for a provider reached with client id, secret and an authorization code, plus a
 * download start date, a re-export window in days and a re-export flag. Its default interval is
 * one day rather than the 30 minutes used by its siblings. Its two group lists travel only in the
 * data contract form, because XmlSerializer is told to ignore them.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingsModulon")]
    [DataContract]
    public class SettingModulon : SettingsBase
    {
        public const string SettingName = "netboxparam_modulonSetting";
        public const string UpdateSettingsName = "netboxparam__modulonUpdateSettings";
        public const string SectionName = "Global_ModulonService";

        /// <summary>
        /// TimeSpan.FromDays(1).TotalMinutes is 1440.0, so the cast gives 1440. XmlSerializer skips
        /// readonly fields, and this one has no DataMember, so neither serializer writes it.
        /// </summary>
        public readonly int DefaultIntervalMinutes = (int)TimeSpan.FromDays(1).TotalMinutes;

        /// <summary>
        /// These are static fields, not constants. They are shared by all instances, never
        /// serialized, and can be reassigned at run time, which changes the value seen by every
        /// user of the class.
        /// </summary>
        public static string ServiceBaseUrl = "https://secure.modulonapps.net/ords/rest/";
        public static int SizeToSend = 100000;
        public SettingModulon()
        {
            IntervalMinutes = DefaultIntervalMinutes;
            IsEnabled = false;
        }

        string _clientId;
        /// <summary>
        /// XmlSerializer writes this under the element name Username, while the data contract uses
        /// ClientId. Stored XML files rely on Username, so changing the attribute would drop the
        /// value when old files load.
        /// </summary>
        [DataMember]
        [XmlElement("Username")]
        public string ClientId
        {
            get
            {
                return _clientId;
            }
            set
            {
                _clientId = value;
                OnPropertyChanged("ClientId");
            }
        }

        string _clientSecret;
        [DataMember]
        [XmlElement("ClientSecret")]
        public string ClientSecret
        {
            get
            {
                return _clientSecret;
            }
            set
            {
                _clientSecret = value;
                OnPropertyChanged("ClientSecret");
            }
        }

        string _authCode;
        [DataMember]
        [XmlElement("AuthCode")]
        public string AuthCode
        {
            get
            {
                return _authCode;
            }
            set
            {
                _authCode = value;
                OnPropertyChanged("AuthCode");
            }
        }

        DateTime? _downloadDataStartDate;
        [DataMember]
        [XmlElement("DownloadDataStartDate")]
        public DateTime? DownloadDataStartDate
        {
            get
            {
                return _downloadDataStartDate;
            }
            set
            {
                _downloadDataStartDate = value;
                OnPropertyChanged("DownloadDataStartDate");
            }
        }

        /// <summary>
        /// 0 unless set. The constructor does not touch it.
        /// </summary>
        int _numDaysBackReExport;
        [DataMember]
        [XmlElement("NumDaysBackReExport")]
        public int NumDaysBackReExport
        {
            get
            {
                return _numDaysBackReExport;
            }
            set
            {
                _numDaysBackReExport = value;
                OnPropertyChanged("NumDaysBackReExport");
            }
        }

        /// <summary>
        /// false unless set or loaded.
        /// </summary>
        bool _reExportChanges;
        [DataMember]
        [XmlElement("ReExportChanges")]
        public bool ReExportChanges
        {
            get
            {
                return _reExportChanges;
            }
            set
            {
                _reExportChanges = value;
                OnPropertyChanged("ReExportChanges");
            }
        }

        /// <summary>
        /// XmlIgnore keeps both lists out of XML files, while DataMember keeps them in the data
        /// contract. Neither list is created here, so both stay null until assigned.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public List<string> GroupSelection { get; set; }

        [DataMember]
        [XmlIgnore]
        public List<long> GroupIds { get; set; }
    }
}
