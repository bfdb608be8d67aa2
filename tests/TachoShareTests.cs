using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Telematics.TachoShare;
using Xunit;

namespace TachoPlus.Tests
{
    public class TachoShareTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string baseUrl;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "tachoshare-" + Guid.NewGuid().ToString("N"));
        private readonly List<string> requests = new List<string>();
        private string access;
        private string refresh;
        private int issued;

        public TachoShareTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            baseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            Task.Run(Serve);
        }

        public void Dispose()
        {
            listener.Close();
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public async Task DownloadWritesVehicleAndDriverFilesAndReturnsEarliestDatePlusOneDay()
        {
            var service = new TachoShareService(Settings());
            await Bounded(service.Login("acc", "user", "pw"));
            var resume = await Bounded(service.StartDownload(folder, new DateTime(2024, 3, 1, 15, 30, 0)));

            Assert.Equal(Encoding.ASCII.GetBytes("tacho:VIN1"), File.ReadAllBytes(Path.Combine(folder, "VIN1.DDD")));
            Assert.Equal(Encoding.ASCII.GetBytes("tacho:DRV1"), File.ReadAllBytes(Path.Combine(folder, "DRV1.DDD")));
            Assert.Equal(2, Directory.GetFiles(folder).Length);
            Assert.Contains("GET /vehicles/VIN1/files?activityDate-from=2024-03-01&activityDate-to=2024-03-11&format=DDD", requests);
            Assert.Contains("GET /drivers/DRV1/files?countryCode=0x0B&downloadDate-from=2024-03-01&downloadDate-to=2024-03-06&format=DDD", requests);
            Assert.DoesNotContain(requests, r => r.StartsWith("GET /vehicles/VIN2/"));
            // VIN3 (active 2024-02-01, answered 204) is the earliest date seen, so it sets the resume point.
            Assert.Equal(new DateTime(2024, 2, 2), resume);
        }

        [Fact]
        public async Task WrongPasswordGivesInvalidUserCredentialsAndNoToken()
        {
            var settings = Settings();
            await Assert.ThrowsAsync<InvalidUserCredentialsException>(() => Bounded(new TachoShareService(settings).Login("acc", "user", "bad")));
            Assert.Null(settings.Token);
        }

        [Fact]
        public async Task ExpiredAccessTokenIsRefreshedAndTheRequestRetried()
        {
            var settings = Settings();
            var service = new TachoShareService(settings);
            await Bounded(service.Login("acc", "user", "pw"));
            access = "revoked";
            await Bounded(service.StartDownload(folder, null));

            Assert.Equal("a2", settings.Token.AccessToken);
            Assert.Equal(1, requests.Count(r => r == "POST /auth/token refresh_token"));
            Assert.True(File.Exists(Path.Combine(folder, "VIN1.DDD")) && File.Exists(Path.Combine(folder, "DRV1.DDD")));
        }

        private ConnectionSettings Settings()
        {
            return new ConnectionSettings { ClientId = "cid", ClientSecret = "sec", AuthServer = baseUrl + "auth/", TokenPath = "token", TachoShareUrl = new Uri(baseUrl) };
        }

        private static async Task<T> Bounded<T>(Task<T> task)
        {
            Assert.True(await Task.WhenAny(task, Task.Delay(30000)) == task, "timed out");
            return await task;
        }

        private static Task<bool> Bounded(Task task)
        {
            return Bounded(task.ContinueWith(t => { t.GetAwaiter().GetResult(); return true; }));
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); } catch { return; }
                try { Answer(ctx.Request, ctx.Response); } catch { ctx.Response.StatusCode = 500; }
                ctx.Response.Close();
            }
        }

        private void Answer(HttpListenerRequest req, HttpListenerResponse res)
        {
            var path = req.Url.AbsolutePath;
            if (req.HttpMethod == "POST" && path == "/auth/token")
            {
                var form = new StreamReader(req.InputStream).ReadToEnd().Split('&').Select(p => p.Split('='))
                    .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
                lock (requests) requests.Add("POST /auth/token " + form["grant_type"]);
                if (req.Headers["Authorization"] != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("cid:sec")))
                    Json(res, 401, "{\"error\":\"invalid_client\"}");
                else if (form["grant_type"] == "password" ? form["username"] != "user@acc" || form["password"] != "pw" : form["refresh_token"] != refresh)
                    Json(res, 400, "{\"error\":\"invalid_grant\",\"error_description\":\"Bad credentials\"}");
                else
                {
                    access = "a" + ++issued;
                    refresh = "r" + issued;
                    Json(res, 200, "{\"access_token\":\"" + access + "\",\"refresh_token\":\"" + refresh + "\",\"expires_in\":3600}");
                }
                return;
            }
            lock (requests) requests.Add(req.HttpMethod + " " + req.Url.PathAndQuery);
            var parts = path.Split('/');
            if (req.Headers["Authorization"] != "Bearer " + access)
                Json(res, 401, "{\"error\":\"invalid_token\",\"error_description\":\"Access token expired: " + req.Headers["Authorization"] + "\"}");
            else if (path == "/vehicles")
                Json(res, 200, "{\"items\":[{\"vin\":\"VIN1\",\"lastActivityDate\":\"2024-03-10\"},{\"vin\":\"VIN2\"},{\"vin\":\"VIN3\",\"lastActivityDate\":\"2024-02-01\"}]}");
            else if (path == "/drivers")
                Json(res, 200, "{\"items\":[{\"cardNumber\":\"DRV1\",\"countryCode\":\"0x0B\",\"lastDownloadDate\":\"2024-03-05\"}]}");
            else if (parts.Length == 4 && (parts[1] == "vehicles" || parts[1] == "drivers") && parts[3] == "files")
            {
                var kind = parts[1] == "vehicles" ? "activityDate" : "downloadDate";
                var from = req.QueryString[kind + "-from"];
                // Nothing can lie in a range that ends before it starts.
                if (string.CompareOrdinal(from, req.QueryString[kind + "-to"]) > 0)
                {
                    res.StatusCode = 204;
                    return;
                }
                var data = Encoding.ASCII.GetBytes("tacho:" + parts[2]);
                res.ContentType = "application/octet-stream";
                res.AddHeader("Content-Disposition", "attachment; filename=\"" + parts[2] + "." + req.QueryString["format"] + "\"");
                res.OutputStream.Write(data, 0, data.Length);
            }
            else
                res.StatusCode = 404;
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
