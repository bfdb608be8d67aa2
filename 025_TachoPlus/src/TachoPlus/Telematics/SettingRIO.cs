/*
 * Keeps the download position reached and a customer integration id for one connection, and each
 * setter raises PropertyChanged after storing its value.
 */
using System;
using System.Xml.Serialization;

namespace TachoPlus.Telematics
{
    [Serializable()]
    [XmlRoot("SettingRIO")]
    public class SettingRIO : SettingsBase
    {

        public const string BaseUrlAuthorization = "https://auth.iam.rio.cloud";
        public const string BaseUrlTachographFiles = "https://api.iam.ccp-prod.net";

        /// <summary>
        /// The base constructor has already set IsEnabled to true. Only the interval is changed
        /// here, so this connection starts enabled at 30 minutes.
        /// </summary>
        public SettingRIO()
        {
            IntervalMinutes = 30;
        }

        private Guid _integrationIdCustomer;
        /// <summary>
        /// Holds DateTime.MinValue until it is set or loaded.
        /// </summary>
        private DateTime _lastDownloadedDatetime;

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

        [XmlElement("IntegrationIdCustomer")]
        public Guid IntegrationIdCustomer
        {
            get { return _integrationIdCustomer; }
            set
            {
                _integrationIdCustomer = value;
                OnPropertyChanged("IntegrationIdCustomer");
            }
        }

    }
}
