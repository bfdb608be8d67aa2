/*
 * Decoding of code-page text straight from a byte array, for values stored as raw bytes (e.g. a
 * vehicle registration identification kept in the database).
 */
using System;
using System.Text;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public partial class ISO8859_STRING
    {
        /// <summary>
        /// The bytes start..start+length-1 decoded as ISO-8859-codePage (the system default for a
        /// code page of 0 or an unknown one), NUL padding removed and trimmed.
        /// </summary>
        public static string GetString(byte[] buffer, int start, int length, int codePage)
        {
            Encoding encoding;
            try
            {
                encoding = codePage > 0 ? Encoding.GetEncoding("ISO-8859-" + codePage) : Encoding.GetEncoding(0);
            }
            catch (Exception)
            {
                encoding = Encoding.GetEncoding(0);
            }
            return encoding.GetString(buffer, start, length).Replace("\0", "").Trim();
        }
    }
}
