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
    public class GetMBPerformanceAnalysisDriverResponseTypeMBPerformanceAnalysisDriverReportAvgValues : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long weightField;
        
        private bool weightFieldSpecified;
        
        private double speedField;
        
        private bool speedFieldSpecified;
        
        private double overallConsumptionField;
        
        private bool overallConsumptionFieldSpecified;
        
        private double driveConsumptionField;
        
        private bool driveConsumptionFieldSpecified;
        
        private double adBlueConsumptionField;
        
        private bool adBlueConsumptionFieldSpecified;
        
        private double adBlueToFuelRatioConsumptionField;
        
        private bool adBlueToFuelRatioConsumptionFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
                this.RaisePropertyChanged("Weight");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeightSpecified {
            get {
                return this.weightFieldSpecified;
            }
            set {
                this.weightFieldSpecified = value;
                this.RaisePropertyChanged("WeightSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public double Speed {
            get {
                return this.speedField;
            }
            set {
                this.speedField = value;
                this.RaisePropertyChanged("Speed");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpeedSpecified {
            get {
                return this.speedFieldSpecified;
            }
            set {
                this.speedFieldSpecified = value;
                this.RaisePropertyChanged("SpeedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public double OverallConsumption {
            get {
                return this.overallConsumptionField;
            }
            set {
                this.overallConsumptionField = value;
                this.RaisePropertyChanged("OverallConsumption");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OverallConsumptionSpecified {
            get {
                return this.overallConsumptionFieldSpecified;
            }
            set {
                this.overallConsumptionFieldSpecified = value;
                this.RaisePropertyChanged("OverallConsumptionSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public double AdBlueToFuelRatioConsumption {
            get {
                return this.adBlueToFuelRatioConsumptionField;
            }
            set {
                this.adBlueToFuelRatioConsumptionField = value;
                this.RaisePropertyChanged("AdBlueToFuelRatioConsumption");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdBlueToFuelRatioConsumptionSpecified {
            get {
                return this.adBlueToFuelRatioConsumptionFieldSpecified;
            }
            set {
                this.adBlueToFuelRatioConsumptionFieldSpecified = value;
                this.RaisePropertyChanged("AdBlueToFuelRatioConsumptionSpecified");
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
