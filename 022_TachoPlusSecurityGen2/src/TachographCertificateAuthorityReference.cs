/*
 * Holds the eight-byte reference to the authority whose key signed a certificate, under tag 2, and
 * exposes it parsed as a KID. GetInstance pulls the raw bytes out of an ASN.1 element through the
 * inherited GetContents helper and passes them to the constructor.
 */
using Org.BouncyCastle.Utilities;

using Org.BouncyCastle.Asn1;

using DradeVik.Tplus;

using System.Linq;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateAuthorityReference : SimpleCertificateElement
    {
        #region Static

        private static readonly string Name = "AuthorityReference";

        private static readonly int Tag = 2;

        private static readonly int LENGTH = 8;

        public static TachographCertificateAuthorityReference GetInstance(Asn1Encodable o)
        {
            return new TachographCertificateAuthorityReference(GetContents(o, Tag, Name));
        }

        #endregion

        private readonly byte[] _contents;

        /// <summary>
        /// Rejects any length other than 8 before storing, and a null array fails on Length. The
        /// caller's array is kept as it is, while GetContents hands out copies.
        /// </summary>
        public TachographCertificateAuthorityReference(byte[] contents) : base(Name, Tag)
        {
            if (contents.Length != LENGTH)
            {
                throw new TachographCertificateException("Invalid length for certificate authority reference");
            }

            _contents = contents;

            var buffer = new BsBufferItem(contents);
            KeyIdentifier = new KID(buffer);
        }

        public KID KeyIdentifier
        {
            get;
        }

        public override byte[] GetContents()
        {
            return _contents.ToArray();
        }

        public override string ToString()
        {
            return KeyIdentifier.ToString();
        }
    }
}
