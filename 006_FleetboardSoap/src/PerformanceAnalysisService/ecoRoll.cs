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
    public class ecoRoll : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long ecoRollOnField;
        
        private long ecoRollActiveField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long EcoRollOn {
            get {
                return this.ecoRollOnField;
            }
            set {
                this.ecoRollOnField = value;
                this.RaisePropertyChanged("EcoRollOn");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public long EcoRollActive {
            get {
                return this.ecoRollActiveField;
            }
            set {
                this.ecoRollActiveField = value;
                this.RaisePropertyChanged("EcoRollActive");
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
