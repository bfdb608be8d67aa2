/*
 * Downloads tachograph data files from the GeoTab service for a time window and writes each one
 * into a given directory. The constructor builds one GeoTabRestApi client from the settings and an
 * optional proxy, and every later call reuses it. GetData first skips the run while
 * NextPossibleExecution lies in the future, then authenticates, fetches the files for the window
 * converted to UTC, and saves them one by one through SaveFile. Its result is the end of the
 * window on success, or null when the run was skipped or authentication failed.
 */
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Utils;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Telematics.GeoTab.Client2;
using Telematics.GeoTab.Model;
using TachoPlus.Telematics.Settings;

namespace TachoPlus.Telematics
{
    /// <summary>
    /// Class for communicating with the GeoTab API
    /// </summary>
    public class CommunicationGeoTabV2
    {
        public SettingGeoTabV2 Settings { get; set; }

        private Log _log { get; set; }
        public DateTime? NextPossibleExecution { get; private set; }

        public GeoTabRestApi geoTabRestApi { get; set; }

        /// <summary>
        /// Constructor for Telematica operations
        /// </summary>
        /// <param name="settings">Settings for authentication and database connection</param>
        public CommunicationGeoTabV2(SettingGeoTabV2 settings, Log log)
        {
            this.Settings = settings;
            _log = log;
            string proxyUsed;
            // The proxy is resolved against the configured server address, and proxyUsed is only
            // used for the debug message below.
            var webProxy = ProxyUtils.GetWebProxy(this.Settings, settings.Server, out proxyUsed);
            if (webProxy != null)
            {
                _log?.Debug("Proxy is used for GeoTabV2: " + proxyUsed);
            }

            geoTabRestApi = new GeoTabRestApi(settings.Username, settings.Password, settings.Database, settings.Server, webProxy, 300 * 1000);
        }

        /// <summary>
        /// Processes all files that are available in the GeoTab portal
        /// </summary>
        /// <param name="fileSourceDirInfo">Directory to save the files</param>
        /// <param name="startDateTime">Starting Datetime</param>
        /// <param name="endDateTime">End Datetime</param>
        /// <param name="cancellationToken">CancellationToken information</param>
        public async Task<DateTime?> GetData(DirectoryInfo fileSourceDirInfo, DateTime startDateTime, DateTime endDateTime, CancellationToken cancellationToken = default)
        {
            // While NextPossibleExecution is set and still in the future, the call does nothing
            // and returns null; otherwise the mark is cleared before work starts.
            if (NextPossibleExecution != null && DateTime.Now < NextPossibleExecution)
                return null;
            NextPossibleExecution = null;

            var result = await Authenticate(cancellationToken);
            if (result)
            {
                // The window is passed to the service in UTC, but the caller's original local
                // endDateTime is what gets returned.
                var utcStartTime = startDateTime.ToUniversalTime();
                var utcEndTime = endDateTime.ToUniversalTime();
                var files = await geoTabRestApi.GetTachographDataFiles(utcStartTime, utcEndTime, cancellationToken);
                foreach (var item in files)
                {
                    SaveFile(item, fileSourceDirInfo);
                }
                //regardless of count
                return endDateTime;
            }

            return null;
        }


        /// <summary>
        /// Turns any exception from the client's authentication into a logged error and false, so
        /// GetData can return null instead of throwing.
        /// </summary>
        private async Task<bool> Authenticate(CancellationToken cancellationToken = default)
        {
            try
            {
                await geoTabRestApi.Authenticate(cancellationToken);
            }
            catch (Exception exception)
            {
                _log?.Error("GeoTabV2: Authenticate error. " + exception.Message);
                return false;
            }

            return true;
        }


        private void SaveFile(TachographDataFile dataFile, DirectoryInfo fileSourceDirInfo)
        {
            // The file name from the service is made safe for the file system with "_" as the
            // replacement before saving.
            string filename = FileUtils.GetSafeFilename(dataFile.FileNameDdd, "_");
            FileUtils.SaveFile(dataFile.BinaryData, filename, dataFile.Timestamp, fileSourceDirInfo);
        }


    }
}
