/*
 * Keeps login details and a set of progress markers for one connection: an index and a
 * time-bookings index for downloads, and, for each uploaded data kind, a date, a stamp or both.
 * Only the properties with explicit setters raise PropertyChanged. The auto-properties change
 * without notification, so a view bound to them is not refreshed.
 */
using System;
using System.Xml.Serialization;
using TachoPlus.Telematics.Settings;

namespace TachoPlus.Telematics
{
    [Serializable()]
    [XmlRoot("SettingsTPConnected")]
    public class SettingsTPConnected : SettingsBase
    {
        /// <summary>
        /// All markers start at 0, and a loaded file replaces each one whose element is present.
        /// </summary>
        private long _lastDownloadedIx = 0;
        private long _lastUploadedDrivingLicensesChecksIx = 0;
        private long _lastUploadedDriverStamp = 0;
        private long _lastUploadedDrivingLicensesCheckConfigStamp = 0;
        private long _lastUploadedTimeBookingsStamp = 0;
        private long _lastUploadedSupplementsStamp = 0;
        private long _lastUploadedDriverSupplementsStamp = 0;

        /// <summary>
        /// Both credentials start as empty strings, so they are written to the file even when never
        /// set. The interval of 10 minutes is shorter than the 30 used by most other types.
        /// </summary>
        public SettingsTPConnected()
        {
            Username = "";
            Password = "";
            IntervalMinutes = 10;
        }

        private string _password = "";
        private string _username = "";
        private string _currentToken = "";

        [XmlElement("Username")]
        public string Username { get; set; }

        [XmlElement("Password")]
        public string Password { get; set; }

        [XmlElement("LastDownloadedIx")]
        public long LastDownloadedIx { get; set; }

        [XmlElement("LastDownloadedIxTimeBookings")]
        public long LastDownloadedIxTimeBookings { get; set; }

        /// <summary>
        /// As an auto-property, this holds DateTime.MinValue until it is set or loaded, and it
        /// raises no change notification.
        /// </summary>
        [XmlElement("LastUploadedTimeBookingsDateTime")]
        public DateTime LastUploadedTimeBookingsDateTime { get; set; }

        /// <summary>
        /// This stamp is paired by name with the date above, but the two are stored separately and
        /// nothing here keeps them in step.
        /// </summary>
        [XmlElement("LastUploadedTimeBookingsStamp")]
        public long LastUploadedTimeBookingsStamp
        {
            get { return _lastUploadedTimeBookingsStamp; }
            set
            {
                _lastUploadedTimeBookingsStamp = value;
                OnPropertyChanged("LastUploadedTimeBookingsStamp");
            }
        }

        [XmlElement("LastUploadedSupplementsDateTime")]
        public DateTime LastUploadedSupplementsDateTime { get; set; }

        [XmlElement("LastUploadedSupplementsStamp")]
        public long LastUploadedSupplementsStamp
        {
            get { return _lastUploadedSupplementsStamp; }
            set
            {
                _lastUploadedSupplementsStamp = value;
                OnPropertyChanged("LastUploadedSupplementsStamp");
            }
        }

        [XmlElement("LastUploadedDriverSupplementsDateTime")]
        public DateTime LastUploadedDriverSupplementsDateTime { get; set; }

        [XmlElement("LastUploadedDriverSupplementsStamp")]
        public long LastUploadedDriverSupplementsStamp
        {
            get { return _lastUploadedDriverSupplementsStamp; }
            set
            {
                _lastUploadedDriverSupplementsStamp = value;
                OnPropertyChanged("LastUploadedDriverSupplementsStamp");
            }
        }

        [XmlElement("LastUploadedTimeValuesMessagesDateTime")]
        public DateTime LastUploadedTimeValuesMessagesDateTime { get; set; }

        /// <summary>
        /// Although it is named Ix like the download index, this is a separate counter, kept apart
        /// from the stamp fields.
        /// </summary>
        [XmlElement("LastUploadedDrivingLicensesChecksIx")]
        public long LastUploadedDrivingLicensesChecksIx
        {
            get { return _lastUploadedDrivingLicensesChecksIx; }
            set
            {
                _lastUploadedDrivingLicensesChecksIx = value;
                OnPropertyChanged("LastUploadedDrivingLicensesChecksIx");
            }
        }

        [XmlElement("LastUploadedDrivingLicensesCheckConfigStamp")]
        public long LastUploadedDrivingLicensesCheckConfigStamp
        {
            get { return _lastUploadedDrivingLicensesCheckConfigStamp; }
            set
            {
                _lastUploadedDrivingLicensesCheckConfigStamp = value;
                OnPropertyChanged("LastUploadedDrivingLicensesCheckConfigStamp");
            }
        }

        [XmlElement("LastUploadedDriverDateTime")]
        public DateTime LastUploadedDriverDateTime { get; set; }

        [XmlElement("LastUploadedDriverStamp")]
        public long LastUploadedDriverStamp
        {
            get { return _lastUploadedDriverStamp; }
            set
            {
                _lastUploadedDriverStamp = value;
                OnPropertyChanged("LastUploadedDriverStamp");
            }
        }
    }
}
