/*
 * Downloads tachograph driver and vehicle files, identified by integer file ids, from a DtcoApi
 * service. The caller passes the last stored id for each kind. GetData lists the files from those
 * ids, downloads the content of every listed file and saves it. It returns the highest saved id
 * for each kind, or null for a kind with nothing saved, so the caller can keep the ids for the
 * next call. Every request carries Basic authentication made from the API key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Utils;
using Telematics.GeoTab.Api;
using Telematics.GeoTab.Client;
using GeoTabConfig = Telematics.GeoTab.Client.Configuration;
using TachoPlus.Telematics.Settings;

namespace TachoPlus.Telematics
{
    public class CommunicationGeoTab
    {
        private DtcoApi _filesApi;

        public SettingGeoTab Settings { get; set; }

        private Log _log { get; set; }

        public DateTime? NextPossibleExecution { get; private set; }

        public CommunicationGeoTab(SettingGeoTab settings, Log log)
        {
            Settings = settings;
            _log = log;

            var config = new GeoTabConfig();
            string errorMess;
            // A proxy is applied only when GetWebProxy returns one for the configuration's base
            // path.
            var proxySetting = ProxyUtils.GetWebProxy(Settings, config.BasePath, out errorMess);
            if (proxySetting != null)
            {
                config.ApiClient.RestClient.Proxy = proxySetting;
                log?.Debug("Proxy is used for GeoTab: " + errorMess);
            }

            // The header value is the Base64 of the API key followed by ":X", and it is sent on
            // every request made with this configuration.
            config.AddDefaultHeader("Authorization", "Basic " + ApiClient.Base64Encode(Settings.ApiKey + ":X"));

            _filesApi = new DtcoApi(config);
        }

        //returns new last file ids for driver and vehicle files
        public Tuple<int?, int?> GetData(DirectoryInfo fileSourceDirInfo, int lastFileIdSinceDriver, int lastFileIdSinceVehicle)
        {
            // While a stored delay is running, this returns null itself instead of a tuple of
            // nulls.
            if (NextPossibleExecution != null && DateTime.Now < NextPossibleExecution)
            {
                return null;
            }
            NextPossibleExecution = null;
            // Both lists are fetched before any file is downloaded.
            var driverFiles = GetDriverFileList(lastFileIdSinceDriver);
            var vehicleFiles = GetVehicleFileList(lastFileIdSinceVehicle);

            var driverFilesRes = DownloadAndSaveTachoFiles(driverFiles, fileSourceDirInfo, true);
            var vehicleFilesRes = DownloadAndSaveTachoFiles(vehicleFiles, fileSourceDirInfo, false);

            return new Tuple<int?, int?>(driverFilesRes, vehicleFilesRes);
        }


        /// <summary>
        /// maxFileId starts at -1 to mean that nothing was saved. Example: ids 12, 14 and 15, where
        /// 14 has null content, give 15 and a count of 2. A file whose download fails this way does
        /// not hold back the returned id.
        /// </summary>
        private int? DownloadAndSaveTachoFiles(List<global::Telematics.GeoTab.Model.DataFileDto> fileList, DirectoryInfo fileSourceDirInfo, bool isDriver)
        {
            var maxFileId = -1;
            int downloadCount = 0;
            foreach (var dataFile in fileList)
            {
                //the file content is returned as a byte array
                ApiResponse<byte[]> res = isDriver
                    ? _filesApi.ReadDriverFileJsonWithHttpInfo(dataFile.FileId)
                    : _filesApi.ReadVehicleFileJsonWithHttpInfo(dataFile.FileId);

                //empty files can be downloaded and the data is null
                if (res.Data != null)
                {
                    SaveFile(dataFile, res.Data, fileSourceDirInfo);
                    downloadCount++;
                    if (dataFile.FileId > maxFileId)
                        maxFileId = dataFile.FileId;
                }
            }

            _log?.Info($"GetTab: total Files {(isDriver ? "driver" : "vehicle")} downloaded {downloadCount}");
            if (maxFileId != -1)
                return maxFileId;

            return null;
        }

        private void SaveFile(global::Telematics.GeoTab.Model.DataFileDto dataFile, byte[] fileContent, DirectoryInfo fileSourceDirInfo)
        {
            DateTime createDate;
            if (dataFile.DownloadTime != null)
            {
                // FromUnixTimeSeconds(...).DateTime gives the UTC clock time with an unspecified
                // Kind. DownloadTime is used first, then TimeAdded, and the current local time if
                // neither is set.
                createDate = DateTimeOffset.FromUnixTimeSeconds(dataFile.DownloadTime.Value).DateTime;
            }
            else if (dataFile.TimeAdded != null)
            {
                createDate = DateTimeOffset.FromUnixTimeSeconds(dataFile.TimeAdded.Value).DateTime;
            }
            else
            {
                createDate = DateTime.Now;
            }
            FileUtils.SaveFile(fileContent, dataFile.FileNameDDD, createDate, fileSourceDirInfo);
        }

        private List<global::Telematics.GeoTab.Model.DataFileDto> GetDriverFileList(int lastFileIdSinceDriver)
        {
            // The listing starts from the id the caller stored after its previous run.
            var res = _filesApi.ReadDriverFiles(fromFileId: lastFileIdSinceDriver);
            return res;
        }

        private List<global::Telematics.GeoTab.Model.DataFileDto> GetVehicleFileList(int lastFileIdSinceVehicle)
        {
            var res = _filesApi.ReadVehicleFiles(fromFileId: lastFileIdSinceVehicle);
            return res;
        }

    }
}
