using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
[System.SerializableAttribute()]
public enum Beteiligter_Typ {
    
    /// <remarks/>
    Betroffener,
    
    /// <remarks/>
    Halter,
    
    /// <remarks/>
    Führer,
    
    /// <remarks/>
    Unfallgegner,
    
    /// <remarks/>
    Rechtsvertreter,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Gesetzlicher Vertreter")]
    GesetzlicherVertreter,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Auslagen-Adressat")]
    AuslagenAdressat,
    
    /// <remarks/>
    Anzeigenerstatter,
    
    /// <remarks/>
    Versicherung,
    
    /// <remarks/>
    Polizei,
    
    /// <remarks/>
    Meldeamt,
    
    /// <remarks/>
    Zulassungsstelle,
    
    /// <remarks/>
    Sachverständiger,
    
    /// <remarks/>
    Sonstige,
    
    /// <remarks/>
    Verantwortlicher,
    
    /// <remarks/>
    Zeugen,
    
    /// <remarks/>
    Firma,
}
