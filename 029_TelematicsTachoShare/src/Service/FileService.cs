/*
 * Fetches one tachograph file from the service and writes it, or the entries of the zip it
 * carries, into the destination folder. The two public overloads wrap the vehicle or driver client
 * call in a delegate and add a log label. The private RequestFile runs that delegate with the
 * configured format, handles an empty answer, optionally unpacks, checks each target path and
 * writes the bytes. Failures inside it are logged and reported as false rather than thrown.
 */
using NodaTime;
using DradeVik.Tplus.Logger;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Telematics.TachoShare.Model;

namespace Telematics.TachoShare.Service
{
    public class FileService : IFileService
    {
        private ITachoShareClient tachoShareClient;
        private IDefaultFileSystem fileSystemService;
        private FileFormat fileFormat;
        private string destinationFolder;
        private bool unzipDriverFiles;
        private Log logger;

        public FileService(ITachoShareClient tachoShareClient, FileFormat fileFormat, string destinationFolder , bool unzipDriverFiles, Log logFactory)
            : this(tachoShareClient, fileFormat, destinationFolder, unzipDriverFiles, logFactory, new DefaultFileSystem())
        {
        }

        /// <summary>
        /// Writes and existence checks go through the given IDefaultFileSystem. The shorter
        /// constructor passes DefaultFileSystem.
        /// </summary>
        public FileService(ITachoShareClient client, FileFormat fileFormat, string destinationFolder, bool unzipDriverFiles, Log logFactory, IDefaultFileSystem fsWrapper)
        {
            tachoShareClient = client;
            fileSystemService = fsWrapper;
            logger = logFactory;
            this.fileFormat = fileFormat;
            this.unzipDriverFiles = unzipDriverFiles;
            this.destinationFolder = destinationFolder;
        }

        public Task<bool> RequestFile(string vin, LocalDate? from, LocalDate to)
        {
            return RequestFile(vin, (async fileFormat => {
                var vehicleFile = await tachoShareClient.GetVehicleFile(vin, from, to, fileFormat);
                return vehicleFile;
            }));
        }

        public Task<bool> RequestFile(string cardNumber, byte countryCode, LocalDate? from, LocalDate to)
        {
            // Label used only in log messages: the card number followed by the country code,
            // written by ByteHexConverter, in brackets.
            var item = cardNumber + "[" + ByteHexConverter.Write(countryCode) + "]";
            return RequestFile(item, (async fileFormat => {
                var driverFile = await tachoShareClient.GetDriverFile(cardNumber, countryCode, from, to, fileFormat);
                return driverFile;
            }));
        }

        private async Task<bool> RequestFile(string item, Func<FileFormat, Task<ExportableTachoFile>> getFile)
        {
            // Runs before the try, so a failure to create the folder reaches the caller instead of
            // being logged.
            CreateDirectoryIfNotExists(this.destinationFolder);
            try
            {
                var file = await getFile(fileFormat);
                if (file == null)
                {
                    logger?.Warning("No Content for {0}", new object[] { item });
                    return false;
                }

                var files = new List<ExportableTachoFile> { file };
                // Applies to vehicle files too, since both overloads share this path. Data that is
                // not a zip is written as received.
                if (unzipDriverFiles && CompressionUtils.IsZipCompressedData(file.data))
                {
                    files = CompressionUtils.DeCompressZipDataAsTachoFiles(file.data);
                }

                var result = true;
                foreach (var tachofile in files)
                {
                    // A rooted entry name makes Path.Combine ignore the folder, and the next check
                    // then rejects it.
                    var destinationPath = System.IO.Path.Combine(this.destinationFolder, tachofile.name);
                    if (!IsInsideDestinationFolder(destinationPath))
                    {
                        logger?.Warning("Skipping file '{0}' of {1} as it points outside the destination folder", new object[] { tachofile.name, item });
                        result = false;
                        continue;
                    }
                    fileSystemService.WriteAllBytes(destinationPath, tachofile.data);
                    // The non-short-circuit & checks every file. One skipped or missing file makes
                    // the whole call false, while the rest are still written.
                    result = result & fileSystemService.FileExists(destinationPath);
                }
                return result;
            }
            catch (Exception exception)
            {
                LogException(item, exception);
                return false;
            }
        }

        private void LogException(string item, Exception exc)
        {
            var excMessage = ServerResponseException.Format(exc);
            if (excMessage != null)
            {
                logger?.Error("Skipping '{0}' as server response: {1}", new object[] { item, excMessage });
            } else
            {
                logger?.Error("Skipping '{0}' because of exception", new object[] { exc, item });
            }
        }

        private bool IsInsideDestinationFolder(string path)
        {
            var baseFolder = System.IO.Path.GetFullPath(string.IsNullOrEmpty(this.destinationFolder) ? "." : this.destinationFolder);
            var fullPath = System.IO.Path.GetFullPath(path);
            var separator = System.IO.Path.DirectorySeparatorChar.ToString();
            // The trailing separator stops a sibling folder dl2 from matching base dl. For
            // example, name ../x resolves beside the folder and is rejected, while a/../b stays
            // inside.
            var prefix = baseFolder.EndsWith(separator) ? baseFolder : baseFolder + separator;
            return fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        private void CreateDirectoryIfNotExists(string destinationFolder)
        {
            if (!fileSystemService.FolderExists(destinationFolder))
            {
                (new System.IO.DirectoryInfo(destinationFolder)).Create();
            }
        }
    }
}
