/*
 * Adds JSON and octet-stream header values beside System.Net.Mime.MediaTypeNames, plus a helper
 * that checks a response is JSON and deserializes its body.
 */
using Newtonsoft.Json;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace System.Net.Mime
{
    public static class MediaTypeNamesExtra
    {
        public static class ApplicationExtra
        {
            public const string Json = "application/json";
            public static readonly MediaTypeWithQualityHeaderValue JsonMime =
                new MediaTypeWithQualityHeaderValue(Json);

            public static readonly MediaTypeWithQualityHeaderValue OctetMime =
                new MediaTypeWithQualityHeaderValue("application/octet-stream");        

            public static async Task<T> ParseJsonResponse<T>(HttpResponseMessage response)
            {
                return await ParseJsonResponse<T>(response, null);
            }

            public static async Task<T> ParseJsonResponse<T>(HttpResponseMessage response, JsonSerializerSettings settings)
            {
                // MediaType excludes parameters, so application/json with a charset still passes.
                // The comparison is exact and case-sensitive, and a response without a
                // Content-Type header fails here.
                var mediaType = response.Content.Headers.ContentType.MediaType;
                if (!Json.Equals(mediaType))
                {
                    throw new Telematics.TachoShare.UnexpectedResponseMediaTypeException(Json, mediaType);
                }

                using (Stream responseStream = await response.Content.ReadAsStreamAsync())
                // If responsestream was not closed, httpresponse connection will be blocked
                using (var streamReader = new StreamReader(responseStream))
                {
                    // The whole body is read into one string before deserializing. Null settings
                    // mean Json.NET defaults.
                    return JsonConvert.DeserializeObject<T>(streamReader.ReadToEnd(), settings);
                }
            }
        }
    }
}
