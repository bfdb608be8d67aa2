namespace FleetboardSoap.PerformanceAnalysisService {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum analysisModelType {
        
        /// <remarks/>
        ToursSummary,
        
        /// <remarks/>
        PeriodBreakDown,
        
        /// <remarks/>
        PredefinedPeriods,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum period1Type {
        
        /// <remarks/>
        YEAR,
        
        /// <remarks/>
        FIRST_HALF,
        
        /// <remarks/>
        SECOND_HALF,
        
        /// <remarks/>
        FIRST_QUARTER,
        
        /// <remarks/>
        SECOND_QUARTER,
        
        /// <remarks/>
        THIRD_QUARTER,
        
        /// <remarks/>
        FOURTH_QUARTER,
        
        /// <remarks/>
        JANUARY,
        
        /// <remarks/>
        FEBRUARY,
        
        /// <remarks/>
        MARCH,
        
        /// <remarks/>
        APRIL,
        
        /// <remarks/>
        MAY,
        
        /// <remarks/>
        JUNE,
        
        /// <remarks/>
        JULY,
        
        /// <remarks/>
        AUGUST,
        
        /// <remarks/>
        SEPTEMBER,
        
        /// <remarks/>
        OCTOBER,
        
        /// <remarks/>
        NOVEMBER,
        
        /// <remarks/>
        DECEMBER,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum period2Type {
        
        /// <remarks/>
        ANNUAL,
        
        /// <remarks/>
        BIANNUAL,
        
        /// <remarks/>
        QUARTERLY,
        
        /// <remarks/>
        MONTHLY,
        
        /// <remarks/>
        WEEKLY,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fleetboard.com/data")]
    public enum calendarWeekType {
        
        /// <remarks/>
        _1,
        
        /// <remarks/>
        _2,
        
        /// <remarks/>
        _3,
        
        /// <remarks/>
        _4,
        
        /// <remarks/>
        _5,
        
        /// <remarks/>
        _6,
        
        /// <remarks/>
        _7,
        
        /// <remarks/>
        _8,
        
        /// <remarks/>
        _9,
        
        /// <remarks/>
        _10,
        
        /// <remarks/>
        _11,
        
        /// <remarks/>
        _12,
        
        /// <remarks/>
        _13,
        
        /// <remarks/>
        _14,
        
        /// <remarks/>
        _15,
        
        /// <remarks/>
        _16,
        
        /// <remarks/>
        _17,
        
        /// <remarks/>
        _18,
        
        /// <remarks/>
        _19,
        
        /// <remarks/>
        _20,
        
        /// <remarks/>
        _21,
        
        /// <remarks/>
        _22,
        
        /// <remarks/>
        _23,
        
        /// <remarks/>
        _24,
        
        /// <remarks/>
        _25,
        
        /// <remarks/>
        _26,
        
        /// <remarks/>
        _27,
        
        /// <remarks/>
        _28,
        
        /// <remarks/>
        _29,
        
        /// <remarks/>
        _30,
        
        /// <remarks/>
        _31,
        
        /// <remarks/>
        _32,
        
        /// <remarks/>
        _33,
        
        /// <remarks/>
        _34,
        
        /// <remarks/>
        _35,
        
        /// <remarks/>
        _36,
        
        /// <remarks/>
        _37,
        
        /// <remarks/>
        _38,
        
        /// <remarks/>
        _39,
        
        /// <remarks/>
        _40,
        
        /// <remarks/>
        _41,
        
        /// <remarks/>
        _42,
        
        /// <remarks/>
        _43,
        
        /// <remarks/>
        _44,
        
        /// <remarks/>
        _45,
        
        /// <remarks/>
        _46,
        
        /// <remarks/>
        _47,
        
        /// <remarks/>
        _48,
        
        /// <remarks/>
        _49,
        
        /// <remarks/>
        _50,
        
        /// <remarks/>
        _51,
        
        /// <remarks/>
        _52,
        
        /// <remarks/>
        _53,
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.fleetboard.com/PerformanceAnalysisService", ConfigurationName="PerformanceAnalysisService.PerformanceAnalysisServiceInterface")]
    public interface PerformanceAnalysisServiceInterface {
        
        [System.ServiceModel.OperationContractAttribute(Action="getMBPerformanceAnalysisVehicle", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisVehicleResponse1 getMBPerformanceAnalysisVehicle(FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisVehicleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getMBPerformanceAnalysisVehicle", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisVehicleResponse1> getMBPerformanceAnalysisVehicleAsync(FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisVehicleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getMBPerformanceAnalysisDriver", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisDriverResponse1 getMBPerformanceAnalysisDriver(FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisDriverRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getMBPerformanceAnalysisDriver", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisDriverResponse1> getMBPerformanceAnalysisDriverAsync(FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisDriverRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getUniversalPerformanceAnalysisVehicle", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisVehicleResponse1 getUniversalPerformanceAnalysisVehicle(FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisVehicleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getUniversalPerformanceAnalysisVehicle", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisVehicleResponse1> getUniversalPerformanceAnalysisVehicleAsync(FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisVehicleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getUniversalPerformanceAnalysisDriver", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisDriverResponse1 getUniversalPerformanceAnalysisDriver(FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisDriverRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getUniversalPerformanceAnalysisDriver", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisDriverResponse1> getUniversalPerformanceAnalysisDriverAsync(FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisDriverRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getUniversalPerformanceAnalysisVehicleTimePeriodOverview", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisVehicleOverviewResponse1 getUniversalPerformanceAnalysisVehicleOverview(FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisVehicleOverviewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getUniversalPerformanceAnalysisVehicleTimePeriodOverview", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisVehicleOverviewResponse1> getUniversalPerformanceAnalysisVehicleOverviewAsync(FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisVehicleOverviewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getUniversalPerformanceAnalysisDriverTimePeriodOverview", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisDriverOverviewResponse1 getUniversalPerformanceAnalysisDriverOverview(FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisDriverOverviewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getUniversalPerformanceAnalysisDriverTimePeriodOverview", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisDriverOverviewResponse1> getUniversalPerformanceAnalysisDriverOverviewAsync(FleetboardSoap.PerformanceAnalysisService.getUniversalPerformanceAnalysisDriverOverviewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getMBPerformanceAnalysisVehicleTimePeriodOverview", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisVehicleOverviewResponse1 getMBPerformanceAnalysisVehicleOverview(FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisVehicleOverviewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getMBPerformanceAnalysisVehicleTimePeriodOverview", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisVehicleOverviewResponse1> getMBPerformanceAnalysisVehicleOverviewAsync(FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisVehicleOverviewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getMBPerformanceAnalysisDriverTimePeriodOverview", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisDriverOverviewResponse1 getMBPerformanceAnalysisDriverOverview(FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisDriverOverviewRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="getMBPerformanceAnalysisDriverTimePeriodOverview", ReplyAction="*")]
        System.Threading.Tasks.Task<FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisDriverOverviewResponse1> getMBPerformanceAnalysisDriverOverviewAsync(FleetboardSoap.PerformanceAnalysisService.getMBPerformanceAnalysisDriverOverviewRequest request);
    }
}
