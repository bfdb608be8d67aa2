namespace Telematics.Common.Client
{
    /// <summary>
    /// Written (the shared runtime of the generated REST clients is not in the repository): the settings of one API
    /// client as the connectors set them: the client that sends the calls, its base path, and the user name and
    /// password sent as Basic authorization.
    /// </summary>
    public class Configuration
    {
        public Configuration(string basePath)
        {
            ApiClient = new ApiClient(basePath);
        }

        public ApiClient ApiClient { get; set; }

        public string BasePath
        {
            get { return ApiClient.RestClient.BaseUrl?.ToString(); }
        }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// The API token the token-authorized clients (Samsara) send as Bearer authorization.
        /// </summary>
        public string AccessToken { get; set; }
    }

    /// <summary>
    /// Makes the exception a call's response gives, or null when the call succeeded.
    /// </summary>
    public delegate System.Exception ExceptionFactory(string methodName, RestSharp.IRestResponse response);
}
