/*
 * Wraps the object identifier that names the curve of a certificate public key, listed under tag
 * 6. GetInstance accepts whatever DerObjectIdentifier.GetInstance can convert. ToAsn1Object
 * returns the identifier itself with no tagging, and TachographCertificatePublicKey looks the
 * curve up by Oid.
 */
using Org.BouncyCastle.Asn1;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateDomainParameters : CertificateElement
    {
        #region Static

        private static readonly string Name = "DomainParameters";

        private static readonly int Tag = 0x06; // 6

        public static TachographCertificateDomainParameters GetInstance(Asn1Encodable o)
        {
            return new TachographCertificateDomainParameters(DerObjectIdentifier.GetInstance(o));
        }

        #endregion

        public TachographCertificateDomainParameters(DerObjectIdentifier oid) : base(Name, Tag)
        {
            this.Oid = oid;
        }

        public DerObjectIdentifier Oid
        {
            get;
        }

        public override Asn1Object ToAsn1Object()
        {
            return Oid;
        }

        public override string ToString(string prefix)
        {
            return prefix + Name + " " + Oid?.ToString();
        }
    }
}
