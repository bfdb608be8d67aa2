using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
[System.SerializableAttribute()]
public enum Anrede {
    
    /// <remarks/>
    Firma,
    
    /// <remarks/>
    Anwaltskanzlei,
    
    /// <remarks/>
    Herr,
    
    /// <remarks/>
    Frau,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("-")]
    Item,
    
    /// <remarks/>
    Eheleute,
    
    /// <remarks/>
    Haltergemeinschaft,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Verein. männl.")]
    Vereinmännl,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Verein. weibl.")]
    Vereinweibl,
}
