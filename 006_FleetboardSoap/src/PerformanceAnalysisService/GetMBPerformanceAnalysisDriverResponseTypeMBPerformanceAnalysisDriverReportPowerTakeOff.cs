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
    public class GetMBPerformanceAnalysisDriverResponseTypeMBPerformanceAnalysisDriverReportPowerTakeOff : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long pto1Field;
        
        private bool pto1FieldSpecified;
        
        private long pto2Field;
        
        private bool pto2FieldSpecified;
        
        private long pto3Field;
        
        private bool pto3FieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long Pto1 {
            get {
                return this.pto1Field;
            }
            set {
                this.pto1Field = value;
                this.RaisePropertyChanged("Pto1");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Pto1Specified {
            get {
                return this.pto1FieldSpecified;
            }
            set {
                this.pto1FieldSpecified = value;
                this.RaisePropertyChanged("Pto1Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public long Pto2 {
            get {
                return this.pto2Field;
            }
            set {
                this.pto2Field = value;
                this.RaisePropertyChanged("Pto2");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Pto2Specified {
            get {
                return this.pto2FieldSpecified;
            }
            set {
                this.pto2FieldSpecified = value;
                this.RaisePropertyChanged("Pto2Specified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public long Pto3 {
            get {
                return this.pto3Field;
            }
            set {
                this.pto3Field = value;
                this.RaisePropertyChanged("Pto3");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Pto3Specified {
            get {
                return this.pto3FieldSpecified;
            }
            set {
                this.pto3FieldSpecified = value;
                this.RaisePropertyChanged("Pto3Specified");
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
