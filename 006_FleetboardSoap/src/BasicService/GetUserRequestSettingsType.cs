namespace FleetboardSoap.BasicService
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum GetUserRequestSettingsType
    {
        /// <remarks/>
        UserSettings,

        /// <remarks/>
        RightSettings,
    }
}
