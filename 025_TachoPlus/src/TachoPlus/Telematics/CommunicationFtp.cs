/*
 * Downloads files from an FTP or SFTP server into a local directory and returns the time the
 * caller should start from next run. Only files newer than a given start time are kept, and when a
 * filter is set, only those with an allowed extension. DownloadFiles splits an optional port off
 * the host, picks the protocol from Settings and hands off to FtpDownload or SftpDownload, which
 * both use the extension filter built once in the constructor. The SFTP path walks directories
 * itself and, when a file fails, can return an earlier time so that the file is listed again.
 */
using SCPOperationLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using FluentFTP;
using TachoPlus.Telematics.Settings;
using Telematics.Common;
using Tplus.Common;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Logger;

namespace TachoPlus.Telematics
{
    public class CommunicationFtp
    {
        public SettingFtp Settings { get; set; }

        private Log _log { get; set; }

        private FTPclient _ftp;
        private Renci.SshNet.SftpClient _sftp;
        /// <summary>
        /// Holds the extensions from the comma-separated setting, trimmed and lower-cased. An empty
        /// list means every extension is allowed.
        /// </summary>
        private List<string> _extensionFilterList;

        public CommunicationFtp(SettingFtp settings, Log log)
        {
            Settings = settings;
            _log = log;

            // An empty setting leaves the list empty. Otherwise " DDD, v1b" becomes ["ddd",
            // "v1b"].
            if (string.IsNullOrEmpty(settings.FileExtensionFilter))
                _extensionFilterList = new List<string>();
            else
                _extensionFilterList = settings.FileExtensionFilter.Split(',').Select(p => p.Trim().ToLower()).ToList();
        }

        public DateTime DownloadFiles(DirectoryInfo fileSourceDirInfo, DateTime startDate, int timeOutSecs = 15)
        {
            // The text after the last colon is used as the port if it parses as an int: "srv:2121"
            // gives port 2121 and host "srv". Without a numeric suffix the whole Host is kept and
            // the default port is used, 22 for SFTP and 21 for FTP.
            bool isPortParsed = int.TryParse(Settings.Host.Split(':').Reverse().ToArray()[0], out int parsedPort);
            string host = Settings.Host;
            if (isPortParsed) { host = string.Join(":", host.Split(':').Reverse().Skip(1).Reverse()); }
            // This sets the protocol for the whole process, not just this connection.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            DateTime? latestFileDateTime = null;
            if (Settings.IsSFtp)
            {
                Renci.SshNet.ConnectionInfo connectionInfo = new Renci.SshNet.ConnectionInfo(
                    host,
                    isPortParsed ? parsedPort : 22,
                    Settings.Username,
                    new Renci.SshNet.PasswordAuthenticationMethod(Settings.Username, Settings.Password));
                _sftp = new Renci.SshNet.SftpClient(connectionInfo);
                try
                {
                    _sftp.Connect();
                    latestFileDateTime = SftpDownload(fileSourceDirInfo, startDate);
                }
                finally
                {
                    // The client disconnects only if it is connected, and it is always disposed,
                    // even when listing or downloading threw.
                    if (_sftp.IsConnected) _sftp.Disconnect();
                    _sftp.Dispose();
                }
            }
            else
            {
                _ftp = new FTPclient(host,
                    isPortParsed ? parsedPort : 21,
                    Settings.Username,
                    Settings.Password,
                    Settings.EnableSsl,
                    timeOutSecs);
                latestFileDateTime = FtpDownload(fileSourceDirInfo, startDate);
            }
            // When nothing newer was found, the caller's start time is returned, so its stored
            // time does not move.
            return latestFileDateTime ?? startDate;
        }

        private DateTime? FtpDownload(DirectoryInfo fileSourceDirInfo, DateTime startDate)
        {
            string fileStartDirectory = string.IsNullOrEmpty(Settings.StartDirectory) ? "/" : Settings.StartDirectory;

            List<FTPclient.FTPfileInfo> files =
            _ftp.ListDirectoryFiles(Path.Combine(fileStartDirectory), Settings.RecursiveDownload, Settings.ManuallyCrawlDirectories);
            // The date test is strict, so a file stamped exactly at startDate is not fetched
            // again.
            files = files.Where(x => IsFileExtensionAllowed(x.Extension) && startDate < x.FileDateTime).ToList();

            _ftp.Download(files, fileSourceDirInfo.FullName, Settings.DeleteFilesAfterDownload, false, _log);
            if (files.Count == 0)
                return null;
            else
                return files.OrderByDescending(x => x.FileDateTime).FirstOrDefault().FileDateTime;
        }

