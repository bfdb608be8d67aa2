namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeugSchaeden {
        
        private OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeugSchaedenSchaden schadenField;
        
        public OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeugSchaedenSchaden Schaden {
            get {
                return this.schadenField;
            }
            set {
                this.schadenField = value;
            }
        }
    }
}
