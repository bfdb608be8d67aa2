/*
 * Downloads files from the Scania REST API for one account. It lists drivers and vehicles, asks
 * for each one's file references in a time window, and queues those references. It then fetches
 * each file by the id at the end of its URI and saves it to a directory. The four queues keep
 * their contents between GetData calls, and items leave a queue only when handled or skipped.
 * After a rate-limit style ApiException, a later call resumes from the same item. Fresh lists are
 * fetched only once every queue is empty.
 */
using Newtonsoft.Json;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Telematics.Common.Client;
using Telematics.ScaniaRestApi;
using Telematics.ScaniaRestApi.Api;
using Telematics.ScaniaRestApi.Model;
using TachoPlus.Telematics.Settings;
using FileInfo = Telematics.ScaniaRestApi.Model.FileInfo;

namespace TachoPlus.Telematics
{
    public class CommunicationScania
    {
        public SettingScania Settings { get; set; }

        private Log _log { get; set; }

        /// <summary>
        /// Set from ApiException.HandleApiException when the API asks for a pause. While it lies in
        /// the future, GetData returns false without any API call. The first call after that moment
        /// clears it.
        /// </summary>
        public DateTime? NextPossibleExecution { get; private set; }

        private DefaultApi _scaniaApi;

        /// <summary>
        /// Both entity queues start null and are filled together from the list endpoints. The head
        /// of each queue is always the next entity to query.
        /// </summary>
        private Queue<DriverInfo> _driversToProcess;
        private Queue<VehicleInfo> _vehiclesToProcess;
        /// <summary>
        /// File references gathered from entity queries. They outlive a single GetData call, so
        /// downloads cut short by a pause continue on the next call.
        /// </summary>
        private Queue<FileInfo> _driverFileListToProcess;
        private Queue<FileInfo> _vehicleFileListToProcess;

        // scania tied the resources to a company (corporate account), so multiple companies have to use different login credentials

        public CommunicationScania(SettingScania settings, Log log)
        {
            Settings = settings;
            _log = log;

            _scaniaApi = new DefaultApi(settings.BaseUrl);
            // The proxy is derived from the settings and the API base path. proxyText is used only
            // for the debug line below.
            _scaniaApi.Configuration.ApiClient.RestClient.Proxy = ProxyUtils.GetWebProxy(this.Settings, _scaniaApi.GetBasePath(), out string proxyText);
            if (_scaniaApi.Configuration.ApiClient.RestClient.Proxy != null)
            {
                log?.Debug($"Proxy is used for Scannia Rest: {proxyText}");
            }
            // Credentials go on the shared Configuration, so every later API call on _scaniaApi
            // sends them.
            _scaniaApi.Configuration.Username = settings.Username;
            _scaniaApi.Configuration.Password = settings.Password;

            NextPossibleExecution = null;
            _driversToProcess = null; // if this is null, the vehicles/drivers list is downloaded
            _vehiclesToProcess = null; // vehicles list is downloded only if _driversToProcess is also null
            // The file queues are never null, which is why GetData calls Any on them without null
            // checks.
            _driverFileListToProcess = new Queue<FileInfo>();
            _vehicleFileListToProcess = new Queue<FileInfo>();
        }

        public bool GetData(DirectoryInfo fileSourceDirInfo, DateTime startDateTime, DateTime endDateTime)
        {
            if (NextPossibleExecution != null)
            {
                if (DateTime.Now < NextPossibleExecution.Value)
                    return false;

                NextPossibleExecution = null;
            }

            // On the first call both file queues are empty and the entity queues are null. Since
            // null != true, download_list is true. If an earlier call stopped with three drivers
            // still queued, it is false, and the lists are not fetched again.
            bool download_list = ((_driverFileListToProcess.Any() == false) && (_vehicleFileListToProcess.Any() == false) &&
                                  ((_driversToProcess?.Any() != true) && (_vehiclesToProcess?.Any() != true)));

            // Entities left over from an earlier call are queried with this call's window, not the
            // window they were listed under.
            string startDateTimeString = TimeUtils.GetUniversalDateTimeString(startDateTime);
            string endDateTimeString = TimeUtils.GetUniversalDateTimeString(endDateTime);

            if (download_list) // get vehicle and drivers list
            {
                DriverInfoList driverList = _scaniaApi.DriversGet();
                _driversToProcess = new Queue<DriverInfo>(driverList);

                VehicleInfoList vehicleList = _scaniaApi.VehiclesGet();
                _vehiclesToProcess = new Queue<VehicleInfo>(vehicleList);
            }

            _log?.Debug($"Scania: REQUEST time from {startDateTime} to {endDateTime}");

            // The stages run in a fixed order: drivers, vehicles, driver files, then vehicle
            // files. A false from any stage returns at once and leaves the later stages for a
            // later call.
            if ((_driversToProcess?.Any() == true) && (!ProcessEntityQueue(_driversToProcess, _driverFileListToProcess, startDateTimeString, endDateTimeString)))
                return false;

            if ((_vehiclesToProcess?.Any() == true) && (!ProcessEntityQueue(_vehiclesToProcess, _vehicleFileListToProcess, startDateTimeString, endDateTimeString)))
                return false;

            if (_driverFileListToProcess.Any()) // now download all the files from where we have the link/reference
            {
                _log?.Report($"Scania: Driver files to download: {_driverFileListToProcess.Count}, {startDateTime} - {endDateTime}");
                bool allfilesdowloaded = DownloadFilesInQueue(_driverFileListToProcess, fileSourceDirInfo);
                _log?.Debug($"Scania: Driver files end downloading. Files remaining in queue {_driverFileListToProcess.Count} files ");
                if (allfilesdowloaded == false)
                    return false;
            }
            else
                _log?.Debug("Scania: 0 Driver files to download");

            if (_vehicleFileListToProcess.Any()) // now download all the files from where we have the link/reference
            {
                _log?.Report($"Scania: Vehicle files to download: {_vehicleFileListToProcess.Count}, {startDateTime} - {endDateTime}");
                bool allfilesdowloaded = DownloadFilesInQueue(_vehicleFileListToProcess, fileSourceDirInfo);
                _log?.Debug($"Scania: Vehicle files end downloading. Files remaining in queue {_vehicleFileListToProcess.Count} files ");
                if (allfilesdowloaded == false)
                    return false;
            }
            else
                _log?.Debug("Scania: 0 Vehicle files to download");

            return true;
        }

