namespace FleetboardSoap.TripRecordService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getTourEvents : object, System.ComponentModel.INotifyPropertyChanged {
        
        private GetTourEventsRequestType getTourEventsRequestField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GetTourEventsRequestType GetTourEventsRequest {
            get {
                return this.getTourEventsRequestField;
            }
            set {
                this.getTourEventsRequestField = value;
                this.RaisePropertyChanged("GetTourEventsRequest");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public partial class GetTourEventsRequestType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] eventTypeField;
        
        private long driverNameIdField;
        
        private bool driverNameIdFieldSpecified;
        
        private long driverGroupIdField;
        
        private bool driverGroupIdFieldSpecified;
        
        private TimeRangeType eventPeriodField;
        
        private long vehicleIdField;
        
        private bool vehicleIdFieldSpecified;
        
        private long vehicleGroupIdField;
        
        private bool vehicleGroupIdFieldSpecified;
        
        private telematicGroupIDType telematicGroupIdField;
        
        private bool telematicGroupIdFieldSpecified;
        
        private string sessionidField;
        
        private string limitField;
        
        private string offsetField;
        
        private long versionField;
        
        private bool versionFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EventType", Order=0)]
        public string[] EventType {
            get {
                return this.eventTypeField;
            }
            set {
                this.eventTypeField = value;
                this.RaisePropertyChanged("EventType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public long DriverNameId {
            get {
                return this.driverNameIdField;
            }
            set {
                this.driverNameIdField = value;
                this.RaisePropertyChanged("DriverNameId");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public long DriverGroupId {
            get {
                return this.driverGroupIdField;
            }
            set {
                this.driverGroupIdField = value;
                this.RaisePropertyChanged("DriverGroupId");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public TimeRangeType EventPeriod {
            get {
                return this.eventPeriodField;
            }
            set {
                this.eventPeriodField = value;
                this.RaisePropertyChanged("EventPeriod");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public long VehicleId {
            get {
                return this.vehicleIdField;
            }
            set {
                this.vehicleIdField = value;
                this.RaisePropertyChanged("VehicleId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VehicleIdSpecified {
            get {
                return this.vehicleIdFieldSpecified;
            }
            set {
                this.vehicleIdFieldSpecified = value;
                this.RaisePropertyChanged("VehicleIdSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public long VehicleGroupId {
            get {
                return this.vehicleGroupIdField;
            }
            set {
                this.vehicleGroupIdField = value;
                this.RaisePropertyChanged("VehicleGroupId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VehicleGroupIdSpecified {
            get {
                return this.vehicleGroupIdFieldSpecified;
            }
            set {
                this.vehicleGroupIdFieldSpecified = value;
                this.RaisePropertyChanged("VehicleGroupIdSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public telematicGroupIDType TelematicGroupId {
            get {
                return this.telematicGroupIdField;
            }
            set {
                this.telematicGroupIdField = value;
                this.RaisePropertyChanged("TelematicGroupId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TelematicGroupIdSpecified {
            get {
                return this.telematicGroupIdFieldSpecified;
            }
            set {
                this.telematicGroupIdFieldSpecified = value;
                this.RaisePropertyChanged("TelematicGroupIdSpecified");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public partial class TimeRangeType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private TimeRangeTypeModel modelField;
        
        private bool modelFieldSpecified;
        
        private TPDate periodField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TimeRangeTypeModel Model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
                this.RaisePropertyChanged("Model");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModelSpecified {
            get {
                return this.modelFieldSpecified;
            }
            set {
                this.modelFieldSpecified = value;
                this.RaisePropertyChanged("ModelSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public TPDate Period {
            get {
                return this.periodField;
            }
            set {
                this.periodField = value;
                this.RaisePropertyChanged("Period");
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
