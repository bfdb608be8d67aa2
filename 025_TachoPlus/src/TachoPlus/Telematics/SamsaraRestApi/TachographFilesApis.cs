using System;
using System.Collections.Generic;
using System.Globalization;
using RestSharp;
using Telematics.Common.Client;
using Telematics.SamsaraRestApi.Model;

namespace Telematics.SamsaraRestApi.Api
{
    /// <summary>
    /// Written (the generated Samsara client is not in the repository): the two tachograph file listings CommunicationSamsara
    /// calls, over the shared Telematics.Common.Client runtime. Each is a GET on the path its generated name gives
    /// (FleetDriversTachographFilesHistoryGet: GET fleet/drivers/tachograph-files/history) with startTime, endTime (UTC,
    /// RFC 3339) and the page cursor "after" as query parameters, the Configuration's access token as Bearer authorization.
    /// </summary>
    public class DriverFilesApi
    {
        public DriverFilesApi(string basePath)
        {
            Configuration = new Configuration(basePath);
        }

        public Configuration Configuration { get; set; }

        public string GetBasePath()
        {
            return Configuration.BasePath;
        }

        public DriverTachographFilesResponse FleetDriversTachographFilesHistoryGet(DateTime startTime, DateTime endTime, string after)
        {
            return TachographFilesHistory.Get<DriverTachographFilesResponse>(Configuration, "FleetDriversTachographFilesHistoryGet",
                "/fleet/drivers/tachograph-files/history", startTime, endTime, after);
        }
    }

    /// <summary>
    /// Written: the vehicles' listing, GET fleet/vehicles/tachograph-files/history (see DriverFilesApi).
    /// </summary>
    public class VehicleFilesApi
    {
        public VehicleFilesApi(string basePath)
        {
            Configuration = new Configuration(basePath);
        }

        public Configuration Configuration { get; set; }

        public string GetBasePath()
        {
            return Configuration.BasePath;
        }

        public VehicleTachographFilesResponse FleetVehiclesTachographFilesHistoryGet(DateTime startTime, DateTime endTime, string after)
        {
            return TachographFilesHistory.Get<VehicleTachographFilesResponse>(Configuration, "FleetVehiclesTachographFilesHistoryGet",
                "/fleet/vehicles/tachograph-files/history", startTime, endTime, after);
        }
    }

    internal static class TachographFilesHistory
    {
        public static T Get<T>(Configuration configuration, string methodName, string path, DateTime startTime, DateTime endTime, string after)
        {
            var queryParams = new Dictionary<string, string>
            {
                { "startTime", startTime.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture) },
                { "endTime", endTime.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture) },
                { "after", after },
            };
            var headerParams = new Dictionary<string, string> { { "Accept", "application/json" } };
            if (!string.IsNullOrEmpty(configuration.AccessToken))
                headerParams["Authorization"] = "Bearer " + configuration.AccessToken;

            var response = configuration.ApiClient.CallApi(path, Method.GET, new Dictionary<string, string>(), queryParams, headerParams);

            var exception = ApiClient.DefaultExceptionFactory(methodName, response);
            if (exception != null)
                throw exception;

            return (T)configuration.ApiClient.Deserialize(response, typeof(T));
        }
    }
}
