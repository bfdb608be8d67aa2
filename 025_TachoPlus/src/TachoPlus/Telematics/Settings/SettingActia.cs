/*
 * Holds connection settings for one telematics provider: an API base address, a token endpoint
 * address, client id and secret, and the last download time. Each setter stores the value and then
 * calls OnPropertyChanged from SettingsBase with the property name. The path constants begin with
 * a slash while the default BaseUrl has none at its end.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    [Serializable]
    [XmlRoot("SettingActia")]
    [DataContract]
    public class SettingActia : SettingsBase
    {
        /// <summary>
        /// A const value is copied into calling assemblies at compile time, so a change reaches
        /// them only after they are rebuilt.
        /// </summary>
        public const int DefaultMonthsBack = 1;

        /// <summary>
        /// XmlSerializer runs field initializers and then overwrites this default if the file holds
        /// a BaseUrl element. DataContractSerializer skips initializers, so data without BaseUrl
        /// leaves it null.
        /// </summary>
        string _baseUrl = "https://portal.actiafleet.com";

        [XmlElement("BaseUrl")]
        [DataMember]
        public string BaseUrl
        {
            get { return _baseUrl; }
            set
            {
                _baseUrl = value;
                OnPropertyChanged("BaseUrl");
            }
        }

        string _authUrl = "https://iam.actiaitaliaserviceprovider.com/realms/actia/protocol/openid-connect/token";

        [XmlElement("AuthUrl")]
        [DataMember]
        public string AuthUrl
        {
            get { return _authUrl; }
            set
            {
                _authUrl = value;
                OnPropertyChanged("AuthUrl");
            }
        }
        /// <summary>
        /// Constants are not serialized, so these paths cannot be changed through stored settings.
        /// </summary>
        public const string GetDriversApiCallPath = "/integration/v1/assets/drivers/ofCustomer";
        public const string GetVehiclesApiCallPath = "/integration/v1/assets/vehicles/ofCustomer";
        public const string GetFileNamesApiCallPath = "/integration/v1/ddd/dddNames";
        public const string GetFileApiCallPath = "/integration/v1/ddd/dddFile/name";

        /// <summary>
        /// These defaults apply after new and after XmlSerializer loads. They do not apply when
        /// DataContractSerializer creates the object, because it calls no constructor.
        /// </summary>
        public SettingActia()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
        }

        string _clientId;

        [XmlElement("ClientId")]
        [DataMember]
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

        [XmlElement("ClientSecret")]
        [DataMember]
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

        /// <summary>
        /// Null until a value is set or loaded.
        /// </summary>
        DateTime? _lastDownloadedDatetime;

        [XmlElement("LastDownloadedDatetime")]
        [DataMember]
        public DateTime? LastDownloadedDatetime
        {
            get
            {
                return _lastDownloadedDatetime;
            }
            set
            {
                _lastDownloadedDatetime = value;
                OnPropertyChanged("LastDownloadedDatetime");
            }
        }
    }
}
