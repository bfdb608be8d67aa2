/*
 * Lists tachograph files for drivers and vehicles from the Samsara REST API and downloads each one
 * into a directory. GetData is meant to be called repeatedly, and state carries over between
 * calls: two queues hold files not yet saved, and two pagination cursors record where an
 * interrupted listing stopped. A file leaves its queue only after it has been handled, so a
 * failure leaves it at the head and the next call retries it first. NextPossibleExecution works as
 * a back-off gate. It is set after API errors that ask for a wait or after network download
 * errors, and until that time passes GetData returns false without doing any work.
 */
using Telematics.Common.Client;
using Telematics.SamsaraRestApi.Api;
using Telematics.SamsaraRestApi.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;

namespace TachoPlus.Telematics
{
    public class CommunicationSamsara
    {
        private DradeVik.Tplus.Logger.Log _log;

        private DriverFilesApi _driverFilesApi;
        private VehicleFilesApi _vehicleFilesApi;

        private Queue<DriverDataFiles> _driverFileListToProcess;
        private Queue<VehicleDataFiles> _vehicleFileListToProcess;

        private string _driverDataEndCursor;
        private string _vehicleDataEndCursor;

        /// <summary>
        /// Cached once and used to replace any character that is not allowed in a file name with
        /// '_'.
        /// </summary>
        private static readonly char[] InvalidFileNameChars = Path.GetInvalidFileNameChars();

        public Settings.SettingSamsara Settings { get; set; }

        /// <summary>
        /// Null means no wait is pending; GetData clears it once the time has passed.
        /// </summary>
        public DateTime? NextPossibleExecution { get; private set; }

        public CommunicationSamsara(Settings.SettingSamsara settings, DradeVik.Tplus.Logger.Log log)
        {
            Settings = settings;
            _log = log;
            _driverFilesApi = new DriverFilesApi(settings.BaseUrl);
            _vehicleFilesApi = new VehicleFilesApi(settings.BaseUrl);

            _driverFilesApi.Configuration.AccessToken = settings.ApiToken;
            _vehicleFilesApi.Configuration.AccessToken = settings.ApiToken;

            NextPossibleExecution = null;

            _driverDataEndCursor = null;
            _vehicleDataEndCursor = null;
            _driverFileListToProcess = new Queue<DriverDataFiles>();
            _vehicleFileListToProcess = new Queue<VehicleDataFiles>();
            string debugEnvVarValue;
            // The proxy is looked up for the driver API base path and applied to both clients,
            // which were built from the same BaseUrl.
            var proxy = ProxyUtils.GetWebProxy(Settings, _driverFilesApi.GetBasePath(), out debugEnvVarValue);

            if (proxy != null)
            {
                _driverFilesApi.Configuration.ApiClient.RestClient.Proxy = proxy;
                _vehicleFilesApi.Configuration.ApiClient.RestClient.Proxy = proxy;
                log?.Debug("Proxy is used for Samsara Rest: " + debugEnvVarValue, Array.Empty<object>());
            }
        }
        
