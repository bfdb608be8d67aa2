/*
 * Holds the settings shared by every telematics provider configuration and makes them both
 * persistable and observable. The attribute list lets XmlSerializer write and read any listed
 * subclass through a SettingsBase-typed reference, while DataContract and DataMember mark the same
 * properties for DataContractSerializer. Each property setter stores its value and then raises
 * PropertyChanged through OnPropertyChanged, so bound views see every assignment, including ones
 * that leave the value unchanged. NextExecution is kept out of both serialized forms.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace TachoPlus.Telematics.Settings
{
    /// <summary>
    /// A subclass missing from this list cannot be serialized by XmlSerializer when held as
    /// SettingsBase; it fails with an unexpected-type error.
    /// </summary>
    [
        Serializable,
        XmlInclude(typeof(SettingLordeLor)),
        XmlInclude(typeof(SettingFleetboard)),
        XmlInclude(typeof(SettingEhFleet)),
        XmlInclude(typeof(SettingRIO)),
        XmlInclude(typeof(SettingAstrata)),
        XmlInclude(typeof(SettingVolvo)),
        XmlInclude(typeof(SettingRenault)),
        XmlInclude(typeof(SettingScania)),
        XmlInclude(typeof(SettingSpedion)),
        XmlInclude(typeof(SettingFtp)),
        XmlInclude(typeof(SettingTachoShare)),
        XmlInclude(typeof(SettingOmniplus)),
        XmlInclude(typeof(SettingModulon)),
        XmlInclude(typeof(SettingSamsara)),
        XmlInclude(typeof(SettingUbinam)),
        XmlInclude(typeof(SettingGpsOverIp)),
        XmlInclude(typeof(SettingCleverGps)),
        XmlInclude(typeof(SettingMobileObjects)),
        XmlInclude(typeof(SettingGolia)),
        XmlInclude(typeof(SettingAma)),
        XmlInclude(typeof(SettingFleetGo)),
        XmlInclude(typeof(SettingGeoTab)),
        XmlInclude(typeof(SettingGeoTabV2)),
        XmlInclude(typeof(SettingActia)),
        DataContract
    ]
    public class SettingsBase : INotifyPropertyChanged
    {
        /// <summary>
        /// The constructor does not apply this value, so a new instance has IntervalMinutes of 0
        /// until a caller or loaded XML assigns it.
        /// </summary>
        public const int DefaultIntervalInMinutes = 30;

        private string _name;
        private bool _isEnabled;
        private int _intervalMinutes;
        private int _defaultDriverGroupId;
        private int _defaultVehicleGroupId;
        /// <summary>
        /// Proxy strings start empty rather than null, so XmlSerializer writes them as empty
        /// elements instead of omitting them, and readers need no null check on fresh instances.
        /// </summary>
        private string _proxyHost = string.Empty;
        private int _proxyPort;
        private string _proxyUserName = string.Empty;
        private string _proxyPassword = string.Empty;

        /// <summary>
        /// Assigning through the properties raises PropertyChanged, but no handler can be attached
        /// yet, so these calls only set the fields; XmlSerializer runs this first and then
        /// overwrites the values with any elements present in the file.
        /// </summary>
        public SettingsBase()
        {
            Name = string.Empty;
            IsEnabled = true;
        }

        /// <summary>
        /// The explicit element name fixes the XML tag, so renaming the property alone would not
        /// change the format of saved files.
        /// </summary>
        [XmlElement("Name"), DataMember]
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        [XmlElement("IsEnabled"), DataMember]
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        [XmlElement("IntervalMinutes"),DataMember]
        public int IntervalMinutes
        {
            get => _intervalMinutes;
            set
            {
                _intervalMinutes = value;
                OnPropertyChanged(nameof(IntervalMinutes));
            }
        }

        [XmlElement("DefaultDriverGroupId"), DataMember]
        public int DefaultDriverGroupId
        {
            get => _defaultDriverGroupId;
            set
            {
                _defaultDriverGroupId = value;
                OnPropertyChanged(nameof(DefaultDriverGroupId));
            }
        }

        [XmlElement("DefaultVehicleGroupId"), DataMember]
        public int DefaultVehicleGroupId
        {
            get => _defaultVehicleGroupId;
            set
            {
                _defaultVehicleGroupId = value;
                OnPropertyChanged(nameof(DefaultVehicleGroupId));
            }
        }

        [XmlElement(ElementName = "ProxyHost"), DataMember]
        public string ProxyHost
        {
            get => _proxyHost;
            set
            {
                _proxyHost = value;
                OnPropertyChanged(nameof(ProxyHost));
            }
        }

        [XmlElement(ElementName = "ProxyPort"), DataMember]
        public int ProxyPort
        {
            get => _proxyPort;
            set
            {
                _proxyPort = value;
                OnPropertyChanged(nameof(ProxyPort));
            }
        }

        [XmlElement(ElementName = "ProxyUserName"), DataMember]
        public string ProxyUserName
        {
            get => _proxyUserName;
            set
            {
                _proxyUserName = value;
                OnPropertyChanged(nameof(ProxyUserName));
            }
        }

        [XmlElement(ElementName = "ProxyPassword"), DataMember]
        public string ProxyPassword
        {
            get => _proxyPassword;
            set
            {
                _proxyPassword = value;
                OnPropertyChanged(nameof(ProxyPassword));
            }
        }

        /// <summary>
        /// It has no DataMember either, so neither serializer persists it, and after loading it is
        /// null until set at run time.
        /// </summary>
        [XmlIgnore]
        public DateTime? NextExecution
        {
            get;
            set;
        }

        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate, so serializing the
        /// settings does not try to serialize subscribed handlers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// It is virtual so a subclass can react to every change; with no subscribers it does
        /// nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
