/*
 * Holds fleet and login details plus two separate download timestamps for one connection, and
 * every setter raises PropertyChanged after storing its value.
 */
using System;
using System.Xml.Serialization;

namespace TachoPlus.Telematics
{
    [Serializable()]
    [XmlRoot("SettingFleetboard")]
    public class SettingFleetboard : SettingsBase
    {
        /// <summary>
        /// Both timestamps start as DateTime.MinValue and are tracked independently, so advancing
        /// one never moves the other.
        /// </summary>
        private DateTime _lastDownloadedDatetime;
        private DateTime _lastDownloadedVehicleDatetime;

        private string _fleet;
        private string _username;
        private string _password;

        public const string BaseUrl = @"https://www.fleetboard.com";

        /// <summary>
        /// Fleet, Username and Password are left null here, so they are omitted from a saved file
        /// until a value is set.
        /// </summary>
        public SettingFleetboard()
        {
            IntervalMinutes = 30;
        }
        [XmlElement("LastDownloadedDatetime")]
        public DateTime LastDownloadedDatetime
        {
            get { return _lastDownloadedDatetime; }
            set
            {
                _lastDownloadedDatetime = value;
                OnPropertyChanged("LastDownloadedDatetime");
            }
        }

        [XmlElement("LastDownloadedVehicleDatetime")]
        public DateTime LastDownloadedVehicleDatetime
        {
            get { return _lastDownloadedVehicleDatetime; }
            set
            {
                _lastDownloadedVehicleDatetime = value;
                OnPropertyChanged("LastDownloadedVehicleDatetime");
            }
        }

        [XmlElement("Fleet")]
        public string Fleet
        {
            get { return _fleet; }
            set
            {
                _fleet = value;
                OnPropertyChanged("Fleet");
            }
        }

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
    }
}
