/*
 * Pairs a curve identifier with an encoded point and turns them into a BouncyCastle public key.
 * GetInstance unwraps application tag 0x49 and its inner sequence into domain parameters and a
 * public point. The constructor that takes those two resolves the curve from the OID and decodes
 * the point. The other constructors start from an existing key and derive the element forms from
 * it. GetKeySpec then returns ECPublicKeyParameters for use with BouncyCastle signers.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math.EC;

using System.Collections.Generic;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificatePublicKey : CompoundCertificateElement
    {
        #region Static

        private static readonly string Name = "PublicKey";

        private static readonly int Tag = 0x49; //73

        /// <summary>
        /// o must be a DerApplicationSpecific with tag 0x49 whose own sequence
        /// holds the OID first and the point second.
        /// </summary>
        public static TachographCertificatePublicKey GetInstance(Asn1Encodable o)
        {
            DerApplicationSpecific crtbod = o.ToAsn1Object() as DerApplicationSpecific;

            if (crtbod == null || crtbod.ApplicationTag != Tag)
            {
                throw new TachographCertificateException("Invalid tag for certificate public key");
            }

            Asn1Sequence element = Asn1Sequence.GetInstance(crtbod.GetObject(Asn1Tags.Sequence));

            return new TachographCertificatePublicKey(TachographCertificateDomainParameters.GetInstance(element[0]),
                                                      TachographCertificatePublicPoint.GetInstance(element[1]));
        }
        #endregion

        private readonly ECDomainParameters _pars;

        private readonly ECPoint _point;

        private readonly TachographCertificateDomainParameters domainParameters;

        private readonly TachographCertificatePublicPoint publicPoint;

        public TachographCertificatePublicKey(DerObjectIdentifier oid, ECPublicKeyParameters publicKey)
            : this(oid, publicKey.Q, publicKey.Parameters)
        { }

        /// <summary>
        /// Looks the OID up among TeleTrusT (Brainpool) curves, then among NIST curves. An OID in
        /// neither list leaves x9 null, and reading x9.Curve then throws NullReferenceException.
        /// DecodePoint expects the point bytes with their leading format byte, as
        /// TachographCertificatePublicPoint builds them.
        /// </summary>
        public TachographCertificatePublicKey(TachographCertificateDomainParameters domainParameters, TachographCertificatePublicPoint publicPoint) : base(Name, Tag)
        {
            this.domainParameters = domainParameters;
            this.publicPoint = publicPoint;

            X9ECParameters x9 = TeleTrusTNamedCurves.GetByOid(domainParameters.Oid);

            if (x9 == null)
            {
                x9 = NistNamedCurves.GetByOid(domainParameters.Oid);
            }

            var curve = x9.Curve;

            // Only the curve, generator, order and cofactor are taken from the named curve.
            ECDomainParameters par = new ECDomainParameters(curve, x9.G, x9.N, x9.H);

            _pars = new ECDomainParameters(curve, par.G, par.N, par.H, par.GetSeed());

            _point = curve.DecodePoint(publicPoint.GetContents());
        }

        /// <summary>
        /// Keeps point and pars as given and derives the point encoding from them. The oid is
        /// stored without checking that it names the curve in pars.
        /// </summary>
        public TachographCertificatePublicKey(DerObjectIdentifier oid, ECPoint point, ECDomainParameters pars) : base(Name, Tag)
        {
            _point = point;
            _pars = pars;

            this.domainParameters = new TachographCertificateDomainParameters(oid);
            this.publicPoint = new TachographCertificatePublicPoint(point, pars);
        }

        public ECPublicKeyParameters GetKeySpec()
        {
            return new ECPublicKeyParameters(_point, _pars);
        }

        public override string ToString()
        {
            return string.Format("domainParams(curve,G,H,N): ({0}, {1},{2},{3}) point {4}",
                                 _pars.Curve, _pars.G, _pars.H, _pars.N,
                                 _point);
        }

        protected override IEnumerable<CertificateElement> GetElements()
        {
            return new List<CertificateElement>
            {
                domainParameters, publicPoint
            };
        }
    }
}
