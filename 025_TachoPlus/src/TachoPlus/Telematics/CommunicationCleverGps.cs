/*
 * Fetches tachograph driver and vehicle files from a paged REST API and saves them to a directory,
 * picking up where the previous call stopped. GetData first lists files through GetEntityFileList.
 * That method walks the pages and adds every file entry to one of two queues, and it keeps one
 * page cursor per kind in a field passed by ref. GetData then empties both queues through
 * DownloadFilesInQueue and DownloadFile. The queues, the cursors and NextPossibleExecution are
 * kept between calls, so a failed listing or download leaves its work in place for the next call.
 * While NextPossibleExecution lies in the future, GetData returns false without contacting the
 * server.
 */
using DradeVik.Tplus.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Telematics.CleverGpsRestApi.Api;
using Telematics.CleverGpsRestApi.Model;
using Telematics.Common.Client;
using TachoPlus.Telematics.Settings;

namespace TachoPlus.Telematics
{
    public class CommunicationCleverGps
    {
        private SettingCleverGps _settings;

        private Log _log;
        private TachographApi _tachographApi;
        /// <summary>
        /// Files that have been listed but not yet downloaded. An entry leaves its queue only after
        /// its download succeeds or is skipped, so a failed file stays at the head and is tried
        /// again on the next call.
        /// </summary>
        private Queue<DriverFile> _driverFileListToProcess;
        private Queue<VehicleFile> _vehicleFileListToProcess;

        /// <summary>
        /// Paging cursors. A cursor is non-null only after a page reported more pages and the last
        /// page has not been read yet, for example because an error stopped the listing. GetData
        /// then resumes listing from it before downloading.
        /// </summary>
        private DateTime? _driverDataEndCursor;
        private DateTime? _vehicleDataEndCursor;
        /// <summary>
        /// Read once and used by DownloadFile to replace each such character in a built file name
        /// with an underscore.
        /// </summary>
        private static readonly char[] InvalidFileNameChars = Path.GetInvalidFileNameChars();


        /// <summary>
        /// Replacing the settings here does not rebuild the API client, which keeps the base URL,
        /// token and proxy from the settings given to the constructor.
        /// </summary>
        public SettingCleverGps Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        /// <summary>
        /// Earliest time at which GetData contacts the server again. API error handling sets it,
        /// and so does a failed web download, which sets it five seconds ahead; each run that goes
        /// ahead clears it.
        /// </summary>
        public DateTime? NextPossibleExecution { get; private set; }

        public CommunicationCleverGps(SettingCleverGps settings, Log log)
        {
            _settings = settings;
            _log = log;
            _tachographApi = new TachographApi(settings.BaseUrl);
            _tachographApi.Configuration.AccessToken = settings.ApiToken;
            NextPossibleExecution = null;
            _driverDataEndCursor = null;
            _vehicleDataEndCursor = null;
            _driverFileListToProcess = new Queue<DriverFile>();
            _vehicleFileListToProcess = new Queue<VehicleFile>();

            string errorMess;
            // A proxy is applied only when GetWebProxy returns one, and the out message is then
            // logged at debug level.
            var proxySetting = ProxyUtils.GetWebProxy(_settings, _tachographApi.GetBasePath(), out errorMess);
            if (proxySetting != null)
            {
                _tachographApi.Configuration.ApiClient.RestClient.Proxy = proxySetting;
                log?.Debug("Proxy is used for CleverGps Rest: " + errorMess);
            }
        }

