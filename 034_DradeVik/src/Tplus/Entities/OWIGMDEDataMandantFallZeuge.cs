namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallZeuge {
        
        private string nummerField;
        
        private string[] zeilenField;
        
        public string Nummer {
            get {
                return this.nummerField;
            }
            set {
                this.nummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Zeile", IsNullable=false)]
        public string[] Zeilen {
            get {
                return this.zeilenField;
            }
            set {
                this.zeilenField = value;
            }
        }
    }
}
