namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallFalldatenAbschleppdaten {
        
        private string anforderungszeitField;
        
        private string ankunftsZeitField;
        
        private string abschleppZeitField;
        
        private string leerfahrtField;
        
        private string abbestelltField;
        
        private string verbringungsortField;
        
        private string kFZPapiereField;
        
        private string reisepassField;
        
        private string personalausweisField;
        
        private string halterErmitteltField;
        
        private string mobileBeschilderungNameField;
        
        private string mobileBeschilderungDatumField;
        
        private string mobileBeschilderungStandBereitsField;
        
        private OWIGMDEDataMandantFallFalldatenAbschleppdatenAbschleppFahrzeug abschleppFahrzeugField;
        
        private OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeug abgeschlepptesFahrzeugField;
        
        public string Anforderungszeit {
            get {
                return this.anforderungszeitField;
            }
            set {
                this.anforderungszeitField = value;
            }
        }
        
        public string AnkunftsZeit {
            get {
                return this.ankunftsZeitField;
            }
            set {
                this.ankunftsZeitField = value;
            }
        }
        
        public string AbschleppZeit {
            get {
                return this.abschleppZeitField;
            }
            set {
                this.abschleppZeitField = value;
            }
        }
        
        public string Leerfahrt {
            get {
                return this.leerfahrtField;
            }
            set {
                this.leerfahrtField = value;
            }
        }
        
        public string Abbestellt {
            get {
                return this.abbestelltField;
            }
            set {
                this.abbestelltField = value;
            }
        }
        
        public string Verbringungsort {
            get {
                return this.verbringungsortField;
            }
            set {
                this.verbringungsortField = value;
            }
        }
        
        public string KFZPapiere {
            get {
                return this.kFZPapiereField;
            }
            set {
                this.kFZPapiereField = value;
            }
        }
        
        public string Reisepass {
            get {
                return this.reisepassField;
            }
            set {
                this.reisepassField = value;
            }
        }
        
        public string Personalausweis {
            get {
                return this.personalausweisField;
            }
            set {
                this.personalausweisField = value;
            }
        }
        
        public string HalterErmittelt {
            get {
                return this.halterErmitteltField;
            }
            set {
                this.halterErmitteltField = value;
            }
        }
        
        public string MobileBeschilderungName {
            get {
                return this.mobileBeschilderungNameField;
            }
            set {
                this.mobileBeschilderungNameField = value;
            }
        }
        
        public string MobileBeschilderungDatum {
            get {
                return this.mobileBeschilderungDatumField;
            }
            set {
                this.mobileBeschilderungDatumField = value;
            }
        }
        
        public string MobileBeschilderungStandBereits {
            get {
                return this.mobileBeschilderungStandBereitsField;
            }
            set {
                this.mobileBeschilderungStandBereitsField = value;
            }
        }
        
        public OWIGMDEDataMandantFallFalldatenAbschleppdatenAbschleppFahrzeug AbschleppFahrzeug {
            get {
                return this.abschleppFahrzeugField;
            }
            set {
                this.abschleppFahrzeugField = value;
            }
        }
        
        public OWIGMDEDataMandantFallFalldatenAbschleppdatenAbgeschlepptesFahrzeug AbgeschlepptesFahrzeug {
            get {
                return this.abgeschlepptesFahrzeugField;
            }
            set {
                this.abgeschlepptesFahrzeugField = value;
            }
        }
    }
}
