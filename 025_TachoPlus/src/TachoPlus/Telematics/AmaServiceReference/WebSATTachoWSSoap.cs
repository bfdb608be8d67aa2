namespace TachoPlus.Telematics.AmaServiceReference {
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.Threading.Tasks;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.amasoftware.com/websat/", ConfigurationName="AmaServiceReference.WebSATTachoWSSoap")]
    public interface WebSATTachoWSSoap {
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/Version", ReplyAction="*")]
        VersionResponse Version(VersionRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/Version", ReplyAction="*")]
        Task<VersionResponse> VersionAsync(VersionRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDriver", ReplyAction="*")]
        GetDriverResponse GetDriver(GetDriverRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDriver", ReplyAction="*")]
        Task<GetDriverResponse> GetDriverAsync(GetDriverRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDriversList", ReplyAction="*")]
        GetDriversListResponse GetDriversList(GetDriversListRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDriversList", ReplyAction="*")]
        Task<GetDriversListResponse> GetDriversListAsync(GetDriversListRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDriverActivities", ReplyAction="*")]
        GetDriverActivitiesResponse GetDriverActivities(GetDriverActivitiesRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDriverActivities", ReplyAction="*")]
        Task<GetDriverActivitiesResponse> GetDriverActivitiesAsync(GetDriverActivitiesRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetRealTimeRawCardStatuses", ReplyAction="*")]
        GetRealTimeRawCardStatusesResponse GetRealTimeRawCardStatuses(GetRealTimeRawCardStatusesRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetRealTimeRawCardStatuses", ReplyAction="*")]
        Task<GetRealTimeRawCardStatusesResponse> GetRealTimeRawCardStatusesAsync(GetRealTimeRawCardStatusesRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDriversForecastsByVehicle", ReplyAction="*")]
        GetDriversForecastsByVehicleResponse GetDriversForecastsByVehicle(GetDriversForecastsByVehicleRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDriversForecastsByVehicle", ReplyAction="*")]
        Task<GetDriversForecastsByVehicleResponse> GetDriversForecastsByVehicleAsync(GetDriversForecastsByVehicleRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDriversForecasts", ReplyAction="*")]
        GetDriversForecastsResponse GetDriversForecasts(GetDriversForecastsRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDriversForecasts", ReplyAction="*")]
        Task<GetDriversForecastsResponse> GetDriversForecastsAsync(GetDriversForecastsRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetViolations", ReplyAction="*")]
        GetViolationsResponse GetViolations(GetViolationsRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetViolations", ReplyAction="*")]
        Task<GetViolationsResponse> GetViolationsAsync(GetViolationsRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetVehiclesList", ReplyAction="*")]
        GetVehiclesListResponse GetVehiclesList(GetVehiclesListRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetVehiclesList", ReplyAction="*")]
        Task<GetVehiclesListResponse> GetVehiclesListAsync(GetVehiclesListRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/UploadDDDFile", ReplyAction="*")]
        UploadDDDFileResponse UploadDDDFile(UploadDDDFileRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/UploadDDDFile", ReplyAction="*")]
        Task<UploadDDDFileResponse> UploadDDDFileAsync(UploadDDDFileRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDDDFile", ReplyAction="*")]
        GetDDDFileResponse GetDDDFile(GetDDDFileRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDDDFile", ReplyAction="*")]
        Task<GetDDDFileResponse> GetDDDFileAsync(GetDDDFileRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetNewDDDFiles", ReplyAction="*")]
        GetNewDDDFilesResponse GetNewDDDFiles(GetNewDDDFilesRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetNewDDDFiles", ReplyAction="*")]
        Task<GetNewDDDFilesResponse> GetNewDDDFilesAsync(GetNewDDDFilesRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDDDFiles", ReplyAction="*")]
        GetDDDFilesResponse GetDDDFiles(GetDDDFilesRequest request);
        
        [OperationContractAttribute(Action="http://www.amasoftware.com/websat/GetDDDFiles", ReplyAction="*")]
        Task<GetDDDFilesResponse> GetDDDFilesAsync(GetDDDFilesRequest request);
    }
}
