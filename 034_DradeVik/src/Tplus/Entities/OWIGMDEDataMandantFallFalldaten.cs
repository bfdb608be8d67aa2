namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallFalldaten {
        
        private OWIGMDEDataMandantFallFalldatenFahrzeug fahrzeugField;
        
        private string messgeraeteNummerField;
        
        private string messgeraeteNummer2Field;
        
        private string datumVerfolgungsverjaehrungField;
        
        private string datumVollstreckungsverjaehrungField;
        
        private string datumZustellungField;
        
        private string datumRechtskraftField;
        
        private string aktenzeichenVorverfahrenField;
        
        private string notizField;
        
        private string gefahrgutField;
        
        private string verwerfungsgrundField;
        
        private string wOSachbearbeiterNRField;
        
        private string aktenzeichenField;
        
        private string kassenzeichenField;
        
        private OWIGMDEDataMandantFallFalldatenTattag tattagField;
        
        private OWIGMDEDataMandantFallFalldatenTatzeit tatzeitField;
        
        private OWIGMDEDataMandantFallFalldatenVentilstellung ventilstellungField;
        
        private string statusField;
        
        private OWIGMDEDataMandantFallFalldatenAbschleppdaten abschleppdatenField;
        
        public OWIGMDEDataMandantFallFalldatenFahrzeug Fahrzeug {
            get {
                return this.fahrzeugField;
            }
            set {
                this.fahrzeugField = value;
            }
        }
        
        public string MessgeraeteNummer {
            get {
                return this.messgeraeteNummerField;
            }
            set {
                this.messgeraeteNummerField = value;
            }
        }
        
        public string MessgeraeteNummer2 {
            get {
                return this.messgeraeteNummer2Field;
            }
            set {
                this.messgeraeteNummer2Field = value;
            }
        }
        
        public string DatumVerfolgungsverjaehrung {
            get {
                return this.datumVerfolgungsverjaehrungField;
            }
            set {
                this.datumVerfolgungsverjaehrungField = value;
            }
        }
        
        public string DatumVollstreckungsverjaehrung {
            get {
                return this.datumVollstreckungsverjaehrungField;
            }
            set {
                this.datumVollstreckungsverjaehrungField = value;
            }
        }
        
        public string DatumZustellung {
            get {
                return this.datumZustellungField;
            }
            set {
                this.datumZustellungField = value;
            }
        }
        
        public string DatumRechtskraft {
            get {
                return this.datumRechtskraftField;
            }
            set {
                this.datumRechtskraftField = value;
            }
        }
        
        public string AktenzeichenVorverfahren {
            get {
                return this.aktenzeichenVorverfahrenField;
            }
            set {
                this.aktenzeichenVorverfahrenField = value;
            }
        }
        
        public string Notiz {
            get {
                return this.notizField;
            }
            set {
                this.notizField = value;
            }
        }
        
        public string Gefahrgut {
            get {
                return this.gefahrgutField;
            }
            set {
                this.gefahrgutField = value;
            }
        }
        
        public string Verwerfungsgrund {
            get {
                return this.verwerfungsgrundField;
            }
            set {
                this.verwerfungsgrundField = value;
            }
        }
        
        public string WOSachbearbeiterNR {
            get {
                return this.wOSachbearbeiterNRField;
            }
            set {
                this.wOSachbearbeiterNRField = value;
            }
        }
        
        public string Aktenzeichen {
            get {
                return this.aktenzeichenField;
            }
            set {
                this.aktenzeichenField = value;
            }
        }
        
        public string Kassenzeichen {
            get {
                return this.kassenzeichenField;
            }
            set {
                this.kassenzeichenField = value;
            }
        }
        
        public OWIGMDEDataMandantFallFalldatenTattag Tattag {
            get {
                return this.tattagField;
            }
            set {
                this.tattagField = value;
            }
        }
        
        public OWIGMDEDataMandantFallFalldatenTatzeit Tatzeit {
            get {
                return this.tatzeitField;
            }
            set {
                this.tatzeitField = value;
            }
        }
        
        public OWIGMDEDataMandantFallFalldatenVentilstellung Ventilstellung {
            get {
                return this.ventilstellungField;
            }
            set {
                this.ventilstellungField = value;
            }
        }
        
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public OWIGMDEDataMandantFallFalldatenAbschleppdaten Abschleppdaten {
            get {
                return this.abschleppdatenField;
            }
            set {
                this.abschleppdatenField = value;
            }
        }
    }
}
