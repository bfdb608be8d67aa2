/*
 * Single-byte profile identifier under tag 0x29, defaulting to 0. GetContents emits just that
 * byte.
 */
using Org.BouncyCastle.Asn1;

using System;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateProfileIdentifier : SimpleCertificateElement
    {
        #region Static

        private static readonly String Name = "ProfileIdentifier";

        private static readonly int Tag = 0x29; //41

        public static TachographCertificateProfileIdentifier GetInstance(Asn1Encodable o)
        {
            // Only the first content byte is kept: extra bytes are dropped, and empty contents
            // throw IndexOutOfRangeException.
            return new TachographCertificateProfileIdentifier(GetContents(o, Tag, Name) [0]);
        }
        #endregion

        public TachographCertificateProfileIdentifier() : this(0x00)
        {
        }

        public TachographCertificateProfileIdentifier(byte value) : base(Name, Tag)
        {
            this.Value = value;
        }

        public byte Value
        {
            get;
        }

        /// <summary>
        /// Always one byte, so a parsed identifier that had extra bytes re-encodes shorter than it
        /// arrived.
        /// </summary>
        public override byte[] GetContents()
        {
            return new byte[] { Value };
        }

        public override String ToString()
        {
            return Value.ToString();
        }
    }
}
