/*
 * Calls the service's REST API for vehicle and driver lists and their tachograph files. Every
 * request goes through the Authenticator, so it carries the current Bearer token and survives one
 * token expiry. The base address comes from the shared connection settings. List calls parse JSON
 * with NodaTime-aware settings, file calls return the bytes with the server's file name, and
 * non-success statuses become ServerResponseException.
 */
using System;
using Newtonsoft.Json;
using NodaTime.Serialization.JsonNet;
using NodaTime.Text;
using DradeVik.Tplus.Logger;
using System.Net;
using System.Net.Http;
using System.Net.Mime;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Web;
using NodaTime;
using Telematics.TachoShare.Model;

namespace Telematics.TachoShare
{
    public class TachoShareClientRest : ITachoShareClient
    {
        private const string VEHICLES_PATH = "/vehicles";
        private const string VEHICLES_FILE_PATH = "/vehicles/{0}/files";

        private const string DRIVERS_PATH = "/drivers";
        private const string DRIVERS_FILE_PATH = "/drivers/{0}/files";

        private Log logger;
        private HttpClient client;
        private Authenticator authn;

        public TachoShareClientRest(Log logFactory, Authenticator authn) : this(new HttpClient(), logFactory, authn)
        {
        }

        public TachoShareClientRest(HttpClient client, Log logFactory, Authenticator authn)
        {
            this.client = client;
            this.logger = logFactory;
            this.authn = authn;
        }

        public async Task<VehiclesList> GetVehicles()
        {
            logger?.Debug("Requesting vehicles");
            var vehiclesList = await GetItems<VehiclesList>(AddPath(authn.ConnectionSettings.TachoShareUrl, VEHICLES_PATH));
            return vehiclesList;
        }

        /// <summary>
        /// Asks for files whose activity date falls in the range; a missing bound is sent as an
        /// empty parameter. Returns null when the server has no file for the range.
        /// </summary>
        public async Task<ExportableTachoFile> GetVehicleFile(string vin, LocalDate? from, LocalDate? to, FileFormat format)
        {
            var endpoint = AddPath(authn.ConnectionSettings.TachoShareUrl, VEHICLES_FILE_PATH, vin);
            
            endpoint = AddQuery(endpoint, new Dictionary<string, string>
            {
                { "activityDate-from", ToStringOrEmpty(from, LOCALDATE_TO_STRING) },
                { "activityDate-to", ToStringOrEmpty(to, LOCALDATE_TO_STRING) },
                { "format", ToStringOrEmpty(format, o => o.ToString(Model.Type.VEHICLE)) }
            });

            logger?.Debug("Requesting vehicle files for '{0}': {1}", vin, endpoint.ToString());
            var file = await GetTachoFile(endpoint);

            return file;
        }

        public async Task<DriversList> GetDrivers()
        {
            logger?.Debug("Requesting drivers");
            var driversList =  await GetItems<DriversList>(AddPath(authn.ConnectionSettings.TachoShareUrl, DRIVERS_PATH));
            return driversList;
        }

        /// <summary>
        /// A driver is identified by card number plus country code, sent as hex, so code 11 becomes
        /// countryCode=0x0B. The range filters on download date, not activity date.
        /// </summary>
        public async Task<ExportableTachoFile> GetDriverFile(string cardNumber, byte countryCode, LocalDate? from, LocalDate? to, FileFormat format)
        {
            var countryCodeHex = ByteHexConverter.Write(countryCode);
            var endpoint = AddPath(authn.ConnectionSettings.TachoShareUrl, DRIVERS_FILE_PATH, cardNumber);
 
            endpoint = AddQuery(endpoint, new Dictionary<string, string>
            {
                { "countryCode", countryCodeHex },
                { "downloadDate-from", ToStringOrEmpty(from, LOCALDATE_TO_STRING) },
                { "downloadDate-to", ToStringOrEmpty(to, LOCALDATE_TO_STRING) },
                { "format", ToStringOrEmpty(format, o => o.ToString(Model.Type.DRIVER)) }
            });

            logger?.Debug("Requesting driver files for '{0}[{1}]': {2}", cardNumber, countryCodeHex, endpoint.ToString());
            var file = await GetTachoFile(endpoint);

            return file;
        }

