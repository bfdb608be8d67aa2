namespace TachoPlus.Telematics.SpedionMessageService
{
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.spedion.de/simpex/0.50")]
    public class Message : object, System.ComponentModel.INotifyPropertyChanged {
        
        private decimal messageIDField;
        
        private string vehicleField;
        
        private long vehicleIdField;
        
        private string vehicleNumberPlateField;
        
        private string textField;
        
        private string referenceField;
        
        private double latitudeField;
        
        private double longitudeField;
        
        private Tour tourField;
        
        private Place placeField;
        
        private Order orderField;
        
        private int formField;
        
        private FmsData fmsField;
        
        private bool fmsValidField;
        
        private AdditionalValues additionalValuesField;
        
        private double odometerField;
        
        private double speedField;
        
        private Address locationInformationField;
        
        private User senderField;
        
        private string formNameField;
        
        private Driver driverField;
        
        private CoDriver[] coDriversField;
        
        private Attachment attachmentField;
        
        private Attachment attachmentFromDispoField;
        
        private Gps gpsField;
        
        private AttachedObject[] attachedObjectsField;
        
        private System.DateTime messageTimeUtcField;
        
        private System.Nullable<int> customerIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal MessageID {
            get {
                return this.messageIDField;
            }
            set {
                this.messageIDField = value;
                this.RaisePropertyChanged("MessageID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Vehicle {
            get {
                return this.vehicleField;
            }
            set {
                this.vehicleField = value;
                this.RaisePropertyChanged("Vehicle");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string VehicleNumberPlate {
            get {
                return this.vehicleNumberPlateField;
            }
            set {
                this.vehicleNumberPlateField = value;
                this.RaisePropertyChanged("VehicleNumberPlate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
                this.RaisePropertyChanged("Text");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
                this.RaisePropertyChanged("Reference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public double Latitude {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;
                this.RaisePropertyChanged("Latitude");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public double Longitude {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;
                this.RaisePropertyChanged("Longitude");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public Tour Tour {
            get {
                return this.tourField;
            }
            set {
                this.tourField = value;
                this.RaisePropertyChanged("Tour");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public Place Place {
            get {
                return this.placeField;
            }
            set {
                this.placeField = value;
                this.RaisePropertyChanged("Place");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int Form {
            get {
                return this.formField;
            }
            set {
                this.formField = value;
                this.RaisePropertyChanged("Form");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public FmsData Fms {
            get {
                return this.fmsField;
            }
            set {
                this.fmsField = value;
                this.RaisePropertyChanged("Fms");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool FmsValid {
            get {
                return this.fmsValidField;
            }
            set {
                this.fmsValidField = value;
                this.RaisePropertyChanged("FmsValid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public AdditionalValues AdditionalValues {
            get {
                return this.additionalValuesField;
            }
            set {
                this.additionalValuesField = value;
                this.RaisePropertyChanged("AdditionalValues");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public double Odometer {
            get {
                return this.odometerField;
            }
            set {
                this.odometerField = value;
                this.RaisePropertyChanged("Odometer");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public double Speed {
            get {
                return this.speedField;
            }
            set {
                this.speedField = value;
                this.RaisePropertyChanged("Speed");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public Address LocationInformation {
            get {
                return this.locationInformationField;
            }
            set {
                this.locationInformationField = value;
                this.RaisePropertyChanged("LocationInformation");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public User Sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
                this.RaisePropertyChanged("Sender");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string FormName {
            get {
                return this.formNameField;
            }
            set {
                this.formNameField = value;
                this.RaisePropertyChanged("FormName");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public Driver Driver {
            get {
                return this.driverField;
            }
            set {
                this.driverField = value;
                this.RaisePropertyChanged("Driver");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=21)]
        public CoDriver[] CoDrivers {
            get {
                return this.coDriversField;
            }
            set {
                this.coDriversField = value;
                this.RaisePropertyChanged("CoDrivers");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public Attachment Attachment {
            get {
                return this.attachmentField;
            }
            set {
                this.attachmentField = value;
                this.RaisePropertyChanged("Attachment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public Attachment AttachmentFromDispo {
            get {
                return this.attachmentFromDispoField;
            }
            set {
                this.attachmentFromDispoField = value;
                this.RaisePropertyChanged("AttachmentFromDispo");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public Gps Gps {
            get {
                return this.gpsField;
            }
            set {
                this.gpsField = value;
                this.RaisePropertyChanged("Gps");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=23)]
        public AttachedObject[] AttachedObjects {
            get {
                return this.attachedObjectsField;
            }
            set {
                this.attachedObjectsField = value;
                this.RaisePropertyChanged("AttachedObjects");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public System.DateTime MessageTimeUtc {
            get {
                return this.messageTimeUtcField;
            }
            set {
                this.messageTimeUtcField = value;
                this.RaisePropertyChanged("MessageTimeUtc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=25)]
        public System.Nullable<int> CustomerId {
            get {
                return this.customerIdField;
            }
            set {
                this.customerIdField = value;
                this.RaisePropertyChanged("CustomerId");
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
