/*
 * Holds a provider's last-download timestamp and a customer integration Guid, with fixed
 * authorization and tachograph-file addresses as constants. Both properties store their value and
 * call OnPropertyChanged.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingRIO")]
    [DataContract]
    public class SettingRIO : SettingsBase
    {
        /// <summary>
        /// Because these are constants, they cannot be changed through the stored settings.
        /// </summary>
        public const string BaseUrlAuthorization = "https://auth.iam.rio.cloud";
        public const string BaseUrlTachographFiles = "https://api.remotedownload.rio.cloud";

        /// <summary>
        /// Non-nullable, so an instance that has never been set reads DateTime.MinValue rather than
        /// null.
        /// </summary>
        private DateTime _lastDownloadedDatetime;

        private Guid _integrationIdCustomer;

        public SettingRIO()
        {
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

        [XmlElement("IntegrationIdCustomer")]
        [DataMember]
        public Guid IntegrationIdCustomer
        {
            get { return _integrationIdCustomer; }
            set
            {
                _integrationIdCustomer = value;
                OnPropertyChanged(nameof(IntegrationIdCustomer));
            }
        }
    }
}
