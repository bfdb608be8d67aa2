namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeug {
        
        private string zustandField;
        
        private Ja_Nein kofferraumGeschlossenField;
        
        private bool kofferraumGeschlossenFieldSpecified;
        
        private Ja_Nein geoeffnetField;
        
        private bool geoeffnetFieldSpecified;
        
        private Ja_Nein geschlossenField;
        
        private bool geschlossenFieldSpecified;
        
        private string hinweisHinterlassenField;
        
        private string ladungField;
        
        private Vorne_Hinten vorneHintenField;
        
        private bool vorneHintenFieldSpecified;
        
        private string gewichtField;
        
        private string parkausweisField;
        
        private OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeugSchaeden schaedenField;
        
        public string Zustand {
            get {
                return this.zustandField;
            }
            set {
                this.zustandField = value;
            }
        }
        
        public Ja_Nein KofferraumGeschlossen {
            get {
                return this.kofferraumGeschlossenField;
            }
            set {
                this.kofferraumGeschlossenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KofferraumGeschlossenSpecified {
            get {
                return this.kofferraumGeschlossenFieldSpecified;
            }
            set {
                this.kofferraumGeschlossenFieldSpecified = value;
            }
        }
        
        public Ja_Nein Geoeffnet {
            get {
                return this.geoeffnetField;
            }
            set {
                this.geoeffnetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeoeffnetSpecified {
            get {
                return this.geoeffnetFieldSpecified;
            }
            set {
                this.geoeffnetFieldSpecified = value;
            }
        }
        
        public Ja_Nein Geschlossen {
            get {
                return this.geschlossenField;
            }
            set {
                this.geschlossenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeschlossenSpecified {
            get {
                return this.geschlossenFieldSpecified;
            }
            set {
                this.geschlossenFieldSpecified = value;
            }
        }
        
        public string HinweisHinterlassen {
            get {
                return this.hinweisHinterlassenField;
            }
            set {
                this.hinweisHinterlassenField = value;
            }
        }
        
        public string Ladung {
            get {
                return this.ladungField;
            }
            set {
                this.ladungField = value;
            }
        }
        
        public Vorne_Hinten VorneHinten {
            get {
                return this.vorneHintenField;
            }
            set {
                this.vorneHintenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VorneHintenSpecified {
            get {
                return this.vorneHintenFieldSpecified;
            }
            set {
                this.vorneHintenFieldSpecified = value;
            }
        }
        
        public string Gewicht {
            get {
                return this.gewichtField;
            }
            set {
                this.gewichtField = value;
            }
        }
        
        public string Parkausweis {
            get {
                return this.parkausweisField;
            }
            set {
                this.parkausweisField = value;
            }
        }
        
        public OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeugSchaeden Schaeden {
            get {
                return this.schaedenField;
            }
            set {
                this.schaedenField = value;
            }
        }
    }
}
