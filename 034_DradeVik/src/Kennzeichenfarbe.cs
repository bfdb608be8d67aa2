using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
[System.SerializableAttribute()]
public enum Kennzeichenfarbe {
    
    /// <remarks/>
    grün,
    
    /// <remarks/>
    schwarz,
    
    /// <remarks/>
    blau,
}
