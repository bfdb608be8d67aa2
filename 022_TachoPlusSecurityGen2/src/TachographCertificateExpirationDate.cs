/*
 * Expiration date of a certificate: the same four-byte date under tag 0x24, with encoding and
 * range checks inherited from TachographCertificateDate.
 */
using Org.BouncyCastle.Asn1;
using System;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateExpirationDate : TachographCertificateDate
    {
        #region Static

        private static readonly string Name = "ExpirationDate";

        private static readonly int Tag = 0x24; //36

        public static TachographCertificateExpirationDate GetInstance(Asn1Encodable o)
        {
            return new TachographCertificateExpirationDate(GetContents(o, Tag, Name));
        }

        #endregion

        /// <summary>
        /// Takes a DateTimeOffset, so its offset is honoured when converting to UTC seconds. A time
        /// before the Unix epoch or beyond 0xFFFFFFFF seconds throws.
        /// </summary>
        public TachographCertificateExpirationDate (DateTimeOffset dt) : base(Name, Tag, dt)
        {
        }

        public TachographCertificateExpirationDate(long seconds) : base(Name, Tag, seconds)
        {
        }

        public TachographCertificateExpirationDate(byte[] contents) : base(Name, Tag, contents)
        {
        }
    }
}
