namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeugSchaedenSchadenMarker {
        
        private string artField;
        
        private string xyField;
        
        public string Art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        
        public string XY {
            get {
                return this.xyField;
            }
            set {
                this.xyField = value;
            }
        }
    }
}
