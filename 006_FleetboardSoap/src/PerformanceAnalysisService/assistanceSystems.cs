using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace FleetboardSoap.PerformanceAnalysisService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public class assistanceSystems : object, System.ComponentModel.INotifyPropertyChanged {
        
        private kickDown kickDownField;
        
        private ecoRoll ecoRollField;
        
        private drivingPrograms drivingProgramsField;
        
        private cruiseControlModes cruiseControlModesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public kickDown KickDown {
            get {
                return this.kickDownField;
            }
            set {
                this.kickDownField = value;
                this.RaisePropertyChanged("KickDown");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ecoRoll EcoRoll {
            get {
                return this.ecoRollField;
            }
            set {
                this.ecoRollField = value;
                this.RaisePropertyChanged("EcoRoll");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public drivingPrograms DrivingPrograms {
            get {
                return this.drivingProgramsField;
            }
            set {
                this.drivingProgramsField = value;
                this.RaisePropertyChanged("DrivingPrograms");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public cruiseControlModes CruiseControlModes {
            get {
                return this.cruiseControlModesField;
            }
            set {
                this.cruiseControlModesField = value;
                this.RaisePropertyChanged("CruiseControlModes");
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