        public bool GetData(string saveDirectory, DateTime startDateTime, DateTime endDateTime)
        {
            // While the delay from an earlier failure is still running, this returns false and
            // leaves queues and cursors untouched.
            if (NextPossibleExecution != null && DateTime.Now < NextPossibleExecution)
            {
                return false;
            }

            NextPossibleExecution = null;
            var startDateTimeUtc = startDateTime.ToUniversalTime();
            var endDateTimeUtc = endDateTime.ToUniversalTime();
            // An inverted range is replaced by the hour before the end, e.g. start 14:00 UTC and
            // end 12:00 UTC become 11:00 to 12:00.
            if (startDateTimeUtc > endDateTimeUtc)
            {
                startDateTimeUtc = endDateTimeUtc.AddHours(-1);
            }
            bool result = true;

            //continue paging, or get new data when nothing is left from the previous call
            if (_driverDataEndCursor != null || _vehicleDataEndCursor != null ||
                (!_driverFileListToProcess.Any() && !_vehicleFileListToProcess.Any()))
            {
                // The cursor is passed by ref, so GetEntityFileList advances it page by page.
                // Vehicle files are listed only after the driver listing succeeds.
                result = GetEntityFileList(startDateTimeUtc, endDateTimeUtc, ref _driverDataEndCursor, true);

                if (result)
                {
                    result = GetEntityFileList(startDateTimeUtc, endDateTimeUtc, ref _vehicleDataEndCursor, false);
                }

            }

            // Downloads run only if listing succeeded. Otherwise the queued files wait, because
            // listing resumes first on the next call.
            if (result)
                result = DownloadFilesInQueue(saveDirectory);


            return result;
        }

        /// <summary>
        /// Empties the driver queue first and then the vehicle queue. It stops at the first file
        /// whose download fails and leaves that file at the head of its queue. It returns true once
        /// both queues are empty.
        /// </summary>
        private bool DownloadFilesInQueue(string saveDirectory)
        {
            bool result = true;
            int downloadCount = 0;
            while (_driverFileListToProcess.Any())
            {
                var nextDriverFile = _driverFileListToProcess.Peek();

                var uri = new Uri(nextDriverFile.Url);
                // Driver file names use the prefix C_, then the creation time to the minute, then
                // the card number. Vehicle file names below use M_ and the vehicle identification
                // number in the same pattern.
                string filename = $"C_{nextDriverFile.CreatedAtTime.Value:yyyyMMdd_HHmm}__{nextDriverFile.CardNumber}.DDD";

                result = DownloadFile(saveDirectory, uri, filename, nextDriverFile.CreatedAtTime);
                if (!result)
                {
                    return result;
                }

                // Dequeuing only after a success is what lets a failed file be retried from the
                // same position on the next call.
                _driverFileListToProcess.Dequeue();
                downloadCount++;
            }

            while (_vehicleFileListToProcess.Any())
            {
                var nextVehicleFile = _vehicleFileListToProcess.Peek();

                var uri = new Uri(nextVehicleFile.Url);
                string filename = $"M_{nextVehicleFile.CreatedAtTime.Value:yyyyMMdd_HHmm}__{nextVehicleFile.VehicleIdentificationNumber}.DDD";
                result = DownloadFile(saveDirectory, uri, filename, nextVehicleFile.CreatedAtTime);
                if (!result)
                {
                    return result;
                }
                _vehicleFileListToProcess.Dequeue();
                downloadCount++;
            }

            // The count covers only the files downloaded during this call.
            _log?.Info($"CleverGps: total Files downloaded {downloadCount}");

            return result;
        }

