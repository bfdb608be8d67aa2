/*
 * Adapts a Newtonsoft JsonSerializer to RestSharp's serializer and deserializer interfaces, so
 * RestSharp requests and responses go through Json.NET. Serialize writes an object to a JSON
 * string and Deserialize reads the response content into the requested type.
 */
using System.IO;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Deserializers;
using RestSharp.Serializers;

namespace TachoPlus.Telematics
{
    public class NewtonsoftJsonSerializer : ISerializer, IDeserializer
    {
        private JsonSerializer serializer;
        public NewtonsoftJsonSerializer(JsonSerializer serializer)
        {
            this.serializer = serializer;
        }

        /// <summary>
        /// Always reports "application/json"; assignments are ignored.
        /// </summary>
        public string ContentType { get { return "application/json"; } set { } }

        public string DateFormat { get; set; }

        public string Namespace { get; set; }

        public string RootElement { get; set; }

        public string Serialize(object obj)
        {
            using (var stringWriter = new StringWriter())
            {
                using (var jsonTextWriter = new JsonTextWriter(stringWriter))
                {
                    serializer.Serialize(jsonTextWriter, obj);

                    return stringWriter.ToString();
                }
            }
        }

        public T Deserialize<T>(IRestResponse response)
        {
            using (var stringReader = new StringReader(response.Content))
            {
                using (var jsonTextReader = new JsonTextReader(stringReader))
                {
                    return serializer.Deserialize<T>(jsonTextReader);
                }
            }
        }

        /// <summary>
        /// Creates a new instance on every access, configured to leave null-valued members out of
        /// serialized JSON.
        /// </summary>
        public static NewtonsoftJsonSerializer Default => new NewtonsoftJsonSerializer(new JsonSerializer()
        {
            NullValueHandling = NullValueHandling.Ignore,
        });
    }
}
