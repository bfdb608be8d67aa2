namespace FleetboardSoap.DrivingTimesAndRestPeriodsService {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public class getDriverPrognosisByDriver : object, System.ComponentModel.INotifyPropertyChanged {
        
        private GetDriverPrognosisByDriverRequestType getDriverPrognosisByDriverRequestField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GetDriverPrognosisByDriverRequestType GetDriverPrognosisByDriverRequest {
            get {
                return this.getDriverPrognosisByDriverRequestField;
            }
            set {
                this.getDriverPrognosisByDriverRequestField = value;
                this.RaisePropertyChanged("GetDriverPrognosisByDriverRequest");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public class GetDriverPrognosisByDriverRequestType : DriverBasedSessionCursorRequestType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetShiftTimesByDriverRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActivitiesWithSummaryByDriverRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActivitySummaryRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLastActivityByDriverRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActivitiesByDriverRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDriverPrognosisByDriverRequestType))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public class DriverBasedSessionCursorRequestType : SessionCursorRequestType {
        
        private long driverNameIdField;
        
        private bool driverNameIdFieldSpecified;
        
        private long driverGroupIdField;
        
        private bool driverGroupIdFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long DriverNameId {
            get {
                return this.driverNameIdField;
            }
            set {
                this.driverNameIdField = value;
                this.RaisePropertyChanged("DriverNameId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DriverNameIdSpecified {
            get {
                return this.driverNameIdFieldSpecified;
            }
            set {
                this.driverNameIdFieldSpecified = value;
                this.RaisePropertyChanged("DriverNameIdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public long DriverGroupId {
            get {
                return this.driverGroupIdField;
            }
            set {
                this.driverGroupIdField = value;
                this.RaisePropertyChanged("DriverGroupId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DriverGroupIdSpecified {
            get {
                return this.driverGroupIdFieldSpecified;
            }
            set {
                this.driverGroupIdFieldSpecified = value;
                this.RaisePropertyChanged("DriverGroupIdSpecified");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DriverBasedSessionCursorRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetShiftTimesByDriverRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActivitiesWithSummaryByDriverRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActivitySummaryRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLastActivityByDriverRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActivitiesByDriverRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDriverPrognosisByDriverRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VehicleBasedSessionCursorRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActivitiesWithSummaryByVehicleRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLastActivityByVehicleRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetActivitiesByVehicleRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDriverPrognosisByVehicleRequestType))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public class SessionCursorRequestType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string sessionidField;
        
        private string limitField;
        
        private string offsetField;
        
        private long versionField;
        
        private bool versionFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sessionid {
            get {
                return this.sessionidField;
            }
            set {
                this.sessionidField = value;
                this.RaisePropertyChanged("sessionid");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
                this.RaisePropertyChanged("limit");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
                this.RaisePropertyChanged("offset");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
                this.RaisePropertyChanged("version");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool versionSpecified {
            get {
                return this.versionFieldSpecified;
            }
            set {
                this.versionFieldSpecified = value;
                this.RaisePropertyChanged("versionSpecified");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public class ShiftTimesByDriverType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long driverNameIdField;
        
        private ShiftTimeType[] shiftTimesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long DriverNameId {
            get {
                return this.driverNameIdField;
            }
            set {
                this.driverNameIdField = value;
                this.RaisePropertyChanged("DriverNameId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ShiftTimes", Order=1)]
        public ShiftTimeType[] ShiftTimes {
            get {
                return this.shiftTimesField;
            }
            set {
                this.shiftTimesField = value;
                this.RaisePropertyChanged("ShiftTimes");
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
