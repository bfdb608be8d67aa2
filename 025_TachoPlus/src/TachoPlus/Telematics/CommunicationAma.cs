/*
 * Fetches .ddd files from a SOAP web service with a stored username and password. GetData lists
 * the files between the two dates, converted to UTC, fetches each one by ID, and saves every file
 * with a non-empty payload under its name and upload time. Any exception abandons the run and
 * returns null; success returns the end date as passed in.
 */
using System;
using TachoPlus.Telematics.AmaServiceReference;
using TachoPlus.Telematics.Settings;
using TachoPlus.Telematics.Utils;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Utils;
using System.IO;

namespace TachoPlus.Telematics
{
    public class CommunicationAma
    {
        public SettingAma Settings { get; set; }
        private WebSATTachoWSSoapClient _client;
        private Credentials _credentials;
        private Log _log { get; set; }

        public CommunicationAma(SettingAma settings, Log log)
        {
            Settings = settings;
            _log = log;
            // The endpoint comes from the client configuration entry with this name. Its address
            // is then used to pick the proxy from the settings.
            _client = new WebSATTachoWSSoapClient("WebSATTachoWSSoap");

            ProxyUtils.SetDefaultProxy(Settings, _client.Endpoint.Address.Uri.ToString(), _log);


            _credentials = new Credentials
            {
                Username = settings.Username,
                Password = settings.Password
            };
        }

        /// <summary>
        /// Retrieves .ddd files from AMA web service and save them in fileSourceDirInfo
        /// </summary>
        public DateTime? GetData(DirectoryInfo fileSourceDirInfo, DateTime startDate, DateTime endDate)
            {
                var start = startDate.ToUniversalTime();
                var end = endDate.ToUniversalTime();

            try
            {
                var files = _client.GetDDDFiles(_credentials, start, end);
                var total = 0;

                foreach (var file in files)
                {
                    var dddFile = _client.GetDDDFile(_credentials, file.ID);
                    // A null or empty payload is skipped and not counted in the total.
                    if (dddFile.ddd != null && dddFile.ddd.Length > 0)
                    {
                        FileUtils.SaveFile(dddFile.ddd, dddFile.Filename, dddFile.UploadDt, fileSourceDirInfo);
                        total++;
                    }
                }
                _log?.Info($"AMA: total Files downloaded {total}");
            }
            catch (Exception ex)
            {
                _log?.Error($"AMA: error GetDDDFiles {ex.Message}, {ex.StackTrace}");
                // Null tells the caller the run failed, unlike the end date that success returns.
                return null;
            }
            return endDate;

            }
        }
    }
