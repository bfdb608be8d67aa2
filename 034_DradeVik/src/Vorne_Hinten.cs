using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
[System.SerializableAttribute()]
public enum Vorne_Hinten {
    
    /// <remarks/>
    Vorne,
    
    /// <remarks/>
    Hinten,
}
