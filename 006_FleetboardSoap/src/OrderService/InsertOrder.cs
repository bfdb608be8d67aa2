namespace FleetboardSoap.OrderService {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class insertOrder : object, System.ComponentModel.INotifyPropertyChanged {
        
        private InsertOrderRequestType insertOrderRequestField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public InsertOrderRequestType InsertOrderRequest {
            get {
                return this.insertOrderRequestField;
            }
            set {
                this.insertOrderRequestField = value;
                this.RaisePropertyChanged("InsertOrderRequest");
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
    public partial class InsertOrderRequestType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Order orderField;
        
        private string limitField;
        
        private string offsetField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Order Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
                this.RaisePropertyChanged("Order");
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class Order : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long fLEETIDField;
        
        private Form formField;
        
        private User[] historyField;
        
        private OrderFlag flagField;
        
        private string tourIDField;
        
        private string tourRankField;
        
        private OrderConfirmation confirmationField;
        
        private bool confirmationFieldSpecified;
        
        private string refPOIsIDField;
        
        private string sendDateField;
        
        private string doneDateField;
        
        private string driverReceivedDateField;
        
        private string driverTimeoutDateField;
        
        private string driverReadDateField;
        
        private string templateField;
        
        private OrderDeliveryPriority deliveryPriorityField;
        
        private bool deliveryPriorityFieldSpecified;
        
        private object privateField;
        
        private OrderMonitor monitorField;
        
        private string trackingidField;

        private string oidField;

        private string inoidField;

        private string fbidField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long FLEETID {
            get {
                return this.fLEETIDField;
            }
            set {
                this.fLEETIDField = value;
                this.RaisePropertyChanged("FLEETID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Form Form {
            get {
                return this.formField;
            }
            set {
                this.formField = value;
                this.RaisePropertyChanged("Form");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("User", IsNullable=false)]
        public User[] History {
            get {
                return this.historyField;
            }
            set {
                this.historyField = value;
                this.RaisePropertyChanged("History");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public OrderFlag Flag {
            get {
                return this.flagField;
            }
            set {
                this.flagField = value;
                this.RaisePropertyChanged("Flag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string TourID {
            get {
                return this.tourIDField;
            }
            set {
                this.tourIDField = value;
                this.RaisePropertyChanged("TourID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=5)]
        public string TourRank {
            get {
                return this.tourRankField;
            }
            set {
                this.tourRankField = value;
                this.RaisePropertyChanged("TourRank");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public OrderConfirmation Confirmation {
            get {
                return this.confirmationField;
            }
            set {
                this.confirmationField = value;
                this.RaisePropertyChanged("Confirmation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConfirmationSpecified {
            get {
                return this.confirmationFieldSpecified;
            }
            set {
                this.confirmationFieldSpecified = value;
                this.RaisePropertyChanged("ConfirmationSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string RefPOIsID {
            get {
                return this.refPOIsIDField;
            }
            set {
                this.refPOIsIDField = value;
                this.RaisePropertyChanged("RefPOIsID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string SendDate {
            get {
                return this.sendDateField;
            }
            set {
                this.sendDateField = value;
                this.RaisePropertyChanged("SendDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string DoneDate {
            get {
                return this.doneDateField;
            }
            set {
                this.doneDateField = value;
                this.RaisePropertyChanged("DoneDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string DriverReceivedDate {
            get {
                return this.driverReceivedDateField;
            }
            set {
                this.driverReceivedDateField = value;
                this.RaisePropertyChanged("DriverReceivedDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string DriverTimeoutDate {
            get {
                return this.driverTimeoutDateField;
            }
            set {
                this.driverTimeoutDateField = value;
                this.RaisePropertyChanged("DriverTimeoutDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string DriverReadDate {
            get {
                return this.driverReadDateField;
            }
            set {
                this.driverReadDateField = value;
                this.RaisePropertyChanged("DriverReadDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=13)]
        public string Template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
                this.RaisePropertyChanged("Template");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public OrderDeliveryPriority DeliveryPriority {
            get {
                return this.deliveryPriorityField;
            }
            set {
                this.deliveryPriorityField = value;
                this.RaisePropertyChanged("DeliveryPriority");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryPrioritySpecified {
            get {
                return this.deliveryPriorityFieldSpecified;
            }
            set {
                this.deliveryPriorityFieldSpecified = value;
                this.RaisePropertyChanged("DeliveryPrioritySpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public object Private {
            get {
                return this.privateField;
            }
            set {
                this.privateField = value;
                this.RaisePropertyChanged("Private");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public OrderMonitor Monitor {
            get {
                return this.monitorField;
            }
            set {
                this.monitorField = value;
                this.RaisePropertyChanged("Monitor");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string trackingid {
            get {
                return this.trackingidField;
            }
            set {
                this.trackingidField = value;
                this.RaisePropertyChanged("trackingid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string oid {
            get {
                return this.oidField;
            }
            set {
                this.oidField = value;
                this.RaisePropertyChanged("oid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string inoid {
            get {
                return this.inoidField;
            }
            set {
                this.inoidField = value;
                this.RaisePropertyChanged("inoid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fbid {
            get {
                return this.fbidField;
            }
            set {
                this.fbidField = value;
                this.RaisePropertyChanged("fbid");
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
