/*
 * Wraps a REST web API in one blocking or awaitable method per remote operation. Most public
 * methods first call Authenticate with the configured credentials, which POSTs to "/token" and
 * stores the returned bearer token in _currentToken. They then build a RestRequest for one
 * resource and pass it with that token to Execute or ExecuteAsync. Those helpers send it through a
 * new RestClient with a proxy from ProxyUtils, turn failures and five error statuses into
 * ApplicationException, and deserialize the body with Json.NET. Driver, vehicle and actuator
 * batches send one request per item under a single token; the other posts send the whole
 * collection as one body.
 */
using Newtonsoft.Json;
using RestSharp;
using DradeVik.Tplus.Logger;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using TachoPlus.Telematics.Settings;
using TachoPlus.Telematics.TachoPlusTypes;
using TachoPlus.Telematics.TPConnectedTypes;

namespace TachoPlus.Telematics
{
    public class CommunicationTPConnected
    {
        /// <summary>
        /// Request resources are resolved against this address, and its string form is also what
        /// ProxyUtils.GetWebProxy receives to choose a proxy for each request.
        /// </summary>
        private static readonly Uri _baseUri = new Uri("https://portal.example/api/");

        #region Public Properties

        public Log Log { get; set; }
        /// <summary>
        /// Supplies Username and Password for every authentication and is passed to ProxyUtils on
        /// every request, so it must be set before any public method runs.
        /// </summary>
        public SettingsTPConnected Settings { get; set; }

        #endregion Public Properties

        /// <summary>
        /// Shared by all methods of this instance; each public method overwrites it with a fresh
        /// token right before its own request, so no call relies on a token obtained by an earlier
        /// one.
        /// </summary>
        private TokenResponseModel _currentToken;

        #region Constructors

        /// <summary>
        /// The log is optional and stays null when omitted.
        /// </summary>
        public CommunicationTPConnected(SettingsTPConnected settings, Log log = null)
        {
            Settings = settings;
            Log = log;
        }

        #endregion Constructors

        #region Private Methods

