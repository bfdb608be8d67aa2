using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telematics.GeoTab.Model;

namespace Telematics.GeoTab.Client2
{
    /// <summary>
    /// Written (the client is not in the repository): the two MyGeotab JSON-RPC calls CommunicationGeoTabV2 makes, each a
    /// POST of {"method", "params"} to https://&lt;server&gt;/apiv1. Authenticate sends the user name, password and database and
    /// keeps the credentials of the answer (with its session id); GetTachographDataFiles gets the TachographDataFile
    /// entities of the time range with them. An answer with an error is thrown with the service's message.
    /// </summary>
    public class GeoTabRestApi
    {
        private readonly string _userName;
        private readonly string _password;
        private readonly string _database;
        private readonly Uri _endpoint;
        private readonly IWebProxy _webProxy;
        private readonly int _timeout;
        private JToken _credentials;

        /// <param name="timeout">in milliseconds</param>
        public GeoTabRestApi(string userName, string password, string database, string server, IWebProxy webProxy, int timeout)
        {
            _userName = userName;
            _password = password;
            _database = database;
            _endpoint = new Uri("https://" + server + "/apiv1");
            _webProxy = webProxy;
            _timeout = timeout;
        }

        public async Task Authenticate(CancellationToken cancellationToken = default)
        {
            var result = await Call("Authenticate", new JObject { ["userName"] = _userName, ["password"] = _password, ["database"] = _database }, cancellationToken);
            _credentials = result["credentials"];
        }

        public async Task<List<TachographDataFile>> GetTachographDataFiles(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken = default)
        {
            var result = await Call("Get", new JObject
            {
                ["typeName"] = "TachographDataFile",
                ["search"] = new JObject { ["fromDate"] = fromDate, ["toDate"] = toDate },
                ["credentials"] = _credentials,
            }, cancellationToken);
            return result.ToObject<List<TachographDataFile>>();
        }

        private async Task<JToken> Call(string method, JObject parameters, CancellationToken cancellationToken)
        {
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new JObject { ["method"] = method, ["params"] = parameters }));
            var request = (HttpWebRequest)WebRequest.Create(_endpoint);
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Proxy = _webProxy;
            request.Timeout = _timeout;
            // Sent synchronously on a pool thread: the request's timeout holds for synchronous calls only.
            using (cancellationToken.Register(request.Abort))
                return await Task.Run(() =>
                {
                    using (var stream = request.GetRequestStream())
                        stream.Write(body, 0, body.Length);
                    using (var response = request.GetResponse())
                    using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        var answer = JObject.Parse(reader.ReadToEnd());
                        if (answer["error"] != null)
                            throw new InvalidOperationException($"GeoTab {method}: {answer["error"]["message"]}");
                        return answer["result"];
                    }
                });
        }
    }
}
