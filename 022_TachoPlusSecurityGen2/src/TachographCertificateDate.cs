/*
 * Stores a certificate date as whole Unix seconds and encodes it as four big-endian bytes. Every
 * constructor ends in Seconds: a DateTimeOffset is converted to UTC seconds, seconds are
 * range-checked by encoding them, and bytes are decoded. GetContents re-encodes Seconds, so
 * decoded bytes round-trip unchanged.
 */
using Org.BouncyCastle.Asn1;

using System;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateDate : SimpleCertificateElement
    {
        public TachographCertificateDate(string name, int tag, DateTimeOffset dt) : this(name, tag, dt.ToUniversalTime().ToUnixTimeSeconds())
        {
        }

        public TachographCertificateDate(string name, int tag, long seconds) : this(name, tag, ToByteArray(seconds))
        {
        }

        public TachographCertificateDate(string name, int tag, byte[] contents) : base(name, tag)
        {
            this.Seconds = ToLong(contents);
        }

        /// <summary>
        /// Accepts only 0 through 0xFFFFFFFF. For example, 0x01020304 becomes 01 02 03 04, with the
        /// lowest byte written last.
        /// </summary>
        private static byte[] ToByteArray(long seconds)
        {
            if (seconds < 0 || seconds > 0xffffffffL)
            {
                throw new TachographCertificateException("Date out of range: " + seconds.ToString());
            }

            byte[] dateEncoded = new byte[4];

            for (int i = 3; i >= 0; i--)
            {
                dateEncoded[i] = (byte)(seconds & 0xFF);
                seconds >>= 8;
            }

            return dateEncoded;
        }

        /// <summary>
        /// Anything other than exactly four bytes throws. The result is unsigned, so FF FF FF FF
        /// gives 4294967295, which ToByteArray accepts again.
        /// </summary>
        private static long ToLong(byte[] bytes)
        {
            if (bytes.Length != 4)
            {
                throw new TachographCertificateException("Certificate date should consist of four bytes");
            }

            long value = 0;

            for (int i = 0; i < bytes.Length; i++)
            {
                value = (value << 8) + (bytes[i] & 0xFF);
            }

            return value;
        }

        public override string ToString()
        {
            return GetUtcDateTime().UtcDateTime.ToString("u");
        }

        /// <summary>
        /// FromUnixTimeSeconds returns a zero offset, so the value is in UTC.
        /// </summary>
        public DateTimeOffset GetUtcDateTime()
        {
            return DateTimeOffset.FromUnixTimeSeconds(Seconds);
        }

        public long Seconds
        {
            get;
            private set;
        }

        public override byte[] GetContents()
        {
            return ToByteArray(Seconds);
        }
    }
}