        public bool GetData(string saveDirectory, DateTime startDateTime, DateTime endDateTime)
        {
            // Returns false while still inside the back-off period, leaving the queues and cursors
            // untouched.
            if (NextPossibleExecution != null)
            {
                if (DateTime.Now < NextPossibleExecution.Value)
                {
                    return false;
                }
                NextPossibleExecution = null;
            }
            // The API is given UTC; ToUniversalTime treats values of Unspecified kind as local
            // time.
            var startDate = startDateTime.ToUniversalTime();
            var endDate = endDateTime.ToUniversalTime();
            if (startDate > endDate)
            {
                // An inverted range becomes a one-hour window that ends at the end time: start
                // 10:00 with end 09:00 gives 08:00 to 09:00.
                startDate = endDate.AddHours(-1);
            }
            // A non-empty cursor means an earlier listing stopped partway through its pages.
            var continueNextPage = !string.IsNullOrEmpty(_driverDataEndCursor) || !string.IsNullOrEmpty(_vehicleDataEndCursor);
            var result = true;
            // Listing runs only to resume a cursor or when both queues are empty; otherwise this
            // call just works through the files already queued.
            if (continueNextPage || (!_driverFileListToProcess.Any() && !_vehicleFileListToProcess.Any()))
            {
                // The driver listing is skipped when only the vehicle listing is left to resume.
                if (!string.IsNullOrEmpty(_driverDataEndCursor) || string.IsNullOrEmpty(_vehicleDataEndCursor))
                {
                    // A failed driver listing also skips the vehicle listing, and its cursor is
                    // kept for the next call.
                    result = GetEntityFileList(startDate, endDate, ref _driverDataEndCursor, true);
                }
                if (result)
                {
                    result = GetEntityFileList(startDate, endDate, ref _vehicleDataEndCursor, false);
                }
            }
            if (result)
            {
                // Downloads only after the listings succeed; any files queued before a listing
                // failure wait for a later call.
                result = DownloadFilesInQueue(saveDirectory);
            }
            return result;
        }

        /// <summary>
        /// Works through the driver queue first, then the vehicle queue, peeking and dequeuing only
        /// after success, so the first failure returns false with that file still at the head. The
        /// total is logged only when both queues are empty.
        /// </summary>
        private bool DownloadFilesInQueue(string saveDirectory)
        {
            bool result = true;
            int countFilesDownloaded = 0;
            while (_driverFileListToProcess.Any())
            {
                var driverFile = _driverFileListToProcess.Peek();
                var driverUri = new Uri(driverFile.Url);
                // Driver files get the `C_` prefix plus time, driver name and card number;
                // formatting reads CreatedAtTime.Value, so a creation time must be present.
                var driverFilename = $"C_{driverFile.CreatedAtTime.Value:yyyyMMdd_HHmm}_{driverFile.Driver.Name}_{driverFile.CardNumber}.DDD";

                result = DownloadFile(saveDirectory, driverUri, driverFilename, driverFile.CreatedAtTime);
                if (!result)
                {
                    return result;
                }

                _driverFileListToProcess.Dequeue();
                countFilesDownloaded++;
            }
            while (_vehicleFileListToProcess.Any())
            {
                var vehicleFile = _vehicleFileListToProcess.Peek();
                var vehicleUri = new Uri(vehicleFile.Url);
                // Vehicle files get the `M_` prefix plus time, vehicle name and vehicle id.
                var vehicleFilename = $"M_{vehicleFile.CreatedAtTime.Value:yyyyMMdd_HHmm}_{vehicleFile.Vehicle.Name}_{vehicleFile.Vehicle.Id}.DDD";

                result = DownloadFile(saveDirectory, vehicleUri, vehicleFilename, vehicleFile.CreatedAtTime);
                if (!result)
                {
                    return result;
                }
                _vehicleFileListToProcess.Dequeue();
                countFilesDownloaded++;
            }

            _log?.Info(string.Format("Samsara: total Files downloaded {0}", countFilesDownloaded), Array.Empty<object>());

            return result;
        }

