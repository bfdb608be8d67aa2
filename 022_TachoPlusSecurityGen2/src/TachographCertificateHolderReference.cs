/*
 * Holds the eight-byte reference that identifies a certificate holder under tag 32, parsed as a
 * KID like the authority reference. Matches and ToAuthorityReference link holder and authority
 * references by comparing or reusing the same eight bytes.
 */
using Org.BouncyCastle.Utilities;

using Org.BouncyCastle.Asn1;

using DradeVik.Tplus;

using System.Linq;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateHolderReference : SimpleCertificateElement
    {
        #region Static

        private static readonly string Name = "HolderReference";

        private static readonly int Tag = 32;

        private static readonly int LENGTH = 8;

        public static TachographCertificateHolderReference GetInstance(Asn1Encodable o)
        {
            return new TachographCertificateHolderReference(GetContents(o, Tag, Name));
        }

        #endregion

        private readonly byte[] _contents;

        /// <summary>
        /// Rejects any length other than 8. The caller's array is stored as it is.
        /// </summary>
        public TachographCertificateHolderReference(byte[] contents) : base(Name, Tag)
        {
            if (contents.Length != LENGTH)
            {
                throw new TachographCertificateException("Invalid length for certificate holder reference");
            }

            _contents = contents;
            var buffer = new BsBufferItem(contents);
            KeyIdentifier = new KID(buffer);
        }

        public KID KeyIdentifier
        {
            get;
        }

        /// <summary>
        /// Built from a copy of the bytes, so it always passes the authority reference's length
        /// check.
        /// </summary>
        public TachographCertificateAuthorityReference ToAuthorityReference()
        {
            return new TachographCertificateAuthorityReference(GetContents());
        }

        /// <summary>
        /// Compares the two eight-byte values byte for byte. A null authority throws
        /// NullReferenceException.
        /// </summary>
        public bool Matches(TachographCertificateAuthorityReference authority)
        {
            return Arrays.AreEqual(_contents, authority.GetContents());
        }

        public override byte[] GetContents()
        {            
            return _contents.ToArray();
        }

        public override string ToString()
        {
            return KeyIdentifier.ToString();
        }

        public override string ToString(string prefix)
        {
            return prefix + ToString();
        }
    }
}