        /// <summary>
        /// Returns true when the file was saved, or when the server answered with an XML error body
        /// and the file is skipped. Returns false for any other failure, which keeps the file
        /// queued.
        /// </summary>
        private bool DownloadFile(string saveDirectory, Uri uri, string filename, DateTime? createDate)
        {

            using (WebClient client = new WebClient())
            {
                try
                {
                    //create valid filename 
                    var validFilename = new string(filename.Select(ch => InvalidFileNameChars.Contains(ch) ? '_' : ch).ToArray());
                    // Directory separators are among the replaced characters, so the result is a
                    // single file name directly under saveDirectory.
                    var fullName = Path.Combine(saveDirectory, validFilename);

                    client.DownloadFile(uri, fullName);
                    // Both timestamps are set to the server's creation time instead of the
                    // download time. Without a creation time, the file keeps the times it got when
                    // it was written.
                    if (File.Exists(fullName) && createDate != null)
                    {
                        File.SetCreationTime(fullName, createDate.Value);
                        File.SetLastWriteTime(fullName, createDate.Value);
                    }
                }
                catch (WebException e)
                {
                    //usually in case of requesting already uploaded data - returns 404 (not found)
                    string respBody = null;
                    // The response is null when no HTTP answer arrived, for example on a
                    // connection or proxy failure. The generic handling further down then applies.
                    var stream = e.Response?.GetResponseStream();
                    if (stream != null)
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            respBody = reader.ReadToEnd();
                        }
                    }
                    // Only an XML body counts as the server's answer about the file. The Code and
                    // Message of the first Error element are logged, and the file is then dropped
                    // from the queue.
                    if (respBody != null && e.Response.ContentType.Contains("xml"))
                    {
                        var doc = XDocument.Parse(respBody);
                        var err = doc.Descendants("Error").FirstOrDefault();
                        if (err != null)
                        {
                            var code = err.Element("Code").Value;
                            var message = err.Element("Message").Value;
                            _log?.Report($"CleverGps, file download failed, file skipped {filename} {createDate.Value: yyyyMMdd_HHmm}. Code {code}, {message}");
                        }

                        //file likely was deleted, time to move on, return true
                        return true;
                    }


                    //on any other error do not update the last file no. It indicates a general error, can be a proxy/internet problem
                    _log?.Report($"CleverGps, error downloading file from url: {uri}, {e.Message}");
                    // This five-second delay makes GetData return false until it has passed.
                    NextPossibleExecution = DateTime.Now.AddSeconds(5);
                    return false;
                }
                catch (Exception e)
                {
                    // Errors that are not web errors, such as an I/O error while writing, return
                    // false without setting a delay, so the next GetData tries the same file again
                    // at once.
                    _log?.Report($"CleverGps, error downloading file from url: {uri}, {e.Message}");
                    //on any error do not update the last file no - this way the same file will
                    //be downloaded next time, no matter its error, status code, proxy issue or anything else
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Lists one kind of file page by page and queues every file entry. It returns false only
        /// when an API error sets a delay. The ref cursor holds the position of the next page and
        /// becomes null once the last page is read.
        /// </summary>
        private bool GetEntityFileList(DateTime startDateTime, DateTime endDateTime, ref DateTime? dataEndCursor, bool isDriver)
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
                        DriverFiles driverFiles = _tachographApi.TachographGetDriverFiles(dataEndCursor, startDateTime, endDateTime, null);
                        // A null response ends the listing as a success and leaves the cursor as
                        // it was.
                        if (driverFiles == null)
                            break;
                        foreach (var driverData in driverFiles.Data)
                        {
                            foreach (var driverFile in driverData.Files)
                            {
                                _driverFileListToProcess.Enqueue(driverFile);
                            }
                        }
                        pagination = driverFiles.Pagination;
                    }
                    else
                    {
                        VehicleFiles vehicleFiles = _tachographApi.TachographGetVehicleFiles(dataEndCursor, startDateTime, endDateTime, null);
                        if (vehicleFiles == null)
                            break;
                        foreach (var vehicleData in vehicleFiles.Data)
                        {
                            foreach (var vehicleFile in vehicleData.Files)
                            {
                                _vehicleFileListToProcess.Enqueue(vehicleFile);
                            }
                        }
                        pagination = vehicleFiles.Pagination;

                    }

                    // Example: a page with HasNextPage true and EndCursor X stores X, so the next
                    // request starts after X. The last page clears the cursor, so a fresh listing
                    // starts once the queues are empty.
                    if (pagination.HasNextPage.Value)
                    {
                        dataEndCursor = pagination.EndCursor;
                    }
                    else
                    {
                        hasNextPage = false;
                        dataEndCursor = null;
                    }
                }
                catch (ApiException err)
                {
                    // When HandleApiException returns null, the loop runs again with the same
                    // cursor and asks for the same page once more.
                    NextPossibleExecution = ApiException.HandleApiException(err, _log, "CleverGps");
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
