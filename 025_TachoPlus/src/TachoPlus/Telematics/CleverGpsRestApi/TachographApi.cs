using System;
using System.Collections.Generic;
using System.Globalization;
using RestSharp;
using Telematics.Common.Client;
using Telematics.CleverGpsRestApi.Model;

namespace Telematics.CleverGpsRestApi.Api
{
    /// <summary>
    /// Written (the generated CleverGps client is not in the repository): the two tachograph file listings
    /// CommunicationCleverGps calls, over the shared Telematics.Common.Client runtime. Each is a GET on the controller and
    /// action its generated name gives (TachographGetDriverFiles: GET Tachograph/GetDriverFiles) with the page cursor
    /// "after", startTime and endTime (UTC, ISO 8601) as query parameters, the Configuration's access token as Bearer
    /// authorization. The name of the fourth argument, which the connector leaves unset, is not in the repository.
    /// </summary>
    public class TachographApi
    {
        public TachographApi(string basePath)
        {
            Configuration = new Configuration(basePath);
        }

        public Configuration Configuration { get; set; }

        public string GetBasePath()
        {
            return Configuration.BasePath;
        }

        public DriverFiles TachographGetDriverFiles(DateTime? after, DateTime startTime, DateTime endTime, string filter)
        {
            return Get<DriverFiles>("TachographGetDriverFiles", "/Tachograph/GetDriverFiles", after, startTime, endTime, filter);
        }

        public VehicleFiles TachographGetVehicleFiles(DateTime? after, DateTime startTime, DateTime endTime, string filter)
        {
            return Get<VehicleFiles>("TachographGetVehicleFiles", "/Tachograph/GetVehicleFiles", after, startTime, endTime, filter);
        }

        private T Get<T>(string methodName, string path, DateTime? after, DateTime startTime, DateTime endTime, string filter)
        {
            var queryParams = new Dictionary<string, string>
            {
                { "after", after == null ? null : Format(after.Value) },
                { "startTime", Format(startTime) },
                { "endTime", Format(endTime) },
                { "filter", filter },
            };
            var headerParams = new Dictionary<string, string> { { "Accept", "application/json" } };
            if (!string.IsNullOrEmpty(Configuration.AccessToken))
                headerParams["Authorization"] = "Bearer " + Configuration.AccessToken;

            var response = Configuration.ApiClient.CallApi(path, Method.GET, new Dictionary<string, string>(), queryParams, headerParams);

            var exception = ApiClient.DefaultExceptionFactory(methodName, response);
            if (exception != null)
                throw exception;

            return (T)Configuration.ApiClient.Deserialize(response, typeof(T));
        }

        private static string Format(DateTime time)
        {
            return time.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
        }
    }
}
