using System;
using System.Collections.Generic;
using RestSharp;
using Telematics.Common.Client;
using Telematics.RenaultRestApi.Model;

namespace Telematics.VolvoRestApi.Api
{
    /// <summary>
    /// Written (the generated client is not in the repository): the Volvo-group tachograph file operation that 025's
    /// CommunicationVolvo calls, over the shared Telematics.Common.Client runtime. TachofilesGet is a GET on tachofiles
    /// with its set arguments as query parameters (the content filter comma-separated), the user name and password of the
    /// Configuration as Basic authorization; the answer is the Volvo-group TachoFileResponseObject.
    /// </summary>
    public class TachographFilesApi
    {
        public TachographFilesApi(string basePath)
        {
            Configuration = new Configuration(basePath);
            ExceptionFactory = ApiClient.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory { get; set; }

        public string GetBasePath()
        {
            return Configuration.BasePath;
        }

        /// <summary>
        /// The files received from starttime on (to stoptime when given), one page of them; MoreDataAvailable tells
        /// whether more follow. The caller leaves datetype, vin and driverId unset.
        /// </summary>
        public TachoFileResponseObject TachofilesGet(string starttime, string datetype, string stoptime, string vin, string driverId,
            List<string> contentFilter, string fileNameType, bool? includeFileContent)
        {
            if (starttime == null)
                throw new ApiException(400, "Missing required parameter 'starttime' when calling TachographFilesApi->TachofilesGet");
            var queryParams = new Dictionary<string, string>
            {
                { "starttime", starttime },
                { "datetype", datetype },
                { "stoptime", stoptime },
                { "vin", vin },
                { "driverId", driverId },
                { "contentFilter", contentFilter == null ? null : string.Join(",", contentFilter) },
                { "fileNameType", fileNameType },
                { "includeFileContent", includeFileContent?.ToString().ToLowerInvariant() },
            };
            var headerParams = new Dictionary<string, string> { { "Accept", "application/json" } };
            if (!string.IsNullOrEmpty(Configuration.Username) || !string.IsNullOrEmpty(Configuration.Password))
                headerParams["Authorization"] = "Basic " + ApiClient.Base64Encode(Configuration.Username + ":" + Configuration.Password);

            var response = Configuration.ApiClient.CallApi("/tachofiles", Method.GET, new Dictionary<string, string>(), queryParams, headerParams);

            var exception = ExceptionFactory?.Invoke("TachofilesGet", response);
            if (exception != null)
                throw exception;

            return (TachoFileResponseObject)Configuration.ApiClient.Deserialize(response, typeof(TachoFileResponseObject));
        }
    }
}