        // the generic function
        private T Execute<T>(RestRequest request, TokenResponseModel token) where T : new()
        {   
            // Sends the request synchronously and returns the body as T, or throws
            // ApplicationException. A new client is built on each call, so handlers, proxy and
            // base address are set up again every time.
            var client = new RestClient { BaseUrl = _baseUri }; // Create a new client

            client.AddHandler("application/json", () => NewtonsoftJsonSerializer.Default); // attach the Newtonsoft handler to applicaiton/json
            client.AddHandler("text/json", () => NewtonsoftJsonSerializer.Default); // attach the Newtonsoft handler to text/json
            client.AddHandler("text/x-json", () => NewtonsoftJsonSerializer.Default); // attach the Newtonsoft handler to text/x-json
            client.AddHandler("text/javascript", () => NewtonsoftJsonSerializer.Default);  // attach the Newtonsoft handler to text/javascript
            client.AddHandler("*+json", () => NewtonsoftJsonSerializer.Default); // attach the Newtonsoft handler to all json content that end with +json, like application/vnd.api+json

            string foo;
            // The proxy is chosen from the settings for the base address; the out string from
            // ProxyUtils is not used here.
            client.Proxy = ProxyUtils.GetWebProxy(Settings, _baseUri.ToString(), out foo);

            request.RequestFormat = DataFormat.Json;
            if (token != null)
            {
                // Requests from the one-argument overloads pass a null token, so the "/token"
                // request itself goes out without an Authorization header.
                request.AddHeader("Authorization", "Bearer " + token.AccessToken);
            }

            T response;
            IRestResponse<T> r = null;

            // RestSharp reports transport failures through ErrorException instead of throwing, so
            // the following check is what turns them into exceptions, with the original kept as
            // the inner exception.
            r = client.Execute<T>(request);

            if (r.ErrorException != null)
            {
                throw new ApplicationException(r.StatusCode.ToString() + ": Error retrieving response.  Check inner details for more info.", r.ErrorException);
            }

            // Only these five statuses throw here. Any other status, success or not, falls through
            // to deserializing the body. The message always starts with the enum name and a colon,
            // e.g. "NotFound: ", and callers match on that prefix, so changing this format breaks
            // RegisterTerminalByCode, UpdateDrivers and UpdateVehicles.
            if (r.StatusCode == HttpStatusCode.BadRequest | r.StatusCode == HttpStatusCode.NotFound | r.StatusCode == HttpStatusCode.Conflict |
                    r.StatusCode == HttpStatusCode.InternalServerError | r.StatusCode == HttpStatusCode.Unauthorized)
            {
                // The message is filled only when the handler produced exactly a
                // Dictionary<string, object>; each entry is appended with KeyValuePair's "[key,
                // value]" form and no separator, e.g. {"Message":"Invalid"} gives "[Message,
                // Invalid]". For any other T the text is just "NotFound: " or similar.
                string message = "";
                if(r.Data != null)
                {
                    if (r.Data.GetType() == typeof(Dictionary<string, object>))
                    {
                        var dict = (Dictionary<string, object>)Convert.ChangeType(r.Data, typeof(Dictionary<string, object>));

                        foreach (var item in dict)
                        {
                            message += item;
                        }
                    }

                }

                throw new ApplicationException(r.StatusCode.ToString() + ": " + message);
            }

            try
            {
                // The returned value comes from deserializing the raw content again with default
                // Json.NET settings, not from r.Data, so the content-type handlers above only feed
                // the error message.
                response = JsonConvert.DeserializeObject<T>(r.Content);
            }
            catch (Exception e)
            {
                // Only the parser's message is kept; the original exception is not attached as
                // inner exception.
                throw new ApplicationException(e.Message);
            }

            return response;
        }

        private async Task<T> ExecuteAsync<T>(RestRequest request, TokenResponseModel token) where T : new()
        {
            // Mirrors Execute step by step, but awaits the call; the only other difference is the
            // ErrorException message, which here has no status-name prefix.
            var client = new RestClient { BaseUrl = _baseUri }; //Create a new client

            client.AddHandler("application/json", () => NewtonsoftJsonSerializer.Default); // attach the Newtonsoft handler to applicaiton/json
            client.AddHandler("text/json", () => NewtonsoftJsonSerializer.Default); // attach the Newtonsoft handler to text/json
            client.AddHandler("text/x-json", () => NewtonsoftJsonSerializer.Default); // attach the Newtonsoft handler to text/x-json
            client.AddHandler("text/javascript", () => NewtonsoftJsonSerializer.Default);  // attach the Newtonsoft handler to text/javascript
            client.AddHandler("*+json", () => NewtonsoftJsonSerializer.Default); // attach the Newtonsoft handler to all json content that end with +json, like application/vnd.api+json

            string foo;
            client.Proxy = ProxyUtils.GetWebProxy(Settings, _baseUri.ToString(), out foo);

            request.RequestFormat = DataFormat.Json;
            if (token != null)
            {
                request.AddHeader("Authorization", "Bearer " + token.AccessToken);
            }

            T response;
            IRestResponse<T> r = null;

            // Callers cannot pass a cancellation token; the request runs on this local source's
            // token.
            var source = new System.Threading.CancellationTokenSource();

            r = await client.ExecuteAsync<T>(request, source.Token);

            if (r.ErrorException != null)
            {
                // Because this message lacks the status prefix, callers matching "NotFound:" on
                // text never match transport failures from this path.
                throw new ApplicationException("Error retrieving response.  Check inner details for more info.", r.ErrorException);
            }

            if (r.StatusCode == HttpStatusCode.BadRequest | r.StatusCode == HttpStatusCode.NotFound | r.StatusCode == HttpStatusCode.Conflict |
                    r.StatusCode == HttpStatusCode.InternalServerError | r.StatusCode == HttpStatusCode.Unauthorized)
            {
                string message = "";
                if (r.Data != null)
                {
                    if (r.Data.GetType() == typeof(Dictionary<string, object>))
                    {
                        var dict = (Dictionary<string, object>)Convert.ChangeType(r.Data, typeof(Dictionary<string, object>));

                        foreach (var item in dict)
                        {
                            message += item;
                        }
                    }
                }

                throw new ApplicationException(r.StatusCode.ToString() + ": " + message);
            }

            try
            {
                response = JsonConvert.DeserializeObject<T>(r.Content);
            }
            catch (Exception e)
            {
                throw new ApplicationException(e.Message);
            }

            return response;
        }

