/*
 * Downloads tachograph .DDD files from the Actia REST API for a time window and saves them into a
 * directory. GetData lists the customer's drivers and vehicles. It then asks, for each card ID or
 * VIN, which file names exist in the window, and fetches each file as raw bytes through
 * HandleResponse. HandleResponse first makes sure a bearer token from a client-credentials request
 * is current. The per-item calls share NextPossibleExecution: each successful call arms a 3-second
 * gap that the next call waits out. A failed listing or download makes GetData return the window
 * start instead of its end.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Telematics.TachoShare;
using TachoPlus.Telematics.Settings;
using Euser = System.Environment;
using System.Threading;
using System.Linq;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Utils;

namespace TachoPlus.Telematics
{
    /// <summary>
    /// One instance holds the token, its expiry and the pacing time across calls, and its methods
    /// read and write these fields without any locking.
    /// </summary>
    public class CommunicationActia
    {
        /// <summary>
        /// Used only for the token POST in GetToken. API calls go through _restClient.
        /// </summary>
        private Log _log;
        private HttpClient _client;
        /// <summary>
        /// Sends every API request. Its base address is Settings.BaseUrl, and its proxy is chosen
        /// by ProxyUtils from the same settings.
        /// </summary>
        private RestClient _restClient;

        /// <summary>
        /// https://docs.actialive.com/rest-api/datafile-download/sync-downloading
        /// </summary>
        public CommunicationActia(SettingActia settings, Log log)
        {
            Settings = settings;
            _log = log;
            _client = new HttpClient();

            //https://docs.actialive.com/rest-api/authorization
            //https://iam.actiaitaliaserviceprovider.com/realms/actia/.well-known/openid-configuration
            _restClient = new RestClient(Settings.BaseUrl);
            _restClient.Proxy = ProxyUtils.GetWebProxy(Settings, Settings.BaseUrl, out string proxyUsed);
            NextPossibleExecution = null;
            _tokenExpirationDate = null;
            _apiToken = null;
        }

        /// <summary>
        /// Local time at which the current token stops being valid. It is null until the first
        /// token is fetched, which forces CheckToken to request one.
        /// </summary>
        private DateTime? _tokenExpirationDate;
        /// <summary>
        /// Set only in CheckToken, together with the expiry. GetCallHeaders reads its AccessToken,
        /// so it must be filled before any request is prepared.
        /// </summary>
        private Token _apiToken;

        /// <summary>
        /// Rate limiting 
        /// For every api route there is a rate limit based on request number per user. 
        /// If the rate limit is being overcome the api will respond with a 429 (too many requests) status code. 
        /// Current limit is 20 requests/minute. Exceed this number of requests will cause 
        /// a block for next call from the user for 1 minutes to every route.
        /// </summary>
        public const int MaxRequestsPerMinute = 18;        
        public SettingActia Settings { get; set; }

        /// <summary>
        /// Local time before which the next paced call must wait. Null means the next call goes out
        /// immediately.
        /// </summary>
        public DateTime? NextPossibleExecution { get; private set; }

        /// <summary>
        /// Download Drivers and Vehicles file data and save them in saveDirectory
        /// </summary>
        public async Task<DateTime?> GetData(string saveDirectory, DateTime startDateTimeData, DateTime endDateTimeData)
        {            
            // Both bounds are converted to UTC here because GetFileNamesApiCallPath turns them
            // into Unix seconds.
            DateTime startDateTimeDataUtc = startDateTimeData.ToUniversalTime();
            DateTime endDateTimeDataUtc = endDateTimeData.ToUniversalTime();

            // Null when the listing answers with a non-OK status. An exception from the token
            // check or from JSON parsing is not caught here and leaves GetData.
            List<ActiaDriver> actiaDrivers = await GetDrivers();
            int totalFiles = 0;
            bool hasError = false;
            if (actiaDrivers != null)
            {
                var driversFileNames = await GetDriverFileNames(actiaDrivers, startDateTimeDataUtc, endDateTimeDataUtc);
                // totalFiles is passed in as a seed and SaveFiles returns seed plus new files, so
                // the returned value replaces totalFiles.
                var getDriverFilesResult = await SaveFiles(saveDirectory, driversFileNames, totalFiles);
                totalFiles = getDriverFilesResult.Item2;
                hasError = getDriverFilesResult.Item1;
            }
            else
            {
                // A missing driver list only marks the run as failed; the vehicle half still runs.
                hasError = true;
            }


            // The vehicle listing runs even if the driver step failed, so vehicle files can still
            // be saved in a failed run.
            List<ActiaVehicle> actiaVehicles = await GetVehicles();
            if (actiaVehicles != null)
            {
                List<string> vehiclesFileNames = await GetVehicleFileNames(actiaVehicles, startDateTimeDataUtc, endDateTimeDataUtc);
                // The vehicle step also passes the running total as its seed, so the returned value
                // already includes the driver files.
                var getDriverFilesResult = await SaveFiles(saveDirectory, vehiclesFileNames, totalFiles);
                totalFiles = getDriverFilesResult.Item2;
                hasError = hasError || getDriverFilesResult.Item1;
            }
            else
            {
                hasError = true;
            }
            // After a fully successful run the pending gap is dropped, so the next GetData starts
            // without a wait.
            if (!hasError)
                NextPossibleExecution = null;

            _log?.Info($"Actia total files downloaded {totalFiles}");
            // The end of the requested window is returned only when no step failed. Otherwise the
            // start is returned so the same window is requested again.
            return hasError ? startDateTimeData : endDateTimeData;
        }


        /// <summary>
        /// Save http GET file with filename
        /// </summary>
        /// <returns>if the method has an error and the total files downloaded</returns>
        private async Task<Tuple<bool, int>> SaveFiles(string saveDirectory, List<string> fileInfoList, int totalFiles)
        {
            // Wrapped once and passed to FileUtils.SaveFile for every file in the list.
            DirectoryInfo saveDirectoryDi = new DirectoryInfo(saveDirectory);
            bool hasError = false;
            foreach (string fileName in fileInfoList)
            {                
                MemoryStream memoryStream = null;
                try
                {
                    // Waits out any gap armed by the previous call before the download request is
                    // made.
                    WaitBeforeNextApiCall();
                    // Asks the file endpoint for the DDD format through the extension query
                    // parameter.
                    var parms = new List<KeyValuePair<string, string>>()
                                {
                                    new KeyValuePair<string, string>("extension", "DDD")
                                };


                    string path = GetFileApiCallPath(fileName);
                    // Requests the octet-stream content type, so HandleResponse returns the raw
                    // response bytes instead of parsing JSON. On a non-OK status it returns null.
                    byte[] fileData = (byte[])await this.HandleResponse(path, parms, typeof(byte[]), "application/octet-stream");
                    
                    // Each download arms a 3-second gap that WaitBeforeNextApiCall honours before
                    // the next file. That gives at most about 20 downloads a minute. Listing calls
                    // get the same gap.
                    SetNextPossibleExecution();
                    // The file date is parsed from the file name and may be null. It is handed to
                    // SaveFile with the bytes.
                    DateTime? fileDate = StringUtils.GetFileDateFromName(fileName);
                    FileUtils.SaveFile(fileData, fileName, fileDate, saveDirectoryDi);
                    string fileDestination = Path.Combine(saveDirectory, fileName);
                    totalFiles++;
                }
                catch (Exception ex)
                {
                    // After a failure the gap is cleared, so the next call is not delayed.
                    NextPossibleExecution = null;
                    _log?.Error($"Actia: error saving file {fileName}. {ex.Message} ");
                    hasError = true;
                    // Stops at the first failing file. Later names in the list are not tried, and
                    // the returned count covers only the files saved before the failure.
                    break;
                }
                finally
                {
                    memoryStream?.Close();
                    memoryStream = null;
                }
            }
            return new Tuple<bool, int>(hasError, totalFiles);
        }

        /// <summary>
        /// Builds the name-listing path with both bounds as Unix seconds. For a one-hour window,
        /// endPeriod minus startPeriod is 3600. The inputs carry Kind Utc from ToUniversalTime, so
        /// DateTimeOffset gets a zero offset and the seconds are not shifted.
        /// </summary>
        private string GetFileNamesApiCallPath(DateTime startPeriodUTC, DateTime endPeriodUTC)
        {
            //Unix epoch time stamps are always in UTC 
            DateTimeOffset startPeriodtime = new DateTimeOffset(startPeriodUTC);
            long startPeriodUnixTime = startPeriodtime.ToUnixTimeSeconds();
            DateTimeOffset endPeriodtime = new DateTimeOffset(endPeriodUTC);
            long endPeriodUnixTime = endPeriodtime.ToUnixTimeSeconds();
            return $"{DdtFilesServicePath}/startPeriod/{startPeriodUnixTime}/endPeriod/{endPeriodUnixTime}";
        }

        private string GetFileApiCallPath(string fileName)
        {
            // The file name goes into the path as its last segment.
            return $"{FileDownloadServicePath}/name/{fileName}";
        }

        /// <summary>
        /// https://docs.actialive.com/rest-api/datafile-download/sync-downloading/dddnames
        /// </summary>
        private async Task<List<string>> GetDriverFileNames(List<ActiaDriver> driverList, DateTime startPeriodUTC, DateTime endPeriodUTC)
        {
            List<string> allFileNames = new List<string>();
            foreach (ActiaDriver driver in driverList)
            {
                // The path is the same for every driver because the window does not change. Only
                // the cardId query parameter differs.
                string path = GetFileNamesApiCallPath(startPeriodUTC, endPeriodUTC);

                var parms = new List<KeyValuePair<string, string>>()
                                {
                                    new KeyValuePair<string, string>("cardId", driver.CardId)
                                };
                WaitBeforeNextApiCall();
                // A null result (non-OK status) and an empty list both add nothing. The loop moves
                // on, and GetData does not count this as an error.
                List<string> driverFiles = (List<string>)await this.HandleResponse(path, parms, typeof(List<string>), "application/json");
                SetNextPossibleExecution();
                if (driverFiles?.Count > 0)
                {
                    allFileNames.AddRange(driverFiles);
                }
            }
            return allFileNames;
        }

        private async Task<List<string>> GetVehicleFileNames(List<ActiaVehicle> vehicleList, DateTime startPeriodUTC, DateTime endPeriodUTC)
        {
            List<string> allFileNames = new List<string>();
            foreach (ActiaVehicle vehicle in vehicleList)
            {
                // The same window path as for drivers; here the vin query parameter picks the
                // vehicle.
                string path = GetFileNamesApiCallPath(startPeriodUTC, endPeriodUTC);

                var parms = new List<KeyValuePair<string, string>>()
                                {
                                    new KeyValuePair<string, string>("vin", vehicle.Vin)
                                };
                WaitBeforeNextApiCall();
                // A null or empty result for a vehicle is skipped just like a driver's.
                var vehicleFiles = (List<string>)await this.HandleResponse(path, parms, typeof(List<string>), "application/json");
                SetNextPossibleExecution();
                if (vehicleFiles?.Count > 0)
                {
                    allFileNames.AddRange(vehicleFiles);
                }
            }
            return allFileNames;
        }

        /// <summary>
        /// Every path below is relative to Settings.BaseUrl, which _restClient prefixes.
        /// </summary>
        private const string BasePath = "/integration/v1";
        private const string DdtFilesServicePath = BasePath +  "/ddd/dddNames";
        
        private const string FileDownloadServicePath = BasePath + "/ddd/dddFile";

        private const string AssetsServicePath = BasePath + "/assets"; 
        private const string VehiclesPath = AssetsServicePath + "/vehicles/ofCustomer";
        private const string DriversPath = AssetsServicePath + "/drivers/ofCustomer";

        /// <summary>
        /// https://docs.actialive.com/rest-api/assets-listing/drivers-list
        /// </summary>
        [DataContract]
        private class ActiaDriver
        {
            /// <summary>
            /// Json.NET honours DataContract and DataMember, so these Name values are the JSON keys
            /// used to fill the properties.
            /// </summary>
            [DataMember(Name = "uid", EmitDefaultValue = false)]
            public Guid? Id { get; set; }


            [DataMember(Name = "internalId", EmitDefaultValue = false)]
            public string InternalId { get; set; }


            [DataMember(Name = "firstName", EmitDefaultValue = false)]
            public string FirstName { get; set; }

            [DataMember(Name = "lastName", EmitDefaultValue = false)]
            public string LastName { get; set; }

            /// <summary>
            /// This value is sent as the cardId query parameter when the driver's file names are
            /// requested.
            /// </summary>
            [DataMember(Name = "CardId", EmitDefaultValue = false)]
            public string CardId { get; set; }

            [DataMember(Name = "isDisabled", EmitDefaultValue = false)]
            public bool IsDisabled { get; set; }
        }

        /// <summary>
        /// https://docs.actialive.com/rest-api/assets-listing/vehicles-list
        /// </summary>
        [DataContract]
        private class ActiaVehicle
        {
            [DataMember(Name = "uid", EmitDefaultValue = false)]
            public Guid? Id { get; set; }

            /// <summary>
            /// Sent as the vin query parameter when the vehicle's file names are requested.
            /// </summary>
            [DataMember(Name = "vin", EmitDefaultValue = false)]
            public string Vin { get; set; }

            [DataMember(Name = "plate", EmitDefaultValue = false)]
            public string Plate { get; set; }

            [DataMember(Name = "internalId", EmitDefaultValue = false)]
            public string InternalId { get; set; }

            [DataMember(Name = "isDisabled", EmitDefaultValue = false)]
            public bool IsDisabled { get; set; }
        }

        /// <summary>
        /// calls VehiclesPath method and return all vehicles data
        /// https://docs.actialive.com/rest-api/assets-listing/vehicles-list
        /// </summary>
        private async Task<List<ActiaVehicle>> GetVehicles()
        {
            // The includeChildren flag is sent as the string "true".
            var parms = new List<KeyValuePair<string, string>>()
                                {
                                    new KeyValuePair<string, string>("includeChildren", "true")         
                                };

            // The asset listings are not paced: they neither wait for nor arm
            // NextPossibleExecution.
            return (List<ActiaVehicle>)await this.HandleResponse(VehiclesPath, parms, typeof(List<ActiaVehicle>), "application/json");
            
        }
       
       
        private async Task<List<ActiaDriver>> GetDrivers()
        {
            var parms = new List<KeyValuePair<string, string>>()
                                {
                                    new KeyValuePair<string, string>("includeChildren", "true")
                                };
            
            return (List<ActiaDriver>)await this.HandleResponse(DriversPath, parms, typeof(List<ActiaDriver>), "application/json");
        }

        /// <summary>
        /// https://docs.actialive.com/rest-api/authorization
        /// </summary>
        private async Task<object> HandleResponse(string apiCallPath, List<KeyValuePair<string, string>> queryParams, Type type, string contentType = "application/json" )
        {
            // The token check must come first, because GetCallHeaders reads _apiToken.
            await CheckToken();

            var headerParams = GetCallHeaders(contentType);
            var request = PrepareRequest(apiCallPath, headerParams, queryParams);
            // This sets a process-wide static, so it affects every ServicePointManager-based
            // connection in the process, on every call.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // The request runs synchronously. The only awaited work in this method is the token
            // check.
            var response = _restClient.Execute(request);

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                try
                {
                    // For byte[] the raw bytes come back unchanged. Any other type is parsed from
                    // the response text with Json.NET.
                    if(type == typeof(byte[]))
                        return response.RawBytes;
                    else
                        return JsonConvert.DeserializeObject(response.Content, type);
                }
                catch (Exception ex)
                {
                    this._log?.Error($"Actia {apiCallPath} error: {ex.Message} {ex.StackTrace}");
                    // A parse failure is logged with its stack trace and rethrown to the caller.
                    throw;
                }
            }
            else
            {
                this._log?.Error($"Actia Request error.status code {response.StatusCode}, {response.ErrorMessage}");
                // Any status other than 200 is logged and turned into null. Callers treat null as
                // a missing list or skip it.
                return null;
            }           
        }

        private Dictionary<string, string> GetCallHeaders(string contentType)
        {
            // The Authorization value takes the form "Bearer " followed by the access token.
            Dictionary<string, string> headerParams = new Dictionary<string, string>
            {
                { "Content-type", contentType},
                { "Authorization", $"Bearer {_apiToken.AccessToken}" }            
            };
            return headerParams;
        }
        /// <summary>
        /// Prepare a http GET request with the given headers and query parameters.
        /// </summary>
        private RestRequest PrepareRequest(string path, Dictionary<string, string> headerParams, List<KeyValuePair<string, string>> queryParams)
        {
            // Every API call is a GET, with its headers and query parameters added one by one.
            var request = new RestRequest(path, Method.GET);
            foreach (var param in headerParams)
            {
                request.AddHeader(param.Key, param.Value);
            }
            foreach (var param in queryParams)
            {
                request.AddQueryParameter(param.Key, param.Value);
            }            
            return request;
        }      
       
        public void SetNextPossibleExecution()
        {
            // Arms a gap of 3 seconds from now in local time. The next WaitBeforeNextApiCall
            // honours it.
            NextPossibleExecution = DateTime.Now.AddSeconds(3);
        }

        private void WaitBeforeNextApiCall()
        {
            if (NextPossibleExecution != null)
            {
                // Worked example: if the gap was armed 1 second ago, 2 seconds remain, so the
                // thread sleeps 2000 ms. If the time has already passed, the span is negative and
                // nothing sleeps.
                TimeSpan timeToSleep = (TimeSpan)(NextPossibleExecution - DateTime.Now);
                if (timeToSleep.TotalMilliseconds > 0)
                {
                    // Thread.Sleep blocks the calling thread rather than awaiting.
                    System.Threading.Thread.Sleep((int)timeToSleep.TotalMilliseconds);
                }
                // The gap is used up once. Nothing is waited for again until the next call
                // arms it.
                NextPossibleExecution = null;
            }
        }

        private async Task CheckToken()
        {
            // The token is renewed once it is within 5 seconds of expiry, because the check
            // compares against now plus 5 seconds.
            if (_tokenExpirationDate == null || _tokenExpirationDate < DateTime.Now.AddSeconds(5))
            {
                //https://docs.actialive.com/rest-api/authorization
                //${issuer}/protocol/openid-connect/token
                try
                {
                    var token = await GetToken();
                    // ExpiresIn is treated as seconds. With 300, the expiry is now plus 300 s, and
                    // the token is renewed on the first call after about 295 s.
                    _tokenExpirationDate = DateTime.Now.AddSeconds(token.ExpiresIn);
                    _apiToken = token;

                }
                catch (ServerResponseException ex)
                {
                    // The status and body of a failed token request are wrapped in a plain
                    // Exception. Only SaveFiles catches it. In the listing steps it leaves
                    // GetData.
                    throw new Exception($"{ex.statusCode}, {ex.content}");
                }
            }
        }

       

        private async Task<Token> GetToken()
        {
            using (HttpRequestMessage request = new HttpRequestMessage())
            {
                request.Method = HttpMethod.Post;
                // Tokens come from the separate AuthUrl, not from BaseUrl.
                request.RequestUri = new Uri(Settings.AuthUrl);

                // Form-encoded body with the client ID and secret, the pair produced by
                // GrantType.CLIENT_CREDENTIALS.ToKeyValue(), and scope openid.
                request.Content = new FormUrlEncodedContent(new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("client_id", Settings.ClientId),
                    new KeyValuePair<string, string>("client_secret", Settings.ClientSecret),
                    GrantType.CLIENT_CREDENTIALS.ToKeyValue(),
                     new KeyValuePair<string, string>("scope", "openid")
                });

                _log?.Debug($"Actia request token");
                // Authenticator.SendAndUpdate sends the request on _client and yields the Token.
                // CheckToken catches its ServerResponseException.
                var token = await global::Telematics.TachoShare.Authenticator.SendAndUpdate(_client, request);
                return token;
            }
        }
    }
}