        /// <summary>
        /// Returns true when the file is saved or when the server sends an XML error for it, so the
        /// caller dequeues it. Returns false on any other failure, so the file stays queued.
        /// </summary>
        private bool DownloadFile(string saveDirectory, Uri uri, string filename, DateTime? createDate)
        {
            using (WebClient wc = new WebClient())
            {
                try
                {
                    // A name such as `C_..._A/B_...` becomes `C_..._A_B_...`, so names taken from
                    // API data cannot add path segments.
                    var validFilename = new string(filename.Select(ch => InvalidFileNameChars.Contains(ch) ? '_' : ch).ToArray());
                    var filePath = Path.Combine(saveDirectory, validFilename);
                    wc.DownloadFile(uri, filePath);
                    // Stamps the saved file with the recorded creation time instead of the
                    // download time.
                    if (File.Exists(filePath) && createDate != null)
                    {
                        File.SetCreationTime(filePath, createDate.Value);
                        File.SetLastWriteTime(filePath, createDate.Value);
                    }
                    return true;
                }
                catch (WebException wex)
                {
                    // Reads the error body, if the failed response has one, so a service error can
                    // be told apart from a network failure.
                    string responseText = null;
                    var responseStream = wex.Response?.GetResponseStream();
                    if (responseStream != null)
                    {
                        using (StreamReader sr = new StreamReader(responseStream))
                        {
                            responseText = sr.ReadToEnd();
                        }
                    }
                    // An XML error body counts as handled, and the file is skipped rather than
                    // retried; true is returned even when no Error element is found.
                    if (responseText != null && wex.Response.ContentType.Contains("xml"))
                    {
                        var xml = XDocument.Parse(responseText);
                        var errors = xml.Descendants("Error").FirstOrDefault();
                        if (errors != null)
                        {
                            var code = errors.Element("Code").Value;
                            var message = errors.Element("Message").Value;
                            // Logs the service's code and message together with the file name and
                            // the file's creation time.
                            _log?.Report(string.Format("Samsara, file download failed, file skipped {0} {1: yyyyMMdd_HHmm}. Code {2}, {3}", filename, createDate.Value, code, message), Array.Empty<object>());
                        }
                        return true;
                    }
                    else
                    {
                        _log?.Report(string.Format("Samsara, error downloading file from url: {0}, {1}", uri, wex.Message), Array.Empty<object>());
                        // Other web errors block further calls for 5 seconds and leave the file
                        // queued.
                        NextPossibleExecution = DateTime.Now.AddSeconds(5);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception returns false without setting a wait, so the next call
                    // retries right away.
                    _log?.Report(string.Format("Samsara, error downloading file from url: {0}, {1}", uri, ex.Message), Array.Empty<object>());
                    return false;
                }
            }
        }

        /// <summary>
        /// Requests pages until the last one and queues every file. The cursor is passed by ref, so
        /// the caller's field follows each page and keeps the resume point if the loop stops early.
        /// </summary>
        private bool GetEntityFileList(DateTime startDateTime, DateTime endDateTime, ref string dataEndCursor, bool isDriver)
        {
            bool result = true;
            bool hasNextPage = true;
            do
            {
                try
                {
                    Pagination pagination;
                    if (isDriver)
                    {
                        var response = _driverFilesApi.FleetDriversTachographFilesHistoryGet(startDateTime, endDateTime, dataEndCursor);
                        foreach (var data in response.Data)
                        {
                            foreach (var file in data.Files)
                            {
                                // Each file takes its parent's Driver, so the download step can
                                // later use the driver name in the file name.
                                file.Driver = data.Driver;
                                _driverFileListToProcess.Enqueue(file);
                            }
                        }
                        pagination = response.Pagination;
                    }
                    else
                    {
                        var response = _vehicleFilesApi.FleetVehiclesTachographFilesHistoryGet(startDateTime, endDateTime, dataEndCursor);
                        foreach (var data in response.Data)
                        {
                            foreach (var file in data.Files)
                            {
                                file.Vehicle = data.Vehicle;
                                // Each file takes its parent's Vehicle, so the vehicle name and id
                                // are available when the file name is built.
                                _vehicleFileListToProcess.Enqueue(file);
                            }
                        }
                        pagination = response.Pagination;
                    }

                    if (pagination.HasNextPage.Value)
                    {
                        dataEndCursor = pagination.EndCursor;
                    }
                    else
                    {
                        hasNextPage = false;
                        // Clearing the cursor on the last page marks this listing as finished for
                        // GetData.
                        dataEndCursor = null;
                    }
                }
                catch (ApiException apiException)
                {
                    // A non-null wait time stops the loop with the cursor unchanged. When it
                    // returns null, the loop sends the same request again with the same cursor.
                    NextPossibleExecution = ApiException.HandleApiException(apiException, _log, "Samsara");
                    if (NextPossibleExecution != null)
                    {
                        result = false;
                        break;
                    }
                }
            } while (hasNextPage);

            return result;
        }
    }
}
