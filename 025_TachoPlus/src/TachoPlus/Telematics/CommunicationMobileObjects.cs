/*
 * Pulls driver and vehicle tachograph files from a REST API in two steps: list the files created
 * in a time window and queue them, then download and save the queued files one by one. GetData is
 * called again and again. The queues and the listed end times persist between calls, so a new
 * listing happens only after both queues are empty, and a failed download resumes with the same
 * file on the next call. GetData returns the new end times the caller should store, with null for
 * a side that must not move. It also holds itself off for five seconds after a capped window or a
 * failed download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telematics.MobileObjects.Client;
using Telematics.MobileObjects.Model;
using TachoPlus.Telematics.Settings;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Logger;

namespace TachoPlus.Telematics
{
    public class CommunicationMobileObjects
    {
        /// <summary>
        /// The longest window asked for in one list request. A longer range is covered in steps of
        /// this size over several calls.
        /// </summary>
        private const int ListRequestMaxPeriodDays = 28;

        public SettingMobileObjects Settings { get; set; }
        /// <summary>
        /// Until this time GetData returns null without calling the API. It is set five seconds
        /// ahead when range is left over or a download failed.
        /// </summary>
        public DateTime? NextPossibleExecution { get; private set; }

        private Log _log;
        private global::Telematics.MobileObjects.Api.DefaultApi _api;
        /// <summary>
        /// Files that were listed but not yet saved. The head entry stays queued until it is saved,
        /// so it is kept across failed calls.
        /// </summary>
        private Queue<DriverDataFiles> _driverFileListToProcess;
        private Queue<VehicleDataFiles> _vehicleFileListToProcess;
        /// <summary>
        /// End times, in UTC, of the last listing that did not throw. They are null when that
        /// listing threw, so that side does not move after the queue is downloaded.
        /// </summary>
        private DateTime? _listedEndDrivers;
        private DateTime? _listedEndVehicles;


        public CommunicationMobileObjects(SettingMobileObjects settings, Log log)
        {
            Settings = settings;
            _log = log;

            var cfg = new global::Telematics.MobileObjects.Client.Configuration();
            // A proxy from the settings is chosen for the API's base path, and if one is returned
            // it is set on the underlying REST client.
            var proxy = ProxyUtils.GetWebProxy(Settings, cfg.BasePath, out string serviceUrlWithProxy);
            if (proxy != null) { cfg.ApiClient.RestClient.Proxy = proxy; log?.Debug("Proxy is used for MobileObjects: " + serviceUrlWithProxy); }
            _api = new global::Telematics.MobileObjects.Api.DefaultApi(cfg);

            _driverFileListToProcess = new Queue<DriverDataFiles>();
            _vehicleFileListToProcess = new Queue<VehicleDataFiles>();

            NextPossibleExecution = null;
        }


        /// <summary>
        /// Get all driver and vehicle dddfiles
        /// </summary>
        /// <remarks>
        /// Dates given to the API MUST be in UTC.
        /// </remarks>
        public Tuple<DateTime?, DateTime?> GetData(DateTime beginDrivers,
            DateTime endDrivers,
            DateTime beginVehicles,
            DateTime endVehicles,
            DirectoryInfo saveDirectory,
            bool convertDatesToUtc = true)
        {
            // A held-off call returns null, unlike a normal call with nothing to move, which
            // returns a tuple of nulls. Once the time has passed, the hold is cleared.
            if (NextPossibleExecution != null)
            {
                if (DateTime.Now < NextPossibleExecution.Value)
                { return null; }
                else
                { NextPossibleExecution = null; }
            }

            bool noNewFilesFound = false;
            // Conversion happens before capping, so the 28-day limit is measured in UTC.
            if (convertDatesToUtc)
            {
                beginDrivers = beginDrivers.ToUniversalTime();
                endDrivers = endDrivers.ToUniversalTime();
                beginVehicles = beginVehicles.ToUniversalTime();
                endVehicles = endVehicles.ToUniversalTime();
            }
            // For example, a begin of 1 Jan with an end of 15 Mar gets an end of 29 Jan. The flag
            // then marks that range is left over, so the next step is allowed five seconds later.
            if (endDrivers - beginDrivers > TimeSpan.FromDays(ListRequestMaxPeriodDays)) { endDrivers = beginDrivers.AddDays(ListRequestMaxPeriodDays); noNewFilesFound = true; }
            if (endVehicles - beginVehicles > TimeSpan.FromDays(ListRequestMaxPeriodDays)) { endVehicles = beginVehicles.AddDays(ListRequestMaxPeriodDays); noNewFilesFound = true; }

            DateTime? newEndDrivers = null;
            DateTime? newEndVehicles = null;

            // A new listing happens only when both queues are empty, so a fresh list is never
            // mixed with an unfinished download.
            if (!_driverFileListToProcess.Any() && !_vehicleFileListToProcess.Any())
            {

                bool? driversListed = GetDriverFileList(beginDrivers, endDrivers);
                bool? vehiclesListed = GetVehicleFileList(beginVehicles, endVehicles);
                // A listing that threw returns null and records no end, so that side stays put. An
                // empty listing returns false and moves its side at once to the capped end,
                // converted back to local time.
                _listedEndDrivers = driversListed != null ? endDrivers : (DateTime?)null;
                _listedEndVehicles = vehiclesListed != null ? endVehicles : (DateTime?)null;
                if (driversListed == false) { newEndDrivers = endDrivers.ToLocalTime(); }
                if (vehiclesListed == false) { newEndVehicles = endVehicles.ToLocalTime(); }
            }

            if (_driverFileListToProcess.Any() || _vehicleFileListToProcess.Any())
            {
                // Both ends move forward, to the ends that were listed, only when every queued
                // file was saved. On failure the queues keep the unsent files and the caller
                // keeps its old dates.
                if (DownloadFilesInQueue(saveDirectory))
                {
                    newEndDrivers = _listedEndDrivers?.ToLocalTime();
                    newEndVehicles = _listedEndVehicles?.ToLocalTime();
                }
                else
                { noNewFilesFound = true; }
            }

            if (noNewFilesFound)
            { NextPossibleExecution = DateTime.Now.AddSeconds(5); }

            // For example, if drivers were listed with files and vehicles were empty, the vehicle
            // end is returned at once. The driver end is filled in only if every download
            // succeeded; otherwise it stays null.
            return new Tuple<DateTime?, DateTime?>(newEndDrivers, newEndVehicles);
        }


        /// <summary>
        /// Saves the driver files first, then the vehicle files. Returns false if any download came
        /// back with a status other than 200 or the API threw.
        /// </summary>
        private bool DownloadFilesInQueue(DirectoryInfo saveDirectory)
        {
            bool allHandled = true;
            int totalDlCount = 0;

            try
            {
                while (_driverFileListToProcess.Any())
                {
                    // The file is dequeued only after it is saved, so a failed file stays at the
                    // head and is tried first on the next call. Entries without an Id are dropped
                    // without a download.
                    var file = _driverFileListToProcess.Peek();
                    if (file.Id != null)
                    {
                        var result = _api.ApiV1TachographDownloadDddDriverJsonGetWithHttpInfo(file.Id.Value.ToString(), Settings.ApiToken);
                        if (result.StatusCode == 200)
                        {
                            FileUtils.SaveFile(result.Data, file.Filename, file.Created, saveDirectory);
                            totalDlCount++;
                        }
                        else
                        {
                            allHandled = false;
                            // The break exits only the driver loop, so the vehicle queue is still
                            // processed.
                            break;
                        }
                    }
                    _driverFileListToProcess.Dequeue();
                }

                while (_vehicleFileListToProcess.Any())
                {
                    var file = _vehicleFileListToProcess.Peek();
                    if (file.Id != null)
                    {
                        var result = _api.ApiV1TachographDownloadDddVehicleJsonGetWithHttpInfo(file.Id.Value.ToString(), Settings.ApiToken);
                        if (result.StatusCode == 200)
                        {
                            FileUtils.SaveFile(result.Data, file.Filename, file.Created, saveDirectory);
                            totalDlCount++;
                        }
                        else
                        {
                            allHandled = false;
                            break;
                        }
                    }
                    _vehicleFileListToProcess.Dequeue();
                }

            }
            catch (ApiException ex)
            {
                allHandled = false;
                var errorMessage = GetErrorMessage(ex);
                _log?.Warning("MobileObjects: " + errorMessage);
            }

            // The count is logged even when some downloads failed.
            _log?.Info(string.Format("MobileObjects: total Files downloaded {0}", totalDlCount));
            return allHandled;
        }


        /// <returns>true if new files are found</returns>
        private bool? GetDriverFileList(DateTime beginDrivers, DateTime endDrivers)
        {
            // Returns null when the list call threw, true when at least one file was queued and
            // false when the window held no files.
            bool newFilesFound = false;
            try
            {
                var listResult = _api.ApiV1TachographListDddDriverJsonGetWithHttpInfo(
                endDrivers,
                beginDrivers,
                Settings.ApiToken);

                var downloadList = listResult.Data.Data.Files;
                foreach (var item in downloadList)
                {
                    _driverFileListToProcess.Enqueue(item);
                    newFilesFound = true;
                }
            }
            catch (ApiException ex)
            {
                var errorMessage = GetErrorMessage(ex);
                _log?.Warning("MobileObjects: " + errorMessage);
                return null;
            }
            return newFilesFound;
        }

        /// <returns>true if new files are found</returns>
        private bool? GetVehicleFileList(DateTime beginVehicles, DateTime endVehicles)
        {
            // Works like the driver listing but fills the vehicle queue.
            bool newFilesFound = false;
            try
            {
                var listResult = _api.ApiV1TachographListDddVehicleJsonGetWithHttpInfo(
                endVehicles,
                beginVehicles,
                Settings.ApiToken);

                var downloadList = listResult.Data.Data.Files;
                foreach (var item in downloadList)
                {
                    _vehicleFileListToProcess.Enqueue(item);
                    newFilesFound = true;
                }

            }
            catch (ApiException ex)
            {
                var errorMessage = GetErrorMessage(ex);
                _log?.Warning("MobileObjects: " + errorMessage);
                return null;
            }
            return newFilesFound;
        }


        private string GetErrorMessage(ApiException ex)
        {
            // Codes 1000 to 1014 get fixed texts; for example, 1011 gives "Request limit reached".
            // Any other code, including those under 1000, keeps the exception's message.
            string errorMessage = ex.Message;
            if (ex.ErrorCode < 1000)
            {
                errorMessage = ex.Message;
            }
            else if (ex.ErrorCode >= 1000) switch (ex.ErrorCode)
                {
                    case 1000: errorMessage = "Unknown error"; break;
                    case 1001: errorMessage = "Server error"; break;
                    case 1002: errorMessage = "Invalid request"; break;
                    case 1003: errorMessage = "Invalid format"; break;
                    case 1004: errorMessage = "Missing API key"; break;
                    case 1005: errorMessage = "API key not found"; break;
                    case 1006: errorMessage = "Method not available"; break;
                    case 1007: errorMessage = "Method is not yet implemented"; break;
                    case 1008: errorMessage = "API key does not have any associated units"; break;
                    case 1009: errorMessage = "Use SSL for requests"; break;
                    case 1010: errorMessage = "Error sending command to device"; break;
                    case 1011: errorMessage = "Request limit reached"; break;
                    case 1012: errorMessage = "Company suspended"; break;
                    case 1013: errorMessage = "Endpoint needs \"unlimited\" api key access"; break;
                    case 1014: errorMessage = "Invalid JSON data payload"; break;
                    default:
                        break;
                }

            return errorMessage;
        }
    }
}
