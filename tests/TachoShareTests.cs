/*
 * Runs the TachoShare service client and the CommunicationTachoShare connector against an
 * HttpListener on a free loopback port, which the constructor starts and Dispose closes. Token
 * requests are checked against the client, access and refresh fields, and every issued grant
 * advances them. Files laid under served are answered with each file's write date taken as its
 * data date. Tests prepare that folder and those fields, log in or download into folder, then
 * check the saved files, the logged requests, the resume date and the updated lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GaltaFen.DataContract.TachoGroups;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using TachoPlus.Telematics;
using TachoPlus.Telematics.Settings;
using Telematics.TachoShare;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The TachoShare library (029) and its connector (025's CommunicationTachoShare) against a local stand-in of the service
    /// (an HttpListener on 127.0.0.1). The stand-in serves the files a test lays under its folder, vehicles\&lt;vin&gt;\&lt;file&gt;
    /// and drivers\&lt;card&gt;.&lt;country&gt;\&lt;file&gt;, each with its write date as the date of its data: it lists the vehicles
    /// and cards with their newest date, and answers a file request with the files of the requested days (one as it is,
    /// several zipped, none with 204).
    /// </summary>
    public class TachoShareTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string baseUrl;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "tachoshare-" + Guid.NewGuid().ToString("N"));
        private readonly string served = Path.Combine(Path.GetTempPath(), "tachoshare-served-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is the credential pair the server expects in the Basic header of token requests. It
        /// matches Settings' client id and secret until Connector replaces it.
        /// </summary>
        private string client = "cid:sec";
        private readonly List<string> requests = new List<string>();
        /// <summary>
        /// This is the only bearer value the server accepts, so setting it to another value makes
        /// the next data request fail with 401.
        /// </summary>
        private string access;
        private string refresh;
        /// <summary>
        /// Counts issued grants: the first gives a1 and r1, the second a2 and r2.
        /// </summary>
        private int issued;

        public TachoShareTests()
        {
            // Binding port 0 lets the system choose a free port, which is released again and
            // handed to the listener's prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            baseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            // The serve loop runs unawaited for the test's lifetime and ends when Dispose closes
            // the listener.
            Task.Run(Serve);
        }

        public void Dispose()
        {
            listener.Close();
            foreach (var dir in new[] { folder, served })
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
        }

        [Fact]
        public async Task DownloadWritesVehicleAndDriverFilesAndReturnsEarliestDatePlusOneDay()
        {
            ServeFleet();
            var service = new TachoShareService(Settings());
            await Bounded(service.Login("acc", "user", "pw"));
            // Only the date of 2024-03-01 15:30 is used as the lower bound. Each upper bound is
            // the item's newest date plus one day, so 03-10 gives 03-11 and 03-05 gives 03-06.
            var resume = await Bounded(service.StartDownload(folder, new DateTime(2024, 3, 1, 15, 30, 0)));

            AssertSaved("vehicles/VIN1/VIN1.DDD", "drivers/DRV1.0x0B/DRV1.DDD");
            Assert.Contains("GET /vehicles/VIN1/files?activityDate-from=2024-03-01&activityDate-to=2024-03-11&format=DDD", requests);
            Assert.Contains("GET /drivers/DRV1/files?countryCode=0x0B&downloadDate-from=2024-03-01&downloadDate-to=2024-03-06&format=DDD", requests);
            Assert.DoesNotContain(requests, r => r.StartsWith("GET /vehicles/VIN2/"));
            // VIN3 (active 2024-02-01, nothing in its range, answered 204) is the earliest date seen, so it sets the resume point.
            Assert.Equal(new DateTime(2024, 2, 2), resume);
        }

        [Fact]
        public async Task WrongPasswordGivesInvalidUserCredentialsAndNoToken()
        {
            var settings = Settings();
            // The password grant is refused with 400 invalid_grant, which surfaces as this
            // exception and leaves the settings without a token.
            await Assert.ThrowsAsync<InvalidUserCredentialsException>(() => Bounded(new TachoShareService(settings).Login("acc", "user", "bad")));
            Assert.Null(settings.Token);
        }

        [Fact]
        public async Task ExpiredAccessTokenIsRefreshedAndTheRequestRetried()
        {
            ServeFleet();
            var settings = Settings();
            var service = new TachoShareService(settings);
            await Bounded(service.Login("acc", "user", "pw"));
            // Login issued a1, so replacing it makes the first data request fail with 401. The
            // service then refreshes with r1, receives a2 and repeats the request.
            access = "revoked";
            await Bounded(service.StartDownload(folder, null));

            Assert.Equal("a2", settings.Token.AccessToken);
            Assert.Equal(1, requests.Count(r => r == "POST /auth/token refresh_token"));
            Assert.True(File.Exists(Path.Combine(folder, "VIN1.DDD")) && File.Exists(Path.Combine(folder, "DRV1.DDD")));
        }

        [Fact]
        public async Task ConnectorDownloadsEachVehicleAndCardFromItsStoredDateAndUpdatesTheLists()
        {
            Serve("vehicles/VIN1/old.DDD", new DateTime(2024, 3, 4));
            Serve("vehicles/VIN1/a.DDD", new DateTime(2024, 3, 8));
            Serve("vehicles/VIN1/b.DDD", new DateTime(2024, 3, 10));
            Serve("vehicles/VIN3/c.DDD", new DateTime(2024, 2, 1));
            Serve("drivers/DRV1.0x0B/d.DDD", new DateTime(2024, 3, 5));
            Serve("drivers/DRV2.0x0C/e.DDD", new DateTime(2024, 3, 7));
            // The server accepts r0, so the connector's refresh issues a1 and r1, and the
            // connector keeps r1.
            refresh = "r0";
            var connector = Connector("r0");
            var vehicles = new List<TelematicsWebfleetVehicle> { new TelematicsWebfleetVehicle { Id = 7, Vin = "VIN1", LastActivityDate = new DateTime(2024, 3, 5) } };
            var drivers = new List<TelematicsWebfleetDriver> { new TelematicsWebfleetDriver { Id = 3, CardNumber = "DRV1", CardCountry = 0x0B, LastDownloadDate = new DateTime(2024, 3, 5) } };

            await Bounded(connector.GetData(folder, vehicles, drivers));

            // VIN1 resumes the day after its stored date (two files, served zipped); VIN3 and DRV2 are new; DRV1 has nothing new.
            AssertSaved("vehicles/VIN1/a.DDD", "vehicles/VIN1/b.DDD", "vehicles/VIN3/c.DDD", "drivers/DRV2.0x0C/e.DDD");
            Assert.Contains("GET /vehicles/VIN1/files?activityDate-from=2024-03-06&activityDate-to=2024-03-11&format=DDD", requests);
            Assert.Equal("r1", connector.Settings.RefreshToken);
            // The lists are updated in place. VIN1 takes its newest date, and VIN3, missing from
            // the input, is appended with its listed date. CardCountry prints in decimal, so 0x0B
            // shows as 11 and 0x0C as 12.
            Assert.Equal(new[] { "VIN1 2024-03-10 True", "VIN3 2024-02-01 True" }, vehicles.Select(v => v.Vin + " " + v.LastActivityDate?.ToString("yyyy-MM-dd") + " " + v.HasChanges));
            Assert.Equal(new[] { "DRV1 11 2024-03-05 False", "DRV2 12 2024-03-07 True" },
                drivers.Select(d => d.CardNumber + " " + d.CardCountry + " " + d.LastDownloadDate?.ToString("yyyy-MM-dd") + " " + d.HasChanges));
        }

        [Fact]
        public async Task ConnectorWithARefusedTokenEndsInTheCredentialsErrorAndFetchesNothing()
        {
            Serve("vehicles/VIN1/a.DDD", new DateTime(2024, 3, 8));
            refresh = "r0";
            var connector = Connector("stale");

            await Assert.ThrowsAsync<InvalidUserCredentialsException>(() => Bounded(connector.GetData(folder, new List<TelematicsWebfleetVehicle>(), new List<TelematicsWebfleetDriver>())));
            // The refused refresh leaves the stored token as it was. The token post is the only
            // logged request, so no list or file request follows and the download folder is never
            // created.
            Assert.Equal("stale", connector.Settings.RefreshToken);
            Assert.Equal(new[] { "POST /auth/token refresh_token" }, requests);
            Assert.False(Directory.Exists(folder));
        }

        /// <summary>The connector with its service addresses pointed at the stand-in; it sends its own client id and secret.</summary>
        private CommunicationTachoShare Connector(string refreshToken)
        {
            // From here on the server expects the connector's own built-in client pair instead of
            // cid:sec.
            client = "YOUR_CLIENT_ID:YOUR_CLIENT_SECRET";
            // AuthUrl here has no trailing slash while Settings' AuthServer has one, yet both lead
            // to the /auth/token path the server answers.
            return new CommunicationTachoShare(new SettingTachoShare { RefreshToken = refreshToken, AuthUrl = baseUrl + "auth", BaseUrl = baseUrl }, null);
        }

        /// <summary>VIN1 active 2024-03-10, VIN2 without files (no date), VIN3 active 2024-02-01, card DRV1 (country 0x0B) 2024-03-05.</summary>
        private void ServeFleet()
        {
            Serve("vehicles/VIN1/VIN1.DDD", new DateTime(2024, 3, 10));
            Directory.CreateDirectory(Path.Combine(served, "vehicles", "VIN2"));
            Serve("vehicles/VIN3/VIN3.DDD", new DateTime(2024, 2, 1));
            Serve("drivers/DRV1.0x0B/DRV1.DDD", new DateTime(2024, 3, 5));
        }

        /// <summary>Lays a file to serve under the stand-in's folder; its content names it, its write time is the data's date.</summary>
        private void Serve(string relativePath, DateTime date)
        {
            var path = Path.Combine(served, relativePath.Replace('/', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The content records the served path, so AssertSaved can tell which file was saved
            // under each name.
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes("tacho:" + relativePath));
            // The write time is set and later read as local time, so Day gives back the given
            // date.
            File.SetLastWriteTime(path, date);
        }

        /// <summary>The download folder holds exactly these served files, each under its own name.</summary>
        private void AssertSaved(params string[] relativePaths)
        {
            // Only the names of files directly in folder are compared, in ordinal order. Every
            // saved file must therefore sit at the top of folder, and no extra file may be there.
            Assert.Equal(relativePaths.Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal),
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            foreach (var relativePath in relativePaths)
                Assert.Equal(Encoding.ASCII.GetBytes("tacho:" + relativePath), File.ReadAllBytes(Path.Combine(folder, Path.GetFileName(relativePath))));
        }

        private ConnectionSettings Settings()
        {
            return new ConnectionSettings { ClientId = "cid", ClientSecret = "sec", AuthServer = baseUrl + "auth/", TokenPath = "token", TachoShareUrl = new Uri(baseUrl) };
        }

        private static async Task<T> Bounded<T>(Task<T> task)
        {
            // A task running past 30 seconds fails this assertion and is left running.
            Assert.True(await Task.WhenAny(task, Task.Delay(30000)) == task, "timed out");
            return await task;
        }

        private static Task<bool> Bounded(Task task)
        {
            // GetResult rethrows the task's own exception rather than an AggregateException, so
            // ThrowsAsync sees the credentials exception itself.
            return Bounded(task.ContinueWith(t => { t.GetAwaiter().GetResult(); return true; }));
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // Requests are taken one at a time and answered synchronously before the next one
                // is awaited.
                try { ctx = await listener.GetContextAsync(); } catch { return; }
                // Any exception in Answer, such as a missing form field, becomes a 500. Close then
                // sends whatever response was built.
                try { Answer(ctx.Request, ctx.Response); } catch { ctx.Response.StatusCode = 500; }
                ctx.Response.Close();
            }
        }

        private void Answer(HttpListenerRequest req, HttpListenerResponse res)
        {
            var path = req.Url.AbsolutePath;
            if (req.HttpMethod == "POST" && path == "/auth/token")
            {
                // The body is split on & and =, and + is turned into a space before unescaping, as
                // form encoding requires.
                var form = new StreamReader(req.InputStream).ReadToEnd().Split('&').Select(p => p.Split('='))
                    .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
                lock (requests) requests.Add("POST /auth/token " + form["grant_type"]);
                // A wrong client pair gives 401 before the grant is looked at. Next, a password
                // grant needs username user@acc and password pw, and a refresh grant needs the
                // current refresh value; otherwise the answer is 400 invalid_grant.
                if (req.Headers["Authorization"] != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(client)))
                    Json(res, 401, "{\"error\":\"invalid_client\"}");
                else if (form["grant_type"] == "password" ? form["username"] != "user@acc" || form["password"] != "pw" : form["refresh_token"] != refresh)
                    Json(res, 400, "{\"error\":\"invalid_grant\",\"error_description\":\"Bad credentials\"}");
                else
                {
                    // The pre-increment makes the first grant a1 and r1. Every grant replaces both
                    // values, so an older refresh value is refused afterwards.
                    access = "a" + ++issued;
                    refresh = "r" + issued;
                    Json(res, 200, "{\"access_token\":\"" + access + "\",\"refresh_token\":\"" + refresh + "\",\"expires_in\":3600}");
                }
                return;
            }
            // Requests are logged before the bearer check, so refused requests appear in the log
            // too.
            lock (requests) requests.Add(req.HttpMethod + " " + req.Url.PathAndQuery);
            var parts = path.Split('/');
            // Only the current access value passes, and the 401 body echoes the header that was
            // sent.
            if (req.Headers["Authorization"] != "Bearer " + access)
                Json(res, 401, "{\"error\":\"invalid_token\",\"error_description\":\"Access token expired: " + req.Headers["Authorization"] + "\"}");
            else if (path == "/vehicles" || path == "/drivers")
            {
                // Each vehicle (card) with the date of its newest file; one without files has none.
                var items = Owners(parts[1]).Select(o =>
                {
                    // Driver folders are named card number, dot, country code, and the two parts
                    // become separate fields.
                    var item = parts[1] == "vehicles" ? new JObject { ["vin"] = o } : new JObject { ["cardNumber"] = o.Split('.')[0], ["countryCode"] = o.Split('.')[1] };
                    var files = Directory.GetFiles(Path.Combine(served, parts[1], o));
                    if (files.Length > 0)
                        item[parts[1] == "vehicles" ? "lastActivityDate" : "lastDownloadDate"] = files.Max(f => Day(f));
                    return item;
                });
                Json(res, 200, new JObject { ["items"] = new JArray(items) }.ToString());
            }
            else if (parts.Length == 4 && (parts[1] == "vehicles" || parts[1] == "drivers") && parts[3] == "files")
            {
                // The files of the days from "from" up to, not including, "to".
                var kind = parts[1] == "vehicles" ? "activityDate" : "downloadDate";
                // yyyy-MM-dd strings compare in date order, so from is inclusive and to exclusive.
                // For example, from 03-06 to 03-11 takes the files of 03-08 and 03-10 and leaves
                // 03-04 out.
                string from = req.QueryString[kind + "-from"], to = req.QueryString[kind + "-to"];
                var owner = parts[1] == "vehicles" ? parts[2] : parts[2] + "." + req.QueryString["countryCode"];
                var dir = Path.Combine(served, parts[1], owner);
                // An owner without a folder gets an empty list and is answered like an empty
                // range.
                var files = (Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0])
                    .Where(f => string.CompareOrdinal(Day(f), from) >= 0 && string.CompareOrdinal(Day(f), to) < 0).OrderBy(f => f, StringComparer.Ordinal).ToList();
                if (files.Count == 0)
                {
                    res.StatusCode = 204;
                    return;
                }
                // A single file goes out raw under its own name, while several go out as one zip
                // named after the path's id, such as VIN1.zip. The client learns the name from
                // Content-Disposition.
                var name = files.Count == 1 ? Path.GetFileName(files[0]) : parts[2] + ".zip";
                var data = files.Count == 1 ? File.ReadAllBytes(files[0]) : Zip(files);
                res.ContentType = "application/octet-stream";
                res.AddHeader("Content-Disposition", "attachment; filename=\"" + name + "\"");
                res.OutputStream.Write(data, 0, data.Length);
            }
            else
                res.StatusCode = 404;
        }

        private IEnumerable<string> Owners(string kind)
        {
            var dir = Path.Combine(served, kind);
            return Directory.Exists(dir) ? Directory.GetDirectories(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal) : Enumerable.Empty<string>();
        }

        private static string Day(string file)
        {
            return File.GetLastWriteTime(file).ToString("yyyy-MM-dd");
        }

        private static byte[] Zip(IEnumerable<string> files)
        {
            using (var buffer = new MemoryStream())
            {
                // Disposing the zip stream finishes the archive before the buffer is copied, and
                // MemoryStream.ToArray still works after the buffer is closed with it.
                using (var zip = new ZipOutputStream(buffer))
                    foreach (var file in files)
                    {
                        zip.PutNextEntry(new ZipEntry(Path.GetFileName(file)));
                        var data = File.ReadAllBytes(file);
                        zip.Write(data, 0, data.Length);
                    }
                return buffer.ToArray();
            }
        }

        private static void Json(HttpListenerResponse res, int status, string body)
        {
            var data = Encoding.UTF8.GetBytes(body);
            res.StatusCode = status;
            res.ContentType = "application/json";
            res.OutputStream.Write(data, 0, data.Length);
        }
    }
}
