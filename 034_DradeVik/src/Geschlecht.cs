using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
[System.SerializableAttribute()]
public enum Geschlecht {
    
    /// <remarks/>
    weiblich,
    
    /// <remarks/>
    männlich,
    
    /// <remarks/>
    unbekannt,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("nicht erfasst")]
    nichterfasst,
}
