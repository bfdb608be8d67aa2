namespace FleetboardSoap.PosService {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum SetpointSensorDTO {
        
        /// <remarks/>
        Setpoint1,
        
        /// <remarks/>
        Setpoint2,
        
        /// <remarks/>
        Setpoint3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum TemperatureSensorDTO {
        
        /// <remarks/>
        TemperaturSensor1,
        
        /// <remarks/>
        TemperaturSensor2,
        
        /// <remarks/>
        TemperaturSensor3,
        
        /// <remarks/>
        TemperaturSensor4,
        
        /// <remarks/>
        TemperaturSensor5,
        
        /// <remarks/>
        TemperaturSensor6,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum CompartmentOperationModeDTO {
        
        /// <remarks/>
        On,
        
        /// <remarks/>
        Off,
        
        /// <remarks/>
        Cooling,
        
        /// <remarks/>
        Heating,
        
        /// <remarks/>
        Defrost,
        
        /// <remarks/>
        Pretrip,
        
        /// <remarks/>
        Null,
        
        /// <remarks/>
        Invalid,
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        Diagnostic,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum CurrentFuelLevelColorDTO {
        
        /// <remarks/>
        red,
        
        /// <remarks/>
        yellow,
        
        /// <remarks/>
        green,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum CurrentPowerModeDTO {
        
        /// <remarks/>
        Electric,
        
        /// <remarks/>
        Diesel,
        
        /// <remarks/>
        Unknown,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum BatteryConcernedDTO {
        
        /// <remarks/>
        CTU1_Battery,
        
        /// <remarks/>
        CTU2_LIN_Battery,
        
        /// <remarks/>
        External_Battery,
        
        /// <remarks/>
        Boardnet_12V,
        
        /// <remarks/>
        Boardnet_24V,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum CurrentReeferOperationModeDTO {
        
        /// <remarks/>
        StartStop,
        
        /// <remarks/>
        Continuous,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum TirePositionDTO {
        
        /// <remarks/>
        FrontLeftWheel,
        
        /// <remarks/>
        FrontRightWheel,
        
        /// <remarks/>
        MiddleLeftWheel,
        
        /// <remarks/>
        MiddleRightWheel,
        
        /// <remarks/>
        RearLeftWheel,
        
        /// <remarks/>
        RearRightWheel,
        
        /// <remarks/>
        SpareWheel,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum serviceType {
        
        /// <remarks/>
        VM,
        
        /// <remarks/>
        TM,
        
        /// <remarks/>
        ALL,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum TrailerCoupled {
        
        /// <remarks/>
        Coupled,
        
        /// <remarks/>
        Uncoupled,
        
        /// <remarks/>
        Unknown,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum TrailerState {
        
        /// <remarks/>
        ACTIVE,
        
        /// <remarks/>
        INACTIVE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum Device2VehicleConnectionStatusType {
        
        /// <remarks/>
        FREE,
        
        /// <remarks/>
        REQUESTED,
        
        /// <remarks/>
        CONNECTED,
        
        /// <remarks/>
        REJECTED,
        
        /// <remarks/>
        UNAVAILABLE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum TspAccountState {
        
        /// <remarks/>
        UNREGISTERED,
        
        /// <remarks/>
        REGISTER_PENDING,
        
        /// <remarks/>
        REGISTER_ERROR,
        
        /// <remarks/>
        REGISTERED,
        
        /// <remarks/>
        UNREGISTER_PENDING,
        
        /// <remarks/>
        UNREGISTER_ERROR,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum WatchboxAlarmReasonDTO {
        
        /// <remarks/>
        WatchboxEntry,
        
        /// <remarks/>
        WatchboxExit,
        
        /// <remarks/>
        WatchboxEntryTimeDifference,
        
        /// <remarks/>
        WatchboxExitTimeDifference,
        
        /// <remarks/>
        WatchboxMonitoringFinished,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum telematicGroupIDType {
        
        /// <remarks/>
        MB,
        
        /// <remarks/>
        AM,
        
        /// <remarks/>
        DISPOSITION,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum GetLastPositionRequestTypeAdditionalState {
        
        /// <remarks/>
        STATE_OF_VEHICLE,
        
        /// <remarks/>
        STATE_OF_TIMEMANAGEMENT,
        
        /// <remarks/>
        STATE_OF_ORDERMANAGEMENT,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.fleetboard.com/PosService", ConfigurationName="PosService.PosService")]
    public interface PosService {
        
        [System.ServiceModel.OperationContractAttribute(Action="getPosReport", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PosService.getPosReportResponse1 getPosReport(FleetboardSoap.PosService.getPosReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getPosReport", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PosService.getPosReportResponse1> getPosReportAsync(FleetboardSoap.PosService.getPosReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getPosReportTrace", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PosService.getPosReportTraceResponse1 getPosReportTrace(FleetboardSoap.PosService.getPosReportTraceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getPosReportTrace", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PosService.getPosReportTraceResponse1> getPosReportTraceAsync(FleetboardSoap.PosService.getPosReportTraceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getReply", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PosService.getReplyResponse1 getReply(FleetboardSoap.PosService.getReplyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getReply", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PosService.getReplyResponse1> getReplyAsync(FleetboardSoap.PosService.getReplyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getCurrentState", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PosService.getCurrentStateResponse1 getCurrentState(FleetboardSoap.PosService.getCurrentStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getCurrentState", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PosService.getCurrentStateResponse1> getCurrentStateAsync(FleetboardSoap.PosService.getCurrentStateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getLocationDescription", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PosService.getLocationDescriptionResponse1 getLocationDescription(FleetboardSoap.PosService.getLocationDescriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getLocationDescription", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PosService.getLocationDescriptionResponse1> getLocationDescriptionAsync(FleetboardSoap.PosService.getLocationDescriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getLastPosition", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PosService.getLastPositionResponse1 getLastPosition(FleetboardSoap.PosService.getLastPositionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getLastPosition", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PosService.getLastPositionResponse1> getLastPositionAsync(FleetboardSoap.PosService.getLastPositionRequest request);
    }
}
