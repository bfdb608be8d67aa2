using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace FleetboardSoap.PerformanceAnalysisService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public class GetMBPerformanceAnalysisDriverResponseTypeMBPerformanceAnalysisDriverReportConsumption : object, System.ComponentModel.INotifyPropertyChanged {
        
        private double driveConsumptionField;
        
        private bool driveConsumptionFieldSpecified;
        
        private double totalConsumptionField;
        
        private bool totalConsumptionFieldSpecified;
        
        private double idleConsumptionField;
        
        private bool idleConsumptionFieldSpecified;
        
        private double adBlueConsumptionField;
        
        private bool adBlueConsumptionFieldSpecified;
        
        private double idleConsumptionPTOActiveField;
        
        private bool idleConsumptionPTOActiveFieldSpecified;
        
        private double idleConsumptionPTOInactiveField;
        
        private bool idleConsumptionPTOInactiveFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public double DriveConsumption {
            get {
                return this.driveConsumptionField;
            }
            set {
                this.driveConsumptionField = value;
                this.RaisePropertyChanged("DriveConsumption");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DriveConsumptionSpecified {
            get {
                return this.driveConsumptionFieldSpecified;
            }
            set {
                this.driveConsumptionFieldSpecified = value;
                this.RaisePropertyChanged("DriveConsumptionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public double TotalConsumption {
            get {
                return this.totalConsumptionField;
            }
            set {
                this.totalConsumptionField = value;
                this.RaisePropertyChanged("TotalConsumption");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalConsumptionSpecified {
            get {
                return this.totalConsumptionFieldSpecified;
            }
            set {
                this.totalConsumptionFieldSpecified = value;
                this.RaisePropertyChanged("TotalConsumptionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public double IdleConsumption {
            get {
                return this.idleConsumptionField;
            }
            set {
                this.idleConsumptionField = value;
                this.RaisePropertyChanged("IdleConsumption");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdleConsumptionSpecified {
            get {
                return this.idleConsumptionFieldSpecified;
            }
            set {
                this.idleConsumptionFieldSpecified = value;
                this.RaisePropertyChanged("IdleConsumptionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public double AdBlueConsumption {
            get {
                return this.adBlueConsumptionField;
            }
            set {
                this.adBlueConsumptionField = value;
                this.RaisePropertyChanged("AdBlueConsumption");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdBlueConsumptionSpecified {
            get {
                return this.adBlueConsumptionFieldSpecified;
            }
            set {
                this.adBlueConsumptionFieldSpecified = value;
                this.RaisePropertyChanged("AdBlueConsumptionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public double IdleConsumptionPTOActive {
            get {
                return this.idleConsumptionPTOActiveField;
            }
            set {
                this.idleConsumptionPTOActiveField = value;
                this.RaisePropertyChanged("IdleConsumptionPTOActive");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdleConsumptionPTOActiveSpecified {
            get {
                return this.idleConsumptionPTOActiveFieldSpecified;
            }
            set {
                this.idleConsumptionPTOActiveFieldSpecified = value;
                this.RaisePropertyChanged("IdleConsumptionPTOActiveSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public double IdleConsumptionPTOInactive {
            get {
                return this.idleConsumptionPTOInactiveField;
            }
            set {
                this.idleConsumptionPTOInactiveField = value;
                this.RaisePropertyChanged("IdleConsumptionPTOInactive");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdleConsumptionPTOInactiveSpecified {
            get {
                return this.idleConsumptionPTOInactiveFieldSpecified;
            }
            set {
                this.idleConsumptionPTOInactiveFieldSpecified = value;
                this.RaisePropertyChanged("IdleConsumptionPTOInactiveSpecified");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
