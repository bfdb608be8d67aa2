namespace FleetboardSoap.DrivingTimesAndRestPeriodsService {


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.fleetboard.com/DrivingTimesAndRestPeriodsService", ConfigurationName="DrivingTimesAndRestPeriodsService.DrivingTimesAndRestPeriodsServiceInterface")]
    public interface DrivingTimesAndRestPeriodsServiceInterface {
        
        // CODEGEN: Generating message contract since member getDriverPrognosisByDriver does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getDriverPrognosisByDriver", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentPerYearBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivitiesWithSummaryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SessionCursorRequestType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getDriverPrognosisByDriverResponse getDriverPrognosisByDriver(getDriverPrognosisByDriverRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getDriverPrognosisByDriver", ReplyAction="*")]
        System.Threading.Tasks.Task<getDriverPrognosisByDriverResponse> getDriverPrognosisByDriverAsync(getDriverPrognosisByDriverRequest request);
        
        // CODEGEN: Generating message contract since member getDriverPrognosisByVehicle does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getDriverPrognosisByVehicle", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentPerYearBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivitiesWithSummaryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SessionCursorRequestType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getDriverPrognosisByVehicleResponse getDriverPrognosisByVehicle(getDriverPrognosisByVehicleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getDriverPrognosisByVehicle", ReplyAction="*")]
        System.Threading.Tasks.Task<getDriverPrognosisByVehicleResponse> getDriverPrognosisByVehicleAsync(getDriverPrognosisByVehicleRequest request);
        
        // CODEGEN: Generating message contract since member getActivitiesByDriver does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getActivitiesByDriver", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentPerYearBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivitiesWithSummaryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SessionCursorRequestType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getActivitiesByDriverResponse getActivitiesByDriver(getActivitiesByDriverRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getActivitiesByDriver", ReplyAction="*")]
        System.Threading.Tasks.Task<getActivitiesByDriverResponse> getActivitiesByDriverAsync(getActivitiesByDriverRequest request);
        
        // CODEGEN: Generating message contract since member getActivitiesByVehicle does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getActivitiesByVehicle", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentPerYearBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivitiesWithSummaryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SessionCursorRequestType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getActivitiesByVehicleResponse getActivitiesByVehicle(getActivitiesByVehicleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getActivitiesByVehicle", ReplyAction="*")]
        System.Threading.Tasks.Task<getActivitiesByVehicleResponse> getActivitiesByVehicleAsync(getActivitiesByVehicleRequest request);
        
        // CODEGEN: Generating message contract since member getLastActivityByDriver does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getLastActivityByDriver", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentPerYearBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivitiesWithSummaryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SessionCursorRequestType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getLastActivityByDriverResponse getLastActivityByDriver(getLastActivityByDriverRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getLastActivityByDriver", ReplyAction="*")]
        System.Threading.Tasks.Task<getLastActivityByDriverResponse> getLastActivityByDriverAsync(getLastActivityByDriverRequest request);
        
        // CODEGEN: Generating message contract since member getLastActivityByVehicle does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getLastActivityByVehicle", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentPerYearBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivitiesWithSummaryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SessionCursorRequestType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getLastActivityByVehicleResponse getLastActivityByVehicle(getLastActivityByVehicleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getLastActivityByVehicle", ReplyAction="*")]
        System.Threading.Tasks.Task<getLastActivityByVehicleResponse> getLastActivityByVehicleAsync(getLastActivityByVehicleRequest request);
        
        // CODEGEN: Generating message contract since member getActivitySummary does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getActivitySummary", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentPerYearBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivitiesWithSummaryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SessionCursorRequestType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getActivitySummaryResponse1 getActivitySummary(getActivitySummaryRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getActivitySummary", ReplyAction="*")]
        System.Threading.Tasks.Task<getActivitySummaryResponse1> getActivitySummaryAsync(getActivitySummaryRequest request);
        
        // CODEGEN: Generating message contract since member getActivitiesWithSummaryByDriver does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getActivitiesWithSummaryByDriver", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentPerYearBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivitiesWithSummaryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SessionCursorRequestType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getActivitiesWithSummaryByDriverResponse1 getActivitiesWithSummaryByDriver(getActivitiesWithSummaryByDriverRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getActivitiesWithSummaryByDriver", ReplyAction="*")]
        System.Threading.Tasks.Task<getActivitiesWithSummaryByDriverResponse1> getActivitiesWithSummaryByDriverAsync(getActivitiesWithSummaryByDriverRequest request);
        
        // CODEGEN: Generating message contract since member getActivitiesWithSummaryByVehicle does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getActivitiesWithSummaryByVehicle", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentPerYearBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivitiesWithSummaryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SessionCursorRequestType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getActivitiesWithSummaryByVehicleResponse1 getActivitiesWithSummaryByVehicle(getActivitiesWithSummaryByVehicleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getActivitiesWithSummaryByVehicle", ReplyAction="*")]
        System.Threading.Tasks.Task<getActivitiesWithSummaryByVehicleResponse1> getActivitiesWithSummaryByVehicleAsync(getActivitiesWithSummaryByVehicleRequest request);
        
        // CODEGEN: Generating message contract since member getShiftTimesByDriver does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getShiftTimesByDriver", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivityBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PeriodContentPerYearBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ActivitiesWithSummaryBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SessionCursorRequestType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getShiftTimesByDriverResponse1 getShiftTimesByDriver(getShiftTimesByDriverRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getShiftTimesByDriver", ReplyAction="*")]
        System.Threading.Tasks.Task<getShiftTimesByDriverResponse1> getShiftTimesByDriverAsync(getShiftTimesByDriverRequest request);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum noResultReasonType {
        
        /// <remarks/>
        DRIVER_CURRENTLY_IN_OTHER_FLEET,
        
        /// <remarks/>
        PROBLEM_CREATING_PROGNOSIS,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum periodKindType {
        
        /// <remarks/>
        period_Day,
        
        /// <remarks/>
        period_Week,
        
        /// <remarks/>
        period_Month,
    }
}

namespace FleetboardSoap.OrderService {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum FinishOrderRequestTypeConfirmation {
        
        /// <remarks/>
        NO,
        
        /// <remarks/>
        READ,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum FinishOrderRequestTypeSend {
        
        /// <remarks/>
        YES,
        
        /// <remarks/>
        NO,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum GeoMatchAddressResponseTypeMatchedAddressQuality {
        
        /// <remarks/>
        MISMATCH,
        
        /// <remarks/>
        EXACT,
        
        /// <remarks/>
        STREET,
        
        /// <remarks/>
        PCODE,
        
        /// <remarks/>
        DISTRICT,
        
        /// <remarks/>
        LOCALITY,
        
        /// <remarks/>
        REGION,
        
        /// <remarks/>
        COUNTRY,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum GetEmptyOrderRequestTypeConfirmation {
        
        /// <remarks/>
        RECEIVED,
        
        /// <remarks/>
        READ,
        
        /// <remarks/>
        RECEIVEDREAD,
        
        /// <remarks/>
        NO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum GetEmptyOrderRequestTypeEditHelp {
        
        /// <remarks/>
        @true,
        
        /// <remarks/>
        @false,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum GetOrderRequestTypeFlag {
        
        /// <remarks/>
        CREATED,
        
        /// <remarks/>
        CONNECT2TOUR,
        
        /// <remarks/>
        SENDING,
        
        /// <remarks/>
        SENT,
        
        /// <remarks/>
        RECACK,
        
        /// <remarks/>
        READACK,
        
        /// <remarks/>
        NOTRECEIVED,
        
        /// <remarks/>
        TIMEOUT,
        
        /// <remarks/>
        UNREAD,
        
        /// <remarks/>
        DONE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum GetTourRequestTypeFlag {
        
        /// <remarks/>
        CREATED,
        
        /// <remarks/>
        CONNECT2VEHICLE,
        
        /// <remarks/>
        PLANNED,
        
        /// <remarks/>
        SENT,
        
        /// <remarks/>
        DONE,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum OrderConfirmation {
        
        /// <remarks/>
        READ,
        
        /// <remarks/>
        RECEIVED,
        
        /// <remarks/>
        RECEIVEDREAD,
        
        /// <remarks/>
        NO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum OrderDeliveryPriority {
        
        /// <remarks/>
        High,
        
        /// <remarks/>
        Normal,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum OrderFlag {
        
        /// <remarks/>
        CREATED,
        
        /// <remarks/>
        CONNECT2TOUR,
        
        /// <remarks/>
        SENDING,
        
        /// <remarks/>
        SENT,
        
        /// <remarks/>
        RECACK,
        
        /// <remarks/>
        READACK,
        
        /// <remarks/>
        TIMEOUT,
        
        /// <remarks/>
        UNREAD,
        
        /// <remarks/>
        DONE,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.fleetboard.com/OrderService", ConfigurationName="OrderService.OrderService")]
    public interface OrderService {
        
        [System.ServiceModel.OperationContractAttribute(Action="insertOrder", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        insertOrderResponse1 insertOrder(insertOrderRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="insertOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<insertOrderResponse1> insertOrderAsync(insertOrderRequest request);
        
        // CODEGEN: Generating message contract since member updateOrder does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="updateOrder", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        updateOrderResponse1 updateOrder(updateOrderRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="updateOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<updateOrderResponse1> updateOrderAsync(updateOrderRequest request);
        
        // CODEGEN: Generating message contract since member deleteOrder does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="deleteOrder", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteOrderResponse1 deleteOrder(deleteOrderRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="deleteOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<deleteOrderResponse1> deleteOrderAsync(deleteOrderRequest request);
        
        // CODEGEN: Generating message contract since member finishOrder does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="finishOrder", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        finishOrderResponse1 finishOrder(finishOrderRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="finishOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<finishOrderResponse1> finishOrderAsync(finishOrderRequest request);
        
        // CODEGEN: Generating message contract since member connectOrder2Tour does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="connectOrder2Tour", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        connectOrder2TourResponse1 connectOrder2Tour(connectOrder2TourRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="connectOrder2Tour", ReplyAction="*")]
        System.Threading.Tasks.Task<connectOrder2TourResponse1> connectOrder2TourAsync(connectOrder2TourRequest request);
        
        // CODEGEN: Generating message contract since member disconnectOrderFromTour does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="disconnectOrderFromTour", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        disconnectOrderFromTourResponse1 disconnectOrderFromTour(disconnectOrderFromTourRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="disconnectOrderFromTour", ReplyAction="*")]
        System.Threading.Tasks.Task<disconnectOrderFromTourResponse1> disconnectOrderFromTourAsync(disconnectOrderFromTourRequest request);
        
        // CODEGEN: Generating message contract since member disconnectTourFromVehicle does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="disconnectTourFromVehicle", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        disconnectTourFromVehicleResponse1 disconnectTourFromVehicle(disconnectTourFromVehicleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="disconnectTourFromVehicle", ReplyAction="*")]
        System.Threading.Tasks.Task<disconnectTourFromVehicleResponse1> disconnectTourFromVehicleAsync(disconnectTourFromVehicleRequest request);
        
        // CODEGEN: Generating message contract since member connectTour2Vehicle does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="connectTour2Vehicle", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        connectTour2VehicleResponse1 connectTour2Vehicle(connectTour2VehicleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="connectTour2Vehicle", ReplyAction="*")]
        System.Threading.Tasks.Task<connectTour2VehicleResponse1> connectTour2VehicleAsync(connectTour2VehicleRequest request);
        
        // CODEGEN: Generating message contract since member createTour does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="createTour", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createTourResponse1 createTour(createTourRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="createTour", ReplyAction="*")]
        System.Threading.Tasks.Task<createTourResponse1> createTourAsync(createTourRequest request);
        
        // CODEGEN: Generating message contract since member getFormDef does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getFormDef", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getFormDefResponse1 getFormDef(getFormDefRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getFormDef", ReplyAction="*")]
        System.Threading.Tasks.Task<getFormDefResponse1> getFormDefAsync(getFormDefRequest request);
        
        // CODEGEN: Generating message contract since member getTour does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getTour", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getTourResponse1 getTour(getTourRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getTour", ReplyAction="*")]
        System.Threading.Tasks.Task<getTourResponse1> getTourAsync(getTourRequest request);
        
        // CODEGEN: Generating message contract since member getOrder does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getOrder", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getOrderResponse1 getOrder(getOrderRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<getOrderResponse1> getOrderAsync(getOrderRequest request);
        
        // CODEGEN: Generating message contract since member getOrderTemplate does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getOrderTemplate", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getOrderTemplateResponse1 getOrderTemplate(getOrderTemplateRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getOrderTemplate", ReplyAction="*")]
        System.Threading.Tasks.Task<getOrderTemplateResponse1> getOrderTemplateAsync(getOrderTemplateRequest request);
        
        // CODEGEN: Generating message contract since member getEmptyOrder does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="getEmptyOrder", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getEmptyOrderResponse1 getEmptyOrder(getEmptyOrderRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getEmptyOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<getEmptyOrderResponse1> getEmptyOrderAsync(getEmptyOrderRequest request);
        
        // CODEGEN: Generating message contract since member finishTour does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="finishTour", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        finishTourResponse1 finishTour(finishTourRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="finishTour", ReplyAction="*")]
        System.Threading.Tasks.Task<finishTourResponse1> finishTourAsync(finishTourRequest request);
        
        // CODEGEN: Generating message contract since member deleteTour does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="deleteTour", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteTourResponse1 deleteTour(deleteTourRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="deleteTour", ReplyAction="*")]
        System.Threading.Tasks.Task<deleteTourResponse1> deleteTourAsync(deleteTourRequest request);
        
        // CODEGEN: Generating message contract since member updateTour does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="updateTour", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        updateTourResponse1 updateTour(updateTourRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="updateTour", ReplyAction="*")]
        System.Threading.Tasks.Task<updateTourResponse1> updateTourAsync(updateTourRequest request);
        
        // CODEGEN: Generating message contract since member geomatch does not have a top-level response wrapper, and the call does not use the default wrapper name
        [System.ServiceModel.OperationContractAttribute(Action="geomatch", ReplyAction="*")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(dtcoCapabilityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(User[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PropertyType))]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        geomatchResponse1 geomatch(geomatchRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="geomatch", ReplyAction="*")]
        System.Threading.Tasks.Task<geomatchResponse1> geomatchAsync(geomatchRequest request);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum TourFlag {
        
        /// <remarks/>
        CREATED,
        
        /// <remarks/>
        CONNECT2VEHICLE,
        
        /// <remarks/>
        PLANNED,
        
        /// <remarks/>
        SENT,
        
        /// <remarks/>
        DONE,
    }
}

namespace FleetboardSoap.PerformanceAnalysisService {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public enum ContainsVehicleDataSetList {
        
        /// <remarks/>
        TRUE,
        
        /// <remarks/>
        FALSE,
    }
}