        private DateTime? SftpDownload(DirectoryInfo fileSourceDirInfo, DateTime startDate)
        {
            string fileStartDirectory = string.IsNullOrEmpty(Settings.StartDirectory) ? "/" : Settings.StartDirectory;

            List<Renci.SshNet.Sftp.ISftpFile> sFiles = GetFilesAllSubDirectoriesSftpServer(Path.Combine(fileStartDirectory));
            // Only the date is filtered here, because the extension filter was already applied
            // while listing.
            sFiles = sFiles.Where(x => startDate < x.LastWriteTimeUtc).ToList();
            DateTime? earliestFailed = null;

            foreach (var remoteFile in sFiles)
            {
                if (remoteFile.IsRegularFile)
                {
                    try
                    {
                        FileUtils.SaveFile(_sftp.ReadAllBytes(remoteFile.FullName), remoteFile.Name, remoteFile.LastWriteTimeUtc, fileSourceDirInfo);
                        _log?.Debug2("Downloaded: " + remoteFile.Name + " to " + fileSourceDirInfo.FullName);
                        if (Settings.DeleteFilesAfterDownload)
                        {
                            _sftp.DeleteFile(remoteFile.FullName);
                            _log?.Debug2("Deleted: " + remoteFile.Name + " remotely");
                        }
                    }
                    catch (Exception ex)
                    {
                        _log?.Error("Error FtpDownload: " + ex.Message);
                        // Only the oldest failed file's time is kept.
                        if (earliestFailed == null || remoteFile.LastWriteTimeUtc < earliestFailed.Value)
                            earliestFailed = remoteFile.LastWriteTimeUtc;
                    }
                }
            }

            // Returning one tick before the oldest failure puts the caller's next startDate just
            // below that file's time, so the strict filter lists it again. For example, a failure
            // at 10:00:00 returns 09:59:59.9999999. Newer files that did succeed are listed again
            // as well.
            if (earliestFailed != null)
                return earliestFailed.Value.AddTicks(-1);
            if (sFiles.Count == 0)
                return null;
            else
                return sFiles.OrderByDescending(x => x.LastWriteTimeUtc).FirstOrDefault().LastWriteTimeUtc;
        }

        /// <summary>
        /// Walks the tree depth-first and collects regular files that pass the extension filter.
        /// Subfolders are entered only when RecursiveDownload is set.
        /// </summary>
        private List<Renci.SshNet.Sftp.ISftpFile> GetFilesAllSubDirectoriesSftpServer(string dir)
        {
            var fileSubList = new List<Renci.SshNet.Sftp.ISftpFile>();

            foreach (var file in _sftp.ListDirectory(dir).ToList())
            {
                // Skipping the self and parent entries keeps the recursion from walking back into
                // the same or a higher folder.
                if (file.Name == ".." || file.Name == ".") continue;
                if (file.IsRegularFile && IsFileExtensionAllowed(GetExtension(file.Name)))
                    fileSubList.Add(file);
                if (file.IsDirectory && Settings.RecursiveDownload)
                {
                    fileSubList.AddRange(GetFilesAllSubDirectoriesSftpServer(file.FullName));
                }
            }
            return fileSubList;
        }

        private bool IsFileExtensionAllowed(string extension)
        {
            // The match ignores case because both sides are lower-cased.
            return _extensionFilterList.Count == 0 || _extensionFilterList.Contains(extension.ToLower());
        }


        /// <summary>
        /// Returns the text after the last dot only if its length is within the bounds, which are
        /// three by default: "a.ddd" gives "ddd" and "a.json" gives "". A name without a dot is
        /// taken whole, so "abc" gives "abc" and "abcd" gives "".
        /// </summary>
        private static string GetExtension(string name, int minLenExtension = 3, int maxLenExtension = 3)
        {
            string[] nameParts = name.Split('.');
            string postfix = nameParts[nameParts.Length - 1];
            if (postfix.Length >= minLenExtension && postfix.Length <= maxLenExtension)
            { return postfix; }
            return ""; // no file extension found
        }
    }
}
