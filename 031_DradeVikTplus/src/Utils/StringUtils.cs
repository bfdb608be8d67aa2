/*
 * Static string helpers used across the library. Report text is wrapped or split into display
 * lines, control-type flags become translated labels, and byte arrays move to and from ASCII and
 * hex text. SQL fragments are built by comma or AND joins that all go through DelimJoin. There are
 * two Base64 compression round trips, one through LzfCompress and one through GZip with a length
 * prefix, and each decompress method reads only what its matching compress method wrote. Nothing
 * keeps state, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using DradeVik.Tplus.Utils.NewtonsoftJson;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachographBaseTypes.Enums;
using Newtonsoft.Json;
using DradeVik.Resources;

namespace DradeVik.Tplus.Utils
{
    public static class StringUtils
    {
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            return source.IndexOf(toCheck, comp) >= 0;
        }

        public static string ReplaceInsensitive(this string str, string from, string to)
        {
            // The search text is escaped so it matches literally, and each $ in the replacement is
            // doubled so Regex does not read it as a group reference; for example "Cost $5" with
            // "cost" replaced by "Price" gives "Price $5".
            return Regex.Replace(str, Regex.Escape(from ?? ""), (to ?? "").Replace("$", "$$"), RegexOptions.IgnoreCase);
        }

        public static List<string> WordWrap(string input, int maxCharacters)
        {
            var lines = new List<string>();
            
            // Text with no space or newline has no word boundaries, so it is cut into fixed
            // chunks: "ABCDEFG" with maxCharacters 3 gives "ABC", "DEF", "G".
            if (!input.Contains(" ") && !input.Contains("\n"))
            {
                for (int i = 0; i < input.Length; i += maxCharacters)
                    lines.Add(input.Substring(i, Math.Min(maxCharacters,
                        input.Length - i)));
                return lines;
            }
            var paragraphs = input.Split('\n');

            foreach (var paragraph in paragraphs)
            {
                var words = paragraph.Split(' ');

                var currentLine = "";

                foreach (var currentWord in words)
                {
                    // A line is flushed before the word that would make it too long, so a word
                    // longer than maxCharacters is never split; with maxCharacters 10, "aaa bbbb
                    // cccc" gives "aaa bbbb" then "cccc".
                    if (currentLine.Length > 0 && (currentLine + currentWord).Length > maxCharacters)
                    {
                        lines.Add(currentLine.Trim());
                        currentLine = String.Empty;
                    }

                    currentLine += currentWord + " ";
                }

                if (currentLine.Length > 0)
                    lines.Add(currentLine.Trim());
            }

            return lines;
        }
        /// <summary>
        /// Chooses where DivideText starts looking for a break in each line: a third of maxWidth,
        /// 80% of the average line length, or six characters before maxWidth. SpaceCharSeparation
        /// breaks only at spaces (menu button labels).
        /// </summary>
        public enum DivideTextMode
        {
            StartOneThirdMaxWidth,
            Start80Percent,
            StartPoliceResult,
            SpaceCharSeparation
        }

        /// <summary>
        /// Scans from the mode's start index for the first space, newline, '|' or '-', cuts the
        /// line there and rescans the rest. The separator is dropped, except that a hyphen stays at
        /// the end of its line. Output lines are joined with '\n', and '|' is a break point that
        /// never appears in the output.
        /// </summary>
        public static string DivideText(this string text, int maxWidth, DivideTextMode mode = DivideTextMode.StartOneThirdMaxWidth)
        {
            if (mode == DivideTextMode.SpaceCharSeparation)
            {
                // Words are joined into lines of at most maxWidth characters; a longer word keeps
                // a line of its own and is not cut. "Compact flash einlesen" with maxWidth 15 gives
                // "Compact flash" and "einlesen".
                var wrapped = "";
                var line = "";
                foreach (var word in text.Split(' '))
                {
                    if (line != "" && (line + " " + word).Length > maxWidth)
                    {
                        wrapped += (wrapped != "" ? "\n" : "") + line;
                        line = word;
                    }
                    else
                    {
                        line += (line != "" ? " " : "") + word;
                    }
                }

                return wrapped + (wrapped != "" ? "\n" : "") + line;
            }

            if (mode == DivideTextMode.StartPoliceResult)
            {
                text = text.Replace('\n', ' ').Replace("  ", " ");
            }
            else
            {
                text = text.Replace(';', '\n');
            }

            var length = text.Length;
            var lines = length / maxWidth + 1;
            bool cutMode = true;

            if (lines == 1 && length >= (maxWidth / 2 + 2))
            {
                cutMode = false;
                lines = 2;
            }

            int start;

            switch (mode)
            {
                case DivideTextMode.StartOneThirdMaxWidth:
                    start = maxWidth / 3;
                    break;
                case DivideTextMode.Start80Percent:

                    start = length / lines;
                    start -= (start / 5);
                    break;
                case DivideTextMode.StartPoliceResult:
                    // With maxWidth 40 the scan starts at index 34, so each line breaks at the
                    // first separator from there on.
                    start =  maxWidth - 6;
                    break;
                default:
                    start = 0;
                    break;
            }

            var result = "";

            for (int i = start; i < text.Length; i++)
            {
                if (text[i] == ' ' || text[i] == '\n' || text[i] == '|')
                {
                    if (result != "")
                    {
                        result += '\n';
                    }

                    result += text.Substring(0, i);
                    text = text.Substring(i + 1);
                    i = start;
                }
                else if (text[i] == '-')
                {
                    if (result != "")
                    {
                        result += '\n';
                    }

                    result += text.Substring(0, i + 1);
                    text = text.Substring(i + 1);
                    i = start;
                }

                // No separator was found before maxWidth, so the search goes backwards from start
                // for the nearest separator; if there is none, exactly maxWidth characters are
                // cut.
                if (i >= maxWidth && cutMode)
                {
                    int len = 0;
                    for (len = start; len > 0; len--)
                    {
                        if (text[len] == ' ' || text[len] == '\n' || text[len] == '|')
                        {
                            if (result != "")
                            {
                                result += '\n';
                            }

                            result += text.Substring(0, len);
                            text = text.Substring(len + 1);
                            i = start;
                            break;
                        }
                        else if (text[len] == '-')
                        {
                            if (result != "")
                            {
                                result += '\n';
                            }

                            result += text.Substring(0, len + 1);
                            text = text.Substring(len + 1);
                            i = start;
                            break;
                        }
                    }

                    // len is 0 only when the backward search found nothing; a 50-character word
                    // with maxWidth 40 becomes lines of 40 and 10 characters.
                    if (len <= 0)
                    {
                        if (result != "")
                        {
                            result += '\n';
                        }

                        result += text.Substring(0, maxWidth);
                        text = text.Substring(maxWidth);
                        i = start;
                    }
                }
            }

            if (result != "")
            {
                result += '\n';
            }

            result += text;

            // Pipes are removed only after all breaks are chosen, so they count toward the widths
            // while scanning.
            result = result.Replace("|", "");

            return result;
        }

        private static readonly Regex BracketPlaceholder = new Regex(@"(?<start>\[)(?<property>.*?)(?<end>\])", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Fills each placeholder with the value of the source's public property of that name,
        /// ignoring case: "[title] [name]" with a PrinterKeywords gives its Title and Name. Without a
        /// regex the placeholders are in brackets; a regex needs a "property" group. A null value
        /// gives an empty string, and a placeholder no property matches stays as it is, so a second
        /// call with another source can fill it.
        /// </summary>
        public static string FormatWith(this string format, object source, Regex placeholder = null)
        {
            if (format == null || source == null)
                return format;

            return (placeholder ?? BracketPlaceholder).Replace(format, match =>
            {
                var property = source.GetType().GetProperty(match.Groups["property"].Value,
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase);
                if (property == null)
                    return match.Value;
                return Convert.ToString(property.GetValue(source, null)) ?? "";
            });
        }

        /// <summary>
        /// Printing and display labels are each added when their flag is set, but only one download
        /// label is added: EgroundControl wins over CroundControl, which wins over VUGroundControl.
        /// With no flag set the result is an empty string.
        /// </summary>
        public static string ControlTypeText(ControlType number)
        {
            string result = "";

            if ((number & ControlType.PrintingControl) != 0)
            {
                result = result + TextResources.GetText(3974, "Drucken ");
            }

            if ((number & ControlType.DisplayControl) != 0)
            {
                result = result + TextResources.GetText(3975, "Anzeigen ");
            }

            if ((number & ControlType.EgroundControl) != 0)
            {
                result = result + TextResources.GetText(4716, "Karte und Fahrzeugeinheit herunterladen ");
            }
            else if ((number & ControlType.CroundControl) != 0)
            {
                result = result + TextResources.GetText(3972, "Karte herunterladen ");
            }
            else if ((number & ControlType.VUGroundControl) != 0)
            {
                result = result + TextResources.GetText(3973, "Fahrzeugeinheit herunterladen ");
            }

            return result;
        }

        /// <summary>
        /// AND is inserted only when both conditions are non-empty, otherwise the set one is
        /// returned; no parentheses are added, so conditions containing OR must bring their own.
        /// </summary>
        public static string GetInclusiveCondition(string condition1, string condition2)
        {
            return DelimJoin(condition1, condition2, " AND ");
        }

        /// <summary>
        /// Lazily yields each entry that parses as an integer and silently skips the rest; "1, x,3"
        /// yields 1 and 3, because int.TryParse accepts surrounding whitespace.
        /// </summary>
        public static IEnumerable<int> StringToIntList(string str, char separator = ',')
        {
            if (string.IsNullOrEmpty(str))
                yield break;

            foreach (var s in str.Split(separator))
            {
                int value;
                if (int.TryParse(s, out value))
                {
                    yield return value;
                }
            }
        }

        /// <summary>
        /// Convert string to byte array
        /// </summary>
        /// <param name="str">string, which shall be converted.</param>
        /// <returns>converted byte array.</returns>
        public static byte[] StringToByteArray(string str)
        {
            // ASCIIEncoding writes '?' for characters outside 7-bit ASCII, so only such text
            // survives the round trip through ByteArrayToString.
            return new ASCIIEncoding().GetBytes(str);
        }

        public static string ByteArrayToString(byte[] arr)
        {
            if (arr == null)
                return string.Empty;
            return new ASCIIEncoding().GetString(arr);
        }

        public static string ByteArrayToHexString(byte[] ba)
        {
            if (ba == null)
                return "";

            string hex = BitConverter.ToString(ba);
            return hex.Replace("-", "");
        }

        public static byte[] HexStringToByteArray(this string hex)
        {
            // Reads two hex digits at each even index; an odd-length string throws because the
            // last Substring runs past the end.
            return Enumerable.Range(0, hex.Length)
                                .Where(x => x % 2 == 0)
                                .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                                .ToArray(); // 將 16 進位字串轉成 byte
        }

        public static string BytesToShortHexString(this byte[] bytes, int start, int length)
        {
            // Ranges longer than 15 bytes show the first 10 and the last 5 bytes: start 0 and
            // length 20 show bytes 0–9, "...", then bytes 15–19.
            if (length > 15)
            {
                return BitConverter.ToString(bytes, start, 10) + "..." + BitConverter.ToString(bytes, start + length - 5, 5);
            }
            else
            {
                return BitConverter.ToString(bytes, start, length);
            }
        }

        public static string ToXString(ulong val)
        {
            return val.ToString() + " (0x" + val.ToString("X") + ")";
        }

        /// <summary>
        /// Null counts as empty, and delim is inserted only between two non-empty parts, so the
        /// list builders below can start from "" without a leading comma.
        /// </summary>
        public static string DelimJoin(this string a, string b, string delim)
        {
            if (a == null) a = "";
            if (b == null) b = "";

            bool aOk = a.Length > 0;
            bool bOk = b.Length > 0;

            if (aOk && bOk)
                return a + delim + b;
            else
                return a + b;
        }

        /// <summary>
        /// Joins the parts with delim between them, skipping null and empty parts as DelimJoin above.
        /// </summary>
        public static string DelimJoin(string delim, params string[] parts)
        {
            string ret = "";
            foreach (string part in parts)
                ret = DelimJoin(ret, part, delim);
            return ret;
        }

        /// <summary>
        /// The "D" format gives an enum's underlying number instead of its name, so enum items
        /// become e.g. "1,3"; every item must implement IFormattable.
        /// </summary>
        public static string DelimJoinEnumSql(System.Collections.IEnumerable items)
        {
            string str = "";
            if (items == null)
                return str;

            foreach (object item in items)
            {
                str = DelimJoin(str, (item as IFormattable).ToString("D",null), ",");
            }

            return str;
        }
        public static string DelimJoinSql(System.Collections.IEnumerable items)
        {
            string str = "";
            if (items == null)
                return str;

            foreach (object item in items)
            {
                str = DelimJoin(str, item.ToString(), ",");
            }

            return str;
        }

        public static string DelimJoinSqlStrings(System.Collections.IEnumerable items)
        {
            string str = "";
            if (items == null)
                return str;

            foreach (object item in items)
            {
                // Each value is quoted and its embedded single quotes are doubled, so it's becomes
                // 'it''s'. A null item gives '' because the null-conditional chain yields null,
                // which concatenates as empty.
                str = DelimJoin(str, "'" + item?.ToString().Replace("'", "''") + "'", ",");
            }

            return str;
        }

        public static string GetValueStringNo0(this int value)
        {
            if (value == 0)
                return "-";
            else
                return value.ToString();
        }

        public static string Compress(string text)
        {
            byte[] input = Encoding.UTF8.GetBytes(text);
            byte[] outputBuffer = new byte[input.Length + 100];

            var compressedSize = new LzfCompress().Compress(input, input.Length, outputBuffer, outputBuffer.Length);

            return Convert.ToBase64String(outputBuffer, 0, compressedSize);
        }

        public static string Decompress(string compressedText)
        {
            byte[] compressedBytes = Convert.FromBase64String(compressedText);
            if (compressedBytes.Length == 0)
                return string.Empty;
            // The decompressed size is not stored, so the buffer starts at twice the input length
            // and doubles for as long as LzfCompress returns 0.
            int buffersize = compressedBytes.Length * 2;
            byte[] outputBuffer = new byte[buffersize];

            var l = new LzfCompress();
            var uncompressedSize = l.Decompress(compressedBytes, compressedBytes.Length, outputBuffer, outputBuffer.Length);

            while (uncompressedSize == 0)
            {
                buffersize *= 2;

                outputBuffer = new byte[buffersize];

                uncompressedSize = l.Decompress(compressedBytes, compressedBytes.Length, outputBuffer, outputBuffer.Length);
            }

            return Encoding.UTF8.GetString(outputBuffer, 0, uncompressedSize);
        }



        public static string GZipCompress(string text)
        {
            byte[] input = Encoding.UTF8.GetBytes(text);
            MemoryStream ms = new MemoryStream();
            // leaveOpen keeps ms readable after the GZipStream is disposed, and disposing it first
            // flushes the final compressed block into ms.
            using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
            {
                zip.Write(input, 0, input.Length);
            }
            ms.Position = 0;
            byte[] compressed = new byte[ms.Length];
            ms.Read(compressed, 0, compressed.Length);

            // The layout is a 4-byte uncompressed length in BitConverter byte order, then the gzip
            // data, all Base64-encoded; 1000 input bytes that compress to 200 give a 204-byte
            // buffer.
            byte[] gzBuffer = new byte[compressed.Length + 4];
            System.Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
            System.Buffer.BlockCopy(BitConverter.GetBytes(input.Length), 0, gzBuffer, 0, 4);
            return Convert.ToBase64String(gzBuffer);
        }

        public static string GZipDecompress(string compressedText)
        {
            return Encoding.UTF8.GetString(GZipDecompressToBytes(compressedText));
        }

        public static byte[] GZipDecompressToBytes(string compressedText)
        {
            byte[] gzBuffer = Convert.FromBase64String(compressedText);
            using (MemoryStream ms = new MemoryStream())
            {
                // The length prefix written by GZipCompress sizes the output buffer, and the gzip
                // data after the prefix is copied into the stream and rewound before it is
                // decompressed.
                int msgLength = BitConverter.ToInt32(gzBuffer, 0);
                ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

                byte[] buffer = new byte[msgLength];

                ms.Position = 0;
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
                {
                    int total = 0;
                    int read;
                    while (total < buffer.Length && (read = zip.Read(buffer, total, buffer.Length - total)) > 0)
                        total += read;
                }

                return buffer;
            }
        }

        public static string GetLastDigitsInString(string a)
        {
            var returnVal = new StringBuilder();
            for (int i = a.Length - 1; i >= 0; i--)
            {
                if (!char.IsDigit(a[i]))
                    break;
                returnVal.Insert(0, a[i]);
            }
            return returnVal.ToString();

        }

        public static bool IsEmailValid(string email)
        {
            try
            {
                // Only parsing matters here. A null address raises ArgumentNullException, which is
                // an ArgumentException, so it also returns false.
                var addr = new MailAddress(email);
                return true;
            }
            catch (ArgumentException ex) //empty string or contains only whitespace
            {
                return false;
            }
            catch (FormatException fex) //string contains one address that is not in a recognized format, or there are multiple addresses in the string
            {
                return false;
            }
        }

        public static bool HasSqlServerGeometrySupport(string serverversion) //Required Sql Version >= 10.0.1600.22
        {
            int major;
            // Parses the major version before the first dot: "10.50.1600.1" gives true and
            // "9.00.5000" gives false; a string with no dot throws from Substring.
            if (int.TryParse(serverversion.Substring(0, serverversion.IndexOf('.')), out major) && major >= 10)
                return true;
            return false;
        }

        /// <summary>
        /// The shortest distance to a border (uf_DistanceToBorder of the maps database) needs SQL
        /// Server 2012 (major version 11) or later; parsed as in HasSqlServerGeometrySupport.
        /// </summary>
        public static bool HasSqlServerSupportForCalculationToBorder(string serverVersion)
        {
            int major;
            return int.TryParse(serverVersion.Substring(0, serverVersion.IndexOf('.')), out major) && major >= 11;
        }

        public static string GetOperation(Comparison comp)
        {
            string compOperator;
            switch (comp)
            {
                case Comparison.GreaterEqualThan:
                    compOperator = ">=";
                    break;
                case Comparison.GreaterThan:
                    compOperator = ">";
                    break;
                case Comparison.LessEqualThan:
                    compOperator = "<=";
                    break;
                case Comparison.LessThan:
                    compOperator = "<";
                    break;
                case Comparison.NotEqual:
                    compOperator = "<>";
                    break;
                default:
                    compOperator = "=";
                    break;
            }

            return compOperator;
        }

        public static Comparison GetComparisonOperator(string compOp)
        {
            // Exact ordinal matches only; any unrecognised text, such as " >=" with a leading
            // space, gives Equal, and null throws.
            var compOperator = Comparison.Equal;
            if (compOp.Equals(">="))
            {
                compOperator = Comparison.GreaterEqualThan;
            }
            else if (compOp.Equals(">"))
            {
                compOperator = Comparison.GreaterThan;
            }
            else if (compOp.Equals("<="))
            {
                compOperator = Comparison.LessEqualThan;
            }
            else if (compOp.Equals("<"))
            {
                compOperator = Comparison.LessThan;
            }
            else if (compOp.Equals("<>"))
            {
                compOperator = Comparison.NotEqual;
            }
            else if (compOp.Equals("="))
            {
                compOperator = Comparison.Equal;
            }

            return compOperator;
        }

        /// <summary>
        /// Names of the form C_yyyyMMdd_HHmm_... or M_... give that date and time. Anything else
        /// gives null.
        /// </summary>
        public static DateTime? GetFileDateFromName(string fileName)
        {
            if (fileName.StartsWith("C_", StringComparison.OrdinalIgnoreCase) || fileName.StartsWith("M_", StringComparison.OrdinalIgnoreCase))
            {
                var splitted = fileName.Split('_');
                if (splitted.Length > 2)
                {
                    string date = splitted[1];
                    string time = splitted[2];

                    DateTime dateFromFile;
                    if (DateTime.TryParseExact(date+time, "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateFromFile))
                    {
                        return dateFromFile;
                    }
                }
            }
            return null;
        }      
    }
}
