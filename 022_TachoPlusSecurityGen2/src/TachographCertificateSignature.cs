/*
 * Keeps a signature in plain form, r followed by s in two equal fixed-width halves, under tag
 * 0x37. It converts to and from the DER SEQUENCE of two INTEGERs. The two-argument constructor
 * decodes DER through GetPlainSignature, and GetEncodedSignature rebuilds DER from the stored
 * halves.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Utilities;

using DradeVik.Tplus.Utils;

using System.IO;
using System.Linq;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateSignature : SimpleCertificateElement
    {
        #region Static

        private static readonly string Name = "Signature";

        private static readonly int Tag = 0x37; //55

        public static TachographCertificateSignature GetInstance(Asn1Encodable o)
        {
            return new TachographCertificateSignature(GetContents(o, Tag, Name));
        }
        #endregion

        private readonly byte[] Contents;

        public TachographCertificateSignature(string name, int tag) : base(name, tag)
        {
        }

        public TachographCertificateSignature(byte[] encodedSignature, int bitLength) : this(GetPlainSignature(encodedSignature, bitLength))
        {
        }

        public TachographCertificateSignature(byte[] contents) : base(Name, Tag)
        {
            Contents = contents;
        }

        /// <summary>
        /// Splits at Contents.Length / 2, so 64 bytes give r from 0 to 31 and s from 32 to 63. Both
        /// halves are read as unsigned, so a high first bit never makes a value negative.
        /// </summary>
        public byte[] GetEncodedSignature()
        {
            byte[] rb = Arrays.CopyOfRange(Contents, 0, Contents.Length / 2);
            byte[] sb = Arrays.CopyOfRange(Contents, Contents.Length / 2, Contents.Length);

            // this is according to RFC3279 http://tools.ietf.org/html/rfc3279#section-2.2.3
            return new DerSequence(new DerInteger(new BigInteger(1, rb)), new DerInteger(new BigInteger(1, sb))).GetEncoded();
        }

        public override byte[] GetContents()
        {
            return Contents.ToArray();
        }

        public override string ToString()
        {
            return Contents.BytesToShortHexString(0, Contents.Length);
        }

        /// <summary>
        /// bitLength sizes each half: 256 gives 32 bytes and a 64-byte result. PositiveValue drops
        /// any sign byte, and CopyIntegerBytes left-pads shorter values with zeros. Only
        /// IOException is rewrapped. A structure that is not a sequence of two integers fails on
        /// the casts or the indexer instead.
        /// </summary>
        private static byte[] GetPlainSignature(byte[] encodedSignature, int bitLength)
        {
            try
            {
                using (var decoder = new Asn1InputStream(encodedSignature))
                {
                    Asn1Sequence asn1Sequence = (Asn1Sequence)decoder.ReadObject();

                    DerInteger r = (DerInteger)asn1Sequence[0];
                    DerInteger s = (DerInteger)asn1Sequence[1];

                    int bytelen = (bitLength + 7) / 8;
                    byte[] result = new byte[bytelen * 2];
                    StreamUtil.CopyIntegerBytes(r.PositiveValue, bytelen, result, 0);
                    StreamUtil.CopyIntegerBytes(s.PositiveValue, bytelen, result, bytelen);

                    return result;
                }
            }
            catch (IOException e)
            {
                throw new TachographCertificateException("Failed to convert encoded signature", e);
            }
        }
    }
}
