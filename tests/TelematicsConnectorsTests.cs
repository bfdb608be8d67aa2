/*
 * Runs each telematics connector against an HttpListener on a free loopback port, which answers
 * through whatever handler the test has put in the service field. Tests lay files with Serve under
 * a per-instance temp folder, grouped by kind and owner. Owners, Files and AllFiles list these
 * files in ordinal order, and that order supplies the numbers the handlers use as ids, indexes and
 * cursors. Listen records each request in requests, hands it to the current handler and turns any
 * exception into a 500. Connectors save into target, and AssertSaved compares the saved names and
 * bytes with the served files; clients that need https reach the listener through TlsFront.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TachoPlus.Telematics;
using TachoPlus.Telematics.Settings;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// Each telematics connector in the build downloads from a local stand-in of its service (an HttpListener on
    /// 127.0.0.1, its address given through the connector's settings). The stand-in serves the files a test lays
    /// under its folder: drivers\&lt;card&gt;\&lt;file&gt; and vehicles\&lt;vin&gt;\&lt;file&gt;, each with its write time as the
    /// time of the data; it lists, filters and sends them as the requests ask. FleetBoard's SOAP client speaks https only: its
    /// stand-in is reached through a local TLS front.
    /// </summary>
    public class TelematicsConnectorsTests : IDisposable
    {
        /// <summary>
        /// Serves every request; started in the constructor, closed in Dispose.
        /// </summary>
        private readonly HttpListener listener = new HttpListener();
        private readonly string baseUrl;
        /// <summary>
        /// Root of the files Serve lays out. The GUID keeps it apart per test instance, since xUnit
        /// creates a new instance for each test.
        /// </summary>
        private readonly string served = Path.Combine(Path.GetTempPath(), "tele-served-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The folder the connectors save into. The constructor creates it and Dispose deletes it
        /// together with served.
        /// </summary>
        private readonly DirectoryInfo target = new DirectoryInfo(Path.Combine(Path.GetTempPath(), "tele-target-" + Guid.NewGuid().ToString("N")));
        /// <summary>
        /// Each request as "METHOD /path?query", added under a lock by Listen before the handler
        /// runs, so refused calls are listed too. Assert.Contains on this list, or on its unescaped
        /// projection, needs one exact entry, not a substring.
        /// </summary>
        private readonly List<string> requests = new List<string>();
        /// <summary>
        /// The handler for incoming requests. Listen reads it anew for each request, so a test must
        /// set it before calling a connector.
        /// </summary>
        private Action<HttpListenerRequest, HttpListenerResponse> service;

        public TelematicsConnectorsTests()
        {
            // A TcpListener on port 0 gets a free port from the system; its number is kept and the
            // port released for the HttpListener prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            baseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            // Listen runs on the thread pool for the life of the instance and returns once Close
            // makes GetContextAsync throw.
            Task.Run(Listen);
            target.Create();
        }

        public void Dispose()
        {
            // Only tests that need https create the TLS front; its Dispose removes the certificate
            // callback it added.
            tls?.Dispose();
            listener.Close();
            // Both temp trees are deleted recursively; served does not exist when a test laid no
            // files.
            foreach (var dir in new[] { served, target.FullName })
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
        }

        // ---------------------------------------------------------------- Actia

        [Fact]
        public async Task ActiaSavesEveryListedFileUnderItsServedName()
        {
            Serve("drivers/CARD1/C_20240302_0800_Miller_CARD1.DDD", new DateTime(2024, 3, 2, 8, 0, 0, DateTimeKind.Utc));
            Serve("vehicles/VIN1/M_20240303_0900_B-XY12_VIN1.DDD", new DateTime(2024, 3, 3, 9, 0, 0, DateTimeKind.Utc));
            // Dated 20 February, before the requested 1 March start, so the listing leaves it out
            // and it must not be saved.
            Serve("vehicles/VIN1/M_20240220_0900_B-XY12_VIN1.DDD", new DateTime(2024, 2, 20, 9, 0, 0, DateTimeKind.Utc));
            service = Actia;
            // AuthUrl points at the handler's /token endpoint; the API calls go under BaseUrl.
            var settings = new SettingActia { ClientId = "cid", ClientSecret = "sec", BaseUrl = baseUrl.TrimEnd('/'), AuthUrl = baseUrl + "token" };

            // GetData returns the end of the period it fetched, here the requested end.
            var end = await new CommunicationActia(settings, null).GetData(target.FullName,
                new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc));

            Assert.Equal(new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc), end);
            AssertSaved("C_20240302_0800_Miller_CARD1.DDD", "M_20240303_0900_B-XY12_VIN1.DDD");
            // The date in the name is the file's time.
            Assert.Equal(new DateTime(2024, 3, 2, 8, 0, 0), File.GetLastWriteTime(Path.Combine(target.FullName, "C_20240302_0800_Miller_CARD1.DDD")));
        }

        [Fact]
        public async Task ActiaRefusedClientEndsInTheTokenError()
        {
            Serve("drivers/CARD1/C_20240302_0800_Miller_CARD1.DDD", DateTime.UtcNow);
            service = Actia;
            var settings = new SettingActia { ClientId = "cid", ClientSecret = "wrong", BaseUrl = baseUrl.TrimEnd('/'), AuthUrl = baseUrl + "token" };

            // A refused token request makes GetData throw a plain Exception whose message starts
            // with the status text, before any file is saved.
            var ex = await Assert.ThrowsAsync<Exception>(() => new CommunicationActia(settings, null).GetData(target.FullName, DateTime.UtcNow.AddDays(-1), DateTime.UtcNow));

            Assert.StartsWith("Unauthorized, ", ex.Message);
            Assert.Empty(target.GetFiles());
        }

        /// <summary>
        /// A token request is a form POST with the client-credentials grant; a wrong id or secret
        /// gets 401 with invalid_client. Every other call needs the bearer token from a successful
        /// answer.
        /// </summary>
        private void Actia(HttpListenerRequest req, HttpListenerResponse res)
        {
            var path = req.Url.AbsolutePath;
            if (req.HttpMethod == "POST" && path == "/token")
            {
                var form = Form(req);
                if (form["grant_type"] != "client_credentials" || form["client_id"] != "cid" || form["client_secret"] != "sec")
                    Json(res, 401, new { error = "invalid_client", error_description = "Invalid client credentials" });
                else
                    Json(res, 200, new { access_token = "actia-token", expires_in = 300 });
                return;
            }
            if (req.Headers["Authorization"] != "Bearer actia-token")
            {
                Json(res, 401, new { error = "invalid_token" });
                return;
            }
            // segments[0] is empty because the path starts with '/'. For
            // /integration/v1/ddd/dddNames/startPeriod/S/endPeriod/E the start is at index 6 and
            // the end at index 8.
            var segments = path.Split('/');
            if (path == "/integration/v1/assets/drivers/ofCustomer")
                Json(res, 200, Owners("drivers").Select(card => new { CardId = card }));
            else if (path == "/integration/v1/assets/vehicles/ofCustomer")
                Json(res, 200, Owners("vehicles").Select(vin => new { vin }));
            else if (path.StartsWith("/integration/v1/ddd/dddNames/startPeriod/"))
            {
                // .../startPeriod/{unix}/endPeriod/{unix}?cardId= or ?vin=
                var from = DateTimeOffset.FromUnixTimeSeconds(long.Parse(segments[6])).UtcDateTime;
                var to = DateTimeOffset.FromUnixTimeSeconds(long.Parse(segments[8])).UtcDateTime;
                // A listing covers one card or one VIN, whichever query parameter is present. With
                // neither, Files gets a null owner and returns nothing.
                var files = req.QueryString["cardId"] != null ? Files("drivers", req.QueryString["cardId"]) : Files("vehicles", req.QueryString["vin"]);
                // Both period ends are inclusive against the UTC write time. Only names go back; a
                // file is then fetched by name from dddFile, where Find unescapes the name and
                // Send answers 404 for an unknown one.
                Json(res, 200, files.Where(f => f.LastWriteTimeUtc >= from && f.LastWriteTimeUtc <= to).Select(f => f.Name));
            }
            else if (path.StartsWith("/integration/v1/ddd/dddFile/name/") && req.QueryString["extension"] == "DDD")
                Send(res, Find(segments.Last()));
            else
                res.StatusCode = 404;
        }

        // ---------------------------------------------------------------- FleetGo

        [Fact]
        public async Task FleetGoSavesTheFilesOfTheRequestedPeriod()
        {
            Serve("drivers/CARD1/C_20240305_1000_Miller_CARD1.DDD", new DateTime(2024, 3, 5, 10, 0, 0, DateTimeKind.Utc));
            Serve("vehicles/VIN1/M_20240306_1100_B-XY12_VIN1.DDD", new DateTime(2024, 3, 6, 11, 0, 0, DateTimeKind.Utc));
            // 12 March lies after the requested 10 March end, so this file must stay unsaved.
            Serve("vehicles/VIN1/M_20240312_1100_B-XY12_VIN1.DDD", new DateTime(2024, 3, 12, 11, 0, 0, DateTimeKind.Utc));
            service = FleetGo;
            var settings = new SettingFleetGo { ClientId = "cid", ClientSecret = "sec", Username = "user", Password = "pw", BaseUrl = baseUrl + "api/" };

            await new CommunicationFleetGo(settings, null).GetData(target,
                new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc));

            AssertSaved("C_20240305_1000_Miller_CARD1.DDD", "M_20240306_1100_B-XY12_VIN1.DDD");
            // The period goes into the query as unzoned ISO times; the handler parses them with
            // the invariant culture.
            Assert.Contains("GET /api/TachoFile/GetList?from=2024-03-01T00:00:00&to=2024-03-10T00:00:00", requests.Select(Uri.UnescapeDataString));
        }

        [Fact]
        public async Task FleetGoAsksForThePeriodWithColonsUnderACultureWithAnotherTimeSeparator()
        {
            Serve("drivers/CARD1/C_20240305_1000_Miller_CARD1.DDD", new DateTime(2024, 3, 5, 10, 0, 0, DateTimeKind.Utc));
            service = FleetGo;
            var settings = new SettingFleetGo { ClientId = "cid", ClientSecret = "sec", Username = "user", Password = "pw", BaseUrl = baseUrl + "api/" };
            // The culture is restored in finally, so a failed call cannot leave fi-FI set for the
            // tests that follow.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("fi-FI"); // time separator "."
            try
            {
                await new CommunicationFleetGo(settings, null).GetData(target,
                    new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            // Same request text as under the default culture: the period is written with ':'
            // whatever the current culture.
            Assert.Contains("GET /api/TachoFile/GetList?from=2024-03-01T00:00:00&to=2024-03-10T00:00:00", requests.Select(Uri.UnescapeDataString));
            AssertSaved("C_20240305_1000_Miller_CARD1.DDD");
        }

        [Fact]
        public async Task FleetGoRefusedLoginFetchesNothing()
        {
            Serve("drivers/CARD1/C_20240305_1000_Miller_CARD1.DDD", DateTime.UtcNow);
            service = FleetGo;
            var settings = new SettingFleetGo { ClientId = "cid", ClientSecret = "sec", Username = "user", Password = "bad", BaseUrl = baseUrl + "api/" };

            // No token: the login failure is logged, no API call is sent and no end is returned.
            Assert.Null(await new CommunicationFleetGo(settings, null).GetData(target, DateTime.UtcNow.AddDays(-1), DateTime.UtcNow));

            // The handler never saw a TachoFile call.
            Assert.DoesNotContain(requests, r => r.Contains("TachoFile"));
            Assert.Empty(target.GetFiles());
        }

        [Fact]
        public async Task FleetGoKeepsThePeriodOpenWhenAFileFailed()
        {
            Serve("drivers/CARD1/C_20240305_1000_Miller_CARD1.DDD", new DateTime(2024, 3, 5, 10, 0, 0, DateTimeKind.Utc));
            Serve("vehicles/VIN1/M_20240306_1100_B-XY12_VIN1.DDD", new DateTime(2024, 3, 6, 11, 0, 0, DateTimeKind.Utc));
            // The second file's download fails on the server's side.
            service = (req, res) => { if (req.Url.AbsolutePath == "/api/TachoFile/GetFile/2") res.StatusCode = 500; else FleetGo(req, res); };
            var settings = new SettingFleetGo { ClientId = "cid", ClientSecret = "sec", Username = "user", Password = "pw", BaseUrl = baseUrl + "api/" };

            // One failed file makes GetData return null instead of the period's end, although the
            // other file was fetched.
            Assert.Null(await new CommunicationFleetGo(settings, null).GetData(target,
                new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc)));
        }

        /// <summary>
        /// Login is a JSON body with client and user credentials; a mismatch gets 400 with
        /// invalid_grant. Every later call needs the bearer token from a successful login.
        /// </summary>
        private void FleetGo(HttpListenerRequest req, HttpListenerResponse res)
        {
            var path = req.Url.AbsolutePath;
            if (req.HttpMethod == "POST" && path == "/api/Session/Login")
            {
                var login = JObject.Parse(new StreamReader(req.InputStream).ReadToEnd());
                if ((string)login["client_id"] != "cid" || (string)login["client_secret"] != "sec" || (string)login["username"] != "user" || (string)login["password"] != "pw")
                    Json(res, 400, new { error = "invalid_grant", error_description = "The user name or password is incorrect." });
                else
                    Json(res, 200, new { access_token = "fleetgo-token", expires_in = 3600 });
                return;
            }
            if (req.Headers["Authorization"] != "Bearer fleetgo-token")
            {
                Json(res, 401, new { Error = "invalid_token", ErrorDescription = "no token" });
                return;
            }
            // A file's id is its place in AllFiles, counted from 1, so GetList and GetFile agree
            // as long as no file is laid between the two calls.
            var all = AllFiles();
            if (path == "/api/TachoFile/GetList")
            {
                // Parsed with the invariant culture, so the fi-FI test checks how the client
                // writes the period, not how the handler reads it.
                var from = DateTime.Parse(req.QueryString["from"], CultureInfo.InvariantCulture);
                var to = DateTime.Parse(req.QueryString["to"], CultureInfo.InvariantCulture);
                // Ids are assigned before filtering, so they stay the index GetFile/{id} uses.
                // Both ends of the period are inclusive against the UTC write time.
                Json(res, 200, all.Select((f, i) => new { Id = i + 1, Filename = f.Name, f.LastWriteTimeUtc })
                    .Where(f => f.LastWriteTimeUtc >= from && f.LastWriteTimeUtc <= to).Select(f => new { f.Id, f.Filename }));
            }
            else if (path.StartsWith("/api/TachoFile/GetFile/"))
                Send(res, all[int.Parse(path.Split('/').Last()) - 1]);
            else
                res.StatusCode = 404;
        }

        // ---------------------------------------------------------------- Hiepler

        [Fact]
        public async Task HieplerReturnsEachServedFileWithItsTimeAndType()
        {
            var time = new DateTime(2024, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            Serve("drivers/CARD1/C_20240304_0506_Miller_CARD1.DDD", time);
            service = Hiepler;
            // DddFilesServiceAddress is the full endpoint; the handler reads the credentials from
            // its query.
            var settings = new SettingHiepler { Username = "user", Password = "pw", DddFilesServiceAddress = baseUrl + "DddFiles" };

            var files = await new CommunicationHiepler(settings, null).GetDddFilesAsync();

            var file = Assert.Single(files);
            // FileData is the decoded base64 content, the served file byte for byte.
            Assert.Equal(File.ReadAllBytes(AllFiles()[0].FullName), file.FileData);
            // documentTime travels as Unix milliseconds and comes back as the same time.
            Assert.Equal(time, file.DocumentTime);
            Assert.Equal("DDD", file.FileType);
            // An exact entry: with no last download time set, the query carries user name,
            // password and an empty qualiId, and nothing else.
            Assert.Contains("GET /DddFiles?userName=user&password=pw&qualiId=", requests);
        }

        [Fact]
        public async Task HieplerAsksBackAtLeastToTheLastDownload()
        {
            Serve("drivers/CARD1/C_20240304_0506_Miller_CARD1.DDD", DateTime.UtcNow);
            service = Hiepler;
            // Set 50 hours back; the exact day count in the request comes from this.
            var settings = new SettingHiepler { Username = "user", Password = "pw", DddFilesServiceAddress = baseUrl + "DddFiles", LastDownloadedDatetimeDddFiles = DateTime.Now.AddHours(-50) };

            await new CommunicationHiepler(settings, null).GetDddFilesAsync();

            // The filter goes back a whole number of days: the 50 hours since the last download need 3.
            var request = Uri.UnescapeDataString(Assert.Single(requests));
            // Here request is a string, so Contains checks for a substring.
            Assert.Contains("&upToDays>DATEADD(day,-3,Getdate())", request);
        }

        [Fact]
        public async Task HieplerRefusedLoginEndsInTheHttpError()
        {
            Serve("drivers/CARD1/C_20240304_0506_Miller_CARD1.DDD", DateTime.UtcNow);
            service = Hiepler;
            var settings = new SettingHiepler { Username = "user", Password = "bad", DddFilesServiceAddress = baseUrl + "DddFiles" };

            // The bare 401 reaches the caller as HttpRequestException, not as a connector-specific
            // exception.
            await Assert.ThrowsAsync<System.Net.Http.HttpRequestException>(() => new CommunicationHiepler(settings, null).GetDddFilesAsync());
        }

        [Fact]
        public async Task HieplerSendsAPasswordWithAmpersandAndPlusAsItIs()
        {
            Serve("drivers/CARD1/C_20240304_0506_Miller_CARD1.DDD", DateTime.UtcNow);
            service = Hiepler;
            // hieplerPassword is instance state the handler reads; each test gets a new instance,
            // so the change stays within this one.
            hieplerPassword = "p&w+1";
            var settings = new SettingHiepler { Username = "user", Password = "p&w+1", DddFilesServiceAddress = baseUrl + "DddFiles" };

            // One file back means the handler's QueryString decoding gave exactly "p&w+1". An
            // unescaped '&' would cut the password, and an unescaped '+' would decode as a space.
            Assert.Single(await new CommunicationHiepler(settings, null).GetDddFilesAsync());
        }

        /// <summary>
        /// The password the handler accepts, changed only by the ampersand test.
        /// </summary>
        private string hieplerPassword = "pw";

        /// <summary>
        /// Credentials come from the query. A wrong pair gets a bare 401 with no body, and any
        /// other path gets 404.
        /// </summary>
        private void Hiepler(HttpListenerRequest req, HttpListenerResponse res)
        {
            if (req.Url.AbsolutePath != "/DddFiles")
                res.StatusCode = 404;
            else if (req.QueryString["userName"] != "user" || req.QueryString["password"] != hieplerPassword)
                res.StatusCode = 401;
            else
                Json(res, 200, AllFiles().Select((f, i) => new
                {
                    documentTime = new DateTimeOffset(f.LastWriteTimeUtc).ToUnixTimeMilliseconds(),
                    fileType = f.Extension.TrimStart('.').ToUpperInvariant(),
                    qualiId = 0,
                    scannerId = i + 1,
                    tsInsert = new DateTimeOffset(f.CreationTimeUtc).ToUnixTimeMilliseconds(),
                    fileData = Convert.ToBase64String(File.ReadAllBytes(f.FullName)),
                }));
        }

        // ---------------------------------------------------------------- LOSTnFOUND

        [Fact]
        public async Task LostAndFoundSavesTheFilesAfterTheStoredIndexAndAdvancesIt()
        {
            Serve("drivers/CARD1/C_20240301_0800_Miller_CARD1.DDD", DateTime.UtcNow);
            Serve("drivers/CARD2/C_20240302_0800_Smith_CARD2.DDD", DateTime.UtcNow);
            Serve("vehicles/VIN1/M_20240303_0900_B-XY12_VIN1.DDD", DateTime.UtcNow);
            service = LostAndFound;
            // LastDownloadedIx = 1 marks file 1 as already fetched, so the listing asks for what
            // comes after it.
            var settings = new SettingLordeLor { Username = "user", Password = "pw", LastDownloadedIx = 1, BaseUrl = baseUrl };

            await new CommunicationLostAndFound(settings, null).GetData(target);

            AssertSaved("C_20240302_0800_Smith_CARD2.DDD", "M_20240303_0900_B-XY12_VIN1.DDD");
            // The stored index moves to that of the last saved file, 3.
            Assert.Equal(3, settings.LastDownloadedIx);
            // An exact entry: the list call carries the stored index in /rest/ddd/{index}/-1.
            Assert.Contains("GET /rest/ddd/1/-1", requests);
        }

        [Fact]
        public async Task LostAndFoundFailedDownloadLeavesTheStoredIndexBeforeThatFile()
        {
            Serve("drivers/CARD1/C_20240301_0800_Miller_CARD1.DDD", DateTime.UtcNow);
            Serve("drivers/CARD2/C_20240302_0800_Smith_CARD2.DDD", DateTime.UtcNow);
            Serve("vehicles/VIN1/M_20240303_0900_B-XY12_VIN1.DDD", DateTime.UtcNow);
            // The second file's download fails; the service is otherwise fine.
            service = (req, res) =>
            {
                if (req.Url.AbsolutePath.Contains("C_20240302_0800_Smith_CARD2.DDD"))
                    res.StatusCode = 503;
                else
                    LostAndFound(req, res);
            };
            // LastDownloadedIx is left at its default, so the listing starts from the beginning.
            var settings = new SettingLordeLor { Username = "user", Password = "pw", BaseUrl = baseUrl };

            await new CommunicationLostAndFound(settings, null).GetData(target);

            // The next run resumes after the first file, so the failed one is asked for again.
            Assert.Equal(1, settings.LastDownloadedIx);
            // The file before the failed one is saved; the index stays at it, not at the third
            // file.
            Assert.True(File.Exists(Path.Combine(target.FullName, "C_20240301_0800_Miller_CARD1.DDD")));
        }

        [Fact]
        public async Task LostAndFoundRefusedLoginEndsInItsLoginError()
        {
            service = LostAndFound;
            var settings = new SettingLordeLor { Name = "lnf", Username = "user", Password = "bad", BaseUrl = baseUrl };

            // A refused login throws ArgumentException whose message names the source by its Name
            // setting and the user.
            var ex = await Assert.ThrowsAsync<ArgumentException>(() => new CommunicationLostAndFound(settings, null).GetData(target));

            Assert.Equal("Source lnf: Login failed to LOSTnFOUND Server with username 'user'. Error: Unauthorized", ex.Message);
        }

        /// <summary>
        /// Login answers with a JSESSIONID cookie and no body; a wrong pair gets 401. Every later
        /// call is refused with 401 unless that cookie comes back. Files are fetched by name from
        /// /rest/ddd/download/{name}/binary.
        /// </summary>
        private void LostAndFound(HttpListenerRequest req, HttpListenerResponse res)
        {
            var path = req.Url.AbsolutePath;
            if (req.HttpMethod == "POST" && path == "/rest/track/login")
            {
                var login = JObject.Parse(new StreamReader(req.InputStream).ReadToEnd());
                if ((string)login["username"] != "user" || (string)login["password"] != "pw")
                    res.StatusCode = 401;
                else
                    res.AddHeader("Set-Cookie", "JSESSIONID=lnf-session; Path=/");
                return;
            }
            if (req.Cookies["JSESSIONID"]?.Value != "lnf-session")
            {
                res.StatusCode = 401;
                return;
            }
            // The index of a file is its place in the list (from 1).
            var all = AllFiles();
            var segments = path.Split('/');
            // Both the bare /rest/ddd and /rest/ddd/{index}/-1 list files; the second splits into
            // five segments, with the index at segments[3].
            if (path == "/rest/ddd" || (segments.Length == 5 && segments[1] == "rest" && segments[2] == "ddd" && segments[4] == "-1"))
            {
                // The bare path counts as index 0, so every file is listed.
                long after = path == "/rest/ddd" ? 0 : long.Parse(segments[3]);
                var list = all.Select((f, i) => new { Idx = (long)i + 1, File = f.Name }).Where(f => f.Idx > after).ToList();
                // Nothing after the index is answered with 417, not with an empty array.
                if (list.Count == 0)
                    res.StatusCode = 417;
                else
                    Json(res, 200, list);
            }
            else if (segments.Length == 6 && path.StartsWith("/rest/ddd/download/") && segments[5] == "binary")
                Send(res, Find(segments[4]));
            else
                res.StatusCode = 404;
        }

        // ---------------------------------------------------------------- Ubinam

        [Fact]
        public void UbinamSavesEveryPageAfterTheGivenIndexAndReturnsTheLastIndex()
        {
            Serve("drivers/CARD1/C_20240301_0800_Miller_CARD1.DDD", new DateTime(2024, 3, 1, 8, 0, 0));
            Serve("drivers/CARD2/C_20240302_0800_Smith_CARD2.DDD", new DateTime(2024, 3, 2, 8, 0, 0));
            Serve("vehicles/VIN1/M_20240303_0900_B-XY12_VIN1.DDD", new DateTime(2024, 3, 3, 9, 0, 0));
            Serve("vehicles/VIN2/M_20240304_0900_B-AB34_VIN2.DDD", new DateTime(2024, 3, 4, 9, 0, 0));
            service = Ubinam;
            // The handler's paths begin with /rest/v3/za/, so BaseUrl ends in rest/v3/.
            var settings = new SettingUbinam { Username = "user", Password = "pw", BaseUrl = baseUrl + "rest/v3/" };

            // From index 1 the handler sends files 2 and 3 with LastIdx 3, then file 4 with
            // LastIdx 4. Each next request carries the LastIdx from the previous answer.
            var last = new CommunicationUbinam(settings, null).DownloadData(target, 1, out int total);

            // The returned index is the final LastIdx, 4; total counts the three saved files.
            Assert.Equal(4, last);
            Assert.Equal(3, total);
            AssertSaved("C_20240302_0800_Smith_CARD2.DDD", "M_20240303_0900_B-XY12_VIN1.DDD", "M_20240304_0900_B-AB34_VIN2.DDD");
            Assert.Contains("GET /rest/v3/za/ddd/file/1", requests);
            Assert.Contains("GET /rest/v3/za/ddd/file/3", requests);
        }

        [Fact]
        public void UbinamRefusedLoginReturnsNoIndex()
        {
            Serve("drivers/CARD1/C_20240301_0800_Miller_CARD1.DDD", DateTime.Now);
            service = Ubinam;
            var settings = new SettingUbinam { Username = "user", Password = "bad", BaseUrl = baseUrl + "rest/v3/" };

            // A refused login returns null and total 0 without throwing.
            Assert.Null(new CommunicationUbinam(settings, null).DownloadData(target, 1, out int total));
            Assert.Equal(0, total);
            Assert.Empty(target.GetFiles());
        }

        /// <summary>
        /// Login returns a ZASESSION cookie and the file pages need it back. Any other path, or a
        /// page request without the cookie, gets 401 or 404.
        /// </summary>
        private void Ubinam(HttpListenerRequest req, HttpListenerResponse res)
        {
            var path = req.Url.AbsolutePath;
            if (req.HttpMethod == "POST" && path == "/rest/v3/za/login")
            {
                var login = JObject.Parse(new StreamReader(req.InputStream).ReadToEnd());
                if ((string)login["login"] != "user" || (string)login["password"] != "pw")
                    res.StatusCode = 401;
                else
                    res.AddHeader("Set-Cookie", "ZASESSION=ubinam-session; Path=/");
                return;
            }
            if (req.Cookies["ZASESSION"]?.Value != "ubinam-session")
                res.StatusCode = 401;
            else if (path.StartsWith("/rest/v3/za/ddd/file/"))
            {
                // Pages of two files after the given index (the index of a file is its place in the list, from 1).
                var rest = path.Substring("/rest/v3/za/ddd/file/".Length);
                // An empty suffix means index 0, the start of the list.
                long after = rest.Length == 0 ? 0 : long.Parse(rest);
                var page = AllFiles().Select((f, i) => new { Idx = (long)i + 1, f }).Where(x => x.Idx > after).Take(2).ToList();
                // FileDate is the local write time in dd-MM-yyyy HH:mm:ss. When nothing follows
                // the requested index, LastIdx stays at that index and Files is empty.
                Json(res, 200, new
                {
                    Files = page.Select(x => new { FileName = x.f.Name, FileDate = x.f.LastWriteTime.ToString("dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture), FileData = Convert.ToBase64String(File.ReadAllBytes(x.f.FullName)) }),
                    LastIdx = page.Count > 0 ? page.Last().Idx : after,
                });
            }
            else
                res.StatusCode = 404;
        }

        // ---------------------------------------------------------------- Scania

        [Fact]
        public void ScaniaSavesTheListedFilesOfEachDriverAndVehicleUnderTheirLeafNames()
        {
            Serve("drivers/CARD1/C_20240305_1000_Miller_CARD1.DDD", new DateTime(2024, 3, 5, 10, 0, 0));
            // Dated 20 February, before the 1 March start, so it is left out.
            Serve("drivers/CARD1/C_20240220_1000_Miller_CARD1.DDD", new DateTime(2024, 2, 20, 10, 0, 0));
            Serve("vehicles/VIN1/M_20240306_1100_B-XY12_VIN1.DDD", new DateTime(2024, 3, 6, 11, 0, 0));
            service = Scania;
            // No trailing slash: the handler splits /scania/drivers, /scania/vehicles and the file
            // paths at '/' and counts the segments.
            var settings = new SettingScania { Username = "user", Password = "pw", BaseUrl = baseUrl + "scania" };

            // GetData returns true when it went through.
            Assert.True(new CommunicationScania(settings, null).GetData(target, new DateTime(2024, 3, 1), new DateTime(2024, 3, 10)));

            // The listing names each file as kind/owner/name; only the leaf name is saved.
            AssertSaved("C_20240305_1000_Miller_CARD1.DDD", "M_20240306_1100_B-XY12_VIN1.DDD");
            // The saved file gets the fileUploadTime the listing gave, the local time it was
            // served with.
            Assert.Equal(new DateTime(2024, 3, 6, 11, 0, 0), File.GetLastWriteTime(Path.Combine(target.FullName, "M_20240306_1100_B-XY12_VIN1.DDD")));
            // An exact entry for the card's listing: dates go unzoned and invariant, and the card
            // number is the last path segment.
            Assert.Contains("GET /scania/driverFiles/CARD1?dateFrom=2024-03-01T00:00:00&dateTo=2024-03-10T00:00:00", requests.Select(Uri.UnescapeDataString));
        }

        [Fact]
        public void ScaniaRefusedLoginEndsInTheApiError()
        {
            Serve("drivers/CARD1/C_20240305_1000_Miller_CARD1.DDD", DateTime.Now);
            service = Scania;
            var settings = new SettingScania { Username = "user", Password = "bad", BaseUrl = baseUrl + "scania" };

            // The 401 comes back as ApiException with ErrorCode 401, before any file is saved.
            var ex = Assert.Throws<global::Telematics.Common.Client.ApiException>(() => new CommunicationScania(settings, null).GetData(target, DateTime.Now.AddDays(-1), DateTime.Now));

            Assert.Equal(401, ex.ErrorCode);
            Assert.Empty(target.GetFiles());
        }

        /// <summary>
        /// Every call, file downloads included, needs Basic authorization for user:pw. Lists of
        /// drivers and vehicles come from the owner folders, with a made-up first name for each
        /// card.
        /// </summary>
        private void Scania(HttpListenerRequest req, HttpListenerResponse res)
        {
            var segments = req.Url.AbsolutePath.Split('/');
            var all = AllFiles();
            if (req.Headers["Authorization"] != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("user:pw")))
                res.StatusCode = 401;
            else if (segments.Length == 3 && segments[2] == "drivers")
                Json(res, 200, Owners("drivers").Select(card => new { driverCardNumber = card, firstName = "F" + card }));
            else if (segments.Length == 3 && segments[2] == "vehicles")
                Json(res, 200, Owners("vehicles").Select(vin => new { VIN = vin }));
            else if (segments.Length == 4 && (segments[2] == "driverFiles" || segments[2] == "vehicleFiles"))
            {
                // The file's name as the service gives it, with its folder; its id is its place in the list (from 1).
                var from = DateTime.Parse(req.QueryString["dateFrom"], CultureInfo.InvariantCulture);
                var to = DateTime.Parse(req.QueryString["dateTo"], CultureInfo.InvariantCulture);
                // Maps the path word to the served folder; segments[3] is the card number or the
                // VIN.
                var kind = segments[2] == "driverFiles" ? "drivers" : "vehicles";
                // Compared with the local write time, both ends inclusive. fileUri points at
                // /scania/file/{n}, where n is the file's place in AllFiles from 1, and the last
                // branch sends that file.
                Json(res, 200, Files(kind, segments[3]).Where(f => f.LastWriteTime >= from && f.LastWriteTime <= to).Select(f => new
                {
                    fileUri = baseUrl + "scania/file/" + (all.FindIndex(a => a.FullName == f.FullName) + 1),
                    fileName = kind + "/" + segments[3] + "/" + f.Name,
                    fileUploadTime = f.LastWriteTime,
                }));
            }
            else if (segments.Length == 4 && segments[2] == "file")
                Send(res, all[int.Parse(segments[3]) - 1]);
            else
                res.StatusCode = 404;
        }

        // ---------------------------------------------------------------- Volvo

        [Fact]
        public void VolvoSavesTheReceivedFilesPageByPageAndReturnsTheLastReceivedTime()
        {
            // Received times within the service's 13 days; the first file before the requested start.
            var day = DateTime.UtcNow.Date.AddDays(-3);
            Serve("vehicles/VIN1/M_old_VIN1.DDD", day.AddHours(6));
            Serve("vehicles/VIN1/M_a_VIN1.DDD", day.AddHours(8));
            Serve("drivers/CARD1/C_b_CARD1.DDD", day.AddHours(9));
            Serve("vehicles/VIN2/M_c_VIN2.DDD", day.AddHours(10));
            service = Volvo;
            // ContentFilter and FileNameType go into the query as they are; the exact request
            // below shows their form.
            var settings = new SettingVolvo { Username = "user", Password = "pw", BaseUrl = baseUrl + "volvo", ContentFilter = new List<string> { "VEHICLE", "DRIVER" }, FileNameType = "LONG" };

            // The start is 07:00 UTC of that day, given in local time, so the 06:00 file is before
            // it. No stop time is passed.
            var last = new CommunicationVolvo(settings, null).GetData(target, day.AddHours(7).ToLocalTime(), null);

            AssertSaved("M_a_VIN1.DDD", "C_b_CARD1.DDD", "M_c_VIN2.DDD");
            // The return value is the received time of the last saved file, in local time.
            Assert.Equal(day.AddHours(10).ToLocalTime(), last);
            // Pages of two; the second starts one second after the last file of the first.
            var start = day.AddHours(9).AddSeconds(1).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "Z";
            // An exact entry for the second page: starttime in UTC with Z, both filters joined by
            // commas, long names, and content included.
            Assert.Contains("GET /volvo/tachofiles?starttime=" + start + "&contentFilter=VEHICLE,DRIVER&fileNameType=LONG&includeFileContent=true",
                requests.Select(Uri.UnescapeDataString));
        }

        [Fact]
        public void VolvoRefusedLoginEndsInTheApiError()
        {
            Serve("vehicles/VIN1/M_a_VIN1.DDD", DateTime.UtcNow.AddHours(-2));
            service = Volvo;
            var settings = new SettingVolvo { Username = "user", Password = "bad", BaseUrl = baseUrl + "volvo" };

            // The Basic-auth refusal throws ApiException with 401, and nothing is saved.
            var ex = Assert.Throws<global::Telematics.Common.Client.ApiException>(() => new CommunicationVolvo(settings, null).GetData(target, DateTime.Now.AddDays(-1), null));

            Assert.Equal(401, ex.ErrorCode);
            Assert.Empty(target.GetFiles());
        }

        /// <summary>
        /// Basic authorization is checked before the path; only /volvo/tachofiles answers.
        /// </summary>
        private void Volvo(HttpListenerRequest req, HttpListenerResponse res)
        {
            if (req.Headers["Authorization"] != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("user:pw")))
                res.StatusCode = 401;
            else if (req.Url.AbsolutePath == "/volvo/tachofiles")
            {
                // The files received from starttime on (up to stoptime), oldest first, in pages of two.
                var start = DateTime.Parse(req.QueryString["starttime"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                // Without stoptime the range is open at the end.
                var stop = req.QueryString["stoptime"] == null ? DateTime.MaxValue : DateTime.Parse(req.QueryString["stoptime"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                // Vehicle files carry their VIN. Driver files get a null vin, which later sorts
                // them into driverCardFiles. All are merged and ordered by received time.
                var files = Owners("vehicles").SelectMany(v => Files("vehicles", v).Select(f => new { f, vin = v }))
                    .Concat(Owners("drivers").SelectMany(d => Files("drivers", d).Select(f => new { f, vin = (string)null })))
                    .Where(x => x.f.LastWriteTimeUtc >= start && x.f.LastWriteTimeUtc <= stop).OrderBy(x => x.f.LastWriteTimeUtc).ToList();
                // The handler keeps no state between calls: a page is always the first two files
                // from starttime on. moreDataAvailable says whether more files remain after them,
                // and the client moves on by sending a later starttime.
                var page = files.Take(2).ToList();
                Func<System.IO.FileInfo, JObject> file = f => new JObject
                {
                    ["filename"] = f.Name,
                    ["receivedDateTime"] = f.LastWriteTimeUtc.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "Z",
                    ["fileContent"] = Convert.ToBase64String(File.ReadAllBytes(f.FullName)),
                };
                Json(res, 200, new JObject
                {
                    ["tachoFilesResponse"] = new JObject
                    {
                        ["tachoFiles"] = new JArray(page.Where(x => x.vin != null).Select(x => { var o = file(x.f); o["vin"] = x.vin; return o; })),
                        ["driverCardFiles"] = new JArray(page.Where(x => x.vin == null).Select(x => file(x.f))),
                    },
                    ["moreDataAvailable"] = files.Count > page.Count,
                    ["requestServerDateTime"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "Z",
                });
            }
            else
                res.StatusCode = 404;
        }

        // ---------------------------------------------------------------- Samsara

        [Fact]
        public void SamsaraSavesEachListedFileUnderTheNameItBuildsFromDriverAndVehicle()
        {
            // Driver folders are name.card, vehicle folders name.id; the listing pages one driver or vehicle at a time.
            Serve("drivers/Miller.CARD1/a.DDD", new DateTime(2024, 3, 5, 10, 15, 0, DateTimeKind.Utc));
            // 1 February is outside the range, so this file is not saved.
            Serve("drivers/Miller.CARD1/old.DDD", new DateTime(2024, 2, 1, 8, 0, 0, DateTimeKind.Utc));
            Serve("drivers/Smith.CARD2/b.DDD", new DateTime(2024, 3, 7, 8, 0, 0, DateTimeKind.Utc));
            Serve("vehicles/Truck1.281/c.DDD", new DateTime(2024, 3, 6, 11, 0, 0, DateTimeKind.Utc));
            service = Samsara;
            // ApiToken is sent as the bearer token the handler checks.
            var settings = new SettingSamsara { ApiToken = "token", BaseUrl = baseUrl + "samsara/" };

            // GetData returns true when it went through.
            Assert.True(new CommunicationSamsara(settings, null).GetData(target.FullName, new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc)));

            // Saved names are built from the listing: C_ or M_, the created time as yyyyMMdd_HHmm,
            // then name and card for a driver, or name and id for a vehicle.
            var names = new Dictionary<string, string>
            {
                { "C_20240305_1015_Miller_CARD1.DDD", "drivers/Miller.CARD1/a.DDD" },
                { "C_20240307_0800_Smith_CARD2.DDD", "drivers/Smith.CARD2/b.DDD" },
                { "M_20240306_1100_Truck1_281.DDD", "vehicles/Truck1.281/c.DDD" },
            };
            AssertSaved(names);
            // The second driver page: after=1 is the first page's endCursor, and the range goes in
            // UTC with Z.
            Assert.Contains("GET /samsara/fleet/drivers/tachograph-files/history?startTime=2024-03-01T00:00:00Z&endTime=2024-03-10T00:00:00Z&after=1",
                requests.Select(Uri.UnescapeDataString));
        }

        [Fact]
        public void SamsaraRefusedTokenEndsInTheApiError()
        {
            Serve("drivers/Miller.CARD1/a.DDD", DateTime.UtcNow.AddHours(-2));
            service = Samsara;
            var settings = new SettingSamsara { ApiToken = "bad", BaseUrl = baseUrl + "samsara/" };

            // The refused token throws ApiException with 401, and nothing is saved.
            var ex = Assert.Throws<global::Telematics.Common.Client.ApiException>(() => new CommunicationSamsara(settings, null).GetData(target.FullName, DateTime.Now.AddDays(-1), DateTime.Now));

            Assert.Equal(401, ex.ErrorCode);
            Assert.Empty(target.GetFiles());
        }

        private void Samsara(HttpListenerRequest req, HttpListenerResponse res)
        {
            var segments = req.Url.AbsolutePath.Split('/');
            var all = AllFiles();
            // File downloads by URL need no token, so they are matched before the Authorization
            // check.
            if (segments.Length == 4 && segments[2] == "file")
                Send(res, all[int.Parse(segments[3]) - 1]);
            else if (req.Headers["Authorization"] != "Bearer token")
                res.StatusCode = 401;
            else if (segments.Length == 6 && segments[2] == "fleet" && segments[4] == "tachograph-files" && segments[5] == "history")
            {
                // One driver (vehicle) a page, its files created within the time range; the cursor is the next one's place.
                var kind = segments[3];
                DateTime start = DateTime.Parse(req.QueryString["startTime"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal),
                    end = DateTime.Parse(req.QueryString["endTime"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                var owners = Owners(kind).ToList();
                // after is the number of owners already sent; a missing value means 0.
                var at = int.Parse(req.QueryString["after"] ?? "0");
                var owner = owners.Skip(at).Take(1).ToList();
                // A folder name such as Miller.CARD1 splits at '.' into name and id. endCursor is
                // the next owner's place, and hasNextPage is false once the last owner was sent.
                Json(res, 200, new JObject
                {
                    ["data"] = new JArray(owner.Select(o => new JObject
                    {
                        [kind == "drivers" ? "driver" : "vehicle"] = new JObject { ["id"] = o.Split('.')[1], ["name"] = o.Split('.')[0] },
                        ["files"] = new JArray(Files(kind, o).Where(f => f.LastWriteTimeUtc >= start && f.LastWriteTimeUtc <= end).Select(f => new JObject
                        {
                            ["createdAtTime"] = f.LastWriteTimeUtc.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "Z",
                            ["url"] = baseUrl + "samsara/file/" + (all.FindIndex(a => a.FullName == f.FullName) + 1),
                            ["cardNumber"] = kind == "drivers" ? o.Split('.')[1] : null,
                        })),
                    })),
                    ["pagination"] = new JObject { ["endCursor"] = (at + 1).ToString(CultureInfo.InvariantCulture), ["hasNextPage"] = at + 1 < owners.Count },
                });
            }
            else
                res.StatusCode = 404;
        }

        // ---------------------------------------------------------------- CleverGps

        [Fact]
        public void CleverGpsSavesEachListedFileUnderTheNameItBuildsFromCardAndVin()
        {
            Serve("drivers/CARD1/a.DDD", new DateTime(2024, 3, 5, 10, 15, 0, DateTimeKind.Utc));
            // With a.DDD, the drivers' first page is a and b, oldest first, so the cursor becomes
            // b's time.
            Serve("drivers/CARD1/b.DDD", new DateTime(2024, 3, 6, 9, 0, 0, DateTimeKind.Utc));
            Serve("drivers/CARD2/c.DDD", new DateTime(2024, 3, 7, 8, 0, 0, DateTimeKind.Utc));
            // February is outside the range, so this file is not saved.
            Serve("drivers/CARD2/old.DDD", new DateTime(2024, 2, 7, 8, 0, 0, DateTimeKind.Utc));
            Serve("vehicles/VIN1/d.DDD", new DateTime(2024, 3, 6, 11, 0, 0, DateTimeKind.Utc));
            service = CleverGps;
            var settings = new SettingCleverGps { ApiToken = "token", BaseUrl = baseUrl + "clevergps" };

            Assert.True(new CommunicationCleverGps(settings, null).GetData(target.FullName, new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc)));

            // Names: C_ or M_, the created time, nothing between it and the card or VIN (hence the
            // double underscore), then that card or VIN.
            var names = new Dictionary<string, string>
            {
                { "C_20240305_1015__CARD1.DDD", "drivers/CARD1/a.DDD" },
                { "C_20240306_0900__CARD1.DDD", "drivers/CARD1/b.DDD" },
                { "C_20240307_0800__CARD2.DDD", "drivers/CARD2/c.DDD" },
                { "M_20240306_1100__VIN1.DDD", "vehicles/VIN1/d.DDD" },
            };
            AssertSaved(names);
            // The second page of the drivers' listing goes on after the time of the first page's last file.
            Assert.Contains("GET /clevergps/Tachograph/GetDriverFiles?after=2024-03-06T09:00:00Z&startTime=2024-03-01T00:00:00Z&endTime=2024-03-10T00:00:00Z",
                requests.Select(Uri.UnescapeDataString));
        }

        [Fact]
        public void CleverGpsRefusedTokenEndsInTheApiError()
        {
            Serve("drivers/CARD1/a.DDD", DateTime.UtcNow.AddHours(-2));
            service = CleverGps;
            var settings = new SettingCleverGps { ApiToken = "bad", BaseUrl = baseUrl + "clevergps" };

            // The refused token throws ApiException with 401, and nothing is saved.
            var ex = Assert.Throws<global::Telematics.Common.Client.ApiException>(() => new CommunicationCleverGps(settings, null).GetData(target.FullName, DateTime.Now.AddDays(-1), DateTime.Now));

            Assert.Equal(401, ex.ErrorCode);
            Assert.Empty(target.GetFiles());
        }

        private void CleverGps(HttpListenerRequest req, HttpListenerResponse res)
        {
            var segments = req.Url.AbsolutePath.Split('/');
            var all = AllFiles();
            // File downloads by URL need no token, so they are matched first.
            if (segments.Length == 4 && segments[2] == "file")
                Send(res, all[int.Parse(segments[3]) - 1]);
            else if (req.Headers["Authorization"] != "Bearer token")
                res.StatusCode = 401;
            else if (segments.Length == 4 && segments[2] == "Tachograph" && (segments[3] == "GetDriverFiles" || segments[3] == "GetVehicleFiles"))
            {
                // The files created within the time range and after the cursor, oldest first, two a page, grouped by card (VIN).
                var kind = segments[3] == "GetDriverFiles" ? "drivers" : "vehicles";
                // AdjustToUniversal keeps the Z times in UTC to match the UTC write times.
                Func<string, DateTime> time = q => DateTime.Parse(req.QueryString[q], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                // A missing after means from the start. The after cursor is exclusive, so a file
                // at exactly the cursor time is not sent again.
                DateTime start = time("startTime"), end = time("endTime"), after = req.QueryString["after"] == null ? DateTime.MinValue : time("after");
                var files = Owners(kind).SelectMany(o => Files(kind, o).Select(f => new { f, o }))
                    .Where(x => x.f.LastWriteTimeUtc >= start && x.f.LastWriteTimeUtc <= end && x.f.LastWriteTimeUtc > after).OrderBy(x => x.f.LastWriteTimeUtc).ToList();
                var page = files.Take(2).ToList();
                // A page's files are grouped per owner into data entries; each file carries its
                // card number or VIN under the key for its kind.
                Json(res, 200, new JObject
                {
                    ["data"] = new JArray(page.GroupBy(x => x.o).Select(g => new JObject
                    {
                        ["files"] = new JArray(g.Select(x => new JObject
                        {
                            ["createdAtTime"] = x.f.LastWriteTimeUtc.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "Z",
                            ["url"] = baseUrl + "clevergps/file/" + (all.FindIndex(a => a.FullName == x.f.FullName) + 1),
                            [kind == "drivers" ? "cardNumber" : "vehicleIdentificationNumber"] = x.o,
                        })),
                    })),
                    ["pagination"] = new JObject
                    {
                        ["endCursor"] = page.Count == 0 ? null : page.Last().f.LastWriteTimeUtc.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "Z",
                        ["hasNextPage"] = files.Count > page.Count,
                    },
                });
            }
            else
                res.StatusCode = 404;
        }

        // ---------------------------------------------------------------- GeoTab (V2, JSON-RPC over https)

        [Fact]
        public async Task GeoTabV2SavesTheFilesOfTheRequestedPeriodUnderTheirServedNames()
        {
            // The February file below is outside the range; these two are inside it.
            Serve("vehicles/V1/M_a.DDD", new DateTime(2024, 3, 5, 10, 0, 0, DateTimeKind.Utc));
            Serve("drivers/D1/C_b.DDD", new DateTime(2024, 3, 6, 9, 0, 0, DateTimeKind.Utc));
            Serve("drivers/D1/C_old.DDD", new DateTime(2024, 2, 6, 9, 0, 0, DateTimeKind.Utc));
            service = GeoTab;
            var end = new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc);

            // GeoTabV2 builds the connector so that it talks to the handler through the TLS front.
            var result = await GeoTabV2("pw").GetData(target, new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), end);

            // On success GetData returns the requested end.
            Assert.Equal(end, result);
            AssertSaved("M_a.DDD", "C_b.DDD");
            // The saved file gets the timestamp the listing gave, in UTC.
            Assert.Equal(new DateTime(2024, 3, 6, 9, 0, 0, DateTimeKind.Utc), File.GetLastWriteTimeUtc(Path.Combine(target.FullName, "C_b.DDD")));
        }

        [Fact]
        public async Task GeoTabV2RefusedLoginReturnsNoTimeAndFetchesNothing()
        {
            Serve("drivers/D1/C_b.DDD", new DateTime(2024, 3, 6, 9, 0, 0, DateTimeKind.Utc));
            service = GeoTab;

            Assert.Null(await GeoTabV2("bad").GetData(target, new DateTime(2024, 3, 1), new DateTime(2024, 3, 10)));

            Assert.Empty(target.GetFiles());
            // Only the Authenticate call reached the handler: a refused login stops before any
            // Get.
            Assert.Equal(1, requests.Count);
        }

        private CommunicationGeoTabV2 GeoTabV2(string password)
        {
            // The client speaks https to the server the settings name: the stand-in is reached through the TLS front.
            tls = tls ?? new TlsFront(new Uri(baseUrl).Port);
            // Server is the TLS front's host and port; the handler answers only at /apiv1.
            return new CommunicationGeoTabV2(new SettingGeoTabV2 { Username = "user", Password = password, Database = "db", Server = new Uri(tls.Url).Authority }, null);
        }

        /// <summary>
        /// JSON-RPC: each call is a POST body with method and params. Errors come back with status
        /// 200 and an error object, not as an HTTP error.
        /// </summary>
        private void GeoTab(HttpListenerRequest req, HttpListenerResponse res)
        {
            // The body is read before the path check, so even a call to a wrong path is parsed.
            var call = JObject.Parse(new StreamReader(req.InputStream).ReadToEnd());
            var p = call["params"];
            JToken result;
            if (req.Url.AbsolutePath != "/apiv1")
            {
                res.StatusCode = 404;
                return;
            }
            if ((string)call["method"] == "Authenticate")
            {
                if ((string)p["userName"] != "user" || (string)p["password"] != "pw" || (string)p["database"] != "db")
                {
                    Json(res, 200, new { error = new { name = "JSONRPCError", message = "Incorrect login credentials" } });
                    return;
                }
                // Authenticate returns credentials with sessionId session-1, and a Get is accepted
                // only with that sessionId.
                result = new JObject { ["credentials"] = new JObject { ["database"] = "db", ["sessionId"] = "session-1", ["userName"] = "user" }, ["path"] = "ThisServer" };
            }
            else if ((string)call["method"] == "Get" && (string)p["typeName"] == "TachographDataFile" && (string)p["credentials"]?["sessionId"] == "session-1")
            {
                // Every served file whose time lies in the range, its content base64.
                DateTime from = p["search"]["fromDate"].ToObject<DateTime>().ToUniversalTime(), to = p["search"]["toDate"].ToObject<DateTime>().ToUniversalTime();
                result = new JArray(AllFiles().Where(f => f.LastWriteTimeUtc >= from && f.LastWriteTimeUtc <= to).Select(f => new JObject
                {
                    ["fileNameDdd"] = f.Name,
                    ["binaryData"] = Convert.ToBase64String(File.ReadAllBytes(f.FullName)),
                    ["timestamp"] = f.LastWriteTimeUtc.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "Z",
                }));
            }
            else
            {
                Json(res, 200, new { error = new { name = "JSONRPCError", message = "Invalid call" } });
                return;
            }
            Json(res, 200, new JObject { ["result"] = result });
        }

        // ---------------------------------------------------------------- FleetBoard (006, SOAP)

        [Fact]
        public void FleetboardWritesEachDriverAndVehicleDownloadUnderTheNameItBuilds()
        {
            // Driver folders are named first.last.card, vehicle folders registration.chassis.
            Serve("drivers/Anna.Miller.CARD1/a.DDD", new DateTime(2024, 3, 5, 10, 15, 0));
            Serve("drivers/Anna.Miller.CARD1/b.DDD", new DateTime(2024, 3, 7, 8, 0, 0));
            // Bert's only file is from February, outside the range, so nothing is written for him.
            Serve("drivers/Bert.Smith.CARD2/c.DDD", new DateTime(2024, 2, 1, 8, 0, 0));
            Serve("drivers/Carl.Jones.CARD3/d.DDD", new DateTime(2024, 3, 2, 6, 30, 0));
            Serve("vehicles/B-XY12.WDB123/e.DDD", new DateTime(2024, 3, 6, 11, 0, 0));
            service = Fleetboard;

            // DownloadData gets fleet, user and password, then two time ranges, and writes into
            // target.
            var result = Fleetboard("pw").DownloadData("fleet", "user", "pw", new DateTime(2024, 3, 1), new DateTime(2024, 3, 10),
                new DateTime(2024, 3, 1), new DateTime(2024, 3, 10), target);

            // On success ErrorMsg is empty rather than null, and the session id is the one the
            // login returned.
            Assert.Equal("", result.ErrorMsg);
            Assert.Equal("session-1", result.SessionId);
            Assert.Equal(0, result.NumberErrorsDownloadingDrivers + result.NumberErrorsDownloadingVehicles);
            // Driver names: C_, the DCTP time, the first name's initial, the last name and the
            // card. Vehicle names: M_, the time, the registration and the chassis.
            var names = new Dictionary<string, string>
            {
                { "C_20240305_1015_A_Miller_CARD1.DDD", "drivers/Anna.Miller.CARD1/a.DDD" },
                { "C_20240307_0800_A_Miller_CARD1.DDD", "drivers/Anna.Miller.CARD1/b.DDD" },
                { "C_20240302_0630_C_Jones_CARD3.DDD", "drivers/Carl.Jones.CARD3/d.DDD" },
                { "M_20240306_1100_B-XY12_WDB123.DDD", "vehicles/B-XY12.WDB123/e.DDD" },
            };
            AssertSaved(names);
            // The newest server time of each kind, plus one second.
            Assert.Equal(new DateTime(2024, 3, 7, 8, 0, 1), result.DriversLastDownloadeDateTime);
            Assert.Equal(new DateTime(2024, 3, 6, 11, 0, 1), result.VehiclesLastDownloadeDateTime);
        }

        [Fact]
        public void FleetboardSendsItsTimeRangeWithColonsUnderACultureWithAnotherTimeSeparator()
        {
            Serve("drivers/Anna.Miller.CARD1/a.DDD", new DateTime(2024, 3, 5, 10, 15, 0));
            service = Fleetboard;
            var saved = System.Threading.Thread.CurrentThread.CurrentCulture;
            // A clone of the invariant culture with '.' as time separator, so only the separator
            // differs from the default.
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.DateTimeFormat.TimeSeparator = ".";
            // The thread culture is saved above and restored in finally, so other tests are not
            // affected.
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            try
            {
                var result = Fleetboard("pw").DownloadData("fleet", "user", "pw", new DateTime(2024, 3, 1), new DateTime(2024, 3, 10),
                    new DateTime(2024, 3, 1), new DateTime(2024, 3, 10), target);

                Assert.Equal("", result.ErrorMsg);
                AssertSaved(new Dictionary<string, string> { { "C_20240305_1015_A_Miller_CARD1.DDD", "drivers/Anna.Miller.CARD1/a.DDD" } });
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void FleetboardRefusedLoginEndsInTheLoginErrorAndDownloadsNothing()
        {
            Serve("drivers/Anna.Miller.CARD1/a.DDD", new DateTime(2024, 3, 5, 10, 15, 0));
            service = Fleetboard;

            // The login sends the password passed to DownloadData, here a wrong one.
            var result = Fleetboard("pw").DownloadData("fleet", "user", "bad", new DateTime(2024, 3, 1), new DateTime(2024, 3, 10),
                new DateTime(2024, 3, 1), new DateTime(2024, 3, 10), target);

            // Mono's WCF reads the detail of a fault the contract does not declare as an ExceptionDetail and fails there, so
            // under Mono the login ends in the code's other branch, "Login failed: <that error>" (README, Known limits under Mono).
            if (Type.GetType("Mono.Runtime") == null)
                Assert.Equal("Login failed: Invalid credentials (Error 1007002)", result.ErrorMsg);
            else
                Assert.StartsWith("Login failed: ", result.ErrorMsg);
            // No session and no last-download times on a failed login.
            Assert.Null(result.SessionId);
            Assert.Null(result.DriversLastDownloadeDateTime);
            Assert.Empty(target.GetFiles());
            // No call carried a session in its path, so nothing was sent after the login.
            Assert.DoesNotContain(requests, r => r.Contains("jsessionid"));
        }

        private FleetboardSoap.FleetboardServiceMain Fleetboard(string password)
        {
            // The service addresses are the library's application settings.
            // The client speaks https only: the stand-in is reached through a TLS front with a certificate of its own,
            // which this process trusts for the test.
            tls = tls ?? new TlsFront(new Uri(baseUrl).Port);
            // The library's Settings class is reached by reflection through its Default property,
            // and its two service URLs are set in memory to the TLS front before the client is
            // built.
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(FleetboardSoap.FleetboardServiceMain).Assembly
                .GetType("FleetboardSoap.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["BasicServiceUrl"] = tls.Url + "BasicService";
            settings["DownloadServiceUrl"] = tls.Url + "DownloadService";
            return new FleetboardSoap.FleetboardServiceMain();
        }

        /// <summary>
        /// Namespace of the elements in requests and answers.
        /// </summary>
        private const string FleetboardData = "http://www.fleetboard.com/data";

        private void Fleetboard(HttpListenerRequest req, HttpListenerResponse res)
        {
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", fb = FleetboardData;
            // The operation element is the first child of the SOAP Body.
            var call = XDocument.Load(req.InputStream).Root.Element(soap + "Body").Elements().First();
            // SOAPAction, with its quotes trimmed, selects the operation.
            var action = req.Headers["SOAPAction"].Trim('"');
            // The session travels in the path as ;jsessionid=..., not in a cookie; it is null when
            // the path has none.
            var session = req.Url.AbsolutePath.Split(new[] { ";jsessionid=" }, StringSplitOptions.None).Skip(1).FirstOrDefault();
            Func<XElement, string> text = e => e?.Value;
            object answer;
            if (action == "login")
            {
                var login = call.Element(fb + "LoginRequest");
                if (text(login.Element(fb + "Fleetname")) != "fleet" || text(login.Element(fb + "User")) != "user" || text(login.Element(fb + "Password")) != "pw")
                {
                    // Wrong credentials get a 500 SOAP fault whose detail holds FbFaultDetails
                    // with errorcode 1007002, the number the login error message quotes.
                    res.StatusCode = 500;
                    Xml(res, new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", new XElement(soap + "Fault",
                        new XElement("faultcode", "soap:Server"), new XElement("faultstring", "Invalid credentials"),
                        new XElement("detail", new XElement(fb + "FbFaultDetails", new XElement(fb + "errorcode", 1007002), new XElement(fb + "message", "Invalid credentials")))))));
                    return;
                }
                answer = new XElement(fb + "loginResponse", new XElement(fb + "LoginResponse", new XElement(fb + "sessionid", "session-1")));
            }
            else if (session != "session-1")
            {
                // Any call after login without session-1 gets a bare 500.
                res.StatusCode = 500;
                return;
            }
            else
            {
                // The request element inside the operation holds the paging offset (0 when
                // absent); the page size is fixed at 2.
                var request = call.Elements().First();
                int offset = int.Parse(text(request.Element(fb + "offset")) ?? "0"), limit = 2;
                var drivers = Owners("drivers").ToList();
                var vehicles = Owners("vehicles").ToList();
                List<XElement> items;
                string itemName;
                if (action == "getDriver")
                {
                    itemName = "DriverInfo";
                    // A driver's DriverNameID is its place from 1; first and last name are the
                    // first two parts of the folder name.
                    items = drivers.Select((d, i) => new XElement(fb + itemName, new XElement(fb + "DriverNameID", i + 1),
                        new XElement(fb + "FirstName", d.Split('.')[0]), new XElement(fb + "LastName", d.Split('.')[1]))).ToList();
                }
                else if (action == "getVehicle")
                {
                    itemName = "VEHICLE";
                    // A vehicle's Id is its place from 1; CHASSIS is the second part of the folder
                    // name and REGISTRATION the first.
                    items = vehicles.Select((v, i) => new XElement(fb + itemName, new XElement(fb + "Id", i + 1), new XElement(fb + "CHASSIS", v.Split('.')[1]),
                        new XElement(fb + "FLEETVEHICLE", new XElement(fb + "REGISTRATION", v.Split('.')[0])))).ToList();
                }
                else if (action == "getDownloadData")
                {
                    // The files of the driver or vehicle asked for, within the time range.
                    itemName = "DownloadData";
                    // A DriverNameID element marks a driver request; otherwise VehicleID picks the
                    // vehicle. Both are places counted from 1.
                    var driver = request.Element(fb + "DriverNameID") != null;
                    var owner = driver ? drivers[int.Parse(request.Element(fb + "DriverNameID").Value) - 1] : vehicles[int.Parse(request.Element(fb + "VehicleID").Value) - 1];
                    var range = request.Element(fb + "TimeRange");
                    // Begin and End are parsed with the invariant culture.
                    DateTime begin = DateTime.Parse(range.Element(fb + "Begin").Value, CultureInfo.InvariantCulture), end = DateTime.Parse(range.Element(fb + "End").Value, CultureInfo.InvariantCulture);
                    // An assert inside the handler: a wrong DownloadType throws, and Listen turns
                    // that into a 500.
                    Assert.Equal(driver ? "DTCODriverCard" : "DTCOMassMemory", text(request.Element(fb + "DownloadType")));
                    // Compared with the local write time, both ends inclusive. DCTPTimestamp and
                    // ServerTimestamp both carry that time as yyyy-MM-dd HH:mm:ss; driver items
                    // add the card, the folder name's third part.
                    items = Files(driver ? "drivers" : "vehicles", owner).Where(f => f.LastWriteTime >= begin && f.LastWriteTime <= end).Select(f => new XElement(fb + itemName,
                        new XElement(fb + (driver ? "DriverCardData" : "MassMemoryData"), Convert.ToBase64String(File.ReadAllBytes(f.FullName))),
                        new XElement(fb + "DCTPTimestamp", f.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)),
                        new XElement(fb + "ServerTimestamp", f.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)),
                        driver ? new XElement(fb + "DriverCardID", owner.Split('.')[2]) : null)).ToList();
                }
                else
                {
                    res.StatusCode = 500;
                    return;
                }
                // offset picks the page. responseSize, resultSize and limit tell the client
                // whether another offset is worth asking for.
                var page = items.Skip(offset).Take(limit).ToList();
                // Names the inner element after the operation.
                var responseName = action == "getDriver" ? "GetDriverResponse" : action == "getVehicle" ? "GetVehicleResponse" : "GetDownloadDataResponse";
                answer = new XElement(fb + (action + "Response"), new XElement(fb + responseName, page,
                    new XElement(fb + "responseSize", page.Count), new XElement(fb + "resultSize", items.Count), new XElement(fb + "limit", limit)));
            }
            // A success is a plain envelope with status 200; XElement declares the namespaces it
            // needs.
            Xml(res, new XElement(soap + "Envelope", new XElement(soap + "Body", answer)));
        }

        /// <summary>
        /// Created by the first helper that needs https and shared by later calls within the same
        /// test.
        /// </summary>
        private TlsFront tls;

        /// <summary>
        /// Takes TLS connections on a port of its own with a self-signed certificate for 127.0.0.1 and relays each to the
        /// stand-in's plain HTTP port; while it runs, this process accepts that certificate.
        /// </summary>
        private sealed class TlsFront : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free port, read back in the constructor for Url.
            /// </summary>
            private readonly TcpListener front = new TcpListener(IPAddress.Loopback, 0);
            private readonly X509Certificate2 certificate = SelfSigned();
            /// <summary>
            /// Kept so that Dispose removes the same delegate the constructor added.
            /// </summary>
            private readonly RemoteCertificateValidationCallback trust;
            private readonly int backPort;

            public TlsFront(int backPort)
            {
                this.backPort = backPort;
                // Accepts a certificate whose chain has no errors, or one whose hash equals this
                // front's thumbprint. The callback is process-wide, so while the front lives it
                // applies to every ServicePointManager client in the process.
                trust = (sender, cert, chain, errors) => errors == SslPolicyErrors.None || cert.GetCertHashString() == certificate.Thumbprint;
                ServicePointManager.ServerCertificateValidationCallback += trust;
                front.Start();
                Url = "https://127.0.0.1:" + ((IPEndPoint)front.LocalEndpoint).Port + "/";
                // Accepting runs on the thread pool until Dispose stops the listener.
                Task.Run(Accept);
            }

            public string Url { get; }

            public void Dispose()
            {
                ServicePointManager.ServerCertificateValidationCallback -= trust;
                front.Stop();
            }

            /// <summary>
            /// Loops until Stop makes AcceptTcpClientAsync throw. Each connection is relayed on its
            /// own task, so the next accept is not held up.
            /// </summary>
            private async Task Accept()
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await front.AcceptTcpClientAsync(); } catch { return; }
                    var relay = Task.Run(async () =>
                    {
                        using (client)
                        using (var back = new TcpClient())
                        using (var ssl = new SslStream(client.GetStream()))
                        {
                            // TLS 1.2 only, with no client certificate and no revocation check.
                            await ssl.AuthenticateAsServerAsync(certificate, false, SslProtocols.Tls12, false);
                            // Each client connection gets its own connection to the plain
                            // listener.
                            await back.ConnectAsync(IPAddress.Loopback, backPort);
                            // Copies both ways and ends when either direction finishes; the using
                            // blocks then close all three streams and clients.
                            await Task.WhenAny(ssl.CopyToAsync(back.GetStream()), back.GetStream().CopyToAsync(ssl));
                        }
                    });
                }
            }

            private static X509Certificate2 SelfSigned()
            {
                var random = new Org.BouncyCastle.Security.SecureRandom();
                var keys = new Org.BouncyCastle.Crypto.Generators.RsaKeyPairGenerator();
                keys.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(random, 2048));
                var pair = keys.GenerateKeyPair();
                var name = new Org.BouncyCastle.Asn1.X509.X509Name("CN=127.0.0.1");
                var generator = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
                generator.SetSerialNumber(Org.BouncyCastle.Math.BigInteger.One);
                generator.SetIssuerDN(name);
                generator.SetSubjectDN(name);
                generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
                generator.SetNotAfter(DateTime.UtcNow.AddDays(1));
                generator.SetPublicKey(pair.Public);
                var cert = generator.Generate(new Org.BouncyCastle.Crypto.Operators.Asn1SignatureFactory("SHA256WithRSA", pair.Private, random));
                var store = new Org.BouncyCastle.Pkcs.Pkcs12StoreBuilder().Build();
                store.SetKeyEntry("key", new Org.BouncyCastle.Pkcs.AsymmetricKeyEntry(pair.Private), new[] { new Org.BouncyCastle.Pkcs.X509CertificateEntry(cert) });
                using (var pfx = new MemoryStream())
                {
                    store.Save(pfx, "pw".ToCharArray(), random);
                    return new X509Certificate2(pfx.ToArray(), "pw", X509KeyStorageFlags.Exportable);
                }
            }
        }

        private static void Xml(HttpListenerResponse res, XElement body)
        {
            // Written unformatted as UTF-8; the status stays whatever the caller set, 200 by
            // default.
            var data = Encoding.UTF8.GetBytes(body.ToString(SaveOptions.DisableFormatting));
            res.ContentType = "text/xml; charset=utf-8";
            res.OutputStream.Write(data, 0, data.Length);
        }

        // ---------------------------------------------------------------- the stand-in's files and answers

        /// <summary>Lays a file to serve under the stand-in's folder; its content names it, its write time is the data's time.</summary>
        private void Serve(string relativePath, DateTime time)
        {
            // relativePath uses '/', which is turned into the platform's separator.
            var path = Path.Combine(served, relativePath.Replace('/', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The content "tacho:" plus the relative path lets AssertSaved(Dictionary) tell which
            // served file a saved one came from.
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes("tacho:" + relativePath));
            // A UTC time is set as UTC; any other kind is taken as local time.
            if (time.Kind == DateTimeKind.Utc)
                File.SetLastWriteTimeUtc(path, time);
            else
                File.SetLastWriteTime(path, time);
        }

        /// <summary>
        /// The subfolder names of a kind, in ordinal order so that order and numbering do not
        /// depend on the file system. Empty when no file of that kind was laid.
        /// </summary>
        private IEnumerable<string> Owners(string kind)
        {
            var dir = Path.Combine(served, kind);
            return Directory.Exists(dir) ? Directory.GetDirectories(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal) : Enumerable.Empty<string>();
        }

        private IEnumerable<System.IO.FileInfo> Files(string kind, string owner)
        {
            // A null owner maps to a "-" folder, so the result is empty unless such a folder was
            // laid.
            var dir = new DirectoryInfo(Path.Combine(served, kind, owner ?? "-"));
            return dir.Exists ? dir.GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal) : Enumerable.Empty<System.IO.FileInfo>();
        }

        /// <summary>Every served file, drivers' first, in a fixed order.</summary>
        private List<System.IO.FileInfo> AllFiles()
        {
            // Drivers' owners in ordinal order, each owner's files in ordinal order, then vehicles
            // the same way. The handlers' ids and indexes are places in this list, stable while no
            // file is added.
            return Owners("drivers").SelectMany(o => Files("drivers", o)).Concat(Owners("vehicles").SelectMany(o => Files("vehicles", o))).ToList();
        }

        private System.IO.FileInfo Find(string name)
        {
            // The name is unescaped before comparing; the first match in AllFiles wins.
            return AllFiles().FirstOrDefault(f => f.Name == Uri.UnescapeDataString(name));
        }

        private void AssertSaved(params string[] names)
        {
            // The saved names must equal the given ones, compared sorted, and each saved file must
            // hold the bytes of the served file of that name.
            Assert.Equal(names.OrderBy(n => n, StringComparer.Ordinal), target.GetFiles().Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
            foreach (var name in names)
                Assert.Equal(File.ReadAllBytes(Find(name).FullName), File.ReadAllBytes(Path.Combine(target.FullName, name)));
        }

        /// <summary>The saved files are these names, each the served file (its path under the service's folders) it names.</summary>
        private void AssertSaved(Dictionary<string, string> servedAs)
        {
            // Same name check as above, but each saved file is compared with the content Serve
            // wrote for the served path it names.
            Assert.Equal(servedAs.Keys.OrderBy(n => n, StringComparer.Ordinal), target.GetFiles().Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
            foreach (var pair in servedAs)
                Assert.Equal(Encoding.ASCII.GetBytes("tacho:" + pair.Value), File.ReadAllBytes(Path.Combine(target.FullName, pair.Key)));
        }

        private async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContextAsync throws once the listener is closed, which ends the loop.
                try { ctx = await listener.GetContextAsync(); } catch { return; }
                lock (requests) requests.Add(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery);
                // Any handler exception, a failed Assert included, reaches the connector as a 500.
                try { service(ctx.Request, ctx.Response); } catch { ctx.Response.StatusCode = 500; }
                // Close sends the response. Requests are handled one after another, since the next
                // one is awaited only after this one.
                ctx.Response.Close();
            }
        }

        private static Dictionary<string, string> Form(HttpListenerRequest req)
        {
            // Splits the urlencoded body at '&' and '=', turns '+' into a space, then unescapes
            // each value.
            return new StreamReader(req.InputStream).ReadToEnd().Split('&').Select(p => p.Split('='))
                .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
        }

        private static void Json(HttpListenerResponse res, int status, object body)
        {
            // Serialized with Json.NET and written as UTF-8 with the given status and a JSON
            // content type.
            var data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            res.StatusCode = status;
            res.ContentType = "application/json";
            res.OutputStream.Write(data, 0, data.Length);
        }

        private static void Send(HttpListenerResponse res, System.IO.FileInfo file)
        {
            // Find gives null for an unknown name, which becomes 404.
            if (file == null)
            {
                res.StatusCode = 404;
                return;
            }
            // The raw bytes go out as octet-stream with status 200.
            var data = File.ReadAllBytes(file.FullName);
            res.ContentType = "application/octet-stream";
            res.OutputStream.Write(data, 0, data.Length);
        }
    }
}
