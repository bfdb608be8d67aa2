/*
 * Holds an elliptic-curve point as the uncompressed byte string 0x04 || X || Y under tag 6. The
 * point is either read from an implicitly tagged octet string or built from a point object. When
 * built, each coordinate is padded to the byte length of the curve order.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using System.Linq;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificatePublicPoint : SimpleCertificateElement
    {
        #region Static

        private static readonly string Name = "PublicPoint";

        private static readonly int Tag = 6;

        private static readonly byte DER_TAG_OCTET_STRING = 0x04;

        public static TachographCertificatePublicPoint GetInstance(Asn1Encodable o)
        {
            return new TachographCertificatePublicPoint(Asn1OctetString.GetInstance(Asn1TaggedObject.GetInstance(o), false).GetOctets());
        }
        #endregion

        private readonly byte[] _contents;

        public TachographCertificatePublicPoint(ECPoint point, ECDomainParameters parameter) : base(Name, Tag)
        {
            _contents = ToBytes(point, parameter);
        }

        public TachographCertificatePublicPoint(byte[] contents)
            : base(Name, Tag)
        {
            _contents = contents;
        }

        /// <summary>
        /// A 256-bit order gives byteLength 32 and a 65-byte array: byte 0 is DER_TAG_OCTET_STRING,
        /// X fills bytes 1 to 32 and Y bytes 33 to 64. CopyIntegerBytes right-aligns each
        /// coordinate, so short coordinates keep leading zero bytes.
        /// </summary>
        private byte[] ToBytes(ECPoint point, ECDomainParameters parameter)
        {
            BigInteger n = parameter.N;
            int byteLength = (n.BitLength + 7) / 8;

            byte[] publicPoint = new byte[byteLength * 2 + 1];

            int offset = 0;
            publicPoint[offset++] = DER_TAG_OCTET_STRING;
            offset = StreamUtil.CopyIntegerBytes(point.AffineXCoord.ToBigInteger(), byteLength, publicPoint, offset);
            StreamUtil.CopyIntegerBytes(point.AffineYCoord.ToBigInteger(), byteLength, publicPoint, offset);

            return publicPoint;
        }

        /// <summary>
        /// Wraps the contents in a DerOctetString under implicit tag 6.
        /// </summary>
        public override Asn1Object ToAsn1Object()
        {
            return new DerTaggedObject(false, Tag, new DerOctetString(GetContents()));
        }

        public override byte[] GetContents()
        {
            return _contents.ToArray();
        }
    }
}
