using System;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using RIO.TachographFiles.Client;
using Telematics.Common.Client;
using RIO.TachographFiles.Model;

namespace RIO.TachographFiles.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IDefaultApi : IApiAccessor
    {
        /// <summary>
        /// Gets metadata about a specific vehicle file. Gets the metadata about a file specified by the file identifier.
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileId">Required file identifier.</param>
        /// <returns>FileMetadataResponse</returns>
        FileMetadataResponse FilesFileIdGet (int? fileId);

        /// <summary>
        /// Gets metadata about a specific vehicle file. Gets the metadata about a file specified by the file identifier.
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileId">Required file identifier.</param>
        /// <returns>ApiResponse of FileMetadataResponse</returns>
        ApiResponse< FileMetadataResponse > FilesFileIdGetWithHttpInfo (int? fileId);
        /// <summary>
        /// Gets the metadata of zero or more files in the Tachograph File Service matching all specified parameters.
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fleetId"> (optional)</param>
        /// <param name="driverId">The Driver ID of the file’s driver. (optional)</param>
        /// <param name="equipmentId">The VIN or Device ID of the file’s source vehicle. (optional)</param>
        /// <param name="from">The earliest UTC date and time of the file’s source data. [YYYY-MM-DDThh:mm:ssZ]. (optional, default to 0001-01-01T00:00:00Z)</param>
        /// <param name="to">The latest UTC date and time of the file’s source data. [YYYY-MM-DDThh:mm:ssZ]. (optional, default to 9999-01-01T00:00:00Z)</param>
        /// <param name="offset">A zero-based index defining the first  row to be returned from the result set of zero or more Vehicle Files. This property is used to return subsequent pages of search results when the Limit property/parameter is set to a value greater than 1.  The default offset value is 0, which means that the first record of the result set will be returned.  The first title that meets the full search criteria is represented by 0, the second title by 1, and so on. (optional, default to 0)</param>
        /// <param name="limit">An integer defining the maximum number of records that the search service will return if the caller does not provide a value for the ‘offset’ query parameter. The default, or base, value for ‘limit’ in public REST API services is 10. The maximum value for ‘limit’ is 1000.  If the caller does not provide an arguement value for ‘limit’, do not even include the parameter in the query string, the Search Service will set ‘limit’ to its default value (10) and will consider this search iteration to be an attempt to access the first page of results. (optional, default to 10)</param>
        /// <param name="fileType">The type of the file. (optional)</param>
        /// <returns>FileMetadataResponse</returns>
        FileMetadataResponse FilesGet (string fleetId = null, string driverId = null, string equipmentId = null, DateTime? from = null, DateTime? to = null, int? offset = null, int? limit = null, string fileType = null);

        /// <summary>
        /// Gets the metadata of zero or more files in the Tachograph File Service matching all specified parameters.
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fleetId"> (optional)</param>
        /// <param name="driverId">The Driver ID of the file’s driver. (optional)</param>
        /// <param name="equipmentId">The VIN or Device ID of the file’s source vehicle. (optional)</param>
        /// <param name="from">The earliest UTC date and time of the file’s source data. [YYYY-MM-DDThh:mm:ssZ]. (optional, default to 0001-01-01T00:00:00Z)</param>
        /// <param name="to">The latest UTC date and time of the file’s source data. [YYYY-MM-DDThh:mm:ssZ]. (optional, default to 9999-01-01T00:00:00Z)</param>
        /// <param name="offset">A zero-based index defining the first  row to be returned from the result set of zero or more Vehicle Files. This property is used to return subsequent pages of search results when the Limit property/parameter is set to a value greater than 1.  The default offset value is 0, which means that the first record of the result set will be returned.  The first title that meets the full search criteria is represented by 0, the second title by 1, and so on. (optional, default to 0)</param>
        /// <param name="limit">An integer defining the maximum number of records that the search service will return if the caller does not provide a value for the ‘offset’ query parameter. The default, or base, value for ‘limit’ in public REST API services is 10. The maximum value for ‘limit’ is 1000.  If the caller does not provide an arguement value for ‘limit’, do not even include the parameter in the query string, the Search Service will set ‘limit’ to its default value (10) and will consider this search iteration to be an attempt to access the first page of results. (optional, default to 10)</param>
        /// <param name="fileType">The type of the file. (optional)</param>
        /// <returns>ApiResponse of FileMetadataResponse</returns>
        ApiResponse< FileMetadataResponse > FilesGetWithHttpInfo (string fleetId = null, string driverId = null, string equipmentId = null, DateTime? from = null, DateTime? to = null, int? offset = null, int? limit = null, string fileType = null);
        /// <summary>
        /// Uploads a tachograph file that can be retrieved by later API calls.
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fleetId">The target fleet ID.</param>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="fileContent">The contents of the file.</param>
        /// <returns></returns>
        void FilesPost (string fleetId, string fileName, byte[] fileContent);

        /// <summary>
        /// Uploads a tachograph file that can be retrieved by later API calls.
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fleetId">The target fleet ID.</param>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="fileContent">The contents of the file.</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> FilesPostWithHttpInfo (string fleetId, string fileName, byte[] fileContent);
        /// <summary>
        /// Gets metadata about a specific vehicle file
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileId">Required file identifier.</param>
        /// <returns>Task of FileMetadataResponse</returns>
        System.Threading.Tasks.Task<FileMetadataResponse> FilesFileIdGetAsync (int? fileId);

        /// <summary>
        /// Gets metadata about a specific vehicle file
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fileId">Required file identifier.</param>
        /// <returns>Task of ApiResponse (FileMetadataResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<FileMetadataResponse>> FilesFileIdGetAsyncWithHttpInfo (int? fileId);
        /// <summary>
        /// Gets the metadata of zero or more files in the Tachograph File Service matching all specified parameters.
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fleetId"> (optional)</param>
        /// <param name="driverId">The Driver ID of the file’s driver. (optional)</param>
        /// <param name="equipmentId">The VIN or Device ID of the file’s source vehicle. (optional)</param>
        /// <param name="from">The earliest UTC date and time of the file’s source data. [YYYY-MM-DDThh:mm:ssZ]. (optional, default to 0001-01-01T00:00:00Z)</param>
        /// <param name="to">The latest UTC date and time of the file’s source data. [YYYY-MM-DDThh:mm:ssZ]. (optional, default to 9999-01-01T00:00:00Z)</param>
        /// <param name="offset">A zero-based index defining the first  row to be returned from the result set of zero or more Vehicle Files. This property is used to return subsequent pages of search results when the Limit property/parameter is set to a value greater than 1.  The default offset value is 0, which means that the first record of the result set will be returned.  The first title that meets the full search criteria is represented by 0, the second title by 1, and so on. (optional, default to 0)</param>
        /// <param name="limit">An integer defining the maximum number of records that the search service will return if the caller does not provide a value for the ‘offset’ query parameter. The default, or base, value for ‘limit’ in public REST API services is 10. The maximum value for ‘limit’ is 1000.  If the caller does not provide an arguement value for ‘limit’, do not even include the parameter in the query string, the Search Service will set ‘limit’ to its default value (10) and will consider this search iteration to be an attempt to access the first page of results. (optional, default to 10)</param>
        /// <param name="fileType">The type of the file. (optional)</param>
        /// <returns>Task of FileMetadataResponse</returns>
        System.Threading.Tasks.Task<FileMetadataResponse> FilesGetAsync (string fleetId = null, string driverId = null, string equipmentId = null, DateTime? from = null, DateTime? to = null, int? offset = null, int? limit = null, string fileType = null);

        /// <summary>
        /// Gets the metadata of zero or more files in the Tachograph File Service matching all specified parameters.
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fleetId"> (optional)</param>
        /// <param name="driverId">The Driver ID of the file’s driver. (optional)</param>
        /// <param name="equipmentId">The VIN or Device ID of the file’s source vehicle. (optional)</param>
        /// <param name="from">The earliest UTC date and time of the file’s source data. [YYYY-MM-DDThh:mm:ssZ]. (optional, default to 0001-01-01T00:00:00Z)</param>
        /// <param name="to">The latest UTC date and time of the file’s source data. [YYYY-MM-DDThh:mm:ssZ]. (optional, default to 9999-01-01T00:00:00Z)</param>
        /// <param name="offset">A zero-based index defining the first  row to be returned from the result set of zero or more Vehicle Files. This property is used to return subsequent pages of search results when the Limit property/parameter is set to a value greater than 1.  The default offset value is 0, which means that the first record of the result set will be returned.  The first title that meets the full search criteria is represented by 0, the second title by 1, and so on. (optional, default to 0)</param>
        /// <param name="limit">An integer defining the maximum number of records that the search service will return if the caller does not provide a value for the ‘offset’ query parameter. The default, or base, value for ‘limit’ in public REST API services is 10. The maximum value for ‘limit’ is 1000.  If the caller does not provide an arguement value for ‘limit’, do not even include the parameter in the query string, the Search Service will set ‘limit’ to its default value (10) and will consider this search iteration to be an attempt to access the first page of results. (optional, default to 10)</param>
        /// <param name="fileType">The type of the file. (optional)</param>
        /// <returns>Task of ApiResponse (FileMetadataResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<FileMetadataResponse>> FilesGetAsyncWithHttpInfo (string fleetId = null, string driverId = null, string equipmentId = null, DateTime? from = null, DateTime? to = null, int? offset = null, int? limit = null, string fileType = null);
        /// <summary>
        /// Uploads a tachograph file that can be retrieved by later API calls.
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fleetId">The target fleet ID.</param>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="fileContent">The contents of the file.</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task FilesPostAsync (string fleetId, string fileName, byte[] fileContent);

        /// <summary>
        /// Uploads a tachograph file that can be retrieved by later API calls.
        /// </summary>
        /// <exception cref="RIO.TachographFiles.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="fleetId">The target fleet ID.</param>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="fileContent">The contents of the file.</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> FilesPostAsyncWithHttpInfo (string fleetId, string fileName, byte[] fileContent);

    }
}
