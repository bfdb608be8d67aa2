namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeugSchaedenSchaden {
        
        private OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeugSchaedenSchadenMarker[] markierungenField;
        
        private OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeugSchaedenSchadenSchadenFoto[] schadenFotosField;
        
        private string uebersichtsFotoField;
        
        private string beschreibungField;
        
        private string fahrzeugseiteField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Marker", IsNullable=false)]
        public OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeugSchaedenSchadenMarker[] Markierungen {
            get {
                return this.markierungenField;
            }
            set {
                this.markierungenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("SchadenFoto", IsNullable=false)]
        public OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeugSchaedenSchadenSchadenFoto[] SchadenFotos {
            get {
                return this.schadenFotosField;
            }
            set {
                this.schadenFotosField = value;
            }
        }
        
        public string UebersichtsFoto {
            get {
                return this.uebersichtsFotoField;
            }
            set {
                this.uebersichtsFotoField = value;
            }
        }
        
        public string Beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
        
        public string Fahrzeugseite {
            get {
                return this.fahrzeugseiteField;
            }
            set {
                this.fahrzeugseiteField = value;
            }
        }
    }
}
