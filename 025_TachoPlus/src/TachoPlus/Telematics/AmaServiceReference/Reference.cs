namespace TachoPlus.Telematics.AmaServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DriverCard", Namespace="http://www.amasoftware.com/websat/")]
    public class DriverCard : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DriverIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardholderNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardholderSurnameField;
        
        private System.Nullable<System.DateTime> CardholderBirthDtField;
        
        private System.Nullable<System.DateTime> CardIssueDtField;
        
        private System.Nullable<System.DateTime> CardBeginDtField;
        
        private System.Nullable<System.DateTime> CardExpiryDtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardAuthorityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardNationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardLangField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DriverId {
            get {
                return this.DriverIdField;
            }
            set {
                if ((object.ReferenceEquals(this.DriverIdField, value) != true)) {
                    this.DriverIdField = value;
                    this.RaisePropertyChanged("DriverId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string CardholderName {
            get {
                return this.CardholderNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CardholderNameField, value) != true)) {
                    this.CardholderNameField = value;
                    this.RaisePropertyChanged("CardholderName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string CardholderSurname {
            get {
                return this.CardholderSurnameField;
            }
            set {
                if ((object.ReferenceEquals(this.CardholderSurnameField, value) != true)) {
                    this.CardholderSurnameField = value;
                    this.RaisePropertyChanged("CardholderSurname");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Nullable<System.DateTime> CardholderBirthDt {
            get {
                return this.CardholderBirthDtField;
            }
            set {
                if ((this.CardholderBirthDtField.Equals(value) != true)) {
                    this.CardholderBirthDtField = value;
                    this.RaisePropertyChanged("CardholderBirthDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<System.DateTime> CardIssueDt {
            get {
                return this.CardIssueDtField;
            }
            set {
                if ((this.CardIssueDtField.Equals(value) != true)) {
                    this.CardIssueDtField = value;
                    this.RaisePropertyChanged("CardIssueDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public System.Nullable<System.DateTime> CardBeginDt {
            get {
                return this.CardBeginDtField;
            }
            set {
                if ((this.CardBeginDtField.Equals(value) != true)) {
                    this.CardBeginDtField = value;
                    this.RaisePropertyChanged("CardBeginDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public System.Nullable<System.DateTime> CardExpiryDt {
            get {
                return this.CardExpiryDtField;
            }
            set {
                if ((this.CardExpiryDtField.Equals(value) != true)) {
                    this.CardExpiryDtField = value;
                    this.RaisePropertyChanged("CardExpiryDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string CardAuthority {
            get {
                return this.CardAuthorityField;
            }
            set {
                if ((object.ReferenceEquals(this.CardAuthorityField, value) != true)) {
                    this.CardAuthorityField = value;
                    this.RaisePropertyChanged("CardAuthority");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string CardNation {
            get {
                return this.CardNationField;
            }
            set {
                if ((object.ReferenceEquals(this.CardNationField, value) != true)) {
                    this.CardNationField = value;
                    this.RaisePropertyChanged("CardNation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string CardLang {
            get {
                return this.CardLangField;
            }
            set {
                if ((object.ReferenceEquals(this.CardLangField, value) != true)) {
                    this.CardLangField = value;
                    this.RaisePropertyChanged("CardLang");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActivityInterval", Namespace="http://www.amasoftware.com/websat/")]
    public class ActivityInterval : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private byte StateField;
        
        private int TotalSecondsField;
        
        private System.DateTime DtStartUTCField;
        
        private System.Nullable<System.DateTime> DtFinishUTCField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VehicleRegistrationNationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VehicleRegistrationNumberField;
        
        private System.Nullable<int> CodDeviceField;
        
        private byte dddField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public byte State {
            get {
                return this.StateField;
            }
            set {
                if ((this.StateField.Equals(value) != true)) {
                    this.StateField = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int TotalSeconds {
            get {
                return this.TotalSecondsField;
            }
            set {
                if ((this.TotalSecondsField.Equals(value) != true)) {
                    this.TotalSecondsField = value;
                    this.RaisePropertyChanged("TotalSeconds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.DateTime DtStartUTC {
            get {
                return this.DtStartUTCField;
            }
            set {
                if ((this.DtStartUTCField.Equals(value) != true)) {
                    this.DtStartUTCField = value;
                    this.RaisePropertyChanged("DtStartUTC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Nullable<System.DateTime> DtFinishUTC {
            get {
                return this.DtFinishUTCField;
            }
            set {
                if ((this.DtFinishUTCField.Equals(value) != true)) {
                    this.DtFinishUTCField = value;
                    this.RaisePropertyChanged("DtFinishUTC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string VehicleRegistrationNation {
            get {
                return this.VehicleRegistrationNationField;
            }
            set {
                if ((object.ReferenceEquals(this.VehicleRegistrationNationField, value) != true)) {
                    this.VehicleRegistrationNationField = value;
                    this.RaisePropertyChanged("VehicleRegistrationNation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string VehicleRegistrationNumber {
            get {
                return this.VehicleRegistrationNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.VehicleRegistrationNumberField, value) != true)) {
                    this.VehicleRegistrationNumberField = value;
                    this.RaisePropertyChanged("VehicleRegistrationNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public System.Nullable<int> CodDevice {
            get {
                return this.CodDeviceField;
            }
            set {
                if ((this.CodDeviceField.Equals(value) != true)) {
                    this.CodDeviceField = value;
                    this.RaisePropertyChanged("CodDevice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public byte ddd {
            get {
                return this.dddField;
            }
            set {
                if ((this.dddField.Equals(value) != true)) {
                    this.dddField = value;
                    this.RaisePropertyChanged("ddd");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RawCardStatus", Namespace="http://www.amasoftware.com/websat/")]
    public class RawCardStatus : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private decimal codEventField;
        
        private System.DateTime UTCDateTimeField;
        
        private byte CardStatusField;
        
        private byte VehicleMotionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DriverIdField;
        
        private byte DriverStateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CoDriverIdField;
        
        private byte CoDriverStateField;
        
        private byte CoDriverCardStatusField;
        
        private int codDeviceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VehicleRegistrationNationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VehicleRegistrationNumberField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public decimal codEvent {
            get {
                return this.codEventField;
            }
            set {
                if ((this.codEventField.Equals(value) != true)) {
                    this.codEventField = value;
                    this.RaisePropertyChanged("codEvent");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public System.DateTime UTCDateTime {
            get {
                return this.UTCDateTimeField;
            }
            set {
                if ((this.UTCDateTimeField.Equals(value) != true)) {
                    this.UTCDateTimeField = value;
                    this.RaisePropertyChanged("UTCDateTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public byte CardStatus {
            get {
                return this.CardStatusField;
            }
            set {
                if ((this.CardStatusField.Equals(value) != true)) {
                    this.CardStatusField = value;
                    this.RaisePropertyChanged("CardStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public byte VehicleMotion {
            get {
                return this.VehicleMotionField;
            }
            set {
                if ((this.VehicleMotionField.Equals(value) != true)) {
                    this.VehicleMotionField = value;
                    this.RaisePropertyChanged("VehicleMotion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string DriverId {
            get {
                return this.DriverIdField;
            }
            set {
                if ((object.ReferenceEquals(this.DriverIdField, value) != true)) {
                    this.DriverIdField = value;
                    this.RaisePropertyChanged("DriverId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public byte DriverState {
            get {
                return this.DriverStateField;
            }
            set {
                if ((this.DriverStateField.Equals(value) != true)) {
                    this.DriverStateField = value;
                    this.RaisePropertyChanged("DriverState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string CoDriverId {
            get {
                return this.CoDriverIdField;
            }
            set {
                if ((object.ReferenceEquals(this.CoDriverIdField, value) != true)) {
                    this.CoDriverIdField = value;
                    this.RaisePropertyChanged("CoDriverId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public byte CoDriverState {
            get {
                return this.CoDriverStateField;
            }
            set {
                if ((this.CoDriverStateField.Equals(value) != true)) {
                    this.CoDriverStateField = value;
                    this.RaisePropertyChanged("CoDriverState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public byte CoDriverCardStatus {
            get {
                return this.CoDriverCardStatusField;
            }
            set {
                if ((this.CoDriverCardStatusField.Equals(value) != true)) {
                    this.CoDriverCardStatusField = value;
                    this.RaisePropertyChanged("CoDriverCardStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public int codDevice {
            get {
                return this.codDeviceField;
            }
            set {
                if ((this.codDeviceField.Equals(value) != true)) {
                    this.codDeviceField = value;
                    this.RaisePropertyChanged("codDevice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string VehicleRegistrationNation {
            get {
                return this.VehicleRegistrationNationField;
            }
            set {
                if ((object.ReferenceEquals(this.VehicleRegistrationNationField, value) != true)) {
                    this.VehicleRegistrationNationField = value;
                    this.RaisePropertyChanged("VehicleRegistrationNation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string VehicleRegistrationNumber {
            get {
                return this.VehicleRegistrationNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.VehicleRegistrationNumberField, value) != true)) {
                    this.VehicleRegistrationNumberField = value;
                    this.RaisePropertyChanged("VehicleRegistrationNumber");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