        /// <summary>
        /// Used by Authenticate, which needs no token; the null makes Execute skip the
        /// Authorization header.
        /// </summary>
        private T Execute<T>(RestRequest request) where T : new() {
            return Execute<T>(request, null);
        }

        private async Task<T> ExecuteAsync<T>(RestRequest request) where T : new()
        {
            return await ExecuteAsync<T>(request, null);
        }

        /// <summary>
        /// Requests a token with the password grant; callers URL-encode username and password first
        /// because they are placed into a form-style body here.
        /// </summary>
        private TokenResponseModel Authenticate(string username, string password)
        {
            var request = new RestRequest(Method.POST) { DateFormat = "yyyy-MM-ddTHH:mm:ssZ" };
            request.Resource = "/token";
            request.RequestFormat = DataFormat.Json; //Json
            // The body is built by plain formatting, so encoding matters: a password "a&b" arrives
            // as "a%26b" and cannot split into an extra field.
            request.AddParameter("application/json", string.Format("grant_type=password&username={0}&password={1}", username, password), ParameterType.RequestBody);

            return Execute<TokenResponseModel>(request);
        }

        #endregion Private Methods

        #region Public Methods

        public void DeleteTerminal(Guid terminalId)
        {
            // The response type is Object and the result is discarded; only a thrown
            // ApplicationException tells the caller that deactivation failed.
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            var request = new RestRequest(string.Format("Users/Deactivate/{0}", terminalId), Method.GET);

            Execute<Object>(request, _currentToken);
        }

        public void UpdateDefaultLanguagueForTerminal(Guid terminalId, string lang)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            // The Guid uses its default hyphenated format and the language text goes into the path
            // as given, e.g. "Users/{guid}/Language/de".
            var request = new RestRequest(string.Format("Users/{0}/Language/{1}", terminalId, lang), Method.GET);

            Execute<Object>(request, _currentToken);
        }

        /// <summary>
        /// Returns a status code paired with the model: 200 with the registered user, or 404 or 409
        /// with null; other failures propagate as exceptions.
        /// </summary>
        public Tuple<int, UserModels> RegisterTerminalByCode(string uniqueCode, string deviceName)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            // The device name is Base64-encoded, then escaped, so arbitrary characters fit into one
            // path segment, e.g. "Van 1" becomes "VmFuIDE=" before escaping.
            var request = new RestRequest("Users/RegisterByCode/" + uniqueCode + "/" + Uri.EscapeDataString(System.Convert.ToBase64String(Encoding.UTF8.GetBytes(deviceName))), Method.GET);

