/*
 * Collects stateless string helpers: text layout for narrow columns, delimited joins that build
 * SQL list fragments, byte and hex conversion, GZip-plus-Base64 packing, and parsing of comparison
 * operators, SQL Server version strings and dated file names. The SQL list builders fold their
 * items through the two-argument DelimJoin, so empty pieces vanish. GZipCompress and
 * GZipDecompressToBytes share a 4-byte length-prefix layout and work only as a pair.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Utils
{
    public static class StringUtils
    {
        /// <summary>
        /// Word-wraps a string to a specified maximum length.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="maxCharacters">The max characters.</param>
        /// <returns></returns>
        public static List<String> WordWrap(string input, int maxCharacters)
        {
            var lines = new List<string>();

            // Text with no space or newline is cut into fixed chunks, e.g. "ABCDEFG" with max 3
            // gives "ABC", "DEF", "G".
            if (!input.Contains(" ") && !input.Contains("\n"))
            {
                for (int i = 0; i < input.Length; i+=maxCharacters)
                {
                    lines.Add(input.Substring(i, Math.Min(maxCharacters, input.Length - i)));
                }
                return lines;
            }

            // Each newline starts a new output line, and a blank input line yields an empty string
            // entry.
            var inputlines = input.Split('\n');
            foreach (var line in inputlines)
            {
                string[] words = line.Split(' ');

                string actualLine = "";
                foreach (string word in words)
                {
                    // actualLine carries a trailing space, so "ab " plus "cd" measures 5. A single
                    // word longer than maxCharacters is never split; it becomes its own over-long
                    // line.
                    if (actualLine.Length > 0 && (actualLine + word).Length > maxCharacters)
                    {
                        lines.Add(actualLine.Trim());
                        actualLine = "";
                    }
                    actualLine = actualLine + word + " ";
                }

                if (actualLine.Length > 0)
                    lines.Add(actualLine.Trim());
            }
            return lines;
        }

        public enum DivideTextMode { StartOneThirdMaxWidth, Start80Percent, StartPoliceResult };

        public static string DivideText(string text, int maxWidth, DivideTextMode mode = DivideTextMode.StartOneThirdMaxWidth)
        {
            // Police mode flattens line breaks into spaces and collapses each pair of spaces. The
            // other modes turn ';' into a forced break point.
            if (mode == DivideTextMode.StartPoliceResult)
                text = text.Replace('\n', ' ').Replace("  ", " ");
            else
                text = text.Replace(';', '\n');

            int textlength = text.Length;

            // Estimates the line count, e.g. 90 chars at width 40 gives 3.
            int maximumLines = textlength / maxWidth + 1;
            bool guaranteeWordbreakPosition = true;
            // Text of about half the width or more that fits one line is forced onto two lines.
            // For example, width 40 and 25 chars gives 2 lines, and the hard-break pass below is
            // switched off.
            if (maximumLines == 1 && textlength >= (maxWidth / 2 + 2))
            {
                guaranteeWordbreakPosition = false;
                maximumLines = 2;                
            }

            int start;
            switch (mode)
            {
                // Where scanning for a break begins, e.g. width 30 gives 10.
                case DivideTextMode.StartOneThirdMaxWidth: start = maxWidth / 3; break;
                // For 50 chars at width 40 (2 lines), this gives 25 and then 25 - 5 = 20.
                case DivideTextMode.Start80Percent: start = textlength / maximumLines;start -= start / 5; break;
                case DivideTextMode.StartPoliceResult: start = maxWidth - 6; break;
                default: start = 0; break;
            }

            string helper = "";
            // Scans forward from start for a break. After each cut the remaining text is rescanned
            // from start, so every line is at least about start characters long.
            for (int i = start; i < text.Length; i++)
            {
                // Space, newline and '|' end the line and are dropped; '|' is an invisible break
                // hint.
                if (text[i] == ' ' || text[i] == '\n' || text[i] == '|')
                {
                    if (helper != "")
                        helper += "\n";
                    helper += text.Substring(0, i);
                    text = text.Substring(i + 1);
                    i = start;
                }
                else if (text[i] == '-')
                {
                    if (helper != "")
                        helper += "\n";
                    // A hyphen stays at the end of the line it breaks.
                    helper += text.Substring(0, i + 1); // incl '-'
                    text = text.Substring(i + 1);
                    i = start;
                }
                
                // When no break was found within maxWidth, this searches backward from start for a
                // separator.
                if (i >= maxWidth && guaranteeWordbreakPosition)
                {
                    int l = 0;
                    l = start;
                    for (; l > 0; l--)
                        if (text[l] == ' ' || text[l] == '\n' || text[l] == '|')
                        {
                            if (helper != "")
                                helper += "\n";
                            helper += text.Substring(0, l);
                            text = text.Substring(l + 1);
                            i = start;
                            break;
                        }
                        else if (text[l] == '-')
                        {
                            if (helper != "")
                                helper += "\n";
                            helper += text.Substring(0, l + 1);
                            text = text.Substring(l + 1);
                            i = start;
                            break;
                        }
                    // No separator before start, so the text is cut hard at exactly maxWidth
                    // characters.
                    if (l <= 0)
                    {
                        if (helper != "")
                            helper += "\n";
                        helper += text.Substring(0, maxWidth);
                        text = text.Substring(maxWidth);
                        i = start;
                    }
                }

            }
            if (helper != "")
                helper += "\n";
            helper += text;
            helper = helper.Replace("|", ""); // to assure that the '|' are not printed at all
            return helper;
        }

        public static string GetInclusiveCondition(string condition1, string condition2)
        {
            // An empty or null side is dropped, so ("a=1", "") gives "a=1" without a dangling AND.
            return DelimJoin(condition1, condition2, " AND ");
        }

        /// <summary>
        /// The sequence is evaluated lazily on enumeration. Entries that are not integers are
        /// skipped, so "1,x,3" yields 1 and 3.
        /// </summary>
        public static IEnumerable<int> StringToIntList(string str, char separator = ',') 
        {
            if (string.IsNullOrEmpty(str))
            {
                yield break;
            }
            foreach (string s in str.Split(separator))
            {
                int res;
                if (int.TryParse(s, out res))
                {
                    yield return res;
                }
            }
        }

        public static byte[] StringToByteArray(string str)
        {
            // ASCII encoding replaces characters above 127 with '?'.
            var encoding = new System.Text.ASCIIEncoding();
            return encoding.GetBytes(str);
        }

        public static string ByteArrayToString(byte[] arr)
        {
            if (arr == null) return String.Empty; 
            var encoding = new System.Text.ASCIIEncoding();
            return encoding.GetString(arr);
        }

        public static string ByteArrayToHexString(byte[] ba, bool withTrailing0x = false)
        {
            if (ba == null)
            {
                return "";
            }
            // BitConverter gives "0A-FF" for {0x0A, 0xFF}; the dashes are removed to get "0AFF",
            // with "0x" put in front when withTrailing0x is true.
            string hex = BitConverter.ToString(ba);

            hex = hex.Replace("-", "");
            if (!withTrailing0x)
                return hex;

            return "0x" + hex;
        }


        public static string BytesToShortHexString(byte[] bytes, int start, int length)
        {
            // Long ranges show the first 10 and the last 5 bytes, dash-separated. For length 20
            // from start 0, these are bytes 0-9 and 15-19.
            if (length> 15)
            {
                return BitConverter.ToString(bytes, start, 10) + "..." + BitConverter.ToString(bytes, start + length - 5, 5);
            }
            return BitConverter.ToString(bytes, start, length);
        }

        public static string ToXString(ulong val)
        {
            // E.g. 255 gives "255 (0xFF)".
            return val.ToString() + " (0x" + val.ToString("X") + ")";
        }

        /// <summary>
        /// Joins two strings together using the given delimiter (only if both parameters contain non-zero-length strings)
        /// </summary>
        public static string DelimJoin(string a, string b, string delim)
        {
            // Null counts as empty, so ("x", null, ",") gives "x".
            if (a == null) a = "";
            if (b == null) b = "";
            if (a.Length > 0 && b.Length > 0)
            {
                return a + delim + b;
            }
            return a + b;
        }

        /// <summary>
        /// Unlike the two-argument overload, empty entries still get delimiters: (",", "a", "",
        /// "b") gives "a,,b".
        /// </summary>
        public static string DelimJoin(string delimiter, params string[] strings)
        {
            if (strings.Length == 0) return "";
            var builder = new StringBuilder();
            for (int i = 0; i < strings.Length; i++)
            {
                var s = strings[i];
                if (i == 0)
                {
                    builder.Append(s);
                }
                else
                {
                    builder.Append(delimiter);
                    builder.Append(s);
                }
            }
            return builder.ToString();
        }

        public static string DelimJoinEnumSql(System.Collections.IEnumerable items)
        {
            string reta = "";
            if (items == null) return reta;

            foreach (var o in items)
            {
                // The "D" format writes each enum as its integer value, e.g. "1,4". Every item
                // must implement IFormattable.
                reta = DelimJoin(reta, (o as IFormattable).ToString("D", null), ",");
            }
            return reta;
        }

        public static string DelimJoinSql(System.Collections.IEnumerable items)
        {
            string reta = "";
            if (items == null) return reta;

            foreach (var o in items)
            {
                // Items whose ToString is empty are dropped by DelimJoin.
                reta = DelimJoin(reta, o.ToString(), ",");
            }
            return reta;
        }

        public static string DelimJoinSqlStrings(System.Collections.IEnumerable items)
        {
            string reta = "";
            if (items == null) return reta;

            foreach (var o in items)
            {
                // Each item is quoted with embedded quotes doubled, so O'Neil becomes 'O''Neil'
                // and null becomes ''. Because of the quotes, no entry is ever dropped.
                reta = DelimJoin(reta, "'" + (o != null ? o.ToString().Replace("'", "''") : null) + "'", ",");
            }
            return reta;
        }

        public static string GetValueStringNo0(int value)
        {
            return value == 0 ? "-" : value.ToString();
        }

        /// <summary>
        /// uses GZip to compress a string.
        /// This version incorporates a length-prefix into the compressed data stream
        /// http://stackoverflow.com/questions/1415154/c-sharp-compressing-and-decompressing-a-string
        /// </summary>
        /// <param name="text">The uncompressed string</param>
        /// <returns>base64 encoded compressed string, prefixed with a 32-bit integer length</returns>
        public static string GZipCompress(string text)
        {
            // Layout: 4 bytes of uncompressed UTF-8 length, in machine byte order, then the GZip
            // data, all Base64-encoded.
            var buffer = Encoding.UTF8.GetBytes(text);
            var memoryStream = new MemoryStream();
            // leaveOpen is true so memoryStream stays readable. Disposing the GZipStream first
            // flushes the final block, so this step must complete before reading.
            using (GZipStream gsip = new GZipStream(memoryStream, CompressionMode.Compress, true))
            {
                gsip.Write(buffer, 0, buffer.Length);
            }

            memoryStream.Position = 0;

            var compressedData = new byte[memoryStream.Length];
            memoryStream.Read(compressedData, 0, compressedData.Length);

            var gZipBuffer = new byte[compressedData.Length + 4];
            Buffer.BlockCopy(compressedData, 0, gZipBuffer, 4, compressedData.Length);
            Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gZipBuffer, 0, 4);
            return Convert.ToBase64String(gZipBuffer);
        }

        /// <summary>
        /// decompress a GZip-deflated and base64 encoded string
        /// This version incorporates a length-prefix onto the compressed data stream
        /// </summary>
        /// <param name="compressedText">base64 encoded prefixed with a 32-bit integer length</param>
        /// <returns>The uncompressed string</returns>
        public static string GZipDecompress(string compressedText)
        {
            return Encoding.UTF8.GetString(GZipDecompressToBytes(compressedText));
        }

        public static byte[] GZipDecompressToBytes(string compressedText)
        {
            byte[] data = Convert.FromBase64String(compressedText);
            using (MemoryStream ms = new MemoryStream())
            {
                // The length prefix sizes the output buffer; data that lacks the prefix produces a
                // wrong size or an exception.
                int numberOfBytesInUncompressedStream = BitConverter.ToInt32(data, 0);
                ms.Write(data, 4, data.Length - 4);

                var buffer = new byte[numberOfBytesInUncompressedStream];
                ms.Position = 0;
                using (GZipStream gsip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    int totalRead = 0;
                    int read;
                    // Reads until the buffer is full or the stream ends. If the stream is shorter,
                    // the rest of the buffer stays zero.
                    while (totalRead < buffer.Length && (read = gsip.Read(buffer, totalRead, buffer.Length - totalRead)) > 0)
                        totalRead += read;
                }
                return buffer;
            }
        }




        public static string GetLastDigitsInString(string a)
        {
            StringBuilder sb = new StringBuilder();
            // Walks back from the end while characters are digits: "AB123" gives "123", and "12A"
            // gives "".
            for (int i = a.Length - 1; i >= 0; i--)
            {
                if (!Char.IsDigit(a[i])) break;
                sb.Insert(0, a[i]);
            }
            return sb.ToString();
        }


        public static bool IsEmailValid(string email)
        {
            try
            {
                // The MailAddress constructor does the parsing. Null and empty input raise
                // ArgumentException subtypes and return false.
                var m = new System.Net.Mail.MailAddress(email);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        //see http://msdn.microsoft.com/en-us/library/bb933876.aspx
        public static bool HasSqlServerGeometrySupport(string serverversion)
        {
            int? majorServerVersion = GetSqlServerMajorVersion(serverversion);
            return majorServerVersion!= null && majorServerVersion >= 10;
        }

        public static bool HasSqlServerSupportForCalculationToBorder(string serverVersion)
        {
            int? majorServerVersion = GetSqlServerMajorVersion(serverVersion);
            return majorServerVersion != null && majorServerVersion >= 11;
        }

        //"ProductVersion: \u00099.00.3027.00"
        private static int? GetSqlServerMajorVersion(string serverVersion)
        {
            // Takes the text before the first '.'. "10.50.1600.1" gives 10, a prefixed string like
            // the sample above fails TryParse and gives null, and a string without '.' makes
            // Substring throw.
            string majorVersion = serverVersion.Substring(0, serverVersion.IndexOf('.'));
            int majorNummeric;
            if (int.TryParse(majorVersion, out majorNummeric))
            {
                return majorNummeric;
            }
            return null;
        }

        public static string GetOperation(Comparison comp)
        {
            switch (comp)
            {
                case Comparison.GreaterEqualThan:
                    return (">=");
                case Comparison.GreaterThan:
                    return (">");
                case Comparison.LessEqualThan:
                    return ("<=");
                case Comparison.LessThan:
                    return ("<");
                case Comparison.NotEqual:
                    return ("<>");
                case Comparison.Equal:
                // Equal and any unlisted value both map to "=".
                default:
                    return ("=");
            }
        }
        public static Comparison GetComparisonOperator(string compOp)
        {
            // Matching is exact, with no trimming; any unrecognised text stays Equal.
            Comparison comparisonOperator = Comparison.Equal;
            if (compOp.Equals(">="))
                comparisonOperator = Comparison.GreaterEqualThan;
            else if (compOp.Equals(">"))
                comparisonOperator = Comparison.GreaterThan;
            else if (compOp.Equals("<="))
                comparisonOperator = Comparison.LessEqualThan;
            else if (compOp.Equals("<"))
                comparisonOperator = Comparison.LessThan;
            else if (compOp.Equals("<>"))
                comparisonOperator = Comparison.NotEqual;
            else if (compOp.Equals("="))
                comparisonOperator = Comparison.Equal;
            return comparisonOperator;
        }

        public static DateTime? GetFileDateFromName(string fileName)
        {
            // Expects "C_" or "M_" (any case) followed by a yyyyMMdd part and an HHmm part
            // separated by underscores. Any other shape returns null.
            if (fileName.StartsWith("C_", StringComparison.OrdinalIgnoreCase) || fileName.StartsWith("M_", StringComparison.OrdinalIgnoreCase))
            {
                var splitted = fileName.Split('_');
                if (splitted.Length > 2)
                {
                    string date = splitted[1];
                    string time = splitted[2];

                    DateTime dateFromFile;
                    if (DateTime.TryParseExact(date+time, "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateFromFile))
                    {
                        return dateFromFile;
                    }
                }
            }
            return null;
        }

    }
}
