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
    }
}
