/*
 * Downloads tachograph (vehicle) files and driver card files with status New from the Astrata REST
 * API, decodes their base64 payloads and saves them. Outside test mode, each saved item is then
 * marked as exported, and only successful marks are counted. Each kind of mark call keeps its own
 * last-call timestamp and sleeps so that consecutive calls are at least 5000 ms apart. Each API
 * call builds a fresh API instance and sets its proxy from the settings. File names are built from
 * the upload date and the vehicle or card details.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telematics.AstrataRestApi.Api;
using Telematics.AstrataRestApi.Client;
using Telematics.AstrataRestApi.Model;
using TachoPlus.Telematics.Settings;
using TachoPlus.Telematics.Utils;
using System.ComponentModel;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Utils;
using System.Threading;

namespace TachoPlus.Telematics
{
    public class CommunicationAstrata
    {
        /// <summary>
        /// number of milliseconds to wait between calls to respect the call limit
        /// </summary>
        public const int TooManyCallsTimeInSeconds = 5000;
        /// <summary>
        /// Starts at MinValue, so the first mark call sees a huge gap and never sleeps.
        /// </summary>
        private DateTime _markExportedDriverApiLastCall = DateTime.MinValue;
        /// <summary>
        /// Same pacing timestamp as above, kept separately for tachograph marks, so the two kinds
        /// do not delay each other.
        /// </summary>
        private DateTime _markTachographDataAsExported = DateTime.MinValue;
        private const string AllVehiclesId = "all";
        public SettingAstrata Settings { get; set; }
        private Log _log { get; set; }
        public CommunicationAstrata(SettingAstrata settings, Log log)
        {
            Settings = settings;
            _log = log;
        }
        public int DownloadTachographDataAndMarkExported(DirectoryInfo fileSourceDirInfo, string identifiers, out int totalFilesInList, AssetCategory assetCategory = AssetCategory.Vehicle, bool testMode = false)
        {
            if (string.IsNullOrEmpty(identifiers))
            {
                // An empty or null identifier list becomes "all", which requests every vehicle.
                identifiers = AllVehiclesId;
            }

            ArrayOfTachoDownload tachoDownloadList = GetTachographData(assetCategory, identifiers, DownloadDataStatus.New);
            int fileTotalDownloaded = 0;
            // Each file is saved before it is marked. A mark that returns false leaves the saved
            // file in place, logs a warning and is not counted.
            foreach (TachoDownload tachoDownload in tachoDownloadList)
            {
                // The built name goes through GetSafeFilename with "_" as the replacement before
                // it is saved.
                string filePath = FileUtils.GetSafeFilename(GetVehicleFileName(tachoDownload), "_");
                FileUtils.SaveFile(Convert.FromBase64String(tachoDownload.EncodedData), filePath, tachoDownload.UploadDate?.DateTime, fileSourceDirInfo);
                if (!testMode)
                {
                    bool success = MarkTachographDataAsExported(tachoDownload.Id.Value.ToString());
                    if (success)
                        fileTotalDownloaded++;
                    else
                        _log?.Warning($"Astrata MarkTachographDataAsExported returned false. id: {tachoDownload.Id} vehicle: {tachoDownload.VehicleRegistration} {tachoDownload.VehicleIdentification}");
                }
                else
                {
                    // In test mode nothing is marked, so the same files stay New and come back on
                    // the next call. Every saved file counts.
                    fileTotalDownloaded++;
                }
            }
            // The full list size is returned separately, so a caller can compare it with the count
            // of marked files.
            totalFilesInList = tachoDownloadList.Count;
            _log?.Info($"Astrata: total tachograph Files downloaded {fileTotalDownloaded}");
            return fileTotalDownloaded;
        }

        public int DownloadDriverCardsAndMarkExported(DirectoryInfo fileSourceDirInfo, DateTime beginDate, DateTime endDate, out int totalFilesInList, bool testMode = false)
        {
            Drivercards driverCards = GetDriverCards(beginDate, endDate, DownloadDataStatus.New);
            int filesTotalDownloaded = 0;
            foreach (Drivercard driverCard in driverCards)
            {
                string fileName = GetDriverCardFileName(driverCard);
                // Driver card names are passed to SaveFile as GetDriverCardFileName builds them.
                FileUtils.SaveFile(Convert.FromBase64String(driverCard.CardImage), fileName, driverCard.UploadDate, fileSourceDirInfo);

                string id = driverCard.UniqueId.ToString() ?? "UNK";
                if (!testMode)
                {
                    bool success = MarkDriverCardAsExported(id);
                    if (success)
                        filesTotalDownloaded++;
                    else
                        _log?.Warning("Astrata MarkDriverCardAsExported returned false. id: " + id + " driver: " + driverCard.FirstName + " " + driverCard.LastName + " " + driverCard.CardCountry + driverCard.CardNumber);
                }
                else
                {
                    filesTotalDownloaded++;
                }
            }
            totalFilesInList = driverCards.Count;
            _log?.Info($"Astrata: total drivercards Files downloaded {filesTotalDownloaded}");
            return filesTotalDownloaded;
        }

        private Drivercards GetDriverCards(DateTime? from, DateTime? until, DownloadDataStatus status)
        {
            var apiInstance = new DownloadDriverCardsApi();
            string proxyUsed;
            apiInstance.Configuration.ApiClient.RestClient.Proxy = ProxyUtils.GetWebProxy(Settings, apiInstance.GetBasePath(), out proxyUsed);
            // The enum name, for example "New", is sent as the status string, along with the
            // customer and credentials on every call.
            return apiInstance.GetDriverCards(Settings.Customer, Settings.Username, Settings.Password, from, until, status.ToString());
        }

        private bool MarkDriverCardAsExported(string id)
        {
            var apiInstance = new MarkExportedDriverApi();
            string proxyUsed;
            apiInstance.Configuration.ApiClient.RestClient.Proxy = ProxyUtils.GetWebProxy(Settings, apiInstance.GetBasePath(), out proxyUsed);

            // Worked example: if the last mark ended 1200 ms ago, the thread sleeps 5000 minus
            // 1200, which is 3800 ms, before calling again.
            var timeDif = DateTime.Now - _markExportedDriverApiLastCall;
            if (timeDif.TotalMilliseconds < TooManyCallsTimeInSeconds)
            {
                Thread.Sleep(TooManyCallsTimeInSeconds - (int)timeDif.TotalMilliseconds);
            }
            // A null answer from the API becomes false, which the caller counts as a failed mark.
            bool result = apiInstance.MarkDriverCardAsExported(Settings.Customer, Settings.Username, Settings.Password, id).GetValueOrDefault();
            // The timestamp is taken after the call returns, so the gap is measured from the end
            // of the previous call.
            _markExportedDriverApiLastCall = DateTime.Now;
            return result;
        }

        private ArrayOfTachoDownload GetTachographData(AssetCategory assetCategory, string identifiers, DownloadDataStatus status)
        {
            var apiInstance = new DownloadTachographDataApi();
            string proxyUsed;
            apiInstance.Configuration.ApiClient.RestClient.Proxy = ProxyUtils.GetWebProxy(Settings, apiInstance.GetBasePath(), out proxyUsed);
            // The asset category goes out as its enum name, "Vehicle", "Vdepot" or "Assetgroup".
            return apiInstance.GetTacho(Settings.Customer, Settings.Username, Settings.Password, assetCategory.ToString(), identifiers, status.ToString());
        }

        private bool MarkTachographDataAsExported(string id)
        {
            var apiInstance = new MarkExportedApi();
            string proxyUsed;
            apiInstance.Configuration.ApiClient.RestClient.Proxy = ProxyUtils.GetWebProxy(Settings, apiInstance.GetBasePath(), out proxyUsed);

            // The same pacing as MarkDriverCardAsExported, measured against this method's own
            // timestamp.
            var timeDif = DateTime.Now - _markTachographDataAsExported;
            if (timeDif.TotalMilliseconds < TooManyCallsTimeInSeconds)
            {
                Thread.Sleep(TooManyCallsTimeInSeconds - (int)timeDif.TotalMilliseconds);
            }
             bool result = apiInstance.MarkTachoAsExported(Settings.Customer, Settings.Username, Settings.Password, id) .GetValueOrDefault();
            _markTachographDataAsExported = DateTime.Now;

            return result;
        }
        private string GetVehicleFileName(global::Telematics.AstrataRestApi.Model.TachoDownload item)
        {
            // Without an upload date, the current local time is used for the name.
            var fileDate = item.UploadDate?.DateTime ?? DateTime.Now;

            // A registration made only of '?' is replaced by UNK. All is also true for an empty
            // string, so an empty registration gives UNK as well.
            if (item.VehicleRegistration.All(x => x == '?'))
            {
                // Example: an upload at 14:05 gives M_yyyyMMdd_1405_UNK_ followed by the vehicle
                // identification and .DDD, with the date filled in.
                return $"M_{fileDate:yyyyMMdd_HHmm}_UNK_{item.VehicleIdentification}.DDD";
            }
            else
            {
                return $"M_{fileDate:yyyyMMdd_HHmm}_{item.VehicleRegistration}_{item.VehicleIdentification}.DDD";
            }
        }
        private string GetDriverCardFileName(global::Telematics.AstrataRestApi.Model.Drivercard item)
        {
            DateTime fileDate = item.UploadDate ?? DateTime.Now;
            // Builds C_ plus the upload time, first and last name, then card country and number
            // joined without a separator, with the .DDD extension.
            return $"C_{fileDate:yyyyMMdd_HHmm}_{item.FirstName}_{item.LastName}_{item.CardCountry}{item.CardNumber}.DDD";

        }

        /// <summary>
        /// https://customer.astrata.net/SSOAstrata/Documentation/WebUtente/Sessione/Scaricamento_dati_digitali_zip.aspx
        /// </summary>
        public enum AssetCategory
        {
            /// <summary>
            /// for retrieving data for all or specific vehicles
            /// </summary>
            [Description("for retrieving data for all or specific vehicles")]
            Vehicle,

            /// <summary>
            /// for retrieving data for all vehicles in a depot
            /// </summary>
            [Description("for retrieving data for all vehicles in a depot")]
            Vdepot,

            /// <summary>
            /// for retrieving data for all vehicles in an asset group
            /// </summary>
            [Description("for retrieving data for all vehicles in an asset group")]
            Assetgroup ,
        }

        /// <summary>
        /// https://customer.astrata.net/SSOAstrata/Documentation/WebUtente/Sessione/Scaricamento_dati_digitali_zip.aspx
        /// </summary>
        public enum DownloadDataStatus
        {
            /// <summary>
            /// all data files which have not yet been exported are retrieved (default)
            /// </summary>
            New,

            /// <summary>
            /// all data files which have already been exported are retrieved
            /// </summary>
            Exported,

            /// <summary>
            /// all data files, irrespective of whether they have or have not been exported yet, are retrieved
            /// </summary>
            All
        }
    }
}
