using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
[System.SerializableAttribute()]
public enum Beteiligter_Funktion {
    
    /// <remarks/>
    keine,
    
    /// <remarks/>
    Betroffener,
    
    /// <remarks/>
    Zustellbevollmächtigter,
    
    /// <remarks/>
    Rechtsvertreter,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Gesetzlicher Vertreter")]
    GesetzlicherVertreter,
}
