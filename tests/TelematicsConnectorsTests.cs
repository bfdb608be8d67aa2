using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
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
    /// time of the data; it lists, filters and sends them as the requests ask.
    /// </summary>
    public class TelematicsConnectorsTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string baseUrl;
        private readonly string served = Path.Combine(Path.GetTempPath(), "tele-served-" + Guid.NewGuid().ToString("N"));
        private readonly DirectoryInfo target = new DirectoryInfo(Path.Combine(Path.GetTempPath(), "tele-target-" + Guid.NewGuid().ToString("N")));
        private readonly List<string> requests = new List<string>();
        private Action<HttpListenerRequest, HttpListenerResponse> service;

        public TelematicsConnectorsTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            baseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            Task.Run(Listen);
            target.Create();
        }

        public void Dispose()
        {
            listener.Close();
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
            Serve("vehicles/VIN1/M_20240220_0900_B-XY12_VIN1.DDD", new DateTime(2024, 2, 20, 9, 0, 0, DateTimeKind.Utc));
            service = Actia;
            var settings = new SettingActia { ClientId = "cid", ClientSecret = "sec", BaseUrl = baseUrl.TrimEnd('/'), AuthUrl = baseUrl + "token" };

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

            var ex = await Assert.ThrowsAsync<Exception>(() => new CommunicationActia(settings, null).GetData(target.FullName, DateTime.UtcNow.AddDays(-1), DateTime.UtcNow));

            Assert.StartsWith("Unauthorized, ", ex.Message);
            Assert.Empty(target.GetFiles());
        }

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
                var files = req.QueryString["cardId"] != null ? Files("drivers", req.QueryString["cardId"]) : Files("vehicles", req.QueryString["vin"]);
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
            Serve("vehicles/VIN1/M_20240312_1100_B-XY12_VIN1.DDD", new DateTime(2024, 3, 12, 11, 0, 0, DateTimeKind.Utc));
            service = FleetGo;
            var settings = new SettingFleetGo { ClientId = "cid", ClientSecret = "sec", Username = "user", Password = "pw", BaseUrl = baseUrl + "api/" };

            await new CommunicationFleetGo(settings, null).GetData(target,
                new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc));

            AssertSaved("C_20240305_1000_Miller_CARD1.DDD", "M_20240306_1100_B-XY12_VIN1.DDD");
            Assert.Contains("GET /api/TachoFile/GetList?from=2024-03-01T00:00:00&to=2024-03-10T00:00:00", requests.Select(Uri.UnescapeDataString));
        }

        [Fact]
        public async Task FleetGoRefusedLoginFetchesNothing()
        {
            Serve("drivers/CARD1/C_20240305_1000_Miller_CARD1.DDD", DateTime.UtcNow);
            service = FleetGo;
            var settings = new SettingFleetGo { ClientId = "cid", ClientSecret = "sec", Username = "user", Password = "bad", BaseUrl = baseUrl + "api/" };

            // No token: the login failure is logged and the first API call has no token to send.
            await Assert.ThrowsAnyAsync<Exception>(() => new CommunicationFleetGo(settings, null).GetData(target, DateTime.UtcNow.AddDays(-1), DateTime.UtcNow));

            Assert.DoesNotContain(requests, r => r.Contains("TachoFile"));
            Assert.Empty(target.GetFiles());
        }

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
            var all = AllFiles();
            if (path == "/api/TachoFile/GetList")
            {
                var from = DateTime.Parse(req.QueryString["from"], CultureInfo.InvariantCulture);
                var to = DateTime.Parse(req.QueryString["to"], CultureInfo.InvariantCulture);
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
            var settings = new SettingHiepler { Username = "user", Password = "pw", DddFilesServiceAddress = baseUrl + "DddFiles" };

            var files = await new CommunicationHiepler(settings, null).GetDddFilesAsync();

            var file = Assert.Single(files);
            Assert.Equal(File.ReadAllBytes(AllFiles()[0].FullName), file.FileData);
            Assert.Equal(time, file.DocumentTime);
            Assert.Equal("DDD", file.FileType);
            Assert.Contains("GET /DddFiles?userName=user&password=pw&qualiId=", requests);
        }

        [Fact]
        public async Task HieplerRefusedLoginEndsInTheHttpError()
        {
            Serve("drivers/CARD1/C_20240304_0506_Miller_CARD1.DDD", DateTime.UtcNow);
            service = Hiepler;
            var settings = new SettingHiepler { Username = "user", Password = "bad", DddFilesServiceAddress = baseUrl + "DddFiles" };

            await Assert.ThrowsAsync<System.Net.Http.HttpRequestException>(() => new CommunicationHiepler(settings, null).GetDddFilesAsync());
        }

        private void Hiepler(HttpListenerRequest req, HttpListenerResponse res)
        {
            if (req.Url.AbsolutePath != "/DddFiles")
                res.StatusCode = 404;
            else if (req.QueryString["userName"] != "user" || req.QueryString["password"] != "pw")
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
            var settings = new SettingLordeLor { Username = "user", Password = "pw", LastDownloadedIx = 1, BaseUrl = baseUrl };

            await new CommunicationLostAndFound(settings, null).GetData(target);

            AssertSaved("C_20240302_0800_Smith_CARD2.DDD", "M_20240303_0900_B-XY12_VIN1.DDD");
            Assert.Equal(3, settings.LastDownloadedIx);
            Assert.Contains("GET /rest/ddd/1/-1", requests);
        }

        [Fact]
        public async Task LostAndFoundRefusedLoginEndsInItsLoginError()
        {
            service = LostAndFound;
            var settings = new SettingLordeLor { Name = "lnf", Username = "user", Password = "bad", BaseUrl = baseUrl };

            var ex = await Assert.ThrowsAsync<ArgumentException>(() => new CommunicationLostAndFound(settings, null).GetData(target));

            Assert.Equal("Source lnf: Login failed to LOSTnFOUND Server with username 'user'. Error: Unauthorized", ex.Message);
        }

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
            if (path == "/rest/ddd" || (segments.Length == 5 && segments[1] == "rest" && segments[2] == "ddd" && segments[4] == "-1"))
            {
                long after = path == "/rest/ddd" ? 0 : long.Parse(segments[3]);
                var list = all.Select((f, i) => new { Idx = (long)i + 1, File = f.Name }).Where(f => f.Idx > after).ToList();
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
            var settings = new SettingUbinam { Username = "user", Password = "pw", BaseUrl = baseUrl + "rest/v3/" };

            var last = new CommunicationUbinam(settings, null).DownloadData(target, 1, out int total);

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

            Assert.Null(new CommunicationUbinam(settings, null).DownloadData(target, 1, out int total));
            Assert.Equal(0, total);
            Assert.Empty(target.GetFiles());
        }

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
                long after = rest.Length == 0 ? 0 : long.Parse(rest);
                var page = AllFiles().Select((f, i) => new { Idx = (long)i + 1, f }).Where(x => x.Idx > after).Take(2).ToList();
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
            Serve("drivers/CARD1/C_20240220_1000_Miller_CARD1.DDD", new DateTime(2024, 2, 20, 10, 0, 0));
            Serve("vehicles/VIN1/M_20240306_1100_B-XY12_VIN1.DDD", new DateTime(2024, 3, 6, 11, 0, 0));
            service = Scania;
            var settings = new SettingScania { Username = "user", Password = "pw", BaseUrl = baseUrl + "scania" };

            Assert.True(new CommunicationScania(settings, null).GetData(target, new DateTime(2024, 3, 1), new DateTime(2024, 3, 10)));

            AssertSaved("C_20240305_1000_Miller_CARD1.DDD", "M_20240306_1100_B-XY12_VIN1.DDD");
            Assert.Equal(new DateTime(2024, 3, 6, 11, 0, 0), File.GetLastWriteTime(Path.Combine(target.FullName, "M_20240306_1100_B-XY12_VIN1.DDD")));
            Assert.Contains("GET /scania/driverFiles/CARD1?dateFrom=2024-03-01T00:00:00&dateTo=2024-03-10T00:00:00", requests.Select(Uri.UnescapeDataString));
        }

        [Fact]
        public void ScaniaRefusedLoginEndsInTheApiError()
        {
            Serve("drivers/CARD1/C_20240305_1000_Miller_CARD1.DDD", DateTime.Now);
            service = Scania;
            var settings = new SettingScania { Username = "user", Password = "bad", BaseUrl = baseUrl + "scania" };

            var ex = Assert.Throws<global::Telematics.Common.Client.ApiException>(() => new CommunicationScania(settings, null).GetData(target, DateTime.Now.AddDays(-1), DateTime.Now));

            Assert.Equal(401, ex.ErrorCode);
            Assert.Empty(target.GetFiles());
        }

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
                var kind = segments[2] == "driverFiles" ? "drivers" : "vehicles";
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

        // ---------------------------------------------------------------- the stand-in's files and answers

        /// <summary>Lays a file to serve under the stand-in's folder; its content names it, its write time is the data's time.</summary>
        private void Serve(string relativePath, DateTime time)
        {
            var path = Path.Combine(served, relativePath.Replace('/', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes("tacho:" + relativePath));
            if (time.Kind == DateTimeKind.Utc)
                File.SetLastWriteTimeUtc(path, time);
            else
                File.SetLastWriteTime(path, time);
        }

        private IEnumerable<string> Owners(string kind)
        {
            var dir = Path.Combine(served, kind);
            return Directory.Exists(dir) ? Directory.GetDirectories(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal) : Enumerable.Empty<string>();
        }

        private IEnumerable<System.IO.FileInfo> Files(string kind, string owner)
        {
            var dir = new DirectoryInfo(Path.Combine(served, kind, owner ?? "-"));
            return dir.Exists ? dir.GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal) : Enumerable.Empty<System.IO.FileInfo>();
        }

        /// <summary>Every served file, drivers' first, in a fixed order.</summary>
        private List<System.IO.FileInfo> AllFiles()
        {
            return Owners("drivers").SelectMany(o => Files("drivers", o)).Concat(Owners("vehicles").SelectMany(o => Files("vehicles", o))).ToList();
        }

        private System.IO.FileInfo Find(string name)
        {
            return AllFiles().FirstOrDefault(f => f.Name == Uri.UnescapeDataString(name));
        }

        private void AssertSaved(params string[] names)
        {
            Assert.Equal(names.OrderBy(n => n, StringComparer.Ordinal), target.GetFiles().Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
            foreach (var name in names)
                Assert.Equal(File.ReadAllBytes(Find(name).FullName), File.ReadAllBytes(Path.Combine(target.FullName, name)));
        }

        private async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); } catch { return; }
                lock (requests) requests.Add(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery);
                try { service(ctx.Request, ctx.Response); } catch { ctx.Response.StatusCode = 500; }
                ctx.Response.Close();
            }
        }

        private static Dictionary<string, string> Form(HttpListenerRequest req)
        {
            return new StreamReader(req.InputStream).ReadToEnd().Split('&').Select(p => p.Split('='))
                .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
        }

        private static void Json(HttpListenerResponse res, int status, object body)
        {
            var data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            res.StatusCode = status;
            res.ContentType = "application/json";
            res.OutputStream.Write(data, 0, data.Length);
        }

        private static void Send(HttpListenerResponse res, System.IO.FileInfo file)
        {
            if (file == null)
            {
                res.StatusCode = 404;
                return;
            }
            var data = File.ReadAllBytes(file.FullName);
            res.ContentType = "application/octet-stream";
            res.OutputStream.Write(data, 0, data.Length);
        }
    }
}
