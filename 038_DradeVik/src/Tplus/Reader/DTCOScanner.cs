/*
 * Parses a file or stream through a DataParser and raises OnDataScanned with the ScanData that the
 * base Scanner produces. ReadFile first works out a collection time, then fills the parser's
 * buffer from the file, then parses. The collection time comes from the first of several file name
 * patterns that yields a valid time. If none does, the file's last write time is used. Any result
 * later than now is capped to now.
 */
using System;
using TachoPlus.Parser;
using GaltaFen.DataContract.Settings;
using System.IO;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Tplus.Reader
{
    public class DTCOScanner : Scanner
    {
        public event DataScanned OnDataScanned;

        public ScanData ReadFile(DataParser parser, string pathToFile)
        {
            // The collection time is read from the file name and metadata before the file is
            // opened for reading.
            DateTime collectionDateTime = ParseFileCollectionDate(new FileInfo(pathToFile));

            // The stream is closed whether ReadStreamToBuffer returns normally or throws.
            using (FileStream fs = new FileStream(pathToFile, FileMode.Open, FileAccess.Read))
            {
                parser.ReadStreamToBuffer(fs);
            }
            return ParseData(parser, collectionDateTime);
        }

        public ScanData ReadStream(FileStream fileStream, DateTime? fDateTime = null, ParserSettings parserSettings = null)
        {
            DataParser dp = new DataParser(fileStream, parserSettings);
            // No collection time is derived here, so fDateTime reaches the base parser as given,
            // possibly null.
            return ParseData(dp, fDateTime);
        }

        public new ScanData ParseData(DataParser parser, DateTime? collectionDateTime = null)
        {
            ScanData scanData = base.ParseData(parser, collectionDateTime);

            // Subscribers are notified only after base parsing has returned.
            if (OnDataScanned != null && OnDataScanned.GetInvocationList().Length > 0)
            {
                OnDataScanned(scanData);
            }

            return scanData;
        }

        public static DateTime ParseFileCollectionDate(FileInfo fi)
        {
            return ParseFileCollectionDate(fi.Name, fi.LastWriteTimeUtc);
        }

        public static DateTime ParseFileCollectionDate(string fileName, DateTime lastWriteTimeUtc)
        {
            DateTime collectTime = lastWriteTimeUtc;
            // The patterns are tried in order, and && stops at the first DtParse that succeeds.
            // For example, a name that fits the first pattern is cut down to its eight date digits
            // and parsed as yyyyMMdd.
            if (
                !DtParse(fileName, "^C_.+_C([12][0-9][0-9][0-9])([01][0-9])([0-3][0-9])_F[0-9]+_R.+$", "$1$2$3", "yyyyMMdd", ref collectTime)
                && !DtParse(fileName, @"^.+([0-9][0-9])([01][0-9])([0-3][0-9])([0-2][0-9])([0-5][0-9])\.C1B$", "$1$2$3$4$5", "yyMMddHHmm", ref collectTime)
                && !DtParse(fileName, @"^[C,D,M,S]_.+_([12][0-9][0-9][0-9])([01][0-9])([0-3][0-9])_([0-2][0-9])([0-5][0-9])\.TGD$", "$1$2$3$4$5", "yyyyMMddHHmm", ref collectTime)
                && !DtParse(fileName, "^[C,D,M,S]_([12][0-9][0-9][0-9])([01][0-9])([0-3][0-9])_([0-2][0-9])([0-5][0-9])_.*$", "$1$2$3$4$5", "yyyyMMddHHmm", ref collectTime)
                && !DtParse(fileName, "^[C,D,M,S]_([0-9][0-9])([01][0-9])([0-3][0-9])_([0-2][0-9])([0-5][0-9])_.*$", "$1$2$3$4$5", "yyMMddHHmm", ref collectTime)
                && !DtParse(fileName, "^[C,D,M,S]_([12][0-9][0-9][0-9])([01][0-9])([0-3][0-9])_([0-2][0-9])([0-5][0-9])[0-5][0-9]_.*$", "$1$2$3$4$5", "yyyyMMddHHmm", ref collectTime)
             )
            {
                // DtParse writes collectTime only on success, so this sets the value it already
                // holds.
                collectTime = lastWriteTimeUtc;
            }

            // A UTC value (the write time fallback) is compared with the UTC clock, a file name time with the local one.
            DateTime now = collectTime.Kind == DateTimeKind.Utc ? DateTime.UtcNow : DateTime.Now;
            if (collectTime > now) collectTime = now;

            return collectTime;
        }

        private static bool DtParse(string filename, string regex, string replex, string dtformat, ref DateTime collectTime)
        {
            // The patterns are anchored at both ends, so on a match the whole name becomes the
            // captured digits; with no match Regex.Replace returns the name unchanged.
            string strdt = Regex.Replace(filename, regex, replex, RegexOptions.IgnoreCase);
            if (strdt == filename) return false;

            DateTime tempdt;

            // TryParseExact rejects digit runs that the regex allows but that form no real date,
            // such as month 19. The result has Kind Unspecified.
            if (DateTime.TryParseExact(strdt, dtformat, null, DateTimeStyles.None, out tempdt))
            {
                // An out-of-range result counts as a failure, so the caller moves on to the next
                // pattern.
                if (tempdt >= new DateTime(1970, 1, 1) && tempdt <= DateTime.Now)
                {
                    collectTime = tempdt;
                    return true;
                }
            }

            return false;
        }
    }
}