            try
            {
                var userModel = Execute<UserModels>(request, _currentToken);
                // The 200 is fixed here rather than read from the response, so every status that
                // reaches deserialization is reported as 200.
                return new Tuple<int, UserModels>(200, userModel);
            }
            catch (ApplicationException e)
            {
                if (e.Message.StartsWith("NotFound:"))
                {
                    return new Tuple<int, UserModels>(404, null);
                }
                else if (e.Message.StartsWith("Conflict:"))
                {
                    return new Tuple<int, UserModels>(409, null);
                }
                throw e;
            }
        }

        public CustomerConfigurationModel GetConfiguration()
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            var request = new RestRequest("Customers/Config", Method.GET);
            request.AddHeader("X-Parser-Version", System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString());

            return Execute<CustomerConfigurationModel>(request, _currentToken);
        }

        public List<UserModels> GetTerminals()
        {
            _currentToken = _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            // Returns all terminals of the authenticated account as users, deserialized in one
            // list.
            var request = new RestRequest("Users/Terminals", Method.GET);

            return Execute<List<UserModels>>(request, _currentToken);
        }

        #region TimeBookings

        /// <summary>
        /// Without arguments this fetches "TimeBookings" unfiltered; lastId and lastStamp narrow it
        /// with an OData $filter built by string formatting.
        /// </summary>
        public List<TimeBookingModel> GetTimeBookings(string lastStamp = "", long lastId = -1)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            string urlQueryParameter = "";

            urlQueryParameter = "TimeBookings";

            // -1 means no id filter; any value of 0 or more applies it, and the exclusion of Type
            // 3 rides along only with it, so a stamp-only or unfiltered query still returns type 3
            // bookings.
            if (lastId > -1)
            {
                //Following OData filters
                //Need to filter out all 3 (user deleted) -> !(Type == 3)
                urlQueryParameter = string.Format("TimeBookings?$filter=Id+gt+{0}+and+Type+ne+'3'", lastId);                
            }

            // Example: lastId 42 and lastStamp "s" give
            // "TimeBookings?$filter=Id+gt+42+and+Type+ne+'3'+and+laststamp=s"; lastStamp alone
            // gives "TimeBookings?$filter=laststamp=s".
            if (!string.IsNullOrEmpty(lastStamp))
            {
                // The stamp is appended as another "and" term of the filter expression built
                // above, or starts the filter when there is none.
                urlQueryParameter += (urlQueryParameter.Contains("?") ? "+and+" : "?$filter=") + "laststamp=" + lastStamp;
            }

            var request = new RestRequest(urlQueryParameter, Method.GET);
            return Execute<List<TimeBookingModel>>(request, _currentToken);
        }

        public List<TimeBookingsResponseModel> PostTimeBookings(List<TimeBookingsRequestModel> bookings)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            // The whole list goes in one body, with IsList=true in the query, and the server
            // answers with one response model per booking in a list.
            var request = new RestRequest("TimeBookings?IsList=true", Method.POST);
            request.AddHeader("Content-type", "application/json");
            var json = JsonConvert.SerializeObject(bookings);
            request.AddParameter("application/json", json, ParameterType.RequestBody);

            return Execute<List<TimeBookingsResponseModel>>(request, _currentToken);
        }

        #endregion TimeBookings

        #region Terminal Config

        public Dictionary<long, TerminalConfiguration> PostTerminalConfigurations(Dictionary<long, TerminalConfiguration> terminalConfigurations)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            var request = new RestRequest("TerminalConfigurations", Method.POST);
            request.AddHeader("Content-type", "application/json");
            // Json.NET writes the dictionary as one JSON object whose property names are the long
            // keys as text, e.g. {"5":{...}}, and the reply is read back the same way.
            var json = JsonConvert.SerializeObject(terminalConfigurations);
            request.AddParameter("application/json", json, ParameterType.RequestBody);

            return Execute<Dictionary<long, TerminalConfiguration>>(request, _currentToken);
        }

        #endregion Terminal Config

        #region Supplement

        public List<SupplementModelRequest> PostSupplements(List<SupplementModelRequest> supplements)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            var request = new RestRequest("Supplement", Method.POST);
            request.AddHeader("Content-type", "application/json");
            var json = JsonConvert.SerializeObject(supplements);
            request.AddParameter("application/json", json, ParameterType.RequestBody);

            // The reply is deserialized into the same request model type that was sent.
            return Execute<List<SupplementModelRequest>>(request, _currentToken);
        }

        #endregion Supplement

        #region Driver Supplement

        public List<DriverSupplementModelRequest> PostDriverSupplements(List<DriverSupplementModelRequest> driverSupplements)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            var request = new RestRequest("DriverSupplement", Method.POST);
            request.AddHeader("Content-type", "application/json");
            var json = JsonConvert.SerializeObject(driverSupplements);
            request.AddParameter("application/json", json, ParameterType.RequestBody);

            // Like PostSupplements, the whole list is sent at once and the reply reuses the
            // request model type.
            return Execute<List<DriverSupplementModelRequest>>(request, _currentToken);
        }

        #endregion Driver Supplement
        #region TimeValues Messages

        public TimeValuesMessagesModel PostTimeValuesMessages(TimeValuesMessagesRequestModel message)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            var request = new RestRequest("TimeValuesMessages", Method.POST);
            request.AddHeader("Content-type", "application/json");
            var json = JsonConvert.SerializeObject(message);
            request.AddParameter("application/json", json, ParameterType.RequestBody);

            // One message object is sent and one model comes back.
            return Execute<TimeValuesMessagesModel>(request, _currentToken);
        }

        #endregion TimeValues Messages

        #region LicenseChecks

        /// <summary>
        /// Unlike the time bookings query, the type filter is always present, so lastStamp is
        /// appended with "+and+" without checking for an existing "?".
        /// </summary>
        public List<LicenseChecks> GetLicenseChecks(string lastStamp = "", long lastId = -1, LicenseChecksTypes typeFilter = LicenseChecksTypes.CheckingFromMobile)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            string urlQueryParameter = "";
            urlQueryParameter = string.Format("LicenseChecks?$filter=Type+eq+'{0}'", (int)typeFilter);


            if (lastId > -1)
            {
                //Following OData filters
                urlQueryParameter = string.Format("LicenseChecks?$filter=Type+eq+'{0}'+and+Id+gt+{1}", (int)typeFilter, lastId);
            }

            if (!string.IsNullOrEmpty(lastStamp))
            {
                urlQueryParameter += "+and+laststamp=" + lastStamp;
            }

            var request = new RestRequest(urlQueryParameter, Method.GET);

            return Execute<List<LicenseChecks>>(request, _currentToken);
        }

        /// <summary>
        /// Fixes the type filter to CheckingFromMobile and leaves paging to the caller's lastStamp
        /// and lastId.
        /// </summary>
        public List<LicenseChecks> GetLicenseChecksFromMobile(string lastStamp = "", long lastId = -1)
        {
            return GetLicenseChecks(lastStamp, lastId, LicenseChecksTypes.CheckingFromMobile);
        }

        public LicenseChecksResponseModel PostLicenseChecks(LicenseChecks check)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            var request = new RestRequest("LicenseChecks", Method.POST);

            var json = JsonConvert.SerializeObject(check);
            // RestSharp uses the body parameter's name as the body's content type, so this JSON is
            // sent as application/json even without the explicit header the time-booking posts
            // add.
            request.AddParameter("application/json", json, ParameterType.RequestBody);

            return Execute<LicenseChecksResponseModel>(request, _currentToken);
        }

        #endregion LicenseChecks

        #region DepartureControl

        public List<DepartureControlModel> GetDepartureControls(string lastStamp = "", long lastId = -1)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            // Follows the same filter building as GetTimeBookings, without the Type condition:
            // lastId 7 gives "DepartureControl?$filter=Id+gt+7".
            string urlQueryParameter = "DepartureControl";

            if (lastId > -1)
            {
                //Following OData filters
                urlQueryParameter = string.Format("DepartureControl?$filter=Id+gt+{0}", lastId);
            }

            if (!string.IsNullOrEmpty(lastStamp))
            {
                urlQueryParameter += (urlQueryParameter.Contains("?") ? "+and+" : "?$filter=") + "laststamp=" + lastStamp;
            }

            var request = new RestRequest(urlQueryParameter, Method.GET);
            return Execute<List<DepartureControlModel>>(request, _currentToken);
        }

        #endregion DepartureControl

        #region Drivers

        public List<Driver> PostDrivers(List<Driver> drivers)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            string urlQueryParameter = "";

            urlQueryParameter = "Drivers";

            List<Driver> returnedDrivers = new List<Driver>();

            // One POST per driver, in list order; a null reply is dropped, so the returned list
            // can be shorter than the input and its positions need not match it.
            foreach (Driver item in drivers)
            {
                var request = new RestRequest(urlQueryParameter, Method.POST);
                var json = JsonConvert.SerializeObject(item);
                request.AddParameter("application/json", json, ParameterType.RequestBody);

                // An exception here ends the loop: drivers posted before it stay created on the
                // server, but the partial result list is not returned.
                Driver r = Execute<Driver>(request, _currentToken);
                if (r != null)
                {
                    returnedDrivers.Add(r);
                }
            }

            return returnedDrivers;
        }

        /// <summary>
        /// Sends one PUT per driver to "Drivers/{Id}"; a driver the server does not know is
        /// skipped, and any other failure stops the loop with earlier updates already applied.
        /// </summary>
        public void UpdateDrivers(List<Driver> drivers)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            foreach (Driver item in drivers)
            {
                var request = new RestRequest(string.Format("Drivers/{0}", item.Id), Method.PUT);
                var json = JsonConvert.SerializeObject(item);
                request.AddParameter("application/json", json, ParameterType.RequestBody);

                try
                {
                    Execute<Driver>(request, _currentToken);
                }
                catch (Exception e)
                {
                    // Matches the "NotFound: " prefix that Execute puts on 404 errors.
                    if (e.Message.StartsWith("NotFound"))
                    {
                        continue;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        #endregion Drivers

        #region Actuators

        /// <summary>
        /// Posts each actuator separately to "Actuators" with the response ignored.
        /// </summary>
        public void UpdateActuators(List<ActuatorModel> actuators)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            foreach (ActuatorModel item in actuators)
            {
                var request = new RestRequest("Actuators", Method.POST);

                var json = JsonConvert.SerializeObject(item);
                request.AddParameter("application/json", json, ParameterType.RequestBody);
                try
                {
                    // Any exception for one actuator is caught and the loop continues with the
                    // next, so the method returns normally even when every post failed.
                    Execute<Object>(request, _currentToken);
                }
                catch (Exception e)
                {

                    e.Message.StartsWith("NotFound");
                }
            }
        }
        #endregion

        #region Vehicles

        public List<Vehicle> PostVehicles(List<Vehicle> vehicles)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            string urlQueryParameter = "";

            urlQueryParameter = "Vehicles";

            List<Vehicle> returnedVehicles = new List<Vehicle>();

            // Same per-item flow as PostDrivers: sequential POSTs, null replies dropped, and an
            // exception aborts the rest with earlier vehicles already created.
            foreach (Vehicle item in vehicles)
            {
                var request = new RestRequest(urlQueryParameter, Method.POST);
                var json = JsonConvert.SerializeObject(item);
                request.AddParameter("application/json", json, ParameterType.RequestBody);

                Vehicle r = Execute<Vehicle>(request, _currentToken);
                if (r != null)
                {
                    returnedVehicles.Add(r);
                }
            }

            return returnedVehicles;
        }

        public void UpdateVehicles(List<Vehicle> vehicles)
        {
            // Same flow as UpdateDrivers: one PUT per vehicle to "Vehicles/{Id}", 404 replies
            // skipped, other failures rethrown and end the loop.
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            foreach (Vehicle item in vehicles)
            {
                var request = new RestRequest(string.Format("Vehicles/{0}", item.Id), Method.PUT);
                var json = JsonConvert.SerializeObject(item);
                request.AddParameter("application/json", json, ParameterType.RequestBody);

                try
                {
                    Execute<Vehicle>(request, _currentToken);
                }
                catch (Exception e)
                {
                    if (e.Message.StartsWith("NotFound"))
                    {
                        continue;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        #endregion Vehicles

        #region LicenseChecksConfig

        public LicenseChecksResponseModel PostLicenseChecksConfig(LicenseChecksConfig config)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            // The config object is sent as the JSON body, and the reply is read as the same
            // response model that PostLicenseChecks returns.
            var request = new RestRequest("LicenseChecksConfig", Method.POST);

            var json = JsonConvert.SerializeObject(config);
            request.AddParameter("application/json", json, ParameterType.RequestBody);

            return Execute<LicenseChecksResponseModel>(request, _currentToken);
        }

        #endregion LicenseChecksConfig

        #region AppMobile

        public UserModels GetNewAppKey()
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));
            // Asks the server to create a new app user and returns it as a UserModels.
            var request = new RestRequest("Account/GetNewAppUser", Method.GET);

            return Execute<UserModels>(request, _currentToken);
        }

        public async Task<UserModels> GetNewAppKeyAsync()
        {
            // Authentication still runs synchronously and blocks the caller; only the main request
            // is awaited.
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));
            var request = new RestRequest("Account/GetNewAppUser", Method.GET);

            return await ExecuteAsync<UserModels>(request, _currentToken);
        }

        public async Task<DriverUser> GetNewAppKeyWithDriverKeyAsync(Driver driver)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            // The whole driver object is posted, and the reply pairs a new app user with that
            // driver.
            var request = new RestRequest("Account/GetNewAppUserForDriver", Method.POST);
            var json = JsonConvert.SerializeObject(driver);
            request.AddParameter("application/json", json, ParameterType.RequestBody);

            return await ExecuteAsync<DriverUser>(request, _currentToken);
        }

        /// <summary>
        /// Blocking twin of GetNewAppKeyWithDriverKeyAsync, sending the same request through
        /// Execute.
        /// </summary>
        public DriverUser GetNewAppKeyWithDriverKeySync(Driver driver)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            var request = new RestRequest("Account/GetNewAppUserForDriver", Method.POST);
            var json = JsonConvert.SerializeObject(driver);
            request.AddParameter("application/json", json, ParameterType.RequestBody);

            return Execute<DriverUser>(request, _currentToken);
        }
        public async Task<UserInfoViewModel> DeactivateAppKeyAsync(string username)
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));

            // The {username} placeholder in the resource is filled by AddUrlSegment rather than by
            // string formatting.
            var request = new RestRequest("Account/AppUser/{username}", Method.DELETE);
            request.AddUrlSegment("username", username);

            return await ExecuteAsync<UserInfoViewModel>(request, _currentToken);
        }

        public async Task<List<UserInfoViewModel>> GetAllAppUsersInfoAsync()
        {
            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));
            var request = new RestRequest("Account/UserInfoAllAppUser", Method.GET);
            // Returns info for all app users of the account in one list.
            return await ExecuteAsync<List<UserInfoViewModel>>(request, _currentToken);
        }

        public async Task<UserInfoViewModel> GetAppUserInfoAsync(string username)
        {
            // A null or empty name returns null before authenticating, so no network call is made.
            if (string.IsNullOrEmpty(username)) { return null; }

            _currentToken = Authenticate(WebUtility.UrlEncode(Settings.Username), WebUtility.UrlEncode(Settings.Password));
            var request = new RestRequest("Account/UserInfoAppUser/{username}", Method.GET);
            request.AddUrlSegment("username", username);
            return await ExecuteAsync<UserInfoViewModel>(request, _currentToken);
        }

        #endregion AppMobile
        #endregion Public Methods
    }
}
