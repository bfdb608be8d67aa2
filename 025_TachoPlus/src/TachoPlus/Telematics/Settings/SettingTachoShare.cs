using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace TachoPlus.Telematics.Settings
{
    /// <summary>
    /// Settings for the TachoShare (Webfleet) provider. Authorization is done once in the
    /// configuration; only the OAuth refresh token is kept, and each download replaces it with the
    /// refreshed one.
    /// </summary>
    [Serializable]
    [XmlRoot("SettingTachoShare")]
    [DataContract]
    public class SettingTachoShare : SettingsBase
    {
        private string _refreshToken;
        private string _authUrl = "https://login.webfleet.com/auth/realms/webfleet/protocol/openid-connect";
        private string _baseUrl = "https://tachoshareapi.webfleet.com";

        public SettingTachoShare()
        {
            IntervalMinutes = 30;
            IsEnabled = false;
        }

        [XmlElement("RefreshToken")]
        [DataMember]
        public string RefreshToken
        {
            get { return _refreshToken; }
            set
            {
                _refreshToken = value;
                OnPropertyChanged(nameof(RefreshToken));
            }
        }

        /// <summary>
        /// The OAuth server; its token endpoint is this address plus "/token".
        /// </summary>
        [XmlElement("AuthUrl")]
        [DataMember]
        public string AuthUrl
        {
            get { return _authUrl; }
            set
            {
                _authUrl = value;
                OnPropertyChanged(nameof(AuthUrl));
            }
        }

        [XmlElement("BaseUrl")]
        [DataMember]
        public string BaseUrl
        {
            get { return _baseUrl; }
            set
            {
                _baseUrl = value;
                OnPropertyChanged(nameof(BaseUrl));
            }
        }
    }
}
