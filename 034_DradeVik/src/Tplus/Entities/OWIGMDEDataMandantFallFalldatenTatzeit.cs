namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallFalldatenTatzeit {
        
        private string vonField;
        
        private string bisField;
        
        public string Von {
            get {
                return this.vonField;
            }
            set {
                this.vonField = value;
            }
        }
        
        public string Bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
    }
}
