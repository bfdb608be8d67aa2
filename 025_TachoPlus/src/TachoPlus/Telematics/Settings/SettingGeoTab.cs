/*
 * Holds settings for a provider reached with an API key, plus two integer file ids kept separately
 * for driver files and vehicle files. Every setter stores the value and then calls
 * OnPropertyChanged. The constructor starts both ids at 0.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingGeoTab")]
    [DataContract]
    public class SettingGeoTab : SettingsBase
    {
        public SettingGeoTab()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
            // 0 is already the int default. These assignments go through the setters, so each one
            // raises OnPropertyChanged during construction.
            FileIdSinceDriver = 0;
            FileIdSinceVehicle = 0;
        }

        /// <summary>
        /// Null until set or loaded, because nothing assigns a default.
        /// </summary>
        string _apiKey;

        [XmlElement("ApiKey")]
        [DataMember]
        public string ApiKey
        {
            get
            {
                return _apiKey;
            }
            set
            {
                _apiKey = value;
                OnPropertyChanged("ApiKey");
            }
        }

        int _fileIdSinceDriver;

        [XmlElement("FileIdSinceDriver")]
        [DataMember]
        public int FileIdSinceDriver
        {
            get
            {
                return _fileIdSinceDriver;
            }
            set
            {
                _fileIdSinceDriver = value;
                OnPropertyChanged("FileIdSinceDriver");
            }
        }

        int _fileIdSinceVehicle;

        [XmlElement("FileIdSinceVehicle")]
        [DataMember]
        public int FileIdSinceVehicle
        {
            get
            {
                return _fileIdSinceVehicle;
            }
            set
            {
                _fileIdSinceVehicle = value;
                OnPropertyChanged("FileIdSinceVehicle");
            }
        }
    }
}
