/*
 * Holds the settings for one provider: a fleet name, a login pair and two last-download timestamps
 * kept apart, one of them for vehicles. Each property setter stores its field and then calls
 * OnPropertyChanged with that property's own name. The XmlElement and DataMember attributes give
 * every property the same name under both serializers.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingFleetboard")]
    [DataContract]
    public class SettingFleetboard : SettingsBase
    {
        /// <summary>
        /// As a const this address is compiled into callers and is never part of the stored
        /// settings.
        /// </summary>
        public const string BaseUrl = "https://www.fleetboard.com";

        /// <summary>
        /// Both timestamps are non-nullable, so until they are assigned they read as
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _lastDownloadedDatetime;
        private DateTime _lastDownloadedVehicleDatetime;
        private string _fleet;
        private string _password;
        private string _username;

        public SettingFleetboard()
        {
            // Only the interval is preset here; the fleet name and login fields start as null.
            IntervalMinutes = 30;
        }

        [XmlElement("LastDownloadedDatetime")]
        [DataMember]
        public DateTime LastDownloadedDatetime
        {
            get { return _lastDownloadedDatetime; }
            set
            {
                _lastDownloadedDatetime = value;
                OnPropertyChanged(nameof(LastDownloadedDatetime));
            }
        }

        [XmlElement("LastDownloadedVehicleDatetime")]
        [DataMember]
        public DateTime LastDownloadedVehicleDatetime
        {
            get { return _lastDownloadedVehicleDatetime; }
            set
            {
                _lastDownloadedVehicleDatetime = value;
                OnPropertyChanged(nameof(LastDownloadedVehicleDatetime));
            }
        }

        [XmlElement("Fleet")]
        [DataMember]
        public string Fleet
        {
            get { return _fleet; }
            set
            {
                _fleet = value;
                OnPropertyChanged(nameof(Fleet));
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
    }
}
