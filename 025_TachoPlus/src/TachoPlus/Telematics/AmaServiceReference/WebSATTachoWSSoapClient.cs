#pragma warning disable 1591

namespace TachoPlus.Telematics.AmaServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WebSATTachoWSSoapClient : System.ServiceModel.ClientBase<WebSATTachoWSSoap>, WebSATTachoWSSoap {
        
        public WebSATTachoWSSoapClient() {
        }
        
        public WebSATTachoWSSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WebSATTachoWSSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebSATTachoWSSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebSATTachoWSSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        VersionResponse WebSATTachoWSSoap.Version(VersionRequest request) {
            return base.Channel.Version(request);
        }
        
        public string Version() {
            VersionRequest inValue = new VersionRequest();
            inValue.Body = new VersionRequestBody();
            VersionResponse retVal = ((WebSATTachoWSSoap)(this)).Version(inValue);
            return retVal.Body.VersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<VersionResponse> WebSATTachoWSSoap.VersionAsync(VersionRequest request) {
            return base.Channel.VersionAsync(request);
        }
        
        public System.Threading.Tasks.Task<VersionResponse> VersionAsync() {
            VersionRequest inValue = new VersionRequest();
            inValue.Body = new VersionRequestBody();
            return ((WebSATTachoWSSoap)(this)).VersionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDriverResponse WebSATTachoWSSoap.GetDriver(GetDriverRequest request) {
            return base.Channel.GetDriver(request);
        }
        
        public TachoDriver GetDriver(Credentials auth, string driverid) {
            GetDriverRequest inValue = new GetDriverRequest();
            inValue.Body = new GetDriverRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.driverid = driverid;
            GetDriverResponse retVal = ((WebSATTachoWSSoap)(this)).GetDriver(inValue);
            return retVal.Body.GetDriverResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDriverResponse> WebSATTachoWSSoap.GetDriverAsync(GetDriverRequest request) {
            return base.Channel.GetDriverAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDriverResponse> GetDriverAsync(Credentials auth, string driverid) {
            GetDriverRequest inValue = new GetDriverRequest();
            inValue.Body = new GetDriverRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.driverid = driverid;
            return ((WebSATTachoWSSoap)(this)).GetDriverAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDriversListResponse WebSATTachoWSSoap.GetDriversList(GetDriversListRequest request) {
            return base.Channel.GetDriversList(request);
        }
        
        public System.Collections.Generic.List<TachoDriver> GetDriversList(Credentials auth) {
            GetDriversListRequest inValue = new GetDriversListRequest();
            inValue.Body = new GetDriversListRequestBody();
            inValue.Body.auth = auth;
            GetDriversListResponse retVal = ((WebSATTachoWSSoap)(this)).GetDriversList(inValue);
            return retVal.Body.GetDriversListResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDriversListResponse> WebSATTachoWSSoap.GetDriversListAsync(GetDriversListRequest request) {
            return base.Channel.GetDriversListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDriversListResponse> GetDriversListAsync(Credentials auth) {
            GetDriversListRequest inValue = new GetDriversListRequest();
            inValue.Body = new GetDriversListRequestBody();
            inValue.Body.auth = auth;
            return ((WebSATTachoWSSoap)(this)).GetDriversListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDriverActivitiesResponse WebSATTachoWSSoap.GetDriverActivities(GetDriverActivitiesRequest request) {
            return base.Channel.GetDriverActivities(request);
        }
        
        public System.Collections.Generic.List<ActivityInterval> GetDriverActivities(Credentials auth, string driverid, int codDevice, string VehicleRegistrationNation, string VehicleRegistrationNumber, System.DateTime dtStartUTC, System.DateTime dtFinishUTC) {
            GetDriverActivitiesRequest inValue = new GetDriverActivitiesRequest();
            inValue.Body = new GetDriverActivitiesRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.driverid = driverid;
            inValue.Body.codDevice = codDevice;
            inValue.Body.VehicleRegistrationNation = VehicleRegistrationNation;
            inValue.Body.VehicleRegistrationNumber = VehicleRegistrationNumber;
            inValue.Body.dtStartUTC = dtStartUTC;
            inValue.Body.dtFinishUTC = dtFinishUTC;
            GetDriverActivitiesResponse retVal = ((WebSATTachoWSSoap)(this)).GetDriverActivities(inValue);
            return retVal.Body.GetDriverActivitiesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDriverActivitiesResponse> WebSATTachoWSSoap.GetDriverActivitiesAsync(GetDriverActivitiesRequest request) {
            return base.Channel.GetDriverActivitiesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDriverActivitiesResponse> GetDriverActivitiesAsync(Credentials auth, string driverid, int codDevice, string VehicleRegistrationNation, string VehicleRegistrationNumber, System.DateTime dtStartUTC, System.DateTime dtFinishUTC) {
            GetDriverActivitiesRequest inValue = new GetDriverActivitiesRequest();
            inValue.Body = new GetDriverActivitiesRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.driverid = driverid;
            inValue.Body.codDevice = codDevice;
            inValue.Body.VehicleRegistrationNation = VehicleRegistrationNation;
            inValue.Body.VehicleRegistrationNumber = VehicleRegistrationNumber;
            inValue.Body.dtStartUTC = dtStartUTC;
            inValue.Body.dtFinishUTC = dtFinishUTC;
            return ((WebSATTachoWSSoap)(this)).GetDriverActivitiesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetRealTimeRawCardStatusesResponse WebSATTachoWSSoap.GetRealTimeRawCardStatuses(GetRealTimeRawCardStatusesRequest request) {
            return base.Channel.GetRealTimeRawCardStatuses(request);
        }
        
        public System.Collections.Generic.List<RawCardStatus> GetRealTimeRawCardStatuses(Credentials auth, string driverid, int codDevice, string VehicleRegistrationNation, string VehicleRegistrationNumber, System.DateTime dtStartUTC, System.DateTime dtFinishUTC) {
            GetRealTimeRawCardStatusesRequest inValue = new GetRealTimeRawCardStatusesRequest();
            inValue.Body = new GetRealTimeRawCardStatusesRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.driverid = driverid;
            inValue.Body.codDevice = codDevice;
            inValue.Body.VehicleRegistrationNation = VehicleRegistrationNation;
            inValue.Body.VehicleRegistrationNumber = VehicleRegistrationNumber;
            inValue.Body.dtStartUTC = dtStartUTC;
            inValue.Body.dtFinishUTC = dtFinishUTC;
            GetRealTimeRawCardStatusesResponse retVal = ((WebSATTachoWSSoap)(this)).GetRealTimeRawCardStatuses(inValue);
            return retVal.Body.GetRealTimeRawCardStatusesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRealTimeRawCardStatusesResponse> WebSATTachoWSSoap.GetRealTimeRawCardStatusesAsync(GetRealTimeRawCardStatusesRequest request) {
            return base.Channel.GetRealTimeRawCardStatusesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetRealTimeRawCardStatusesResponse> GetRealTimeRawCardStatusesAsync(Credentials auth, string driverid, int codDevice, string VehicleRegistrationNation, string VehicleRegistrationNumber, System.DateTime dtStartUTC, System.DateTime dtFinishUTC) {
            GetRealTimeRawCardStatusesRequest inValue = new GetRealTimeRawCardStatusesRequest();
            inValue.Body = new GetRealTimeRawCardStatusesRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.driverid = driverid;
            inValue.Body.codDevice = codDevice;
            inValue.Body.VehicleRegistrationNation = VehicleRegistrationNation;
            inValue.Body.VehicleRegistrationNumber = VehicleRegistrationNumber;
            inValue.Body.dtStartUTC = dtStartUTC;
            inValue.Body.dtFinishUTC = dtFinishUTC;
            return ((WebSATTachoWSSoap)(this)).GetRealTimeRawCardStatusesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDriversForecastsByVehicleResponse WebSATTachoWSSoap.GetDriversForecastsByVehicle(GetDriversForecastsByVehicleRequest request) {
            return base.Channel.GetDriversForecastsByVehicle(request);
        }
        
        public System.Collections.Generic.List<DriverForecast> GetDriversForecastsByVehicle(Credentials auth, int codDevice, string numberplate) {
            GetDriversForecastsByVehicleRequest inValue = new GetDriversForecastsByVehicleRequest();
            inValue.Body = new GetDriversForecastsByVehicleRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.codDevice = codDevice;
            inValue.Body.numberplate = numberplate;
            GetDriversForecastsByVehicleResponse retVal = ((WebSATTachoWSSoap)(this)).GetDriversForecastsByVehicle(inValue);
            return retVal.Body.GetDriversForecastsByVehicleResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDriversForecastsByVehicleResponse> WebSATTachoWSSoap.GetDriversForecastsByVehicleAsync(GetDriversForecastsByVehicleRequest request) {
            return base.Channel.GetDriversForecastsByVehicleAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDriversForecastsByVehicleResponse> GetDriversForecastsByVehicleAsync(Credentials auth, int codDevice, string numberplate) {
            GetDriversForecastsByVehicleRequest inValue = new GetDriversForecastsByVehicleRequest();
            inValue.Body = new GetDriversForecastsByVehicleRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.codDevice = codDevice;
            inValue.Body.numberplate = numberplate;
            return ((WebSATTachoWSSoap)(this)).GetDriversForecastsByVehicleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDriversForecastsResponse WebSATTachoWSSoap.GetDriversForecasts(GetDriversForecastsRequest request) {
            return base.Channel.GetDriversForecasts(request);
        }
        
        public System.Collections.Generic.List<DriverForecast> GetDriversForecasts(Credentials auth, string driverid) {
            GetDriversForecastsRequest inValue = new GetDriversForecastsRequest();
            inValue.Body = new GetDriversForecastsRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.driverid = driverid;
            GetDriversForecastsResponse retVal = ((WebSATTachoWSSoap)(this)).GetDriversForecasts(inValue);
            return retVal.Body.GetDriversForecastsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDriversForecastsResponse> WebSATTachoWSSoap.GetDriversForecastsAsync(GetDriversForecastsRequest request) {
            return base.Channel.GetDriversForecastsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDriversForecastsResponse> GetDriversForecastsAsync(Credentials auth, string driverid) {
            GetDriversForecastsRequest inValue = new GetDriversForecastsRequest();
            inValue.Body = new GetDriversForecastsRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.driverid = driverid;
            return ((WebSATTachoWSSoap)(this)).GetDriversForecastsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetViolationsResponse WebSATTachoWSSoap.GetViolations(GetViolationsRequest request) {
            return base.Channel.GetViolations(request);
        }
        
        public System.Collections.Generic.List<TachoViolation> GetViolations(Credentials auth, string driverid, System.DateTime dtStartUTC, System.DateTime dtFinishUTC) {
            GetViolationsRequest inValue = new GetViolationsRequest();
            inValue.Body = new GetViolationsRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.driverid = driverid;
            inValue.Body.dtStartUTC = dtStartUTC;
            inValue.Body.dtFinishUTC = dtFinishUTC;
            GetViolationsResponse retVal = ((WebSATTachoWSSoap)(this)).GetViolations(inValue);
            return retVal.Body.GetViolationsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetViolationsResponse> WebSATTachoWSSoap.GetViolationsAsync(GetViolationsRequest request) {
            return base.Channel.GetViolationsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetViolationsResponse> GetViolationsAsync(Credentials auth, string driverid, System.DateTime dtStartUTC, System.DateTime dtFinishUTC) {
            GetViolationsRequest inValue = new GetViolationsRequest();
            inValue.Body = new GetViolationsRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.driverid = driverid;
            inValue.Body.dtStartUTC = dtStartUTC;
            inValue.Body.dtFinishUTC = dtFinishUTC;
            return ((WebSATTachoWSSoap)(this)).GetViolationsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetVehiclesListResponse WebSATTachoWSSoap.GetVehiclesList(GetVehiclesListRequest request) {
            return base.Channel.GetVehiclesList(request);
        }
        
        public System.Collections.Generic.List<Vehicle> GetVehiclesList(Credentials auth) {
            GetVehiclesListRequest inValue = new GetVehiclesListRequest();
            inValue.Body = new GetVehiclesListRequestBody();
            inValue.Body.auth = auth;
            GetVehiclesListResponse retVal = ((WebSATTachoWSSoap)(this)).GetVehiclesList(inValue);
            return retVal.Body.GetVehiclesListResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetVehiclesListResponse> WebSATTachoWSSoap.GetVehiclesListAsync(GetVehiclesListRequest request) {
            return base.Channel.GetVehiclesListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetVehiclesListResponse> GetVehiclesListAsync(Credentials auth) {
            GetVehiclesListRequest inValue = new GetVehiclesListRequest();
            inValue.Body = new GetVehiclesListRequestBody();
            inValue.Body.auth = auth;
            return ((WebSATTachoWSSoap)(this)).GetVehiclesListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadDDDFileResponse WebSATTachoWSSoap.UploadDDDFile(UploadDDDFileRequest request) {
            return base.Channel.UploadDDDFile(request);
        }
        
        public TachoUploadResult UploadDDDFile(Credentials auth, byte[] data, string filename) {
            UploadDDDFileRequest inValue = new UploadDDDFileRequest();
            inValue.Body = new UploadDDDFileRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.data = data;
            inValue.Body.filename = filename;
            UploadDDDFileResponse retVal = ((WebSATTachoWSSoap)(this)).UploadDDDFile(inValue);
            return retVal.Body.UploadDDDFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UploadDDDFileResponse> WebSATTachoWSSoap.UploadDDDFileAsync(UploadDDDFileRequest request) {
            return base.Channel.UploadDDDFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<UploadDDDFileResponse> UploadDDDFileAsync(Credentials auth, byte[] data, string filename) {
            UploadDDDFileRequest inValue = new UploadDDDFileRequest();
            inValue.Body = new UploadDDDFileRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.data = data;
            inValue.Body.filename = filename;
            return ((WebSATTachoWSSoap)(this)).UploadDDDFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDDDFileResponse WebSATTachoWSSoap.GetDDDFile(GetDDDFileRequest request) {
            return base.Channel.GetDDDFile(request);
        }
        
        public TachoFile GetDDDFile(Credentials auth, int ID) {
            GetDDDFileRequest inValue = new GetDDDFileRequest();
            inValue.Body = new GetDDDFileRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.ID = ID;
            GetDDDFileResponse retVal = ((WebSATTachoWSSoap)(this)).GetDDDFile(inValue);
            return retVal.Body.GetDDDFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDDDFileResponse> WebSATTachoWSSoap.GetDDDFileAsync(GetDDDFileRequest request) {
            return base.Channel.GetDDDFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDDDFileResponse> GetDDDFileAsync(Credentials auth, int ID) {
            GetDDDFileRequest inValue = new GetDDDFileRequest();
            inValue.Body = new GetDDDFileRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.ID = ID;
            return ((WebSATTachoWSSoap)(this)).GetDDDFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNewDDDFilesResponse WebSATTachoWSSoap.GetNewDDDFiles(GetNewDDDFilesRequest request) {
            return base.Channel.GetNewDDDFiles(request);
        }
        
        public System.Collections.Generic.List<TachoFile> GetNewDDDFiles(Credentials auth, System.DateTime dtStartUTC) {
            GetNewDDDFilesRequest inValue = new GetNewDDDFilesRequest();
            inValue.Body = new GetNewDDDFilesRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.dtStartUTC = dtStartUTC;
            GetNewDDDFilesResponse retVal = ((WebSATTachoWSSoap)(this)).GetNewDDDFiles(inValue);
            return retVal.Body.GetNewDDDFilesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetNewDDDFilesResponse> WebSATTachoWSSoap.GetNewDDDFilesAsync(GetNewDDDFilesRequest request) {
            return base.Channel.GetNewDDDFilesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetNewDDDFilesResponse> GetNewDDDFilesAsync(Credentials auth, System.DateTime dtStartUTC) {
            GetNewDDDFilesRequest inValue = new GetNewDDDFilesRequest();
            inValue.Body = new GetNewDDDFilesRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.dtStartUTC = dtStartUTC;
            return ((WebSATTachoWSSoap)(this)).GetNewDDDFilesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDDDFilesResponse WebSATTachoWSSoap.GetDDDFiles(GetDDDFilesRequest request) {
            return base.Channel.GetDDDFiles(request);
        }
        
        public System.Collections.Generic.List<TachoFile> GetDDDFiles(Credentials auth, System.DateTime dtStartUTC, System.DateTime dtFinishUTC) {
            GetDDDFilesRequest inValue = new GetDDDFilesRequest();
            inValue.Body = new GetDDDFilesRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.dtStartUTC = dtStartUTC;
            inValue.Body.dtFinishUTC = dtFinishUTC;
            GetDDDFilesResponse retVal = ((WebSATTachoWSSoap)(this)).GetDDDFiles(inValue);
            return retVal.Body.GetDDDFilesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDDDFilesResponse> WebSATTachoWSSoap.GetDDDFilesAsync(GetDDDFilesRequest request) {
            return base.Channel.GetDDDFilesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDDDFilesResponse> GetDDDFilesAsync(Credentials auth, System.DateTime dtStartUTC, System.DateTime dtFinishUTC) {
            GetDDDFilesRequest inValue = new GetDDDFilesRequest();
            inValue.Body = new GetDDDFilesRequestBody();
            inValue.Body.auth = auth;
            inValue.Body.dtStartUTC = dtStartUTC;
            inValue.Body.dtFinishUTC = dtFinishUTC;
            return ((WebSATTachoWSSoap)(this)).GetDDDFilesAsync(inValue);
        }
    }
}
