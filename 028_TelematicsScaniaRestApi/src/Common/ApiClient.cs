using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using RestSharp;

namespace Telematics.Common.Client
{
    /// <summary>
    /// Written (not in the repository): sends the calls of a generated REST client through one RestSharp client and
    /// reads the JSON answers.
    /// </summary>
    public class ApiClient
    {
        /// <summary>
        /// Without a base path (none set) the client has no address and every call fails.
        /// </summary>
        public ApiClient(string basePath)
        {
            RestClient = new RestClient();
            if (!string.IsNullOrEmpty(basePath))
                RestClient.BaseUrl = new Uri(basePath);
        }

        public RestClient RestClient { get; set; }

        public IRestResponse CallApi(string path, Method method, Dictionary<string, string> pathParams,
            Dictionary<string, string> queryParams, Dictionary<string, string> headerParams)
        {
            var request = new RestRequest(path, method);
            foreach (var param in pathParams)
                request.AddUrlSegment(param.Key, param.Value);
            foreach (var param in queryParams)
                if (param.Value != null)
                    request.AddQueryParameter(param.Key, param.Value);
            foreach (var param in headerParams)
                request.AddHeader(param.Key, param.Value);
            return RestClient.Execute(request);
        }

        /// <summary>
        /// The body as the type asked for: the raw bytes for byte[], else the JSON read into it.
        /// </summary>
        public object Deserialize(IRestResponse response, Type type)
        {
            if (type == typeof(byte[]))
                return response.RawBytes;
            return JsonConvert.DeserializeObject(response.Content, type);
        }

        public static string Base64Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// The ExceptionFactory of the generated clients: an ApiException for a status of 400 and above, or for a call
        /// that got no answer.
        /// </summary>
        public static Exception DefaultExceptionFactory(string methodName, IRestResponse response)
        {
            int status = (int)response.StatusCode;
            if (status >= 400)
                return new ApiException(status, $"Error calling {methodName}: {response.Content}");
            if (status == 0)
                return new ApiException(status, $"Error calling {methodName}: {response.ErrorMessage}");
            return null;
        }
    }
}
