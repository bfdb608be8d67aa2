namespace FleetboardSoap.TransportManagementService {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum dataType {
        
        /// <remarks/>
        STRING,
        
        /// <remarks/>
        DATETIME,
        
        /// <remarks/>
        NUMBER,
        
        /// <remarks/>
        DECIMAL,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum currentStatesearchType {
        
        /// <remarks/>
        CREATED,
        
        /// <remarks/>
        SENT,
        
        /// <remarks/>
        FINISHED,
        
        /// <remarks/>
        RECEIVED,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum statesearchType {
        
        /// <remarks/>
        CREATED,
        
        /// <remarks/>
        SENT,
        
        /// <remarks/>
        RECEIVED,
        
        /// <remarks/>
        FINISHED,
        
        /// <remarks/>
        UPDATED,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum createComplexTMObjectResponseOption {
        
        /// <remarks/>
        ID_TREE,
        
        /// <remarks/>
        ROOT_ID,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.fleetboard.com/TransportManagementService", ConfigurationName="TransportManagementService.TransportManagementService")]
    public interface TransportManagementService {
        
        [System.ServiceModel.OperationContractAttribute(Action="createTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.createTMObjectResponse createTMObject(FleetboardSoap.TransportManagementService.createTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="createTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.createTMObjectResponse> createTMObjectAsync(FleetboardSoap.TransportManagementService.createTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="createComplexTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.createComplexTMObjectResponse createComplexTMObject(FleetboardSoap.TransportManagementService.createComplexTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="createComplexTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.createComplexTMObjectResponse> createComplexTMObjectAsync(FleetboardSoap.TransportManagementService.createComplexTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="updateTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.updateTMObjectResponse updateTMObject(FleetboardSoap.TransportManagementService.updateTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="updateTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.updateTMObjectResponse> updateTMObjectAsync(FleetboardSoap.TransportManagementService.updateTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.getTMObjectResponse getTMObject(FleetboardSoap.TransportManagementService.getTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getTMObjectResponse> getTMObjectAsync(FleetboardSoap.TransportManagementService.getTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getRootTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.getRootTMObjectResponse getRootTMObject(FleetboardSoap.TransportManagementService.getRootTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getRootTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getRootTMObjectResponse> getRootTMObjectAsync(FleetboardSoap.TransportManagementService.getRootTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="sendTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.sendTMObjectResponse sendTMObject(FleetboardSoap.TransportManagementService.sendTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="sendTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.sendTMObjectResponse> sendTMObjectAsync(FleetboardSoap.TransportManagementService.sendTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="finishTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.finishTMObjectResponse finishTMObject(FleetboardSoap.TransportManagementService.finishTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="finishTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.finishTMObjectResponse> finishTMObjectAsync(FleetboardSoap.TransportManagementService.finishTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="deleteTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.deleteTMObjectResponse deleteTMObject(FleetboardSoap.TransportManagementService.deleteTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="deleteTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.deleteTMObjectResponse> deleteTMObjectAsync(FleetboardSoap.TransportManagementService.deleteTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getHistoryTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.getHistoryTMObjectResponse getHistoryTMObject(FleetboardSoap.TransportManagementService.getHistoryTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getHistoryTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getHistoryTMObjectResponse> getHistoryTMObjectAsync(FleetboardSoap.TransportManagementService.getHistoryTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getEmptyTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.getEmptyTMObjectResponse getEmptyTMObject(FleetboardSoap.TransportManagementService.getEmptyTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getEmptyTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getEmptyTMObjectResponse> getEmptyTMObjectAsync(FleetboardSoap.TransportManagementService.getEmptyTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="scheduleTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.scheduleTMObjectResponse scheduleTMObject(FleetboardSoap.TransportManagementService.scheduleTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="scheduleTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.scheduleTMObjectResponse> scheduleTMObjectAsync(FleetboardSoap.TransportManagementService.scheduleTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="unscheduleTMObject", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.unscheduleTMObjectResponse unscheduleTMObject(FleetboardSoap.TransportManagementService.unscheduleTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="unscheduleTMObject", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.unscheduleTMObjectResponse> unscheduleTMObjectAsync(FleetboardSoap.TransportManagementService.unscheduleTMObjectRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="addTMObjectAttachment", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.addTMObjectAttachmentResponse addTMObjectAttachment(FleetboardSoap.TransportManagementService.addTMObjectAttachmentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="addTMObjectAttachment", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.addTMObjectAttachmentResponse> addTMObjectAttachmentAsync(FleetboardSoap.TransportManagementService.addTMObjectAttachmentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="removeTMObjectAttachment", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.TransportManagementService.removeTMObjectAttachmentResponse removeTMObjectAttachment(FleetboardSoap.TransportManagementService.removeTMObjectAttachmentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="removeTMObjectAttachment", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.removeTMObjectAttachmentResponse> removeTMObjectAttachmentAsync(FleetboardSoap.TransportManagementService.removeTMObjectAttachmentRequest request);
    }
}
