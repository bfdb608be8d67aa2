/*
 * Downloads tachograph and driver card files from a Volvo REST API in pages keyed by received
 * time. GetData clamps the start to at most 13 days back, requests files from that point up to an
 * optional end, saves each page through SaveFiles, and moves the start one second past the newest
 * received time whenever the server reports more data. It returns that newest time in local time,
 * or null if nothing was received, for the caller to resume from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DradeVik.Tplus.Utils;
using TachoPlus.Telematics.Settings;
using global::Telematics.VolvoRestApi.Api;
using global::Telematics.RenaultRestApi.Model;

namespace TachoPlus.Telematics
{
    public class CommunicationVolvo
    {
        DradeVik.Tplus.Logger.Log _log;
        /// <summary>
        /// Oldest start allowed, in days before today's local midnight.
        /// </summary>
        const int MaxNumberOfDaysBack = 13;
        public SettingVolvo Settings { get; set; }

        public CommunicationVolvo(SettingVolvo settings, DradeVik.Tplus.Logger.Log log)
        {
            Settings = settings;
            _log = log;
        }

        /// <summary>
        /// Example: a start 20 days ago becomes local midnight 13 days ago, converted to UTC; a
        /// start 2 days ago is kept.
        /// </summary>
        public DateTime? GetData(DirectoryInfo fileSourceDirInfo, DateTime startDateTime, DateTime? endDateTime)
        {
            TachographFilesApi tachographFileApi = new TachographFilesApi(Settings.BaseUrl);
            tachographFileApi.Configuration.Username = Settings.Username;
            tachographFileApi.Configuration.Password = Settings.Password;
            tachographFileApi.Configuration.ApiClient.RestClient.Proxy = ProxyUtils.GetWebProxy(Settings, tachographFileApi.GetBasePath(), out _);

            var totalFiles = 0;
            // Compared below against local midnight expressed in UTC.
            startDateTime = startDateTime.ToUniversalTime();

            // Date limit: files are requested from at most MaxNumberOfDaysBack days ago.
            var minDate = DateTime.Now.AddDays(-MaxNumberOfDaysBack).Date.ToUniversalTime();
            if (startDateTime < minDate)
            {
                startDateTime = minDate;
            }

            bool idxExists;
            DateTime? lastDateTime = null;
            string endPointDateTime = null;
            if (endDateTime.HasValue)
            {
                // Both ends are sent as UTC strings with a "Z" suffix; a null end leaves the range
                // open.
                endPointDateTime = TimeUtils.GetUniversalDateTimeString(endDateTime.Value.ToUniversalTime()) + "Z";
            }
            do
            {
                var startPointDateTime = TimeUtils.GetUniversalDateTimeString(startDateTime) + "Z";

                TachoFileResponseObject tachoFilesResponse = tachographFileApi.TachofilesGet(startPointDateTime, null,
                    endPointDateTime, null, null, this.Settings.ContentFilter, this.Settings.FileNameType, true);


                // An empty page yields null, so the newest time from earlier pages is kept.
                lastDateTime = SaveFiles(fileSourceDirInfo, tachoFilesResponse, ref totalFiles) ?? lastDateTime;

                idxExists = tachoFilesResponse.MoreDataAvailable.GetValueOrDefault();
                if (idxExists && lastDateTime.HasValue)
                {
                    // next iterration starts from datafiles creation time + 1 second
                    startDateTime = lastDateTime.Value.AddSeconds(1);
                }
            } while (idxExists);

            if (!lastDateTime.HasValue)
            {
                return lastDateTime;
            }
            // Converted back to local time, matching the local startDateTime the caller is
            // expected to pass.
            return lastDateTime.Value.ToLocalTime();
        }

        /// <summary>
        /// Saves both file lists of one response and returns the latest ReceivedDateTime among
        /// them, or null if both are empty; totalFiles is a running count shared across pages.
        /// </summary>
        private DateTime? SaveFiles(DirectoryInfo fileSourceDirInfo, TachoFileResponseObject tachoFilesResponse, ref int totalFiles)
        {
            DateTime? lastDateTime = null;
            {
                // save files received
                foreach (TachoFilesObject file in tachoFilesResponse.TachoFilesResponse.TachoFiles)
                {
                    FileUtils.SaveFile(file.FileContent, file.Filename, file.ReceivedDateTime, fileSourceDirInfo);
                    if (!lastDateTime.HasValue || (file.ReceivedDateTime > lastDateTime))
                    {
                        lastDateTime = file.ReceivedDateTime.Value;
                    }
                    totalFiles++;
                }
                foreach (DriverCardFilesObject file in tachoFilesResponse.TachoFilesResponse.DriverCardFiles)
                {
                    FileUtils.SaveFile(file.FileContent, file.Filename, file.ReceivedDateTime, fileSourceDirInfo);
                    if (!lastDateTime.HasValue || (file.ReceivedDateTime > lastDateTime))
                    {
                        lastDateTime = file.ReceivedDateTime.Value;
                    }
                    totalFiles++;
                }
                // Logs the running total across all pages so far, not just this page.
                _log?.Info($"Volvo: total Files downloaded {totalFiles}");
            }
            return lastDateTime;
        }
    }
}