        /// <summary>
        /// Sends a GET and deserialises a 200 body as T; any other status, including a 401 still
        /// present after the refresh retry, throws ServerResponseException.
        /// </summary>
        private async Task<T> GetItems<T>(System.Uri endpoint)
        {
            Func<HttpRequestMessage> requestBuilder = () => new HttpRequestMessage
            {
                Method = HttpMethod.Get,
                RequestUri = endpoint
            };
            var response = await authn.AuthenticateAndSend(client, requestBuilder);
            if(response.StatusCode == HttpStatusCode.OK)
            {
                var result = await System.Net.Mime.MediaTypeNamesExtra.ApplicationExtra.ParseJsonResponse<T>(response, settings);
                return result;
            } else
            {
                var exception = await UnexpectedStatusToThrow(requestBuilder, response);
                throw exception;
            }
        }

        /// <summary>
        /// Accepts both octet-stream and JSON. On 200 the name is the Content-Disposition filename
        /// with its quotes stripped; 204 means no file and yields null.
        /// </summary>
        private async Task<ExportableTachoFile> GetTachoFile(System.Uri endpoint)
        {
            Func<HttpRequestMessage> requestBuilder = () => {
                var request = new HttpRequestMessage();
                request.Method = HttpMethod.Get;
                request.RequestUri = endpoint;
                request.Headers.Accept.Clear();
                request.Headers.Accept.Add(System.Net.Mime.MediaTypeNamesExtra.ApplicationExtra.OctetMime);
                request.Headers.Accept.Add(System.Net.Mime.MediaTypeNamesExtra.ApplicationExtra.JsonMime);
                return request;
            };
            var response = await authn.AuthenticateAndSend(client, requestBuilder);
            
            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    var result = new ExportableTachoFile();
                    result.name = response.Content.Headers.ContentDisposition.FileName.Trim('"');
                    result.data = await response.Content.ReadAsByteArrayAsync();
                    return result;
                case HttpStatusCode.NoContent:
                    return null;
                default:
                    var exception = await UnexpectedStatusToThrow(requestBuilder, response);
                    throw exception;
            }
        }

        /// <summary>
        /// Formats the date in NodaTime's ISO year-month-day form; it is only called after
        /// ToStringOrEmpty has ruled out null.
        /// </summary>
        private static System.Func<LocalDate?, String> LOCALDATE_TO_STRING = (o) => LocalDatePattern.Iso.Format((LocalDate) o);

        /// <summary>
        /// Null input becomes an empty string, so the query still carries the key with no value, as
        /// in "activityDate-from=".
        /// </summary>
        private static string ToStringOrEmpty<T>(T obj, System.Func<T, string> stringify)
        {
            if (obj == null)
                return "";
            return stringify.Invoke(obj);
        }

        /// <summary>
        /// Fills the template's {0} and resolves the result against the base URI; a path starting
        /// with '/' replaces any path already on the base, keeping its scheme, host and port.
        /// </summary>
        private static Uri AddPath(Uri current, String pathTemplate, params string[] pathValues)
        {
            return new Uri(current, String.Format(pathTemplate, pathValues));
        }

        /// <summary>
        /// Keeps any existing query pairs and appends the new ones; the collection's ToString
        /// URL-encodes both keys and values.
        /// </summary>
        private static Uri AddQuery(Uri current, Dictionary<string, string> queryParams)
        {
            var queryString = HttpUtility.ParseQueryString(current.Query);
            foreach(var pair in queryParams)
            {
                queryString.Add(pair.Key, pair.Value);
            }

            var builder = new UriBuilder(current);
            builder.Query = queryString.ToString();
            return builder.Uri;
        }

        /// <summary>
        /// Wraps the status and body text in a ServerResponseException for the caller to throw.
        /// </summary>
        private async static Task<Exception> UnexpectedStatusToThrow(Func<HttpRequestMessage> requestBuilder, HttpResponseMessage response)
        {
            var generalException = new ServerResponseException(response.StatusCode, await response.Content.ReadAsStringAsync());
            return generalException;
        }

        /// <summary>
        /// Configured with the TZDB provider so that date and time fields in list responses parse
        /// as NodaTime types.
        /// </summary>
        private static JsonSerializerSettings settings = new JsonSerializerSettings().ConfigureForNodaTime(NodaTime.DateTimeZoneProviders.Tzdb);
    }
}
