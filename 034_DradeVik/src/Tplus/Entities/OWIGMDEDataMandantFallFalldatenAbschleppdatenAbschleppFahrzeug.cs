namespace Tplus.Entities {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OWIGMDEDataMandantFallFalldatenAbschleppdatenAbschleppFahrzeug {
        
        private OWIGMDEDataMandantFallFalldatenAbschleppdatenAbschleppFahrzeugFirma firmaField;
        
        private OWIGMDEDataMandantFallFalldatenAbschleppdatenAbschleppFahrzeugFahrer fahrerField;
        
        private string kfzKennzeichenField;
        
        private string artField;
        
        public OWIGMDEDataMandantFallFalldatenAbschleppdatenAbschleppFahrzeugFirma Firma {
            get {
                return this.firmaField;
            }
            set {
                this.firmaField = value;
            }
        }
        
        public OWIGMDEDataMandantFallFalldatenAbschleppdatenAbschleppFahrzeugFahrer Fahrer {
            get {
                return this.fahrerField;
            }
            set {
                this.fahrerField = value;
            }
        }
        
        public string KfzKennzeichen {
            get {
                return this.kfzKennzeichenField;
            }
            set {
                this.kfzKennzeichenField = value;
            }
        }
        
        public string Art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
    }
}
