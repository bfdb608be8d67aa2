namespace TachoPlus.Telematics.AmaServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DriverForecast", Namespace="http://www.amasoftware.com/websat/")]
    public class DriverForecast : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DriverIdField;
        
        private System.Nullable<System.DateTime> UTCStartDtField;
        
        private System.Nullable<System.DateTime> UTCFinishDtField;
        
        private System.Nullable<int> codDeviceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VehicleRegistrationNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VehicleRegistrationNationField;
        
        private byte DriverStateField;
        
        private int IntervalField;
        
        private System.Nullable<System.DateTime> UTCWeekPrevRestStartDtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IntervalTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DriverDescriptionField;
        
        private int WorkdaysField;
        
        private int BonusUsedField;
        
        private int WeekTotalDriveField;
        
        private int WeekTotalActivityField;
        
        private int WeekGlobalResidualDriveField;
        
        private int WeekResidualActivityField;
        
        private int TotalDriveField;
        
        private int TotalWorkField;
        
        private System.Nullable<System.DateTime> UTCDriveStartDtField;
        
        private System.Nullable<System.DateTime> UTCDriveNextDayStartDtField;
        
        private int DayMaxDriveField;
        
        private int DayResidualDriveField;
        
        private int WeekMaxDriveField;
        
        private int WeekResidualDriveField;
        
        private int NextRestStartTotalField;
        
        private System.Nullable<System.DateTime> UTCNextRestStartDtField;
        
        private int WeekTotalWorkField;
        
        private int WeekAbsoluteResidualDriveField;
        
        private int DayDrivePercField;
        
        private int WeekDrivePercField;
        
        private System.Nullable<System.DateTime> StartDtField;
        
        private System.Nullable<System.DateTime> NextRestStartDtField;
        
        private System.Nullable<System.DateTime> DriveNextDayStartDtField;
        
        private System.Nullable<System.DateTime> DriveStartDtField;
        
        private System.Nullable<System.DateTime> WeekPrevRestStartDtField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<System.DateTime> UTCStartDt {
            get {
                return this.UTCStartDtField;
            }
            set {
                if ((this.UTCStartDtField.Equals(value) != true)) {
                    this.UTCStartDtField = value;
                    this.RaisePropertyChanged("UTCStartDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.Nullable<System.DateTime> UTCFinishDt {
            get {
                return this.UTCFinishDtField;
            }
            set {
                if ((this.UTCFinishDtField.Equals(value) != true)) {
                    this.UTCFinishDtField = value;
                    this.RaisePropertyChanged("UTCFinishDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Nullable<int> codDevice {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public int Interval {
            get {
                return this.IntervalField;
            }
            set {
                if ((this.IntervalField.Equals(value) != true)) {
                    this.IntervalField = value;
                    this.RaisePropertyChanged("Interval");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public System.Nullable<System.DateTime> UTCWeekPrevRestStartDt {
            get {
                return this.UTCWeekPrevRestStartDtField;
            }
            set {
                if ((this.UTCWeekPrevRestStartDtField.Equals(value) != true)) {
                    this.UTCWeekPrevRestStartDtField = value;
                    this.RaisePropertyChanged("UTCWeekPrevRestStartDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string IntervalType {
            get {
                return this.IntervalTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.IntervalTypeField, value) != true)) {
                    this.IntervalTypeField = value;
                    this.RaisePropertyChanged("IntervalType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string DriverDescription {
            get {
                return this.DriverDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DriverDescriptionField, value) != true)) {
                    this.DriverDescriptionField = value;
                    this.RaisePropertyChanged("DriverDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public int Workdays {
            get {
                return this.WorkdaysField;
            }
            set {
                if ((this.WorkdaysField.Equals(value) != true)) {
                    this.WorkdaysField = value;
                    this.RaisePropertyChanged("Workdays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public int BonusUsed {
            get {
                return this.BonusUsedField;
            }
            set {
                if ((this.BonusUsedField.Equals(value) != true)) {
                    this.BonusUsedField = value;
                    this.RaisePropertyChanged("BonusUsed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public int WeekTotalDrive {
            get {
                return this.WeekTotalDriveField;
            }
            set {
                if ((this.WeekTotalDriveField.Equals(value) != true)) {
                    this.WeekTotalDriveField = value;
                    this.RaisePropertyChanged("WeekTotalDrive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public int WeekTotalActivity {
            get {
                return this.WeekTotalActivityField;
            }
            set {
                if ((this.WeekTotalActivityField.Equals(value) != true)) {
                    this.WeekTotalActivityField = value;
                    this.RaisePropertyChanged("WeekTotalActivity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public int WeekGlobalResidualDrive {
            get {
                return this.WeekGlobalResidualDriveField;
            }
            set {
                if ((this.WeekGlobalResidualDriveField.Equals(value) != true)) {
                    this.WeekGlobalResidualDriveField = value;
                    this.RaisePropertyChanged("WeekGlobalResidualDrive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public int WeekResidualActivity {
            get {
                return this.WeekResidualActivityField;
            }
            set {
                if ((this.WeekResidualActivityField.Equals(value) != true)) {
                    this.WeekResidualActivityField = value;
                    this.RaisePropertyChanged("WeekResidualActivity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public int TotalDrive {
            get {
                return this.TotalDriveField;
            }
            set {
                if ((this.TotalDriveField.Equals(value) != true)) {
                    this.TotalDriveField = value;
                    this.RaisePropertyChanged("TotalDrive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public int TotalWork {
            get {
                return this.TotalWorkField;
            }
            set {
                if ((this.TotalWorkField.Equals(value) != true)) {
                    this.TotalWorkField = value;
                    this.RaisePropertyChanged("TotalWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public System.Nullable<System.DateTime> UTCDriveStartDt {
            get {
                return this.UTCDriveStartDtField;
            }
            set {
                if ((this.UTCDriveStartDtField.Equals(value) != true)) {
                    this.UTCDriveStartDtField = value;
                    this.RaisePropertyChanged("UTCDriveStartDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=20)]
        public System.Nullable<System.DateTime> UTCDriveNextDayStartDt {
            get {
                return this.UTCDriveNextDayStartDtField;
            }
            set {
                if ((this.UTCDriveNextDayStartDtField.Equals(value) != true)) {
                    this.UTCDriveNextDayStartDtField = value;
                    this.RaisePropertyChanged("UTCDriveNextDayStartDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=21)]
        public int DayMaxDrive {
            get {
                return this.DayMaxDriveField;
            }
            set {
                if ((this.DayMaxDriveField.Equals(value) != true)) {
                    this.DayMaxDriveField = value;
                    this.RaisePropertyChanged("DayMaxDrive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=22)]
        public int DayResidualDrive {
            get {
                return this.DayResidualDriveField;
            }
            set {
                if ((this.DayResidualDriveField.Equals(value) != true)) {
                    this.DayResidualDriveField = value;
                    this.RaisePropertyChanged("DayResidualDrive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=23)]
        public int WeekMaxDrive {
            get {
                return this.WeekMaxDriveField;
            }
            set {
                if ((this.WeekMaxDriveField.Equals(value) != true)) {
                    this.WeekMaxDriveField = value;
                    this.RaisePropertyChanged("WeekMaxDrive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public int WeekResidualDrive {
            get {
                return this.WeekResidualDriveField;
            }
            set {
                if ((this.WeekResidualDriveField.Equals(value) != true)) {
                    this.WeekResidualDriveField = value;
                    this.RaisePropertyChanged("WeekResidualDrive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=25)]
        public int NextRestStartTotal {
            get {
                return this.NextRestStartTotalField;
            }
            set {
                if ((this.NextRestStartTotalField.Equals(value) != true)) {
                    this.NextRestStartTotalField = value;
                    this.RaisePropertyChanged("NextRestStartTotal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=26)]
        public System.Nullable<System.DateTime> UTCNextRestStartDt {
            get {
                return this.UTCNextRestStartDtField;
            }
            set {
                if ((this.UTCNextRestStartDtField.Equals(value) != true)) {
                    this.UTCNextRestStartDtField = value;
                    this.RaisePropertyChanged("UTCNextRestStartDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=27)]
        public int WeekTotalWork {
            get {
                return this.WeekTotalWorkField;
            }
            set {
                if ((this.WeekTotalWorkField.Equals(value) != true)) {
                    this.WeekTotalWorkField = value;
                    this.RaisePropertyChanged("WeekTotalWork");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=28)]
        public int WeekAbsoluteResidualDrive {
            get {
                return this.WeekAbsoluteResidualDriveField;
            }
            set {
                if ((this.WeekAbsoluteResidualDriveField.Equals(value) != true)) {
                    this.WeekAbsoluteResidualDriveField = value;
                    this.RaisePropertyChanged("WeekAbsoluteResidualDrive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=29)]
        public int DayDrivePerc {
            get {
                return this.DayDrivePercField;
            }
            set {
                if ((this.DayDrivePercField.Equals(value) != true)) {
                    this.DayDrivePercField = value;
                    this.RaisePropertyChanged("DayDrivePerc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=30)]
        public int WeekDrivePerc {
            get {
                return this.WeekDrivePercField;
            }
            set {
                if ((this.WeekDrivePercField.Equals(value) != true)) {
                    this.WeekDrivePercField = value;
                    this.RaisePropertyChanged("WeekDrivePerc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=31)]
        public System.Nullable<System.DateTime> StartDt {
            get {
                return this.StartDtField;
            }
            set {
                if ((this.StartDtField.Equals(value) != true)) {
                    this.StartDtField = value;
                    this.RaisePropertyChanged("StartDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=32)]
        public System.Nullable<System.DateTime> NextRestStartDt {
            get {
                return this.NextRestStartDtField;
            }
            set {
                if ((this.NextRestStartDtField.Equals(value) != true)) {
                    this.NextRestStartDtField = value;
                    this.RaisePropertyChanged("NextRestStartDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=33)]
        public System.Nullable<System.DateTime> DriveNextDayStartDt {
            get {
                return this.DriveNextDayStartDtField;
            }
            set {
                if ((this.DriveNextDayStartDtField.Equals(value) != true)) {
                    this.DriveNextDayStartDtField = value;
                    this.RaisePropertyChanged("DriveNextDayStartDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=34)]
        public System.Nullable<System.DateTime> DriveStartDt {
            get {
                return this.DriveStartDtField;
            }
            set {
                if ((this.DriveStartDtField.Equals(value) != true)) {
                    this.DriveStartDtField = value;
                    this.RaisePropertyChanged("DriveStartDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=35)]
        public System.Nullable<System.DateTime> WeekPrevRestStartDt {
            get {
                return this.WeekPrevRestStartDtField;
            }
            set {
                if ((this.WeekPrevRestStartDtField.Equals(value) != true)) {
                    this.WeekPrevRestStartDtField = value;
                    this.RaisePropertyChanged("WeekPrevRestStartDt");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="TachoViolation", Namespace="http://www.amasoftware.com/websat/")]
    public class TachoViolation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DriverIdField;
        
        private System.DateTime EventDtField;
        
        private System.DateTime StartDtField;
        
        private System.Nullable<System.DateTime> FinishDtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NumberplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        private bool DDDField;
        
        private byte GravityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DriverDescriptionField;
        
        private System.Nullable<int> PointsField;
        
        private System.Nullable<decimal> AmountMinField;
        
        private System.Nullable<decimal> AmountMaxField;
        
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
        public string Code {
            get {
                return this.CodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CodeField, value) != true)) {
                    this.CodeField = value;
                    this.RaisePropertyChanged("Code");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime EventDt {
            get {
                return this.EventDtField;
            }
            set {
                if ((this.EventDtField.Equals(value) != true)) {
                    this.EventDtField = value;
                    this.RaisePropertyChanged("EventDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime StartDt {
            get {
                return this.StartDtField;
            }
            set {
                if ((this.StartDtField.Equals(value) != true)) {
                    this.StartDtField = value;
                    this.RaisePropertyChanged("StartDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public System.Nullable<System.DateTime> FinishDt {
            get {
                return this.FinishDtField;
            }
            set {
                if ((this.FinishDtField.Equals(value) != true)) {
                    this.FinishDtField = value;
                    this.RaisePropertyChanged("FinishDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string Nation {
            get {
                return this.NationField;
            }
            set {
                if ((object.ReferenceEquals(this.NationField, value) != true)) {
                    this.NationField = value;
                    this.RaisePropertyChanged("Nation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string Numberplate {
            get {
                return this.NumberplateField;
            }
            set {
                if ((object.ReferenceEquals(this.NumberplateField, value) != true)) {
                    this.NumberplateField = value;
                    this.RaisePropertyChanged("Numberplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public bool DDD {
            get {
                return this.DDDField;
            }
            set {
                if ((this.DDDField.Equals(value) != true)) {
                    this.DDDField = value;
                    this.RaisePropertyChanged("DDD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public byte Gravity {
            get {
                return this.GravityField;
            }
            set {
                if ((this.GravityField.Equals(value) != true)) {
                    this.GravityField = value;
                    this.RaisePropertyChanged("Gravity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string DriverDescription {
            get {
                return this.DriverDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DriverDescriptionField, value) != true)) {
                    this.DriverDescriptionField = value;
                    this.RaisePropertyChanged("DriverDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public System.Nullable<int> Points {
            get {
                return this.PointsField;
            }
            set {
                if ((this.PointsField.Equals(value) != true)) {
                    this.PointsField = value;
                    this.RaisePropertyChanged("Points");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public System.Nullable<decimal> AmountMin {
            get {
                return this.AmountMinField;
            }
            set {
                if ((this.AmountMinField.Equals(value) != true)) {
                    this.AmountMinField = value;
                    this.RaisePropertyChanged("AmountMin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public System.Nullable<decimal> AmountMax {
            get {
                return this.AmountMaxField;
            }
            set {
                if ((this.AmountMaxField.Equals(value) != true)) {
                    this.AmountMaxField = value;
                    this.RaisePropertyChanged("AmountMax");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="Vehicle", Namespace="http://www.amasoftware.com/websat/")]
    public class Vehicle : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VehicleRegistrationNationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VehicleRegistrationNumberField;
        
        private System.Nullable<int> CodDeviceField;
        
        private System.Nullable<System.DateTime> StartDtField;
        
        private System.Nullable<System.DateTime> EndDtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeadofficeField;
        
        private System.Nullable<System.DateTime> MatriculationDtField;
        
        private System.Nullable<System.DateTime> ServiceDtField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TachoPlus.Telematics.AmaServiceReference.VehicleCard CardField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Nullable<System.DateTime> StartDt {
            get {
                return this.StartDtField;
            }
            set {
                if ((this.StartDtField.Equals(value) != true)) {
                    this.StartDtField = value;
                    this.RaisePropertyChanged("StartDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<System.DateTime> EndDt {
            get {
                return this.EndDtField;
            }
            set {
                if ((this.EndDtField.Equals(value) != true)) {
                    this.EndDtField = value;
                    this.RaisePropertyChanged("EndDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string Headoffice {
            get {
                return this.HeadofficeField;
            }
            set {
                if ((object.ReferenceEquals(this.HeadofficeField, value) != true)) {
                    this.HeadofficeField = value;
                    this.RaisePropertyChanged("Headoffice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public System.Nullable<System.DateTime> MatriculationDt {
            get {
                return this.MatriculationDtField;
            }
            set {
                if ((this.MatriculationDtField.Equals(value) != true)) {
                    this.MatriculationDtField = value;
                    this.RaisePropertyChanged("MatriculationDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public System.Nullable<System.DateTime> ServiceDt {
            get {
                return this.ServiceDtField;
            }
            set {
                if ((this.ServiceDtField.Equals(value) != true)) {
                    this.ServiceDtField = value;
                    this.RaisePropertyChanged("ServiceDt");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public TachoPlus.Telematics.AmaServiceReference.VehicleCard Card {
            get {
                return this.CardField;
            }
            set {
                if ((object.ReferenceEquals(this.CardField, value) != true)) {
                    this.CardField = value;
                    this.RaisePropertyChanged("Card");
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