        /// <summary>
        /// Returns false only when an ApiException produced a retry time. The failing entity then
        /// stays at the head of entityQueue.
        /// </summary>
        private bool ProcessEntityQueue<T>(Queue<T> entityQueue, Queue<FileInfo> fileQueue, string startDateTimeString, string endDateTimeString)
        {
            bool success = true;

            while (entityQueue.Any())
            {
                // Peek rather than Dequeue keeps the entity queued if the call throws.
                T entityInfo = entityQueue.Peek();
                try
                {
                    FileInfoList fileInfoList = null;
                    // Only DriverInfo and VehicleInfo are queried. Any other T leaves fileInfoList
                    // null, enqueues nothing, and the entity is dequeued.
                    if (entityInfo is DriverInfo)
                    {
                        DriverInfo driverInfo = entityInfo as DriverInfo;
                        fileInfoList = _scaniaApi.DriverFilesDriverCardIdGet(driverInfo.DriverCardNumber, startDateTimeString, endDateTimeString);
                        _log?.Debug($"Scania: driver {driverInfo.FirstName} LastFileUpload {driverInfo.LastFileUpload} files to download {fileInfoList.Count}");
                    }
                    else if (entityInfo is VehicleInfo)
                    {
                        VehicleInfo vehicleInfo = entityInfo as VehicleInfo;
                        fileInfoList = _scaniaApi.VehicleFilesVINGet(vehicleInfo.VIN, startDateTimeString, endDateTimeString);
                        _log?.Debug($"Scania: vehicle {vehicleInfo.VIN} LastFileUpload {vehicleInfo.LastFileUpload} files to download {fileInfoList.Count}");
                    }

                    if (fileInfoList?.Count > 0)
                    {
                        foreach (FileInfo fi in fileInfoList)
                            fileQueue.Enqueue(fi);
                    }

                    entityQueue.Dequeue();
                }
                catch (ApiException aEx)
                {
                    // A null retry time means the error is skipped and the entity is dropped. A
                    // non-null time stops the loop.
                    NextPossibleExecution = ApiException.HandleApiException(aEx, _log, "Scania");
                    if (NextPossibleExecution != null)
                    {
                        success = false;
                        break;
                    }
                    else
                        entityQueue.Dequeue();
                }
            }
            return success;
        }

        private bool DownloadFilesInQueue(Queue<FileInfo> fileList, DirectoryInfo fileSourceDirInfo)
        {
            bool success = true;
            int downloaded = 0;
            while (fileList.Any())
            {
                FileInfo fi = fileList.Peek();
                try
                {
                    // For a FileUri ending in "/files/abc123", fileid is "abc123". A URI with no
                    // '/' is used whole.
                    string[] splitfileid = fi.FileUri.Split('/');
                    string fileid = splitfileid.Last();
                    // The file is saved under the leaf of its reported name and stamped with its
                    // upload time.
                    FileUtils.SaveFile(_scaniaApi.FileFileIdGet(fileid), GetLeafFileName(fi.FileName), fi.FileUploadTime, fileSourceDirInfo);
                    fileList.Dequeue();
                    downloaded += 1;
                }
                catch (ApiException aEx)
                {
                    NextPossibleExecution = ApiException.HandleApiException(aEx, _log, "Scania");
                    if (NextPossibleExecution != null)
                    {
                        success = false;
                        break;
                    }
                    else
                        fileList.Dequeue();
                }
            }
            // The count excludes files dropped after a skippable ApiException.
            _log?.Info($"Scania: Files downloaded {downloaded}");
            return success;
        }

        /// <summary>
        /// Keeps the text after the last '/', '\\' or ':'. For example, "C:\\x\\f.ddd" gives
        /// "f.ddd". With no separator, LastIndexOfAny gives -1, so the whole name is kept.
        /// </summary>
        private static string GetLeafFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return fileName;
            return fileName.Substring(fileName.LastIndexOfAny(new[] { '/', '\\', ':' }) + 1);
        }
    }
}
