using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class OWIGMDEDataMandantFallTatbestandTatdaten {
    
    private string gemessenField;
    
    private string zulaessigField;
    
    private string gemessenerAbstandField;
    
    private string parkuhrNummerField;
    
    private string ersteKontrollzeitField;
    
    private OWIGMDEDataMandantFallTatbestandTatdatenVentilstellung ventilstellungField;
    
    private string wagenseiteField;
    
    private string parkscheibenstandField;
    
    private string restbreiteField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Gemessen {
        get {
            return this.gemessenField;
        }
        set {
            this.gemessenField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Zulaessig {
        get {
            return this.zulaessigField;
        }
        set {
            this.zulaessigField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string GemessenerAbstand {
        get {
            return this.gemessenerAbstandField;
        }
        set {
            this.gemessenerAbstandField = value;
        }
    }
    
    /// <remarks/>
    public string ParkuhrNummer {
        get {
            return this.parkuhrNummerField;
        }
        set {
            this.parkuhrNummerField = value;
        }
    }
    
    /// <remarks/>
    public string ErsteKontrollzeit {
        get {
            return this.ersteKontrollzeitField;
        }
        set {
            this.ersteKontrollzeitField = value;
        }
    }
    
    /// <remarks/>
    public OWIGMDEDataMandantFallTatbestandTatdatenVentilstellung Ventilstellung {
        get {
            return this.ventilstellungField;
        }
        set {
            this.ventilstellungField = value;
        }
    }
    
    /// <remarks/>
    public string Wagenseite {
        get {
            return this.wagenseiteField;
        }
        set {
            this.wagenseiteField = value;
        }
    }
    
    /// <remarks/>
    public string Parkscheibenstand {
        get {
            return this.parkscheibenstandField;
        }
        set {
            this.parkscheibenstandField = value;
        }
    }
    
    /// <remarks/>
    public string Restbreite {
        get {
            return this.restbreiteField;
        }
        set {
            this.restbreiteField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class OWIGMDEDataMandantFallTatbestandTatdatenVentilstellung {
    
    private string vorneField;
    
    private string hintenField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Vorne {
        get {
            return this.vorneField;
        }
        set {
            this.vorneField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string Hinten {
        get {
            return this.hintenField;
        }
        set {
            this.hintenField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class OWIGMDEDataMandantFallTatorte {
    
    private string messsstellennummerField;
    
    private string objektnummerField;
    
    private string[] tatortField;
    
    /// <remarks/>
    public string Messsstellennummer {
        get {
            return this.messsstellennummerField;
        }
        set {
            this.messsstellennummerField = value;
        }
    }
    
    /// <remarks/>
    public string Objektnummer {
        get {
            return this.objektnummerField;
        }
        set {
            this.objektnummerField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Tatort")]
    public string[] Tatort {
        get {
            return this.tatortField;
        }
        set {
            this.tatortField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class OWIGMDEDataMandantFallZahlung {
    
    private string zahlDatumField;
    
    private string zahlBetragField;
    
    private object zahlwegField;
    
    private string buchungsDatumField;
    
    private string buchungsZeitField;
    
    /// <remarks/>
    public string ZahlDatum {
        get {
            return this.zahlDatumField;
        }
        set {
            this.zahlDatumField = value;
        }
    }
    
    /// <remarks/>
    public string ZahlBetrag {
        get {
            return this.zahlBetragField;
        }
        set {
            this.zahlBetragField = value;
        }
    }
    
    /// <remarks/>
    public object Zahlweg {
        get {
            return this.zahlwegField;
        }
        set {
            this.zahlwegField = value;
        }
    }
    
    /// <remarks/>
    public string BuchungsDatum {
        get {
            return this.buchungsDatumField;
        }
        set {
            this.buchungsDatumField = value;
        }
    }
    
    /// <remarks/>
    public string BuchungsZeit {
        get {
            return this.buchungsZeitField;
        }
        set {
            this.buchungsZeitField = value;
        }
    }
}
