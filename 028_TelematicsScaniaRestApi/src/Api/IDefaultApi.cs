using System.IO;
using System.Collections.Generic;
using Telematics.Common.Client;
using Telematics.ScaniaRestApi.Client;
using Telematics.ScaniaRestApi.Model;

namespace Telematics.ScaniaRestApi.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IDefaultApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Driver files
        /// </summary>
        /// <remarks>
        /// List driver specific files
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="driverCardId">Driver card ID</param>
        /// <param name="dateFrom">Date filter from YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <param name="dateTo">Date filter to YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <returns>FileInfoList</returns>
        FileInfoList DriverFilesDriverCardIdGet(string driverCardId, string dateFrom, string dateTo);

        /// <summary>
        /// Driver files
        /// </summary>
        /// <remarks>
        /// List driver specific files
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="driverCardId">Driver card ID</param>
        /// <param name="dateFrom">Date filter from YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <param name="dateTo">Date filter to YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <returns>ApiResponse of FileInfoList</returns>
        ApiResponse<FileInfoList> DriverFilesDriverCardIdGetWithHttpInfo(string driverCardId, string dateFrom, string dateTo);
        /// <summary>
        /// Driver list
        /// </summary>
        /// <remarks>
        /// List your drivers
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>DriverInfoList</returns>
        DriverInfoList DriversGet();

        /// <summary>
        /// Driver list
        /// </summary>
        /// <remarks>
        /// List your drivers
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of DriverInfoList</returns>
        ApiResponse<DriverInfoList> DriversGetWithHttpInfo();
        /// <summary>
        /// File download
        /// </summary>
        /// <remarks>
        /// Float over \&quot;Try it out\&quot; -&gt; Model Schema for content description or error message when the API endpoint is not implemented yet.
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileId">fileId is received in the File info listing and has a format 12345-123456-12344</param>
        /// <returns>byte[]</returns>
        byte[] FileFileIdGet(string fileId);

        /// <summary>
        /// File download
        /// </summary>
        /// <remarks>
        /// Float over \&quot;Try it out\&quot; -&gt; Model Schema for content description or error message when the API endpoint is not implemented yet.
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileId">fileId is received in the File info listing and has a format 12345-123456-12344</param>
        /// <returns>ApiResponse of byte[]</returns>
        ApiResponse<byte[]> FileFileIdGetWithHttpInfo(string fileId);
        /// <summary>
        /// Vehicle files
        /// </summary>
        /// <remarks>
        /// List vehicle specific files
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="VIN">vehicle VIN code</param>
        /// <param name="dateFrom">Date filter from YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <param name="dateTo">Date filter to YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <returns>FileInfoList</returns>
        FileInfoList VehicleFilesVINGet(string VIN, string dateFrom, string dateTo);

        /// <summary>
        /// Vehicle files
        /// </summary>
        /// <remarks>
        /// List vehicle specific files
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="VIN">vehicle VIN code</param>
        /// <param name="dateFrom">Date filter from YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <param name="dateTo">Date filter to YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <returns>ApiResponse of FileInfoList</returns>
        ApiResponse<FileInfoList> VehicleFilesVINGetWithHttpInfo(string VIN, string dateFrom, string dateTo);
        /// <summary>
        /// Vehicle list
        /// </summary>
        /// <remarks>
        /// List your vehicles
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>VehicleInfoList</returns>
        VehicleInfoList VehiclesGet();

        /// <summary>
        /// Vehicle list
        /// </summary>
        /// <remarks>
        /// List your vehicles
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of VehicleInfoList</returns>
        ApiResponse<VehicleInfoList> VehiclesGetWithHttpInfo();
        #endregion Synchronous Operations

        #region Asynchronous Operations
        /// <summary>
        /// Driver files
        /// </summary>
        /// <remarks>
        /// List driver specific files
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="driverCardId">Driver card ID</param>
        /// <param name="dateFrom">Date filter from YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <param name="dateTo">Date filter to YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <returns>Task of FileInfoList</returns>
        System.Threading.Tasks.Task<FileInfoList> DriverFilesDriverCardIdGetAsync(string driverCardId, string dateFrom, string dateTo);

        /// <summary>
        /// Driver files
        /// </summary>
        /// <remarks>
        /// List driver specific files
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="driverCardId">Driver card ID</param>
        /// <param name="dateFrom">Date filter from YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <param name="dateTo">Date filter to YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <returns>Task of ApiResponse (FileInfoList)</returns>
        System.Threading.Tasks.Task<ApiResponse<FileInfoList>> DriverFilesDriverCardIdGetAsyncWithHttpInfo(string driverCardId, string dateFrom, string dateTo);
        /// <summary>
        /// Driver list
        /// </summary>
        /// <remarks>
        /// List your drivers
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of DriverInfoList</returns>
        System.Threading.Tasks.Task<DriverInfoList> DriversGetAsync();

        /// <summary>
        /// Driver list
        /// </summary>
        /// <remarks>
        /// List your drivers
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (DriverInfoList)</returns>
        System.Threading.Tasks.Task<ApiResponse<DriverInfoList>> DriversGetAsyncWithHttpInfo();
        /// <summary>
        /// File download
        /// </summary>
        /// <remarks>
        /// Float over \&quot;Try it out\&quot; -&gt; Model Schema for content description or error message when the API endpoint is not implemented yet.
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileId">fileId is received in the File info listing and has a format 12345-123456-12344</param>
        /// <returns>Task of byte[]</returns>
        System.Threading.Tasks.Task<byte[]> FileFileIdGetAsync(string fileId);

        /// <summary>
        /// File download
        /// </summary>
        /// <remarks>
        /// Float over \&quot;Try it out\&quot; -&gt; Model Schema for content description or error message when the API endpoint is not implemented yet.
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileId">fileId is received in the File info listing and has a format 12345-123456-12344</param>
        /// <returns>Task of ApiResponse (byte[])</returns>
        System.Threading.Tasks.Task<ApiResponse<byte[]>> FileFileIdGetAsyncWithHttpInfo(string fileId);
        /// <summary>
        /// Vehicle files
        /// </summary>
        /// <remarks>
        /// List vehicle specific files
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="VIN">vehicle VIN code</param>
        /// <param name="dateFrom">Date filter from YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <param name="dateTo">Date filter to YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <returns>Task of FileInfoList</returns>
        System.Threading.Tasks.Task<FileInfoList> VehicleFilesVINGetAsync(string VIN, string dateFrom, string dateTo);

        /// <summary>
        /// Vehicle files
        /// </summary>
        /// <remarks>
        /// List vehicle specific files
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="VIN">vehicle VIN code</param>
        /// <param name="dateFrom">Date filter from YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <param name="dateTo">Date filter to YYYY-MM-DD &#x27;hh:mm:ss&#x27;. E.g. 2016-06-30 &#x27;08:55:08&#x27; </param>
        /// <returns>Task of ApiResponse (FileInfoList)</returns>
        System.Threading.Tasks.Task<ApiResponse<FileInfoList>> VehicleFilesVINGetAsyncWithHttpInfo(string VIN, string dateFrom, string dateTo);
        /// <summary>
        /// Vehicle list
        /// </summary>
        /// <remarks>
        /// List your vehicles
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of VehicleInfoList</returns>
        System.Threading.Tasks.Task<VehicleInfoList> VehiclesGetAsync();

        /// <summary>
        /// Vehicle list
        /// </summary>
        /// <remarks>
        /// List your vehicles
        /// </remarks>
        /// <exception cref="Telematics.ScaniaRestApi.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (VehicleInfoList)</returns>
        System.Threading.Tasks.Task<ApiResponse<VehicleInfoList>> VehiclesGetAsyncWithHttpInfo();
        #endregion Asynchronous Operations
    }
}
