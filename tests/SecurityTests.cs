/*
 * Builds tachograph certificates from scratch with keys generated in the test, then checks what
 * the product's parsers and verifiers report for them. Certificate assembles Gen2 certificates as
 * nested DER TLVs and signs their body with ECDSA on brainpoolP256r1. Static fields chain them as
 * root, member state CA and card, and these fields must initialise in order. Gen1Certificate makes
 * Gen1 certificates by raw RSA with ISO 9796-2 message recovery. They resolve only once their CA
 * key is in the PublicKeyContainer instance, which keeps keys from one test to the next, so each
 * Gen1 test uses its own CA references.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DradeVik.Tplus;
using GaltaFen.DataContract;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using TachoPlus.Security;
using TachoPlus.Security.Gen1;
using TachoPlus.Security.Gen2;
using Xunit;
using BigInteger = System.Numerics.BigInteger;

namespace TachoPlus.Tests
{
    /// <summary>
    /// Gen2 (ECC, Annex 1C appendix 11) and Gen1 (RSA, Annex 1B appendix 11) certificates built here with
    /// keys made in the test, parsed and verified by the security parts. No real key is involved.
    /// </summary>
    public class SecurityTests
    {
        /// <summary>
        /// Joins the arrays in argument order; with no parts the result is an empty array.
        /// </summary>
        private static byte[] Cat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

        // DER TLV with a one- or two-byte tag, as the certificates use.
        private static byte[] Tlv(int tag, params byte[][] parts)
        {
            byte[] content = Cat(parts);
            // Tags above 0xFF, such as 0x7F21, are written as two bytes, high byte first; one-byte
            // tags such as 0x42 stay single.
            byte[] t = tag > 0xFF ? new[] { (byte)(tag >> 8), (byte)tag } : new[] { (byte)tag };
            // Definite DER length: 100 content bytes give 64, 200 give 81 C8, and 300 give 82 01
            // 2C; content of 65536 bytes or more falls outside these three forms.
            byte[] l = content.Length < 0x80 ? new[] { (byte)content.Length }
                     : content.Length < 0x100 ? new byte[] { 0x81, (byte)content.Length }
                     : new byte[] { 0x82, (byte)(content.Length >> 8), (byte)content.Length };
            return Cat(t, l, content);
        }

        private static byte[] Date(DateTimeOffset d)
        {
            // Seconds since 1970 as a four-byte big-endian number, the date form the certificates
            // carry; any sub-second part of d is dropped.
            uint s = (uint)d.ToUnixTimeSeconds();
            return new[] { (byte)(s >> 24), (byte)(s >> 16), (byte)(s >> 8), (byte)s };
        }

        /// <summary>
        /// brainpoolP256r1 curve, base point and order, taken from the BouncyCastle TeleTrusT table
        /// and used for every EC key in these tests.
        /// </summary>
        private static readonly ECDomainParameters Brainpool256 = new ECDomainParameters(TeleTrusTNamedCurves.GetByOid(TeleTrusTObjectIdentifiers.BrainpoolP256R1).Curve,
            TeleTrusTNamedCurves.GetByOid(TeleTrusTObjectIdentifiers.BrainpoolP256R1).G, TeleTrusTNamedCurves.GetByOid(TeleTrusTObjectIdentifiers.BrainpoolP256R1).N);

        private static AsymmetricCipherKeyPair NewEcKey()
        {
            var generator = new ECKeyPairGenerator();
            // Each call yields a new random key pair on that curve.
            generator.Init(new ECKeyGenerationParameters(Brainpool256, new SecureRandom()));
            return generator.GenerateKeyPair();
        }

        // Plain r || s signature as certificates carry it, made by BouncyCastle and converted by the product.
        private static byte[] Sign(byte[] data, AsymmetricKeyParameter privateKey)
        {
            // BouncyCastle hashes with SHA-256 and returns a DER-encoded signature, which the
            // wrapper on the next lines turns into the fixed-length form.
            ISigner signer = SignerUtilities.GetSigner("SHA-256withECDSA");
            signer.Init(true, privateKey);
            signer.BlockUpdate(data, 0, data.Length);
            return new TachographCertificateSignature(signer.GenerateSignature(), 256).GetContents();
        }

        private static readonly byte[] ErcaReference = Cat(new byte[] { 0xFD }, Encoding.ASCII.GetBytes("EC "), new byte[] { 0x01, 0xFF, 0xFF, 0x01 });
        private static readonly byte[] MscaReference = Cat(new byte[] { 0x0D }, Encoding.ASCII.GetBytes("D  "), new byte[] { 0x01, 0xFF, 0xFF, 0x01 });
        private static readonly byte[] CardReference = { 0x00, 0x12, 0x34, 0x56, 0x01, 0x25, 0x11, 0x0F };
        /// <summary>
        /// Cut to whole seconds so that the effective date written by Date reads back equal to
        /// Start, and set one day back so every certificate made here has already begun.
        /// </summary>
        private static readonly DateTimeOffset Start = DateTimeOffset.FromUnixTimeSeconds(DateTimeOffset.UtcNow.ToUnixTimeSeconds()).AddDays(-1);

        // ECC certificate (7F 21) of the key holderKey, held by chr with equipment type type, signed by signerKey for car.
        private static byte[] Certificate(EquipmentType type, byte[] car, byte[] chr, AsymmetricCipherKeyPair holderKey,
                                          AsymmetricKeyParameter signerKey, DateTimeOffset expiry)
        {
            // Body fields in Annex 1C order: profile identifier, authority reference car, and
            // holder authorisation ending in the equipment type. Then come the public key as curve
            // OID plus the uncompressed point (04, X, Y), holder reference chr, effective date and
            // expiry.
            byte[] body = Tlv(0x7F4E,
                Tlv(0x5F29, new byte[] { 0x00 }),
                Tlv(0x42, car),
                Tlv(0x5F4C, new byte[] { 0xFF, 0x53, 0x4D, 0x52, 0x44, 0x54, (byte)type }),
                Tlv(0x7F49, TeleTrusTObjectIdentifiers.BrainpoolP256R1.GetEncoded(), Tlv(0x86, ((ECPublicKeyParameters)holderKey.Public).Q.GetEncoded(false))),
                Tlv(0x5F20, chr),
                Tlv(0x5F25, Date(Start)),
                Tlv(0x5F24, Date(expiry)));
            // The signature covers the whole 7F4E TLV, tag and length included, and follows it
            // inside the 7F21 wrapper.
            return Tlv(0x7F21, body, Tlv(0x5F37, Sign(body, signerKey)));
        }

        /// <summary>
        /// The out value GetInstance also returns is discarded.
        /// </summary>
        private static TachographCertificate Parse(byte[] certificate) => TachographCertificate.GetInstance(certificate, out _);

        /// <summary>
        /// Static initialisers run in declaration order, so these keys, the references and Start
        /// must come before Root and Msca, which would otherwise read them while still null.
        /// </summary>
        private static readonly AsymmetricCipherKeyPair ErcaKey = NewEcKey(), MscaKey = NewEcKey(), CardKey = NewEcKey();
        /// <summary>
        /// Self-signed: car and chr are both the root reference, and ErcaKey signs its own public
        /// key, valid 100 months from Start.
        /// </summary>
        private static readonly byte[] Root = Certificate(EquipmentType.ERCA, ErcaReference, ErcaReference, ErcaKey, ErcaKey.Private, Start.AddMonths(100));
        /// <summary>
        /// Member state CA certificate naming the root as authority, signed with the root's private
        /// key and valid 80 months.
        /// </summary>
        private static readonly byte[] Msca = Certificate(EquipmentType.MSCA, ErcaReference, MscaReference, MscaKey, ErcaKey.Private, Start.AddMonths(80));

        [Fact]
        public void Gen2ChainInAnnex1CFormatVerifiesAndCardSignsData()
        {
            TachographCertificate root = Parse(Root), msca = Parse(Msca);
            // Card certificate signed by the MSCA key and valid 12 months, within what the driver
            // card sign type allows.
            TachographCertificate card = Parse(Certificate(EquipmentType.DRIVER_CARD_SIGNATURE, MscaReference, CardReference, CardKey, MscaKey.Private, Start.AddMonths(12)));
            byte[] data = Encoding.ASCII.GetBytes("EF 0501 card identification");

            // The root has no issuer above it, so it is checked against itself rather than with
            // Verify.
            Assert.Equal(ValidationStates.Valid, new TachographCryptography().CheckSelfSignedCertificate(root, out _));
            Assert.Equal(ValidationStates.Valid, msca.Verify(root, out _));
            Assert.Equal(ValidationStates.Valid, card.Verify(msca, out _));
            Assert.Equal(ValidationStates.Valid, card.Status);
            // Sign already returns plain r || s, which the one-argument constructor takes as it
            // is.
            var signature = new TachographCertificateSignature(Sign(data, CardKey.Private));
            Assert.Equal(ValidationStates.Valid, card.VerifyData(data, 0, data.Length, signature));
            // Flipping one bit of the signed data must make the same signature fail.
            data[0] ^= 1;
            Assert.Equal(ValidationStates.DataVerifyFailed, card.VerifyData(data, 0, data.Length, signature));
        }

        [Fact]
        public void TamperedCertificateOrWrongSignerFails()
        {
            byte[] tampered = (byte[])Msca.Clone();
            // Offset of the first occurrence of the MSCA reference; that is the holder reference,
            // because the authority reference in this certificate is the root's.
            int chr = Enumerable.Range(0, tampered.Length).First(i => tampered.Skip(i).Take(MscaReference.Length).SequenceEqual(MscaReference));
            tampered[chr + 4] ^= 0x02; // key serial number 01 -> 03, signature unchanged
            TachographCertificate card = Parse(Certificate(EquipmentType.DRIVER_CARD_SIGNATURE, MscaReference, CardReference, CardKey, MscaKey.Private, Start.AddMonths(12)));

            // The body changed but the signature did not, so verification against the root fails
            // on the signature.
            Assert.Equal(ValidationStates.Invalid, Parse(tampered).Verify(Parse(Root), out string text));
            Assert.Contains("signature is invalid", text);
            // A card certificate checked against the root: wrong reference and wrong signer type.
            Assert.Equal(ValidationStates.Invalid, card.Verify(Parse(Root), out text));
            Assert.Contains("authority reference does not equal", text);
            Assert.Contains("signer authorisation does not match", text);
        }

        [Fact]
        public void ValidityLongerThanTheCertificateTypeAllowsIsInvalidSequence()
        {
            // A driver card sign certificate is valid for at most 61 months.
            TachographCertificate card = Parse(Certificate(EquipmentType.DRIVER_CARD_SIGNATURE, MscaReference, CardReference, CardKey, MscaKey.Private, Start.AddMonths(70)));

            // Reference, signer and signature are all right here; only the 70-month validity,
            // beyond the 61 allowed, differs.
            Assert.Equal(ValidationStates.InvalidSequence, card.Verify(Parse(Msca), out string text));
            Assert.Contains("does not match with holder authorisation type", text);
        }

        private static byte[] Unsigned(BigInteger v, int size)
        {
            // ToByteArray gives little-endian two's complement and may end with a zero sign byte;
            // reversing gives big-endian, and dropping leading zeros leaves the bare magnitude.
            byte[] bytes = v.ToByteArray().Reverse().SkipWhile(b => b == 0).ToArray();
            // Left-pads to size bytes, so 0x01 with size 4 becomes 00 00 00 01; a value longer
            // than size bytes makes the padding length negative and the call fails.
            return Cat(new byte[size - bytes.Length], bytes);
        }

        /// <summary>
        /// Appends a zero as most significant byte so the value reads as unsigned: {0x80} becomes
        /// 128, not -128.
        /// </summary>
        private static BigInteger Big(byte[] bigEndian) => new BigInteger(bigEndian.Reverse().Concat(new byte[] { 0 }).ToArray());

        // 194-byte Gen1 certificate (signature 128, Cn' 58, CAR 8) of the card key, signed by caKey with ISO 9796-2 recovery.
        private static byte[] Gen1Certificate(RSAParameters caKey, byte[] car, RSAParameters cardKey, byte[] chr)
        {
            // Annex 1B content of 164 bytes: profile identifier, CAR, holder authorisation, end of
            // validity, CHR, the 128-byte modulus and the exponent left-padded to 8 bytes (a
            // 3-byte exponent gets five zeros).
            byte[] content = Cat(new byte[] { 0x01 }, car, new byte[] { 0xFF, 0x54, 0x41, 0x43, 0x48, 0x4F, 0x01 },
                                 new byte[] { 0x70, 0x00, 0x00, 0x00 }, chr, cardKey.Modulus, Cat(new byte[8 - cardKey.Exponent.Length], cardKey.Exponent));
            // ISO 9796-2 message of 128 bytes: header 6A, the first 106 content bytes, the 20-byte
            // SHA-1 of the whole content, and trailer BC. Starting with 6A keeps it below any
            // 1024-bit modulus, whose top bit is set.
            byte[] message = Cat(new byte[] { 0x6A }, content.Take(106).ToArray(), SHA1.Create().ComputeHash(content), new byte[] { 0xBC });
            // Raw RSA with the private exponent, then fixed at 128 bytes so a result with leading
            // zeros keeps its length.
            byte[] signature = Unsigned(BigInteger.ModPow(Big(message), Big(caKey.D), Big(caKey.Modulus)), 128);
            // The 128 signature bytes, the 58 content bytes not recovered from it (164 - 106) and
            // the CAR again: 194 bytes in all.
            return Cat(signature, content.Skip(106).ToArray(), car);
        }

        [Fact]
        public void Gen1CertificateIsRecoveredWithTheCaKeyAndVerifiesData()
        {
            // 1024-bit keys, so modulus and signature fit the 128-byte fields.
            RSAParameters caKey = new RSACryptoServiceProvider(1024).ExportParameters(true);
            var cardRsa = new RSACryptoServiceProvider(1024);
            RSAParameters cardKey = cardRsa.ExportParameters(true);
            byte[] car = { 0x0D, 0x44, 0x20, 0x20, 0x07, 0xFF, 0xFF, 0x01 };
            byte[] chr = { 0x00, 0x00, 0x12, 0x34, 0x01, 0x25, 0x01, 0x0F };
            // The CA key as a key file holds it: KID, modulus 128, exponent 8.
            PublicKeyContainer.GetInstance().AddKey(new PKDistribution(new BsBufferItem(Cat(car, caKey.Modulus, new byte[8 - caKey.Exponent.Length], caKey.Exponent)), "test"));
            byte[] data = Encoding.ASCII.GetBytes("TREP 02 activities");
            // PKCS#1 v1.5 signature over the SHA-1 hash, the signature VerifyData is checked
            // against below.
            byte[] signature = cardRsa.SignData(data, "SHA1");

            // Built only from the 194 bytes; the status asserted below is the outcome for a CAR
            // whose key was registered just above.
            var certificate = new TachoCertificateGen1(new CertificateGen1(new BsBufferItem(Gen1Certificate(caKey, car, cardKey, chr))));
            byte[] otherCa = { 0x0D, 0x44, 0x20, 0x20, 0x09, 0xFF, 0xFF, 0x01 };
            // Same content under a CAR whose key no test registers in the container.
            var unknownCa = new TachoCertificateGen1(new CertificateGen1(new BsBufferItem(Gen1Certificate(caKey, otherCa, cardKey, chr))));

            Assert.Equal(ValidationStates.OkKeyAdded, certificate.Status);
            // The holder reference bytes read as one big-endian number.
            Assert.Equal((ulong)0x000012340125010F, (ulong)certificate.CertContent.CertificateHolderReference.KIDVal);
            Assert.Equal(ValidationStates.Valid, certificate.VerifyData(signature, data, 0, data.Length));
            // Skipping the first byte changes the data, so the same signature fails.
            Assert.Equal(ValidationStates.DataVerifyFailed, certificate.VerifyData(signature, data, 1, data.Length - 1));
            // No key for the CA: the status the parser shows, and no data check.
            Assert.Equal(ValidationStates.NoPublicKey, unknownCa.Status);
            Assert.Equal(ValidationStates.NoPublicKey, unknownCa.VerifyData(signature, data, 0, data.Length));
            // Nor is there a Gen2 root beside the tests (keys\ErcaAnnex1CProdCertificate1.bin): no root, no exception.
            Assert.Null(ErcaPublicKeys.ErcaAnnex1CProdCertificate1);
        }

        [Fact]
        public void EveryCertificateQueuedForACaKeyIsResolvedWhenThatCaCertificateArrives()
        {
            RSAParameters rootKey = new RSACryptoServiceProvider(1024).ExportParameters(true);
            RSAParameters caKey = new RSACryptoServiceProvider(1024).ExportParameters(true);
            // These references differ from the previous test's in the fifth byte (0A and 0B
            // against 07 and 09), so keys that test left in the shared container do not interfere.
            byte[] root = { 0x0D, 0x44, 0x20, 0x20, 0x0A, 0xFF, 0xFF, 0x01 };
            byte[] ca = { 0x0D, 0x44, 0x20, 0x20, 0x0B, 0xFF, 0xFF, 0x01 };
            PublicKeyContainer.GetInstance().AddKey(new PKDistribution(new BsBufferItem(Cat(root, rootKey.Modulus, new byte[8 - rootKey.Exponent.Length], rootKey.Exponent)), "test"));

            // Three card certificates of the CA come before the CA's own certificate, so all three wait for its key.
            var queued = Enumerable.Range(1, 3).Select(n => new TachoCertificateGen1(new CertificateGen1(new BsBufferItem(
                Gen1Certificate(caKey, ca, new RSACryptoServiceProvider(1024).ExportParameters(false), new byte[] { 0, 0, 0x56, 0x78, 0x01, 0x25, (byte)n, 0x0F }))))).ToList();
            // Signed by the registered root key, this certificate carries caKey as holder key
            // under reference ca; its arrival is what lets the three waiting certificates be
            // checked.
            var caCertificate = new TachoCertificateGen1(new CertificateGen1(new BsBufferItem(Gen1Certificate(rootKey, root, caKey, ca))));

            Assert.Equal(ValidationStates.OkKeyAdded, caCertificate.Status);
            // Each waiting certificate now reports OkKeyAdded, not only the first.
            Assert.All(queued, c => Assert.Equal(ValidationStates.OkKeyAdded, c.Status));
        }
    }
}
