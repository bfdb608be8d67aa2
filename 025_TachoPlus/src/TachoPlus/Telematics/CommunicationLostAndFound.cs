/*
 * Downloads tachograph DDD files from a lost-and-found REST server into a local directory,
 * resuming from the last index recorded in the settings. GetData stores the target directory and
 * runs the async download, which logs in, fetches the file list (the full list, or from the saved
 * index), and saves each file in turn. IsInsideDirectory keeps each server-supplied name within
 * that directory. The settings object is updated in place with the highest index saved.
 * HttpContentExtensions writes a response body to disk for the download loop.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using TachoPlus.Telematics.Settings;

namespace TachoPlus.Telematics
{
    public class CommunicationLostAndFound
    {
        DradeVik.Tplus.Logger.Log _log;
        /// <summary>
        /// Ten minutes applies to every request made by the client below, including each single
        /// file download.
        /// </summary>
        TimeSpan _defaultServiceCallTimeout = TimeSpan.FromMinutes(10);
        public CommunicationLostAndFound(Settings.SettingLordeLor settings, DradeVik.Tplus.Logger.Log log)
        {
            Settings = settings;
            _log = log;
        }
        public SettingLordeLor Settings { get; set; }
        public DirectoryInfo SaveDirectory { get; set; }

        public async Task GetData(DirectoryInfo saveDirectory)
        {
            // Must be set before the download runs, because the loop builds every target path from
            // SaveDirectory.
            SaveDirectory = saveDirectory;
            try
            {
                await GetDDDFromLordeLorAsync().ConfigureAwait(true);
            }
            catch (AggregateException aggregateException)
            {
                // Unwraps an AggregateException so callers see the innermost exception rather than
                // the wrapper.
                throw aggregateException.GetBaseException();
            }
        }
        private async Task GetDDDFromLordeLorAsync()
        {
            // The handler carries whatever proxy configuration the settings give for the base URL;
            // the HttpClient built on it is disposed when the run ends.
            var handler = ProxyUtils.GetHttpClientHandler(Settings, Settings.BaseUrl, _log);
            using (var client = new HttpClient(handler))
            {
                client.Timeout = _defaultServiceCallTimeout;
                client.BaseAddress = new Uri(Settings.BaseUrl);
                // Add an Accept header for JSON format.  
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var login = new Login { apptype = " companyx_intranet_1.2", username = Settings.Username, password = Settings.Password, language = "en" };
                var jsonAuthString = new StringContent(JsonConvert.SerializeObject(login), Encoding.UTF8, "application/json");
                // Every later call depends on this login succeeding; a non-success status stops
                // the run with an ArgumentException naming the source and username.
                HttpResponseMessage authResponse = await client.PostAsync("rest/track/login", jsonAuthString).ConfigureAwait(false);
                _log?.Info($"Login Status : {authResponse.IsSuccessStatusCode}");
                if (!authResponse.IsSuccessStatusCode)
                {
                    throw new ArgumentException($"Source {this.Settings.Name}: Login failed to LOSTnFOUND Server with username '{login.username}'. Error: {authResponse.StatusCode}");
                }
                // get  ddd file list 
                HttpResponseMessage getFileListResponse;
                // With a saved index above zero only the list from that index onward is requested
                // (for example "/rest/ddd/42/-1"); zero or a negative value asks for the whole
                // list.
                if (Settings.LastDownloadedIx > 0)
                {
                    getFileListResponse = await client.GetAsync($"/rest/ddd/{Settings.LastDownloadedIx}/-1").ConfigureAwait(false);
                }
                else
                {
                    getFileListResponse = await client.GetAsync("/rest/ddd").ConfigureAwait(false);
                }

                // Parse the response body.  
                List<LostNFoundDDDBase> getFiles = new List<LostNFoundDDDBase>();
                // Status 417 (ExpectationFailed) is treated as "no files", leaving getFiles empty
                // so the loop below does nothing; any other failure status is logged and thrown.
                if (getFileListResponse.IsSuccessStatusCode)
                {
                    _log?.Info($"Lordelor: Get files request response: {getFileListResponse.IsSuccessStatusCode}");
                    var resultBytes = await getFileListResponse.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    getFiles = JsonConvert.DeserializeObject<List<LostNFoundDDDBase>>(Encoding.UTF8.GetString(resultBytes, 0, resultBytes.Length));

                }
                else if (getFileListResponse.StatusCode == HttpStatusCode.ExpectationFailed)
                {
                    // Request ok, no content
                    _log?.Info($"Lordelor: Get files request response: no data found");

                }
                else
                {
                    var errMsg = $"Source {this.Settings.Name}: Failure to get files from LOSTnFOUND Server. Error: {getFileListResponse.StatusCode}";
                    _log?.Error(errMsg);
                    throw new ArgumentException(errMsg);
                }
                _log?.Info($"Lordelor: Files count to download: {getFiles.Count}");
                _log?.Info($"Lordelor: Start downloading files ...");
                foreach (var file in getFiles)
                {
                    // Path.Combine returns the second part alone when it is rooted, so an absolute
                    // or "..\" name could point outside SaveDirectory; the check below rejects it
                    // before any request is made.
                    var targetPath = Path.Combine(this.SaveDirectory.FullName, file.File ?? string.Empty);
                    if (string.IsNullOrEmpty(file.File) || !IsInsideDirectory(this.SaveDirectory.FullName, targetPath))
                    {
                        _log?.Error($"Lordelor: File skipped, invalid filename: {file.File}");
                        continue;
                    }
                    HttpResponseMessage downloadResponse = await client.GetAsync($"/rest/ddd/download/{file.File}/binary");
                    // A failed download is logged and ends this run, so a later file with a
                    // higher Idx cannot move the resume point past it.
                    if (downloadResponse.IsSuccessStatusCode)
                    {
                        _log?.Info($"Lordelor: File binary downloaded in memory:  filename: {file.File} length: {downloadResponse.Content.Headers.ContentLength} ");
                        // Save the downloaded file
                        await downloadResponse.Content.ReadAsFileAsync(targetPath, true).ConfigureAwait(false);
                        _log?.Info($"Lordelor: File binary downloaded to disk:  filename: {file.File} SaveDirectory: {SaveDirectory.FullName} length: {downloadResponse.Content.Headers.ContentLength} ");
                        // Only a higher Idx moves the resume point, so files listed out of order
                        // cannot lower it.
                        if (file.Idx > Settings.LastDownloadedIx)
                        {
                            Settings.LastDownloadedIx = file.Idx;
                        }
                    }
                    else
                    {
                        _log?.Error($"Lordelor: File download failed: filename: {file.File} Error: {downloadResponse.StatusCode}");
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when path resolves strictly below baseDirectory; comparison ignores
        /// case.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            var basePath = Path.GetFullPath(baseDirectory);
            // The trailing separator keeps a sibling such as "C:\data2\x" from matching the base
            // "C:\data", since "C:\data\" is not its prefix.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(path);
            // The length test excludes the base directory itself: "C:\data\" resolves to exactly
            // basePath and returns false.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) && fullPath.Length > basePath.Length;
        }
    }

    /// <summary>
    /// Holds the helper that streams an HttpContent body into a file on disk.
    /// </summary>
    public static class HttpContentExtensions
    {
        /// <summary>
        /// Writes the content to filename and returns a task that completes after the stream is
        /// closed; when overwrite is false an existing file raises InvalidOperationException before
        /// anything is opened.
        /// </summary>
        public static Task ReadAsFileAsync(this HttpContent content, string filename,
            bool overwrite)
        {
            var fileName = Path.GetFullPath(filename);

            if (!overwrite && File.Exists(filename))
            {
                throw new InvalidOperationException(string.Format("File {0} already exists.", fileName));
            }

            FileStream fileStream = null;
            try
            {

                // FileMode.Create truncates an existing file, and FileShare.None keeps other
                // readers and writers out until the copy finishes.
                fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                // The continuation closes the stream first and then calls GetResult, so a failed
                // copy still releases the file and its exception surfaces through the returned
                // task.
                return content.CopyToAsync(fileStream).ContinueWith(
                    (copyTask) => { fileStream.Close(); copyTask.GetAwaiter().GetResult(); });
            }
            catch
            {
                // Covers a failure after the stream opened but before the continuation was
                // attached, so the file handle is not left open.
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                throw;
            }
        }
    }
}
