/*
 * Downloads tachograph files from the Golia service for every company the login can see, per
 * driver and then per vehicle, and saves them into a directory. GetData clamps the start date,
 * loads or reuses the cached company list, builds driver and vehicle lists for each company, and
 * then hands them to GetAndSaveTachoFiles. The service limits how often it may be called, so calls
 * are spaced by WaitBeforeNextCall and responses are scanned by ParseServiceErrors, which also
 * detects the "Minimum time between calls" error. One login and culture object is shared by every
 * request, and each request body is reused with its ids changed between calls.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using Telematics.Golia;
using Telematics.GeoTab.Model;
using DradeVik.Tplus.Utils;
using Telematics.Golia.Model;
using Telematics.Golia.Client;
using Telematics.Golia.Api;
using DradeVik.Tplus.Logger;
using TachoPlus.Telematics.Settings;
using Telematics.RIO.TachographFiles.BLL.Manager;
using TachoPlus.Telematics.DataContract;


namespace TachoPlus.Telematics
{
    /// <summary>
    /// Class for communicating with the Golia API
    /// </summary>
    public class CommunicationGolia
    {
        /// <summary>
        /// Login and culture objects are built once in the constructor and attached to every
        /// request body.
        /// </summary>
        private DefaultApi _api;
        private LoginCredentials _loginCredentials;
        private GmCulture _gmCulture;
        /// <summary>
        /// Company list cache with the time it was last requested; GetCompanyList refreshes it only
        /// when empty or stale.
        /// </summary>
        private List<GetCompaniesResponseGetCompaniesResultCompanies> _companyList;
        private DateTime? _lastCompanyListRequest;

        /// <summary>
        /// Spacing for tacho file calls is 1 second, for company list calls 60 seconds;
        /// MaximumErrorsAllowed bounds the error count in GetFiles.
        /// </summary>
        private const int MinimumTimeBetweenCallsTachoFiles = 1, MaximumErrorsAllowed = 5, MinimumTimeBetweenCompanyRequestCalls = 60;

        public SettingGolia Settings { get; set; }

        private Log _log { get; set; }
        public DateTime? NextPossibleExecution { get; private set; }

        /// <summary>
        /// Constructor for Telematica operations
        /// </summary>
        /// <param name="settings">Settings for authentication and database connection</param>
        public CommunicationGolia(SettingGolia settings, Log log)
        {
            this.Settings = settings;
            _log = log;
            var configuration = new global::Telematics.Golia.Client.Configuration();
            string proxyUsed;
            // The proxy is resolved against the API's base path and, when present, set on the REST
            // client so all calls go through it.
            var webProxy = ProxyUtils.GetWebProxy(this.Settings, configuration.BasePath, out proxyUsed);

            if (webProxy != null)
            {
                configuration.ApiClient.RestClient.Proxy = webProxy;
                _log?.Debug("Proxy is used for Golia: " + proxyUsed);
            }

            _loginCredentials = new LoginCredentials(null, null) { Login = this.Settings.Username, Password = this.Settings.Password };
            _gmCulture = new GmCulture(null, null, null) { InfringmentNation = "ITA", TimeZone = "UTC", TranslationLanguage = "en" };
            _api = new DefaultApi(configuration);
            _companyList = null;
            _lastCompanyListRequest = null;
        }

        /// <summary>
        /// Processes all files that are available in the Golia portal
        /// </summary>
        /// <param name="fileSourceDirInfo">Directory to save the files</param>
        /// <param name="startDate">Starting Datetime</param>
        public DateTime? GetData(DirectoryInfo fileSourceDirInfo, DateTime? startDate)
        {
            if (NextPossibleExecution != null && DateTime.Now < NextPossibleExecution)
                return null;
            NextPossibleExecution = null;
            // The start date is clamped to 30 days back, for example a start 45 days ago or a
            // missing start both become now minus 30 days.
            if (startDate == null || startDate.Value == DateTime.MinValue || startDate.Value < DateTime.Now.AddDays(-30))
                startDate = DateTime.Now.AddDays(-30); //golia max last 1 month scarico

            if (!GetCompanyList()) return null;
            var driverList = GetDriverList();
            var vehicleList = GetVehicleList();
            // The returned time is taken in UTC before any file is downloaded, so files uploaded
            // during the download fall into the next run.
            var lastFileDateTime = DateTime.Now.ToUniversalTime();

            // A null result means the company list was missing or at least one driver request
            // failed; vehicle failures do not affect it.
            if (!GetAndSaveTachoFiles(driverList, vehicleList, startDate.Value, fileSourceDirInfo)) return null;

            return lastFileDateTime;                    
        }

        /// <summary>
        /// Builds pairs of company id and driver list, one per company whose request succeeded,
        /// reusing a single request body whose CompanyId is changed for each company.
        /// </summary>
        private List<Tuple<long, List<GetDriversResponseGetDriversResultDrivers>>> GetDriverList()
        {
            List<Tuple<long, List<GetDriversResponseGetDriversResultDrivers>>> driverList = new List<Tuple<long, List<GetDriversResponseGetDriversResultDrivers>>>();

            var request = new GoliaManagerRESTGetDriversBody(request: null);
            var body = request;
            body.Request = new ServicesGoliaManagerRESTGetDriversRequest(gmCulture: null, companyId: null, loginCredentials: null)
            {
                GmCulture = _gmCulture,
                LoginCredentials = _loginCredentials
            };

            foreach (var item in _companyList)
            {
                // Companies without an id are skipped, since the id is required on the request and
                // in the resulting pair.
                if (item.CompanyId == null) continue;
                body.Request.CompanyId = item.CompanyId;
                var response = _api.ServicesGoliaManagerRESTGetDriversPostWithHttpInfo(body);
                bool isTimeError;
                if (ParseServiceErrors(response.Data?.GetDriversResult?.LoginResult?.Errors, out isTimeError))
                {
                    // On a call-rate error the loop sleeps 60 seconds and moves on to the next
                    // company without retrying this one, so its drivers are missing from this run.
                    if (isTimeError) Thread.Sleep(60000);
                    continue;
                }
                if (response.Data?.GetDriversResult?.Drivers == null)
                {
                    _log?.Warning(string.Format("Golia: error getting drivers for companyId {0}", item.CompanyId.Value));
                    continue;
                }
                var driver = new Tuple<long, List<GetDriversResponseGetDriversResultDrivers>>(item.CompanyId.Value, response.Data.GetDriversResult.Drivers);
                driverList.Add(driver);
            }

            return driverList;
        }

        /// <summary>
        /// Same flow as GetDriverList, but for vehicles: one pair of company id and vehicle list
        /// per company whose request succeeded.
        /// </summary>
        private List<Tuple<long, List<GetVehiclesResponseGetVehiclesResultVehicles>>> GetVehicleList()
        {
            List<Tuple<long, List<GetVehiclesResponseGetVehiclesResultVehicles>>> vehicleList = new List<Tuple<long, List<GetVehiclesResponseGetVehiclesResultVehicles>>>();

            var request = new GoliaManagerRESTGetVehiclesBody(request: null);
            var body = request;
            body.Request = new ServicesGoliaManagerRESTGetDriversRequest(gmCulture: null, companyId: null, loginCredentials: null)
            {
                GmCulture = _gmCulture,
                LoginCredentials = _loginCredentials
            };

            foreach (var item in _companyList)
            {
                if (item.CompanyId == null) continue;
                body.Request.CompanyId = item.CompanyId;
                var response = _api.ServicesGoliaManagerRESTGetVehiclesPostWithHttpInfo(body);
                bool isTimeError;
                if (ParseServiceErrors(response.Data?.GetVehiclesResult?.LoginResult?.Errors, out isTimeError))
                {
                    if (isTimeError) Thread.Sleep(60000);
                    continue;
                }
                if (response.Data?.GetVehiclesResult?.Vehicles == null)
                {
                    _log?.Warning(string.Format("Golia: error getting vehicles for companyId {0}", item.CompanyId.Value));
                    continue;
                }
                var vehicle = new Tuple<long, List<GetVehiclesResponseGetVehiclesResultVehicles>>(item.CompanyId.Value, response.Data.GetVehiclesResult.Vehicles);
                vehicleList.Add(vehicle);

            }

            return vehicleList;
        }


        /// <summary>
        /// One request body with the login, culture and ISO 8601 round-trip start date is shared by
        /// the driver and vehicle passes, which only change the ids in it.
        /// </summary>
        private bool GetAndSaveTachoFiles(List<Tuple<long, List<GetDriversResponseGetDriversResultDrivers>>> driverList, List<Tuple<long, List<GetVehiclesResponseGetVehiclesResultVehicles>>> vehicleList, DateTime startDateTime, DirectoryInfo fileSourceDirInfo)
        {
            var request = new GoliaManagerRESTGetTachoFilesBody(request: null);
            var body = request;
            body.Request = new ServicesGoliaManagerRESTGetTachoFilesRequest(null, null, null, null)
            {
                LoginCompanyRequest = new ServicesGoliaManagerRESTGetDriversRequest(null, null, null)
                {
                    GmCulture = _gmCulture,
                    LoginCredentials = _loginCredentials
                },
                PeriodStart = startDateTime.ToString("o"),
                Driver = new ServicesGoliaManagerRESTGetTachoFilesRequestDriver(null),
                Vehicle = new ServicesGoliaManagerRESTGetTachoFilesRequestVehicle(null)
            };

            // lastCallMade is passed by reference so the spacing between calls carries over from
            // the last driver request to the first vehicle request.
            DateTime? lastCallMade = null;
            var driversRequestSuccessful = GetFilesForDrivers(driverList, fileSourceDirInfo, body, ref lastCallMade);
            if (driversRequestSuccessful)
                GetFilesForVehicles(vehicleList, fileSourceDirInfo, body, ref lastCallMade);
            return driversRequestSuccessful;
        }

        private void GetFilesForVehicles(List<Tuple<long, List<GetVehiclesResponseGetVehiclesResultVehicles>>> vehicleList, DirectoryInfo fileSourceDirInfo, GoliaManagerRESTGetTachoFilesBody body, 
            ref DateTime? lastCallMade)
        {
            // The driver id is cleared so each request filters by vehicle only; the driver pass
            // does the mirror step for the vehicle id.
            body.Request.Driver.Driverid = null;
            int countFile = 0;
            foreach (var company in vehicleList)
            {
                if (company.Item2.Count == 0) continue;
                body.Request.LoginCompanyRequest.CompanyId = company.Item1;
                foreach (var vehicle in company.Item2)
                {
                    body.Request.Vehicle.Vehicleid = vehicle.VehicleId.Value.ToString();
                    var fileInfo = GetFiles(fileSourceDirInfo, body, lastCallMade);
                    // A vehicle whose request gave up is skipped without affecting the outcome,
                    // unlike the driver pass.
                    if (fileInfo == null) continue;
                    lastCallMade = fileInfo.Item1;
                    countFile += fileInfo.Item2;
                }
            }
            _log?.Info(string.Format("Golia: total vehicle Files downloaded {0}", countFile));
        }

        private bool GetFilesForDrivers(List<Tuple<long, System.Collections.Generic.List<GetDriversResponseGetDriversResultDrivers>>> driverList, 
            DirectoryInfo fileSourceDirInfo, GoliaManagerRESTGetTachoFilesBody body, ref DateTime? lastCallMade)
        {
            body.Request.Vehicle.Vehicleid = null;
            bool allCallsSuccess = true;
            int countFile = 0;
            foreach (var company in driverList)
            {
                if (company.Item2.Count == 0) continue;
                body.Request.LoginCompanyRequest.CompanyId = company.Item1;
                foreach (var driver in company.Item2)
                {
                    body.Request.Driver.Driverid = driver.DriverId.Value.ToString();
                    var fileInfo = GetFiles(fileSourceDirInfo, body, lastCallMade);
                    if (fileInfo == null)
                    {
                        // One failed driver is enough to make the whole pass report failure, but
                        // the loop keeps going for the remaining drivers.
                        allCallsSuccess = false;
                        continue;
                    }
                    lastCallMade = fileInfo.Item1;
                    countFile += fileInfo.Item2;
                }
            }
            _log?.Info(string.Format("Golia: total driver Files downloaded {0}", countFile));
            return allCallsSuccess;
        }

        /// <summary>
        /// Sends one tacho file request, retrying on service errors, and returns the time of the
        /// last call with the number of files saved, or null once the error count passes the limit.
        /// </summary>
        private Tuple<DateTime?, int> GetFiles(DirectoryInfo fileSourceDirInfo, GoliaManagerRESTGetTachoFilesBody body, DateTime? lastCallMade)
        {
            int error = 0;
            int countFile = 0;
            // Each attempt first waits out the spacing from the previous call, then records its
            // own time so the next caller can space from it.
            while (error <= MaximumErrorsAllowed)
            {
                WaitBeforeNextCall(lastCallMade, MinimumTimeBetweenCallsTachoFiles);
                var responseData = _api.ServicesGoliaManagerRESTGetTachoFilesPostWithHttpInfo(body);
                lastCallMade = DateTime.Now;
                bool isTimeError;
                if (ParseServiceErrors(responseData.Data?.GetTachoFilesResult?.LoginResult?.Errors, out isTimeError))
                {
                    error++;
                    if (isTimeError)
                    {
                        // A call-rate error waits again and retries; other errors retry only when
                        // no file list came back, and otherwise the returned files are still
                        // saved.
                        WaitBeforeNextCall(lastCallMade, MinimumTimeBetweenCallsTachoFiles);
                        continue;
                    }
                    if (responseData.Data.GetTachoFilesResult.TachoFiles == null) continue;
                }
                // An empty list ends the loop with a count of zero; otherwise only the files from
                // this single response are saved before the loop ends.
                if (responseData.Data.GetTachoFilesResult.TachoFiles.Count == 0) break;
                SaveFiles(responseData.Data.GetTachoFilesResult.TachoFiles, fileSourceDirInfo);
                countFile += responseData.Data.GetTachoFilesResult.TachoFiles.Count;
                break;
            }
            // Example: five errors and then a good response returns the result, because the check
            // is > and not >=.
            if (error > MaximumErrorsAllowed)
                return null;
            // On success the caller gets the time of the last call actually made, which becomes
            // lastCallMade for the next driver or vehicle.
            return new Tuple<DateTime?, int>(lastCallMade, countFile);
        }


        /// <summary>
        /// Sleeps only the part of the minimum spacing not yet elapsed since lastCallMade, plus 30
        /// ms; with a 1 second spacing and a call 400 ms ago it sleeps 630 ms, and with no previous
        /// call it returns at once.
        /// </summary>
        private void WaitBeforeNextCall(DateTime? lastCallMade, int minimumTimeBetweenCalls)
        {
            if (lastCallMade != null)
            {
                var timeBetweenCalls = DateTime.Now - lastCallMade.Value;
                if (timeBetweenCalls.TotalMilliseconds < minimumTimeBetweenCalls * 1000)
                {
                    Thread.Sleep((int)(minimumTimeBetweenCalls * 1000 - timeBetweenCalls.TotalMilliseconds) + 30);  //30 millisecond margin of error;
                }
            }
        }

        private void SaveFiles(List<GetTachoFilesResponseGetTachoFilesResultTachoFiles> tachoFiles, DirectoryInfo fileSourceDirInfo)
        {
            foreach (var tachoFile in tachoFiles)
            {
                // The service file name is made safe for the file system with "_" before saving,
                // and the upload date is passed along with the content.
                string filename = FileUtils.GetSafeFilename(tachoFile.FileName, "_");
                FileUtils.SaveFile(tachoFile.FileContent, filename, tachoFile.UploadDate, fileSourceDirInfo);
            }
        }

        private bool GetCompanyList()
        {
            // The list is requested again when it was never loaded or the last request is more
            // than 24 days old; otherwise the cached list is reused.
            if (_companyList == null || !_lastCompanyListRequest.HasValue || _lastCompanyListRequest.Value < DateTime.Now.AddDays(-24))
            {
                while(true)
                {
                    var response = _api.ServicesGoliaManagerRESTGetCompaniesPostWithHttpInfo(new GoliaManagerRESTGetCompaniesBody(null) { LoginCredentials = _loginCredentials });
                    // The request time is recorded before the response is checked so a retry waits
                    // 60 seconds from this call.
                    _lastCompanyListRequest = DateTime.Now;
                    bool isTimeError;
                    // Only call-rate errors are retried, and without a limit; other errors fall
                    // through and the companies in the response are read anyway.
                    if (ParseServiceErrors(response.Data?.GetCompaniesResult?.LoginResult?.Errors, out isTimeError) && isTimeError)
                    {
                        WaitBeforeNextCall(_lastCompanyListRequest, MinimumTimeBetweenCompanyRequestCalls);
                        continue;
                    }
                    _companyList = response.Data?.GetCompaniesResult?.Companies;
                    // A null or empty list leaves _companyList unusable, so the next call requests
                    // it again despite the recorded time.
                    if (_companyList == null || _companyList.Count == 0)
                    {
                        _log?.Error("Golia: No companies available for current configuration");
                        return false;
                    }
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Any non-null error list, even an empty one, counts as a failure: it is logged and true
        /// is returned, with the flag set when a message starts with the call-rate prefix.
        /// </summary>
        private bool ParseServiceErrors(List<string> errors, out bool isTimeBetweenCallsError)
        {
            isTimeBetweenCallsError = false;
            if (errors == null) return false;

            _log?.Error("Golia: " + String.Join(",", errors) + " ");
            isTimeBetweenCallsError = errors.Exists(x => x.StartsWith("Minimum time between calls: "));
            return true;
        }


    }

}
