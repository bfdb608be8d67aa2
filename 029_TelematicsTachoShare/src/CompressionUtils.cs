/*
 * Detects and unpacks compressed tachograph downloads held in memory. The Is… checks compare the
 * leading bytes with the ZIP local-file signature or the gzip magic number. This lets a caller
 * test a download before choosing DeCompressGzipData for a single stream, or one of the ZIP
 * methods for an archive of several files. All work is done on byte arrays through MemoryStreams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Telematics.TachoShare.Model;

namespace Telematics.TachoShare
{
    public class CompressionUtils
    {
        /// <summary>
        /// BitConverter reads the leading bytes in the machine's byte order; on the usual
        /// little-endian platforms these constants match the bytes as they appear at the start of
        /// each format.
        /// </summary>
        private const int ZIP_HEADER_BYTES = 0x04034b50;
        private const ushort GZIP_HEADER_BYTES = 0x8b1f;

        public static bool IsZipCompressedData(byte[] data) => BitConverter.ToInt32(data, 0) == ZIP_HEADER_BYTES;
        
        public static bool IsGZipCompressedData(byte[] data) => BitConverter.ToUInt16(data, 0) == GZIP_HEADER_BYTES;
        
        /// <summary>
        /// The ZIP test runs first and needs four bytes, so an array shorter than four bytes makes
        /// BitConverter throw instead of returning false.
        /// </summary>
        public static bool IsCompressedData(byte[] data) => IsZipCompressedData(data) || IsGZipCompressedData(data);

        public static byte[] DeCompressGzipData(byte[] compressedData)
        {
            Console.WriteLine("Test");
            using (var zipStream = new MemoryStream(compressedData))
            using (var unzippedStream = new GZipStream(zipStream, CompressionMode.Decompress, false))
            using (var output = new MemoryStream())
            {
                unzippedStream.CopyTo(output);
                return output.ToArray();
            }
        }
        
        /// <summary>
        /// Returns each entry's content in archive order without names;
        /// DeCompressZipDataAsTachoFiles keeps the names.
        /// </summary>
        public static List<byte[]> DeCompressZipData(byte[] compressedData)
        {
            var files = new List<byte[] >();
            using (var zipStream = new MemoryStream(compressedData))
            using (var unzippedStream = new ZipArchive(zipStream))
            {
                foreach(var entry in unzippedStream.Entries)
                {
                    using (var inputStream = entry.Open())
                    using (MemoryStream output = new MemoryStream())
                    {
                        inputStream.CopyTo(output);
                        files.Add(output.ToArray());
                    }
                }
                return files;
            }
        }

        /// <summary>
        /// Same walk as DeCompressZipData, but pairs each entry's bytes with ZipArchiveEntry.Name,
        /// the file name without its folder path.
        /// </summary>
        public static List<ExportableTachoFile> DeCompressZipDataAsTachoFiles(byte[] compressedData)
        {
            var files = new List<ExportableTachoFile>();
            using (var zipStream = new MemoryStream(compressedData))
            using (var unzippedStream = new ZipArchive(zipStream))
            {
                foreach (var entry in unzippedStream.Entries)
                {
                    using (var inputStream = entry.Open())
                    using (MemoryStream output = new MemoryStream())
                    {
                        inputStream.CopyTo(output);
                        var file = new ExportableTachoFile();
                        file.name = entry.Name;
                        file.data = output.ToArray();
                        files.Add(file);
                    }
                }
                return files;
            }
        }
    }
}
