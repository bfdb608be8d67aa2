namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallFalldatenFahrzeug {
        
        private string nationalitaetField;
        
        private string verkehrsbeteiligungField;
        
        private string verkehrsbeteiligungKurzformField;
        
        private string farbeField;
        
        private string fabrikatField;
        
        private string kennzeichenField;
        
        private Kennzeichenart kennzeichenartField;
        
        private bool kennzeichenartFieldSpecified;
        
        private Kennzeichenfarbe kennzeichenfarbeField;
        
        private bool kennzeichenfarbeFieldSpecified;
        
        private string kennzeichenzusatzField;
        
        private string kfzZusatzField;
        
        private Geschlecht geschlechtFahrerField;
        
        private bool geschlechtFahrerFieldSpecified;
        
        private string kennzeichenAnhaengerField;
        
        private string zulaessigesGesamtgewichtKfzField;
        
        private string zulaessigesGesamtgewichtAnhaengerField;
        
        public string Nationalitaet {
            get {
                return this.nationalitaetField;
            }
            set {
                this.nationalitaetField = value;
            }
        }
        
        public string Verkehrsbeteiligung {
            get {
                return this.verkehrsbeteiligungField;
            }
            set {
                this.verkehrsbeteiligungField = value;
            }
        }
        
        public string VerkehrsbeteiligungKurzform {
            get {
                return this.verkehrsbeteiligungKurzformField;
            }
            set {
                this.verkehrsbeteiligungKurzformField = value;
            }
        }
        
        public string Farbe {
            get {
                return this.farbeField;
            }
            set {
                this.farbeField = value;
            }
        }
        
        public string Fabrikat {
            get {
                return this.fabrikatField;
            }
            set {
                this.fabrikatField = value;
            }
        }
        
        public string Kennzeichen {
            get {
                return this.kennzeichenField;
            }
            set {
                this.kennzeichenField = value;
            }
        }
        
        public Kennzeichenart Kennzeichenart {
            get {
                return this.kennzeichenartField;
            }
            set {
                this.kennzeichenartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KennzeichenartSpecified {
            get {
                return this.kennzeichenartFieldSpecified;
            }
            set {
                this.kennzeichenartFieldSpecified = value;
            }
        }
        
        public Kennzeichenfarbe Kennzeichenfarbe {
            get {
                return this.kennzeichenfarbeField;
            }
            set {
                this.kennzeichenfarbeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KennzeichenfarbeSpecified {
            get {
                return this.kennzeichenfarbeFieldSpecified;
            }
            set {
                this.kennzeichenfarbeFieldSpecified = value;
            }
        }
        
        public string Kennzeichenzusatz {
            get {
                return this.kennzeichenzusatzField;
            }
            set {
                this.kennzeichenzusatzField = value;
            }
        }
        
        public string KfzZusatz {
            get {
                return this.kfzZusatzField;
            }
            set {
                this.kfzZusatzField = value;
            }
        }
        
        public Geschlecht GeschlechtFahrer {
            get {
                return this.geschlechtFahrerField;
            }
            set {
                this.geschlechtFahrerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeschlechtFahrerSpecified {
            get {
                return this.geschlechtFahrerFieldSpecified;
            }
            set {
                this.geschlechtFahrerFieldSpecified = value;
            }
        }
        
        public string KennzeichenAnhaenger {
            get {
                return this.kennzeichenAnhaengerField;
            }
            set {
                this.kennzeichenAnhaengerField = value;
            }
        }
        
        public string ZulaessigesGesamtgewichtKfz {
            get {
                return this.zulaessigesGesamtgewichtKfzField;
            }
            set {
                this.zulaessigesGesamtgewichtKfzField = value;
            }
        }
        
        public string ZulaessigesGesamtgewichtAnhaenger {
            get {
                return this.zulaessigesGesamtgewichtAnhaengerField;
            }
            set {
                this.zulaessigesGesamtgewichtAnhaengerField = value;
            }
        }
    }
}
