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
    public class GetMBPerformanceAnalysisDriverResponseTypeMBPerformanceAnalysisDriverReportGrades : object, System.ComponentModel.INotifyPropertyChanged {
        
        private double drivingStyleField;
        
        private bool drivingStyleFieldSpecified;
        
        private double drivingStyleConsField;
        
        private bool drivingStyleConsFieldSpecified;
        
        private double drivingStyleConsPreventiveField;
        
        private bool drivingStyleConsPreventiveFieldSpecified;
        
        private double drivingStyleConsEngineOperationMNField;
        
        private bool drivingStyleConsEngineOperationMNFieldSpecified;
        
        private double drivingStyleConsPedalMovementsField;
        
        private bool drivingStyleConsPedalMovementsFieldSpecified;
        
        private double drivingStyleConsUniformSpeedField;
        
        private bool drivingStyleConsUniformSpeedFieldSpecified;
        
        private double drivingStyleConsStopsField;
        
        private bool drivingStyleConsStopsFieldSpecified;
        
        private double drivingStyleBrakeField;
        
        private bool drivingStyleBrakeFieldSpecified;
        
        private double drivingStyleBrakePreventiveField;
        
        private bool drivingStyleBrakePreventiveFieldSpecified;
        
        private double drivingStyleBrakeDecelerationField;
        
        private bool drivingStyleBrakeDecelerationFieldSpecified;
        
        private double degreeOfDifficultyField;
        
        private bool degreeOfDifficultyFieldSpecified;
        
        private double degreeOfDifficultyAverageSlopeField;
        
        private bool degreeOfDifficultyAverageSlopeFieldSpecified;
        
        private double degreeOfDifficultyWeightField;
        
        private bool degreeOfDifficultyWeightFieldSpecified;
        
        private double degreeOfDifficultyStopsField;
        
        private bool degreeOfDifficultyStopsFieldSpecified;
        
        private double torqueClassificationField;
        
        private bool torqueClassificationFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public double DrivingStyle {
            get {
                return this.drivingStyleField;
            }
            set {
                this.drivingStyleField = value;
                this.RaisePropertyChanged("DrivingStyle");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrivingStyleSpecified {
            get {
                return this.drivingStyleFieldSpecified;
            }
            set {
                this.drivingStyleFieldSpecified = value;
                this.RaisePropertyChanged("DrivingStyleSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public double DrivingStyleCons {
            get {
                return this.drivingStyleConsField;
            }
            set {
                this.drivingStyleConsField = value;
                this.RaisePropertyChanged("DrivingStyleCons");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrivingStyleConsSpecified {
            get {
                return this.drivingStyleConsFieldSpecified;
            }
            set {
                this.drivingStyleConsFieldSpecified = value;
                this.RaisePropertyChanged("DrivingStyleConsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public double DrivingStyleConsPreventive {
            get {
                return this.drivingStyleConsPreventiveField;
            }
            set {
                this.drivingStyleConsPreventiveField = value;
                this.RaisePropertyChanged("DrivingStyleConsPreventive");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrivingStyleConsPreventiveSpecified {
            get {
                return this.drivingStyleConsPreventiveFieldSpecified;
            }
            set {
                this.drivingStyleConsPreventiveFieldSpecified = value;
                this.RaisePropertyChanged("DrivingStyleConsPreventiveSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public double DrivingStyleConsEngineOperationMN {
            get {
                return this.drivingStyleConsEngineOperationMNField;
            }
            set {
                this.drivingStyleConsEngineOperationMNField = value;
                this.RaisePropertyChanged("DrivingStyleConsEngineOperationMN");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrivingStyleConsEngineOperationMNSpecified {
            get {
                return this.drivingStyleConsEngineOperationMNFieldSpecified;
            }
            set {
                this.drivingStyleConsEngineOperationMNFieldSpecified = value;
                this.RaisePropertyChanged("DrivingStyleConsEngineOperationMNSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public double DrivingStyleConsPedalMovements {
            get {
                return this.drivingStyleConsPedalMovementsField;
            }
            set {
                this.drivingStyleConsPedalMovementsField = value;
                this.RaisePropertyChanged("DrivingStyleConsPedalMovements");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrivingStyleConsPedalMovementsSpecified {
            get {
                return this.drivingStyleConsPedalMovementsFieldSpecified;
            }
            set {
                this.drivingStyleConsPedalMovementsFieldSpecified = value;
                this.RaisePropertyChanged("DrivingStyleConsPedalMovementsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public double DrivingStyleConsUniformSpeed {
            get {
                return this.drivingStyleConsUniformSpeedField;
            }
            set {
                this.drivingStyleConsUniformSpeedField = value;
                this.RaisePropertyChanged("DrivingStyleConsUniformSpeed");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrivingStyleConsUniformSpeedSpecified {
            get {
                return this.drivingStyleConsUniformSpeedFieldSpecified;
            }
            set {
                this.drivingStyleConsUniformSpeedFieldSpecified = value;
                this.RaisePropertyChanged("DrivingStyleConsUniformSpeedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public double DrivingStyleConsStops {
            get {
                return this.drivingStyleConsStopsField;
            }
            set {
                this.drivingStyleConsStopsField = value;
                this.RaisePropertyChanged("DrivingStyleConsStops");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrivingStyleConsStopsSpecified {
            get {
                return this.drivingStyleConsStopsFieldSpecified;
            }
            set {
                this.drivingStyleConsStopsFieldSpecified = value;
                this.RaisePropertyChanged("DrivingStyleConsStopsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public double DrivingStyleBrake {
            get {
                return this.drivingStyleBrakeField;
            }
            set {
                this.drivingStyleBrakeField = value;
                this.RaisePropertyChanged("DrivingStyleBrake");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrivingStyleBrakeSpecified {
            get {
                return this.drivingStyleBrakeFieldSpecified;
            }
            set {
                this.drivingStyleBrakeFieldSpecified = value;
                this.RaisePropertyChanged("DrivingStyleBrakeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public double DrivingStyleBrakePreventive {
            get {
                return this.drivingStyleBrakePreventiveField;
            }
            set {
                this.drivingStyleBrakePreventiveField = value;
                this.RaisePropertyChanged("DrivingStyleBrakePreventive");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrivingStyleBrakePreventiveSpecified {
            get {
                return this.drivingStyleBrakePreventiveFieldSpecified;
            }
            set {
                this.drivingStyleBrakePreventiveFieldSpecified = value;
                this.RaisePropertyChanged("DrivingStyleBrakePreventiveSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public double DrivingStyleBrakeDeceleration {
            get {
                return this.drivingStyleBrakeDecelerationField;
            }
            set {
                this.drivingStyleBrakeDecelerationField = value;
                this.RaisePropertyChanged("DrivingStyleBrakeDeceleration");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrivingStyleBrakeDecelerationSpecified {
            get {
                return this.drivingStyleBrakeDecelerationFieldSpecified;
            }
            set {
                this.drivingStyleBrakeDecelerationFieldSpecified = value;
                this.RaisePropertyChanged("DrivingStyleBrakeDecelerationSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public double DegreeOfDifficulty {
            get {
                return this.degreeOfDifficultyField;
            }
            set {
                this.degreeOfDifficultyField = value;
                this.RaisePropertyChanged("DegreeOfDifficulty");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DegreeOfDifficultySpecified {
            get {
                return this.degreeOfDifficultyFieldSpecified;
            }
            set {
                this.degreeOfDifficultyFieldSpecified = value;
                this.RaisePropertyChanged("DegreeOfDifficultySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public double DegreeOfDifficultyAverageSlope {
            get {
                return this.degreeOfDifficultyAverageSlopeField;
            }
            set {
                this.degreeOfDifficultyAverageSlopeField = value;
                this.RaisePropertyChanged("DegreeOfDifficultyAverageSlope");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DegreeOfDifficultyAverageSlopeSpecified {
            get {
                return this.degreeOfDifficultyAverageSlopeFieldSpecified;
            }
            set {
                this.degreeOfDifficultyAverageSlopeFieldSpecified = value;
                this.RaisePropertyChanged("DegreeOfDifficultyAverageSlopeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public double DegreeOfDifficultyWeight {
            get {
                return this.degreeOfDifficultyWeightField;
            }
            set {
                this.degreeOfDifficultyWeightField = value;
                this.RaisePropertyChanged("DegreeOfDifficultyWeight");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DegreeOfDifficultyWeightSpecified {
            get {
                return this.degreeOfDifficultyWeightFieldSpecified;
            }
            set {
                this.degreeOfDifficultyWeightFieldSpecified = value;
                this.RaisePropertyChanged("DegreeOfDifficultyWeightSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public double DegreeOfDifficultyStops {
            get {
                return this.degreeOfDifficultyStopsField;
            }
            set {
                this.degreeOfDifficultyStopsField = value;
                this.RaisePropertyChanged("DegreeOfDifficultyStops");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DegreeOfDifficultyStopsSpecified {
            get {
                return this.degreeOfDifficultyStopsFieldSpecified;
            }
            set {
                this.degreeOfDifficultyStopsFieldSpecified = value;
                this.RaisePropertyChanged("DegreeOfDifficultyStopsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public double TorqueClassification {
            get {
                return this.torqueClassificationField;
            }
            set {
                this.torqueClassificationField = value;
                this.RaisePropertyChanged("TorqueClassification");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TorqueClassificationSpecified {
            get {
                return this.torqueClassificationFieldSpecified;
            }
            set {
                this.torqueClassificationFieldSpecified = value;
                this.RaisePropertyChanged("TorqueClassificationSpecified");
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
