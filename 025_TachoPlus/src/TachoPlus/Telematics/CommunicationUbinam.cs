/*
 * Downloads tachograph files from a Ubinam server using a cookie session and index-based paging.
 * DownloadData logs in first, then repeatedly requests the file list after the last index, saving
 * each page and advancing the index from the page's LastIdx. The loop stops on an empty page, an
 * error status or any exception, and returns the index reached so the caller can resume from it
 * next time.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using TachoPlus.Telematics.Settings;
using TachoPlus.Telematics.UbinamTypes;

namespace TachoPlus.Telematics
{
    public class CommunicationUbinam
    {
        DradeVik.Tplus.Logger.Log _log;

        public SettingUbinam Settings { get; set; }

        private RestClient RestClient { get; set; }

        /// <summary>
        /// Null until a login succeeds; each download request replays these cookies.
        /// </summary>
        private List<HttpCookie> AuthenticationCookies { get; set; }

        public CommunicationUbinam(Settings.SettingUbinam settings, DradeVik.Tplus.Logger.Log log)
        {
            Settings = settings;
            _log = log;
            RestClient = new RestClient(Settings.BaseUrl);
            RestClient.Proxy = ProxyUtils.GetWebProxy(Settings, RestClient.BaseUrl.ToString(), out _);
            AuthenticationCookies = null;
        }

        /// <summary>
        /// Returns true only on HTTP 200, after capturing the response cookies; errors and
        /// exceptions are logged and give false.
        /// </summary>
        private bool Login()
        {
            RestRequest request = new RestRequest("/za/login", Method.POST);
            request.AddHeader("Content-type", "application/json");
            request.AddJsonBody(new { login = Settings.Username, password = Settings.Password, ZA01API_extra_param = "" });

            try
            {
                // Cleared first so a failed login leaves no cookies from an earlier session.
                AuthenticationCookies = null;
                var response = this.RestClient.Execute(request);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    AuthenticationCookies = new List<HttpCookie>();
                    foreach (var cookie in response.Cookies)
                    {
                        AuthenticationCookies.Add(cookie.HttpCookie);
                    }
                    return true;
                }
                else
                {
                    _log?.Error($"Ubinam login. status code {response.StatusCode}, {response.ErrorMessage}");
                }
            }
            catch (Exception ex)
            {
                _log?.Error("Ubinam Login. error: " + ex.Message + " stack: " + ex.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Returns null when login fails, otherwise the last index reached (unchanged if nothing
        /// new arrived); totalFiles counts files saved across all pages.
        /// </summary>
        public long? DownloadData(DirectoryInfo fileSourceDirInfo, long? lastDownloadedIndex, out int totalFiles)
        {
            totalFiles = 0;
            if (!Login())
            {
                return null;
            }
            bool moreData = false;
            do
            {
                moreData = false;
                string resource = "/za/ddd/file/";
                // Example: index 100 requests "/za/ddd/file/100"; a page of 20 files with LastIdx
                // 150 saves them, adds 20 to the total, and the next request is
                // "/za/ddd/file/150". With no index the bare path is requested.
                if (lastDownloadedIndex.HasValue)
                {
                    resource += lastDownloadedIndex.Value;
                }
                RestRequest request = new RestRequest(resource, Method.GET);
                request.AddHeader("Content-type", "application/json");
                foreach (var cookie in AuthenticationCookies)
                {
                    request.AddCookie(cookie.Name, cookie.Value);
                }
                try
                {
                    var response = this.RestClient.Execute(request);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var fileList = Newtonsoft.Json.JsonConvert.DeserializeObject<UbinamFileList>(response.Content);
                        // A null or empty Files list leaves moreData false, which ends the loop.
                        if (fileList.Files?.Count > 0)
                        {
                            // SaveFiles runs before the index is advanced, so if decoding or
                            // saving throws, the catch below ends the loop with the index still at
                            // the previous page.
                            SaveFiles(fileList, fileSourceDirInfo);
                            lastDownloadedIndex = fileList.LastIdx;
                            moreData = true;
                            totalFiles += fileList.Files.Count;
                        }
                    }
                    else
                    {
                        _log?.Error($"Ubinam DownloadData. status code {response.StatusCode}, {response.ErrorMessage}");
                    }
                }
                catch (Exception ex)
                {
                    _log?.Error("Ubinam DownloadData. error: " + ex.Message + " stack: " + ex.StackTrace);
                }
            }
            while (moreData);
            _log?.Info($"Ubinam: total Files downloaded {totalFiles}");
            return lastDownloadedIndex;
        }

        /// <summary>
        /// Decodes each file's Base64 payload and hands it to FileUtils together with its name and
        /// parsed date.
        /// </summary>
        private void SaveFiles(UbinamFileList fileList, DirectoryInfo fileSourceDirInfo)
        {
            foreach (var file in fileList.Files)
            {
                var fileContent = Convert.FromBase64String(file.FileData);
                // The date is parsed with invariant culture separators; on failure fileDate is
                // DateTime.MinValue and the file is still saved.
                DateTime.TryParseExact(file.FileDate, "dd-MM-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat, System.Globalization.DateTimeStyles.None, out DateTime fileDate);
                DradeVik.Tplus.Utils.FileUtils.SaveFile(fileContent, file.FileName, fileDate, fileSourceDirInfo);
            }
        }
    }
}
