/*
 * Effective date of a certificate: a four-byte date under tag 0x25, with all encoding and range
 * checks inherited from TachographCertificateDate.
 */
using Org.BouncyCastle.Asn1;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateEffectiveDate : TachographCertificateDate
    {
        #region Static

        private static readonly string Name = "EffectiveDate";

        private static readonly int Tag = 0x25; //37

        public static TachographCertificateEffectiveDate GetInstance(Asn1Encodable o)
        {
            return new TachographCertificateEffectiveDate(GetContents(o, Tag, Name));
        }

        #endregion

        /// <summary>
        /// A DateTime converts implicitly to DateTimeOffset. Utc kind keeps a zero offset, while
        /// Local or Unspecified take the machine's local offset before the base turns the value
        /// into UTC seconds.
        /// </summary>
        public TachographCertificateEffectiveDate(System.DateTime dt) : base(Name, Tag, dt)
        {
        }

        public TachographCertificateEffectiveDate(long seconds) : base(Name, Tag, seconds)
        {
        }

        public TachographCertificateEffectiveDate(byte[] contents) : base(Name, Tag, contents)
        {
        }
    }
}
