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
    public class kickDown : object, System.ComponentModel.INotifyPropertyChanged {
        
        private long kickDownUseField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long KickDownUse {
            get {
                return this.kickDownUseField;
            }
            set {
                this.kickDownUseField = value;
                this.RaisePropertyChanged("KickDownUse");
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
