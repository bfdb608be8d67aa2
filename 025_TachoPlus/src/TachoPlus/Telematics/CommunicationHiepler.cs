/*
 * Fetches tachograph DDD file records and driver card records from two configured HTTP services
 * and hands the JSON bodies to HieplerParseJson for conversion. Each call builds its own
 * HttpClient, whose handler comes from ProxyUtils for that service address, and disposes it when
 * the call ends. The GET query carries the escaped user name and password and, once a
 * last-download time is set in Settings, a day filter computed from it. Failures are logged and
 * rethrown to the caller.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using TachoPlus.Telematics.HieplerTypes;

namespace TachoPlus.Telematics
{
    public class CommunicationHiepler
    {
        private DradeVik.Tplus.Logger.Log _log;

        public CommunicationHiepler(Settings.SettingHiepler settings, DradeVik.Tplus.Logger.Log log)
        {
            Settings = settings;
            _log = log;
        }

        public Settings.SettingHiepler Settings { get; set; }

        public async Task<List<HieplerDddFile>> GetDddFilesAsync()
        {
            // The client and its proxy handler live only for this call; the address decides which
            // proxy settings ProxyUtils applies.
            using (var client = GetHttpClient(Settings.DddFilesServiceAddress))
            {
                int? downloadLastNumberOfDays = GetDownloadLastNumberOfDays(Settings.LastDownloadedDatetimeDddFiles);
                // `%3E` is the URL encoding of '>', so with 3 days the fragment reads
                // `&upToDays>DATEADD(day,-3,Getdate())` once decoded.
                string filterDays = downloadLastNumberOfDays != null ? string.Format("&upToDays%3EDATEADD(day,-{0},Getdate())", downloadLastNumberOfDays.Value) : "";

                // A null user name or password is sent as an empty value, and `qualiId` is
                // appended with no value to end the query.
                var serviceUrl = Settings.DddFilesServiceAddress
                                 + "?userName=" + Uri.EscapeDataString(Settings.Username ?? "") + "&password=" + Uri.EscapeDataString(Settings.Password ?? "") + filterDays
                                 + "&qualiId=";
                try
                {
                    var response = await client.GetAsync(serviceUrl);
                    // A non-2xx status throws HttpRequestException here, which the general catch
                    // below logs and rethrows.
                    response.EnsureSuccessStatusCode();

                    if (response.IsSuccessStatusCode)
                    {
                        using (var sr = new StreamReader(await response.Content.ReadAsStreamAsync()))
                        {
                            // The body is deserialized without a target type, so the parser
                            // receives a dynamic JSON token tree.
                            dynamic dddFilesResult = JsonConvert.DeserializeObject(sr.ReadToEnd());
                            var dddFiles = HieplerParseJson.ParseDddFilesData(dddFilesResult, _log);
                            _log?.Info(string.Format("Hiepler: total Files downloaded {0}", (object)dddFiles.Count), Array.Empty<object>());

                            return dddFiles;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (AggregateException aggregationException)
                {
                    // Unwraps the AggregateException so the log and the caller see the underlying
                    // cause, not the wrapper.
                    var ex = aggregationException.GetBaseException();
                    _log?.Error("error getting data from GetDddFilesAsync service " + ex.Message + " " + ex.StackTrace, Array.Empty<object>());
                    throw ex;
                }
                catch (Exception ex)
                {
                    _log?.Error("error getting data from GetDddFilesAsync service " + ex.Message + " " + ex.StackTrace, Array.Empty<object>());
                    throw ex;
                }
            }
        }

        public async Task<List<HieplerDriver>> GetDriverCardsInfoAsync()
        {
            using (var client = GetHttpClient(Settings.DriverCardsServiceAddress))
            {
                int? downloadLastNumberOfDays = GetDownloadLastNumberOfDays(Settings.LastDownloadedDatetimeDriverCardData);
                // Same day filter as for DDD files, but applied to the `TSUpDoc` field.
                string filterDays = downloadLastNumberOfDays != null ? string.Format("&TSUpDoc%3EDATEADD(day,-{0},Getdate())", downloadLastNumberOfDays.Value) : "";

                var serviceUrl = Settings.DriverCardsServiceAddress
                                 + "?userName=" + Uri.EscapeDataString(Settings.Username ?? "") + "&password=" + Uri.EscapeDataString(Settings.Password ?? "") + filterDays;
                try
                {
                    var response = await client.GetAsync(serviceUrl);
                    response.EnsureSuccessStatusCode();

                    if (response.IsSuccessStatusCode)
                    {
                        using (var sr = new StreamReader(await response.Content.ReadAsStreamAsync()))
                        {
                            // JArray.Parse expects a top-level JSON array; any other body throws,
                            // and that exception is logged and rethrown below.
                            var driverCardsInfo = JArray.Parse(sr.ReadToEnd());
                            return HieplerParseJson.ParseDriverCardsData(driverCardsInfo, _log);
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (AggregateException aggregationException)
                {
                    var ex = aggregationException.GetBaseException();
                    _log?.Error(GetLogExceptionMessage("GetDriverCardsDataAsync", ex), Array.Empty<object>());
                    throw ex;
                }
                catch (Exception ex)
                {
                    _log?.Error(GetLogExceptionMessage("GetDriverCardsDataAsync", ex), Array.Empty<object>());
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Builds the log text from the origin name, the message and the stack trace, plus one
        /// level of inner exception when there is one.
        /// </summary>
        private string GetLogExceptionMessage(string origin, Exception ex)
        {
            var message = "error getting data from " + origin + " service " + ex.Message + " " + ex.StackTrace;
            if (ex.InnerException != null)
            {
                message += " inner exception " + ex.InnerException.Message + " " + ex.InnerException.StackTrace;
            }
            return message;
        }

        private HttpClient GetHttpClient(string url)
        {
            return new HttpClient(ProxyUtils.GetHttpClientHandler(Settings, url, _log));
        }

        /// <summary>
        /// Returns null when nothing has been downloaded yet, which means no day filter. Otherwise
        /// it gives the days elapsed, rounded up: 50 hours ago gives 3. A result of 0 is raised
        /// to 1 so the filter still covers the last day.
        /// </summary>
        private int? GetDownloadLastNumberOfDays(DateTime? lastDownloadedTime)
        {
            int? numberOfDays = null;
            if (lastDownloadedTime != null)
            {
                // Uses local time, so the stored timestamp is compared as local time; a download
                // 2.1 days ago gives Ceiling(2.1) = 3.
                numberOfDays = (int)Math.Ceiling((DateTime.Now - lastDownloadedTime.Value).TotalDays);
                if (numberOfDays == 0)
                {
                    numberOfDays = 1;
                }
            }
            return numberOfDays;
        }
    }
}
