namespace FleetboardSoap.TripRecordService {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum GetTripRecordResponseTypeTripRecordReportTripRecordKind {
        
        /// <remarks/>
        DRIVE,
        
        /// <remarks/>
        PAUSE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum TimeRangeTypeModel {
        
        /// <remarks/>
        ONLY_RECENT_MESSAGES,
        
        /// <remarks/>
        TODAY,
        
        /// <remarks/>
        THIS_WEEK,
        
        /// <remarks/>
        THIS_MONTH,
        
        /// <remarks/>
        YESTERDAY,
        
        /// <remarks/>
        LAST_WEEK,
        
        /// <remarks/>
        LAST_MONTH,
        
        /// <remarks/>
        PERIOD,
    }
}
