namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallBeteiligterZusatzdatenFuehrerschein {
        
        private string nummerField;
        
        private string ausstellungsbehoerdeField;
        
        private string ausstellungsdatumField;
        
        private string zusatztextField;
        
        public string Nummer {
            get {
                return this.nummerField;
            }
            set {
                this.nummerField = value;
            }
        }
        
        public string Ausstellungsbehoerde {
            get {
                return this.ausstellungsbehoerdeField;
            }
            set {
                this.ausstellungsbehoerdeField = value;
            }
        }
        
        public string Ausstellungsdatum {
            get {
                return this.ausstellungsdatumField;
            }
            set {
                this.ausstellungsdatumField = value;
            }
        }
        
        public string Zusatztext {
            get {
                return this.zusatztextField;
            }
            set {
                this.zusatztextField = value;
            }
        }
    }
}
