namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallTatbestand {
        
        private string verstossartField;
        
        private string tateinheitnummerField;
        
        private string texttypField;
        
        private string fahrverbotField;
        
        private string tatbestandsnummerField;
        
        private string tatbestandstextField;
        
        private string punkteField;
        
        private string betragField;
        
        private OWIGMDEDataMandantFallTatbestandTatdaten tatdatenField;
        
        private string konkretisierungenField;
        
        private string bETOriginaltextField;
        
        private string bETVariablenField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Verstossart {
            get {
                return this.verstossartField;
            }
            set {
                this.verstossartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Tateinheitnummer {
            get {
                return this.tateinheitnummerField;
            }
            set {
                this.tateinheitnummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Texttyp {
            get {
                return this.texttypField;
            }
            set {
                this.texttypField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Fahrverbot {
            get {
                return this.fahrverbotField;
            }
            set {
                this.fahrverbotField = value;
            }
        }
        
        public string Tatbestandsnummer {
            get {
                return this.tatbestandsnummerField;
            }
            set {
                this.tatbestandsnummerField = value;
            }
        }
        
        public string Tatbestandstext {
            get {
                return this.tatbestandstextField;
            }
            set {
                this.tatbestandstextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Punkte {
            get {
                return this.punkteField;
            }
            set {
                this.punkteField = value;
            }
        }
        
        public string Betrag {
            get {
                return this.betragField;
            }
            set {
                this.betragField = value;
            }
        }
        
        public OWIGMDEDataMandantFallTatbestandTatdaten Tatdaten {
            get {
                return this.tatdatenField;
            }
            set {
                this.tatdatenField = value;
            }
        }
        
        public string Konkretisierungen {
            get {
                return this.konkretisierungenField;
            }
            set {
                this.konkretisierungenField = value;
            }
        }
        
        public string BETOriginaltext {
            get {
                return this.bETOriginaltextField;
            }
            set {
                this.bETOriginaltextField = value;
            }
        }
        
        public string BETVariablen {
            get {
                return this.bETVariablenField;
            }
            set {
                this.bETVariablenField = value;
            }
        }
    }
}
