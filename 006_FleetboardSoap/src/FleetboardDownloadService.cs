/*
 * Runs one download pass. It logs in through the basic facade, which stores the session so later
 * calls carry it. It then lists active drivers and all vehicles and hands each list, with its own
 * time window, to the download facade. Last-download times and error counts are collected into a
 * DownloadDataResult. Login problems are never thrown: they come back as text in ErrorMsg, and the
 * rest of the result keeps its defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FleetboardSoap.BasicService;
using FleetboardSoap.ServiceFacade;

namespace FleetboardSoap
{
    /// <summary>
    /// Outcome of one DownloadData call. The times stay null when login fails or the download call
    /// returns null, and the counts stay zero when login fails.
    /// </summary>
    public class DownloadDataResult
    {
        public DownloadDataResult()
        {
            NumberErrorsDownloadingDrivers = 0;
            NumberErrorsDownloadingVehicles = 0;
            DriversLastDownloadeDateTime = null;
            VehiclesLastDownloadeDateTime = null;
        }

        public DateTime? DriversLastDownloadeDateTime { get; set; }

        public DateTime? VehiclesLastDownloadeDateTime { get; set; }

        public int NumberErrorsDownloadingDrivers { get; set; }

        public string ErrorMessageDownloadingDrivers { get; set; }

        public int NumberErrorsDownloadingVehicles { get; set; }

        public string ErrorMessageDownloadingVehicles { get; set; }

        /// <summary>
        /// SessionId and ErrorMsg are copied from the login attempt whether it succeeded or not;
        /// SessionId is null when login threw.
        /// </summary>
        public string SessionId { get; set; }
        public string ErrorMsg { get; set; }
    }

    public class FleetboardServiceMain
    {
        private readonly DownloadServiceFacade _getDownloadData;
        private readonly BasicServiceFacade _basicService;

        public FleetboardServiceMain()
        {
            // Both service URLs come from application settings. Building BasicServiceFacade also
            // subscribes it to session changes, so the login below retargets its proxy.
            _basicService = new BasicServiceFacade(Properties.Settings.Default.BasicServiceUrl);
            _getDownloadData = new DownloadServiceFacade(Properties.Settings.Default.DownloadServiceUrl);
        }

        /// <summary>
        /// Manual check that logs in with fixed placeholder credentials and makes sure a
        /// "downloads" folder exists under the current directory. On success it calls the download
        /// facade's test method for one fixed vehicle id over the last 24 hours.
        /// </summary>
        public void TestDownloadData()
        {
            DateTime begin = DateTime.Now.AddDays(-1);
            DateTime end = DateTime.Now;
            string fleet = "ExampleFleet";
            string user = "EXAMPLEUSER";
            string pass = "<password>";

            var downloadPath = new DirectoryInfo(Path.Combine(Environment.CurrentDirectory, "downloads"));
            if (!downloadPath.Exists)
            {
                downloadPath.Create();
            }

            string sessionId;
            string errorMessage;
            if (Login(fleet, user, pass, out sessionId, out errorMessage))
            {
                long vehicleId = 264107900005L;
                _getDownloadData.TestService(begin, end, vehicleId);
            }
        }

        public DownloadDataResult DownloadData(string fleetName, string login, string password, DateTime driversDataStartTime, DateTime driversDataEndTime, DateTime vehiclesDataStartTime, DateTime vehiclesDataEndTime, DirectoryInfo downloadPath )
        {
            DirectoryInfo path = downloadPath;
            // The download facade receives the folder before any download call is made.
            _getDownloadData.SavePath = path;

            string sessionId;
            string errorMessage;
            var result = new DownloadDataResult();
            // On failure the whole block is skipped and the result keeps its constructor defaults.
            if (Login(fleetName, login, password, out sessionId, out errorMessage))
            {
                // ToList drives the lazy paging now, so every driver and vehicle page is fetched
                // after login has set the session. Drivers are limited to ACTIVE status by
                // GetDrivers.
                List<GetDriverResponseTypeDriverInfo> drivers = _basicService.GetDrivers().ToList();
                List<VEHICLE> vehicles = _basicService.GetVehicles().ToList();

                // The out variables are reused for both downloads; each call overwrites them
                // before they are copied into the result.
                int errorsDuringDownload;
                string errorMessageDuringDownload;

                result.DriversLastDownloadeDateTime = _getDownloadData.DownloadDriversData(drivers, driversDataStartTime,
                    driversDataEndTime, out errorsDuringDownload, out errorMessageDuringDownload);
                result.ErrorMessageDownloadingDrivers = errorMessageDuringDownload;
                result.NumberErrorsDownloadingDrivers = errorsDuringDownload;
                if (result.DriversLastDownloadeDateTime != null)
                {
                    // Example: a returned 10:15:30 is stored as 10:15:31.
                    result.DriversLastDownloadeDateTime =
                        result.DriversLastDownloadeDateTime.Value.AddSeconds(1.0); //plus one second
                }

                result.VehiclesLastDownloadeDateTime = _getDownloadData.DownloadVehiclesData(vehicles,
                    vehiclesDataStartTime, vehiclesDataEndTime, out errorsDuringDownload,
                    out errorMessageDuringDownload);
                result.ErrorMessageDownloadingVehicles = errorMessageDuringDownload;
                result.NumberErrorsDownloadingVehicles = errorsDuringDownload;
                if (result.VehiclesLastDownloadeDateTime != null)
                {
                    result.VehiclesLastDownloadeDateTime =
                        result.VehiclesLastDownloadeDateTime.Value.AddSeconds(1.0); //plus one second
                }
            }
            result.SessionId = sessionId;
            result.ErrorMsg = errorMessage;
            return result;
        }

        /// <summary>
        /// Returns true only when the facade gives back a non-empty session id. The message stays
        /// empty on success, and also when the service returns an empty id without throwing.
        /// </summary>
        private bool Login(string fleetName, string userName, string password, out string sessionId, out string errorMessage)
        {
            bool ret = false;
            sessionId = null;
            errorMessage = string.Empty;
            try
            {
                sessionId = _basicService.Login(fleetName, userName, password);
                if (!string.IsNullOrEmpty(sessionId))
                {
                    ret = true;
                }
            }
            catch (FleetboardFaultException ex)
            {
                // Fault code 1007002 gets the fixed credentials text; any other code carries the
                // server's own message.
                if (ex.Details.ErrorCode == 1007002)
                {
                    //bad credentials
                    errorMessage = $"Login failed: Invalid credentials (Error {ex.Details.ErrorCode})";
                }
                else
                {
                    errorMessage = $"Login failed: {ex.Details.Message} (Error {ex.Details.ErrorCode})";
                }
            }
            catch (Exception ex)
            {
                // Every other exception, such as a transport failure, is caught as well, so Login
                // never throws to its caller.
                errorMessage = $"Login failed: {ex.Message}";
            }

            return ret;
        }
    }
}
