namespace FleetboardSoap.TransportManagementConfigService {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum semanticType {
        
        /// <remarks/>
        OBJECT,
        
        /// <remarks/>
        OBJECTTYPE,
        
        /// <remarks/>
        FORMDEF,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.fleetboard.com/TransportManagementConfigService", ConfigurationName="TransportManagementConfigService.TransportManagementConfigService")]
    public interface TransportManagementConfigService {
        
        [System.ServiceModel.OperationContractAttribute(Action="getTMSemantic", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementConfigService.getTMSemanticResponse getTMSemantic(FleetboardSoap.TransportManagementConfigService.getTMSemanticRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getTMSemantic", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementConfigService.getTMSemanticResponse> getTMSemanticAsync(FleetboardSoap.TransportManagementConfigService.getTMSemanticRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getTMObjectType", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementConfigService.getTMObjectTypeResponse getTMObjectType(FleetboardSoap.TransportManagementConfigService.getTMObjectTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getTMObjectType", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementConfigService.getTMObjectTypeResponse> getTMObjectTypeAsync(FleetboardSoap.TransportManagementConfigService.getTMObjectTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getTMStructure", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementConfigService.getTMStructureResponse getTMStructure(FleetboardSoap.TransportManagementConfigService.getTMStructureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getTMStructure", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementConfigService.getTMStructureResponse> getTMStructureAsync(FleetboardSoap.TransportManagementConfigService.getTMStructureRequest request);
    }
}
