/*
 * Downloads tachograph files from a REST service that uses bearer tokens, which are obtained by
 * posting credentials to a login endpoint. GetData lists files for a UTC time range, or all files
 * in test mode, then fetches each file's bytes by id and saves them. Outside test mode it returns
 * endDateTime only when every listed file was saved, and null otherwise. Every API request passes
 * through HandleResponse. It renews the token through CheckToken and waits out any delay stored in
 * NextPossibleExecution. It then sends a GET and turns the reply into bytes, an object or null. A
 * 429 reply sets that delay.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Utils;
using Telematics.TachoShare;
using TachoPlus.Telematics.Settings;
using Method = RestSharp.Method;

namespace TachoPlus.Telematics
{
    public class CommunicationFleetGo
    {
        /// <summary>
        /// After a 429 reply the delay is 60 / 25 = 2.4 seconds.
        /// </summary>
        public const float MaxRequestsPerMinute = 25;

        /// <summary>
        /// In this class, _client sends only the login request, and _restClient sends every API
        /// call.
        /// </summary>
        private HttpClient _client;
        private RestClient _restClient;
        private SettingFleetGo _settings;

        private Log _log { get; set; }

        public DateTime? NextPossibleExecution { get; private set; }
        /// <summary>
        /// Local expiry time, computed from the token's ExpiresIn when the token is fetched.
        /// </summary>
        private DateTime? _tokenExpirationDate;
        private Token _apiToken;
        /// <summary>
        /// The login URI is resolved relative to this base, so the last path segment of a base URL
        /// without a trailing slash is replaced by Session/Login.
        /// </summary>
        private Uri _baseUri;


        /// <summary>
        /// Replacing the settings does not rebuild the clients, the base URI or the proxy. GetData
        /// still reads IsTest, and GetToken reads the credentials from the current value.
        /// </summary>
        public SettingFleetGo Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        public CommunicationFleetGo(SettingFleetGo settings, Log log)
        {
            _settings = settings;
            _log = log;
            _baseUri = new Uri(_settings.BaseUrl);

            _client = new HttpClient();
            _restClient = new RestClient(_settings.BaseUrl);
            // The message from GetWebProxy is discarded here.
            _restClient.Proxy = ProxyUtils.GetWebProxy(_settings, _settings.BaseUrl, out _);

            NextPossibleExecution = null;
            _tokenExpirationDate = null;
            _apiToken = null;
        }

        /// <summary>
        /// The token check's result is not used here. HandleResponse checks again before each
        /// request, so without a token the listing yields null. The value returned is the caller's
        /// endDateTime, not its UTC copy.
        /// </summary>
        public async Task<DateTime?> GetData(DirectoryInfo fileSourceDirInfo, DateTime startDateTime, DateTime endDateTime)
        {
            var startDateTimeUtc = startDateTime.ToUniversalTime();
            var endDateTimeUtc = endDateTime.ToUniversalTime();

            await CheckToken();
            if (_settings.IsTest)
            {
                // Test mode lists files without a time range and returns endDateTime whatever
                // number of files was saved.
                var allFileList = await GetAllFiles();
                var totalFiles = await GetFilesContent(allFileList, fileSourceDirInfo);
                _log?.Info($"FleetGo Test. Files downloaded: {totalFiles}");
            }
            else
            {
                var fileList = await GetFileListWithTimeRange(startDateTimeUtc, endDateTimeUtc);
                // A null list, from a non-OK status, a missing token or a 429, returns null so the
                // caller asks for the range again.
                if (fileList == null) return null;
                var totalFiles = await GetFilesContent(fileList, fileSourceDirInfo);
                _log?.Info($"FleetGo Files downloaded: {totalFiles}");
                // A file that failed leaves the period open, so the same range is asked for again.
                if (totalFiles < fileList.Count) return null;
            }

            return endDateTime;
        }

        /// <summary>
        /// Downloads the files one at a time in list order and counts only those saved with
        /// non-empty content. A failed or empty download is not retried here and makes the count
        /// smaller than the list size.
        /// </summary>
        private async Task<int> GetFilesContent(List<TachoFileGetListResponse> fileList, DirectoryInfo fileSourceDirInfo)
        {
            int count = 0;
            if (fileList == null) return count;
            foreach (var file in fileList)
            {
                var content = await GetFile(file.Id);
                if (content != null && content.Length > 0)
                {
                    // The saved file's timestamp is taken from its name, not from the activity
                    // period fields of the list entry.
                    var createDate = StringUtils.GetFileDateFromName(file.Filename);
                    FileUtils.SaveFile(content, file.Filename, createDate, fileSourceDirInfo);
                    count++;
                }
            }

            return count;
        }

        private async Task<byte[]> GetFile(long fileId)
        {
            // Asking for byte[] makes HandleResponse return the raw body without JSON parsing.
            var path = $"TachoFile/GetFile/{fileId}";
            var queryParams = new List<KeyValuePair<string, string>>();
            var result = (byte[])await HandleResponse(path, queryParams, typeof(byte[]), "application/json");
            return result;
        }

        private async Task<List<TachoFileGetListResponse>> GetFileListWithTimeRange(DateTime startTimeUtc, DateTime endTimeUtc)
        {
            // Times are sent in invariant yyyy-MM-ddTHH:mm:ss form with no offset. They are UTC
            // because GetData converts them before calling.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("from", GetDateTimeString(startTimeUtc)),
                new KeyValuePair<string, string>("to", GetDateTimeString(endTimeUtc))
            };
            // This is null on any non-OK status.
            var result = (List<TachoFileGetListResponse>) await
                HandleResponse("TachoFile/GetList", queryParams, typeof(List<TachoFileGetListResponse>), "application/json");
            return result;
        }

        private async Task<List<TachoFileGetListResponse>> GetAllFiles()
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Id", ""),
                new KeyValuePair<string, string>("includeInvalid", "false"),
            };
            var result = (List<TachoFileGetListResponse>)await
                HandleResponse("TachoFile/GetList", queryParams, typeof(List<TachoFileGetListResponse>), "application/json");
            return result;
        }

        /// <summary>
        /// Returns raw bytes or a deserialized object on status 200, and null on any other status
        /// or when no token is available. If the body of a 200 reply cannot be read, the error is
        /// logged and rethrown.
        /// </summary>
        private async Task<object> HandleResponse(string apiCallPath, List<KeyValuePair<string, string>> queryParams,
            Type type, string contentType = "application/json")
        {
            // Called before every request, so a token that expires mid-run is renewed. If renewal
            // fails, no request is sent.
            if (!await CheckToken()) return null;
            var callHeaders = GetCallHeaders(contentType);
            var request = PrepareRequest(apiCallPath, callHeaders, queryParams);
            // ServicePointManager is static, so this sets TLS 1.2 for the whole process before
            // each call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Blocks the thread, not just the task, until any stored 429 delay has passed.
            WaitBeforeNextApiCall();
            var restResponse = _restClient.Execute(request);

            if (restResponse.StatusCode == HttpStatusCode.OK)
            {
                try
                {
                    if (type == typeof(byte[]))
                    {
                        return restResponse.RawBytes;
                    }

                    var result = JsonConvert.DeserializeObject(restResponse.Content, type);
                    return result;
                }
                catch (Exception e)
                {
                    _log?.Error($"FleetGO {apiCallPath} error: {e.Message} {e.StackTrace}");
                    throw;
                }
            }

            // The request that got the 429 is not repeated. It yields null, and only the next
            // request waits.
            if (restResponse.StatusCode == (HttpStatusCode)429)
            {
                SetNextPossibleExecution();
                _log?.Error(
                    $"FleetGO Too many requests. Next request at: {(NextPossibleExecution.HasValue ? NextPossibleExecution.ToString() : " [not set]")}");
            }
            else
            {
                ErrorResponse err;
                try
                {
                    // The error body is read as JSON with Error and ErrorDescription. An empty or
                    // non-JSON body falls back to RestSharp's ErrorMessage.
                    err = JsonConvert.DeserializeObject<ErrorResponse>(restResponse.Content);
                }
                catch (JsonException)
                {
                    err = null;
                }

                string fleetGoError = err != null ? (err.Error + ", " + err.ErrorDescription) : restResponse.ErrorMessage;
                _log?.Error(
                    $"FleetGO Request error.status code {restResponse.StatusCode}, {fleetGoError}");
            }
            return null;
        }

        private Dictionary<string, string> GetCallHeaders(string contentType)
        {
            // _apiToken is non-null here, because HandleResponse builds headers only after
            // CheckToken returned true.
            return new Dictionary<string, string>
            {
                {"Content-type", contentType},
                {"Authorization", $"Bearer {_apiToken.AccessToken}"}
            };
        }

        private RestRequest PrepareRequest(string path, Dictionary<string, string> headerParams,
            List<KeyValuePair<string, string>> queryParams)
        {
            var request = new RestRequest(path, Method.GET);

            if (headerParams != null)
                foreach (var headerParamsItem in headerParams)
                    request.AddHeader(headerParamsItem.Key, headerParamsItem.Value);

            if (queryParams != null)
                foreach (var queryParamsItem in queryParams)
                    request.AddQueryParameter(queryParamsItem.Key, queryParamsItem.Value);

            return request;
        }

        /// <summary>
        /// Fetches a new token when none is held or when the stored expiry has passed, and reports
        /// whether a token is now held.
        /// </summary>
        private async Task<bool> CheckToken()
        {
            if (_apiToken == null || _tokenExpirationDate == null || _tokenExpirationDate < DateTime.Now)
            {
                try
                {
                    _apiToken = await GetToken();
                    // Example: an ExpiresIn of 3600 keeps the token in use for one hour. It is
                    // then renewed on the first request after that hour.
                    _tokenExpirationDate = DateTime.Now.AddSeconds(_apiToken.ExpiresIn);
                }
                catch (Exception e)
                {
                    // A token failure is logged and the token is cleared, so callers see no
                    // valid token.
                    _apiToken = null;
                    _log?.Debug("FleetGo token error " + e.Message + " " + e.StackTrace);
                }
            }

            return _apiToken != null;
        }

        /// <summary>
        /// The delay is cleared after waiting, so each 429 causes only one pause.
        /// </summary>
        private void WaitBeforeNextApiCall()
        {
            if (NextPossibleExecution != null)
            {
                var waitTime = NextPossibleExecution.Value - DateTime.Now;
                if (waitTime.TotalMilliseconds > 0)
                {
                    Thread.Sleep((int)waitTime.TotalMilliseconds);
                }

                NextPossibleExecution = null;
            }
        }

        public void SetNextPossibleExecution()
        {
            NextPossibleExecution = DateTime.Now.AddSeconds(60 / MaxRequestsPerMinute);
        }

        /// <summary>
        /// Posts the credentials from the current settings as JSON with an empty system_id. The
        /// Token comes from Authenticator.SendAndUpdate.
        /// </summary>
        private async Task<Token> GetToken()
        {
            var request = new SessionLoginRequest
            {
                ClientId = _settings.ClientId,
                ClientSecret = _settings.ClientSecret,
                Username = _settings.Username,
                Password = _settings.Password,
                SystemId = ""
            };

            var body = JsonConvert.SerializeObject(request);

            var req = new HttpRequestMessage
            {
                Method = HttpMethod.Post,
                RequestUri = new Uri(_baseUri, "Session/Login"),
                Content = new StringContent(
                    body,
                    Encoding.UTF8,
                    "application/json"
                )
            };

            _log?.Debug("FleetGo request token");

            return await Authenticator.SendAndUpdate(_client, req);
        }

        /// <summary>
        /// The invariant culture keeps this format the same on any machine locale, and no time zone
        /// marker is written.
        /// </summary>
        private string GetDateTimeString(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

    }

    [DataContract]
    class ErrorResponse
    {
        [DataMember(Name = "Error", EmitDefaultValue = true)]
        public string Error { get; set; }

        [DataMember(Name = "ErrorDescription", EmitDefaultValue = true)]
        public string ErrorDescription { get; set; }
    }

    /// <summary>
    /// When files are downloaded, only Id and Filename are read from an entry.
    /// </summary>
    [DataContract]
    class TachoFileGetListResponse
    {
        [DataMember(Name = "Id", EmitDefaultValue = false)]
        public long Id { get; set; }
        [DataMember(Name = "Filename", EmitDefaultValue = false)]
        public string Filename { get; set; }
        [DataMember(Name = "ActivityPeriodStartUtc", EmitDefaultValue = true)]
        public string ActivityPeriodStartUtc { get; set; }
        [DataMember(Name = "ActivityPeriodEndUtc", EmitDefaultValue = true)]
        public string ActivityPeriodEndUtc { get; set; }
        [DataMember(Name = "TachoFileType", EmitDefaultValue = false)]
        public string TachoFileType { get; set; }
    }

    /// <summary>
    /// Json.NET uses the DataMember names, so the login body has snake_case keys. Members with
    /// EmitDefaultValue false are left out when null, while system_id is always written.
    /// </summary>
    [DataContract]
    class SessionLoginRequest
    {
        [DataMember(Name = "client_id", EmitDefaultValue = false)]
        public string ClientId { get; set; }
        [DataMember(Name = "client_secret", EmitDefaultValue = false)]
        public string ClientSecret { get; set; }
        [DataMember(Name = "system_id", EmitDefaultValue = true)]
        public string SystemId { get; set; }
        [DataMember(Name = "username", EmitDefaultValue = false)]
        public string Username { get; set; }
        [DataMember(Name = "password", EmitDefaultValue = false)]
        public string Password { get; set; }
    }
}
