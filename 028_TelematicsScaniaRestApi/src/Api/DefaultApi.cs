/*
 * Calls a REST tachograph service with one HTTP GET per operation: the vehicle list, the driver
 * list, the file lists of a vehicle or a driver card, and the bytes of a single file. Each
 * operation comes in four forms: a typed call that returns only the data, a WithHttpInfo call that
 * also keeps the status code, and two async forms that run those same calls on the thread pool.
 * The WithHttpInfo methods check their required argument and pass the method name, path and
 * arguments to the private Get. Get builds the request, sends it through Configuration.ApiClient,
 * turns a failed status into an exception through ExceptionFactory and reads the body as the asked
 * type. Configuration and ExceptionFactory are public and read on every call, so a changed user
 * name, password or factory applies to the next request.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Telematics.Common.Client;
using Telematics.ScaniaRestApi.Model;

namespace Telematics.ScaniaRestApi.Api
{
    /// <summary>
    /// Written (the generated implementation is not in the repository): IDefaultApi over REST, each operation a GET
    /// on the path its name gives (DriverFilesDriverCardIdGet: GET driverFiles/{driverCardId}), the dates as the
    /// query parameters dateFrom and dateTo, the user name and password of the Configuration as Basic authorization.
    /// </summary>
    public class DefaultApi : IDefaultApi
    {
        /// <summary>
        /// The base path goes to a new Configuration, whose ApiClient sets it as the RestClient's
        /// address; with a null or empty path the client has no address.
        /// </summary>
        public DefaultApi(string basePath)
        {
            Configuration = new Configuration(basePath);
            // The shared default factory returns an ApiException for a status of 400 or above and
            // for status 0 (no answer), and null otherwise.
            ExceptionFactory = ApiClient.DefaultExceptionFactory;
        }

        public Configuration Configuration { get; set; }

        /// <summary>
        /// Get reads this on every call; set to null, no status is checked and a failed answer is
        /// deserialized like a successful one.
        /// </summary>
        public ExceptionFactory ExceptionFactory { get; set; }

        public string GetBasePath()
        {
            return Configuration.BasePath;
        }

        public FileInfoList DriverFilesDriverCardIdGet(string driverCardId, string dateFrom, string dateTo)
        {
            // The plain form drops the status code of the WithHttpInfo form; errors arrive as the
            // same exceptions.
            return DriverFilesDriverCardIdGetWithHttpInfo(driverCardId, dateFrom, dateTo).Data;
        }

        public ApiResponse<FileInfoList> DriverFilesDriverCardIdGetWithHttpInfo(string driverCardId, string dateFrom, string dateTo)
        {
            // A null card id fails here with status 400 before any request is sent; the dates may
            // be null and are then left out of the query.
            if (driverCardId == null)
                throw new ApiException(400, "Missing required parameter 'driverCardId' when calling DefaultApi->DriverFilesDriverCardIdGet");
            // The {driverCardId} segment of the path is replaced by the id, so id "X1" gives
            // /driverFiles/X1; the dates are sent as the caller formatted them, with no parsing
            // here.
            return Get<FileInfoList>("DriverFilesDriverCardIdGet", "/driverFiles/{driverCardId}", "driverCardId", driverCardId, dateFrom, dateTo);
        }

        public DriverInfoList DriversGet()
        {
            return DriversGetWithHttpInfo().Data;
        }

        public ApiResponse<DriverInfoList> DriversGetWithHttpInfo()
        {
            // No path segment and no dates: a plain GET /drivers.
            return Get<DriverInfoList>("DriversGet", "/drivers", null, null, null, null);
        }

        public byte[] FileFileIdGet(string fileId)
        {
            return FileFileIdGetWithHttpInfo(fileId).Data;
        }

        public ApiResponse<byte[]> FileFileIdGetWithHttpInfo(string fileId)
        {
            if (fileId == null)
                throw new ApiException(400, "Missing required parameter 'fileId' when calling DefaultApi->FileFileIdGet");
            // With byte[] as T, Get asks for application/octet-stream and returns the raw body
            // bytes instead of parsing JSON.
            return Get<byte[]>("FileFileIdGet", "/file/{fileId}", "fileId", fileId, null, null);
        }

        public FileInfoList VehicleFilesVINGet(string VIN, string dateFrom, string dateTo)
        {
            return VehicleFilesVINGetWithHttpInfo(VIN, dateFrom, dateTo).Data;
        }

        public ApiResponse<FileInfoList> VehicleFilesVINGetWithHttpInfo(string VIN, string dateFrom, string dateTo)
        {
            if (VIN == null)
                throw new ApiException(400, "Missing required parameter 'VIN' when calling DefaultApi->VehicleFilesVINGet");
            return Get<FileInfoList>("VehicleFilesVINGet", "/vehicleFiles/{VIN}", "VIN", VIN, dateFrom, dateTo);
        }

        public VehicleInfoList VehiclesGet()
        {
            return VehiclesGetWithHttpInfo().Data;
        }

        public ApiResponse<VehicleInfoList> VehiclesGetWithHttpInfo()
        {
            return Get<VehicleInfoList>("VehiclesGet", "/vehicles", null, null, null, null);
        }

        public Task<FileInfoList> DriverFilesDriverCardIdGetAsync(string driverCardId, string dateFrom, string dateTo)
        {
            // Task.Run runs the blocking call on a thread-pool thread; its exceptions, the 400 for
            // a missing argument included, surface when the task is awaited, not when this method
            // returns.
            return Task.Run(() => DriverFilesDriverCardIdGet(driverCardId, dateFrom, dateTo));
        }

        public Task<ApiResponse<FileInfoList>> DriverFilesDriverCardIdGetAsyncWithHttpInfo(string driverCardId, string dateFrom, string dateTo)
        {
            return Task.Run(() => DriverFilesDriverCardIdGetWithHttpInfo(driverCardId, dateFrom, dateTo));
        }

        public Task<DriverInfoList> DriversGetAsync()
        {
            return Task.Run(() => DriversGet());
        }

        public Task<ApiResponse<DriverInfoList>> DriversGetAsyncWithHttpInfo()
        {
            return Task.Run(() => DriversGetWithHttpInfo());
        }

        public Task<byte[]> FileFileIdGetAsync(string fileId)
        {
            return Task.Run(() => FileFileIdGet(fileId));
        }

        public Task<ApiResponse<byte[]>> FileFileIdGetAsyncWithHttpInfo(string fileId)
        {
            return Task.Run(() => FileFileIdGetWithHttpInfo(fileId));
        }

        public Task<FileInfoList> VehicleFilesVINGetAsync(string VIN, string dateFrom, string dateTo)
        {
            return Task.Run(() => VehicleFilesVINGet(VIN, dateFrom, dateTo));
        }

        public Task<ApiResponse<FileInfoList>> VehicleFilesVINGetAsyncWithHttpInfo(string VIN, string dateFrom, string dateTo)
        {
            return Task.Run(() => VehicleFilesVINGetWithHttpInfo(VIN, dateFrom, dateTo));
        }

        public Task<VehicleInfoList> VehiclesGetAsync()
        {
            return Task.Run(() => VehiclesGet());
        }

        public Task<ApiResponse<VehicleInfoList>> VehiclesGetAsyncWithHttpInfo()
        {
            return Task.Run(() => VehiclesGetWithHttpInfo());
        }

        private ApiResponse<T> Get<T>(string methodName, string path, string pathName, string pathValue, string dateFrom, string dateTo)
        {
            var pathParams = new Dictionary<string, string>();
            // Only operations with a path segment add one; the WithHttpInfo callers have already
            // rejected a null value for it.
            if (pathName != null)
                pathParams.Add(pathName, pathValue);
            var queryParams = new Dictionary<string, string>();
            // A null date is not sent at all, so the query carries only the bounds the caller
            // gave.
            if (dateFrom != null)
                queryParams.Add("dateFrom", dateFrom);
            if (dateTo != null)
                queryParams.Add("dateTo", dateTo);
            // The Accept header follows T: octet-stream only for the file download, JSON for the
            // lists.
            var headerParams = new Dictionary<string, string>
            {
                { "Accept", typeof(T) == typeof(byte[]) ? "application/octet-stream" : "application/json" },
            };
            // Basic credentials are sent when either part is set: user "u" with no password
            // encodes "u:"; with both null or empty no Authorization header is sent.
            if (!string.IsNullOrEmpty(Configuration.Username) || !string.IsNullOrEmpty(Configuration.Password))
                headerParams["Authorization"] = "Basic " + ApiClient.Base64Encode(Configuration.Username + ":" + Configuration.Password);

            var response = Configuration.ApiClient.CallApi(path, Method.GET, pathParams, queryParams, headerParams);

            // The factory gets the method name for its message; a null result means success, and
            // with no factory every answer counts as success.
            var exception = ExceptionFactory?.Invoke(methodName, response);
            if (exception != null)
                throw exception;

            // ApiClient.Deserialize returns the raw bytes for byte[] and reads the JSON into T
            // otherwise; the status code is kept beside the data.
            return new ApiResponse<T>((int)response.StatusCode, (T)Configuration.ApiClient.Deserialize(response, typeof(T)));
        }
    }
}
