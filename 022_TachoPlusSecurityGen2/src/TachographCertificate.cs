/*
 * Represents a tachograph certificate as an ASN.1 application-tagged element with tag 33 that
 * holds a sequence of body and signature. The GetInstance overloads all end by parsing from a
 * MemoryStream and keep the encoded bytes for SaveToFile. Status stays at NeverVerified until
 * Verify delegates to TachographCryptography and records its result.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Crypto.Parameters;
using DradeVik.Tplus;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using GaltaFen.DataContract;

namespace TachoPlus.Security.Gen2
{
  public class TachographCertificate : CompoundCertificateElement
  {
    private const string Name = "Certificate";
    private const int Tag = 33;

    private byte[] OriginalContent { get; set; }

    public TachographCertificateBody Body { get; }

    public TachographCertificateSignature Signature { get; }

    public ValidationStates Status { get; set; }

    public string ValidationText { get; protected set; }

    /// <summary>
    /// Reads the whole file into a new MemoryStream; the inner overload rewinds it to position 0
    /// before parsing.
    /// </summary>
    public static TachographCertificate GetInstance(string filePath)
    {
      byte[] buffer;
      using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
      {
        buffer = new byte[fileStream.Length];
        fileStream.Read(buffer, 0, (int) fileStream.Length);
      }
      MemoryStream stream = new MemoryStream();
      stream.Write(buffer, 0, buffer.Length);
      int certificateSize;
      return GetInstance(stream, out certificateSize);
    }

    public static TachographCertificate GetInstance(IBsBuffer buffer, int position, int length)
    {
      MemoryStream memoryStream = new MemoryStream();
      memoryStream.Write(buffer.Buffer, position, length);
      int certificateSize;
      return GetInstance(memoryStream, out certificateSize);
    }

    /// <summary>
    /// Reads one ASN.1 object starting at startPosition. certificateSize is the stream position
    /// afterwards, so it is an end offset rather than a length when startPosition is not zero. A
    /// top-level object that is not an application-specific element fails the cast.
    /// </summary>
    public static TachographCertificate GetInstance(
      MemoryStream stream,
      out int certificateSize,
      int startPosition = 0)
    {
      stream.Position = startPosition;
      Asn1Object asn1Object = new Asn1InputStream(stream, (int) stream.Length).ReadObject();
      certificateSize = (int) stream.Position;
      return GetInstance((DerApplicationSpecific) asn1Object);
    }

    public static TachographCertificate GetInstance(byte[] bytes, out int certificateSize)
    {
      return GetInstance(new MemoryStream(bytes, false), out certificateSize);
    }

    /// <summary>
    /// Rejects any application tag but 33, then reads the inner object as a SEQUENCE (universal tag
    /// 16) whose first element is the body and whose second is the signature.
    /// </summary>
    public static TachographCertificate GetInstance(DerApplicationSpecific certificate)
    {
      if (certificate.ApplicationTag != 33)
        throw new TachographCertificateException("Invalid tag for certificate");
      Asn1Sequence instance = Asn1Sequence.GetInstance(certificate.GetObject(16));
      return new TachographCertificate(TachographCertificateBody.GetInstance(instance[0]), TachographCertificateSignature.GetInstance(instance[1]))
      {
        OriginalContent = certificate.GetEncoded()
      };
    }

    /// <summary>
    /// Only instances built by a GetInstance overload have OriginalContent; an instance built with
    /// the constructor has none to write.
    /// </summary>
    public static void SaveToFile(TachographCertificate certificate, string filePath)
    {
      File.WriteAllBytes(filePath, certificate.OriginalContent);
    }

    public static Asn1EncodableVector GetVector(
      params Asn1Encodable[] asn1Encodables)
    {
      Asn1EncodableVector vector = new Asn1EncodableVector();
      foreach (Asn1Encodable asn1Encodable in asn1Encodables)
        vector.Add(asn1Encodable);
      return vector;
    }

    public TachographCertificate(
      TachographCertificateBody body,
      TachographCertificateSignature signature)
      : base("Certificate", 33)
    {
      Body = body;
      Signature = signature;
      Status = ValidationStates.NotVerified;
    }

    public ECPublicKeyParameters GetKeySpec() => Body.CertificatePublicKey.GetKeySpec();

    public int GetBitLength() => GetKeySpec().Parameters.N.BitLength;

    public bool IsAuthorisationType(EquipmentType type)
    {
      return Body.CertificateHolderAuthorisation.EquipmentType == type;
    }

    /// <summary>
    /// Self-signed means the holder reference bytes equal the authority reference bytes.
    /// </summary>
    public bool IsSelfSigned()
    {
      return Org.BouncyCastle.Utilities.Arrays.AreEqual(Body.CertificateHolderReference.GetContents(), Body.CertificateAuthorityReference.GetContents());
    }

    /// <summary>
    /// A link certificate is an ERCA certificate that is not self-signed.
    /// </summary>
    public bool IsLinkCertificate()
    {
      return IsAuthorisationType(EquipmentType.ERCA) && !IsSelfSigned();
    }

    public DateTimeOffset GetEffectiveDate()
    {
      return Body.CertificateEffectiveDate.GetUtcDateTime();
    }

    public DateTimeOffset GetExpirationDate()
    {
      return Body.CertificateExpirationDate.GetUtcDateTime();
    }

    /// <summary>
    /// Unlike the static check, this stores the result in Status and ValidationText.
    /// </summary>
    public ValidationStates Verify(TachographCertificate caCertificate, out string errorDescription)
    {
      ValidationStates status = TachographCryptography.VerifyCertificateSignature(this, caCertificate, out errorDescription);
      Status = status;
      ValidationText = errorDescription;
      return status;
    }

    /// <summary>
    /// A failed signature maps to MacMismatch and a valid one to Ok.
    /// </summary>
    public ValidationStates VerifyData(
      byte[] data,
      int position,
      int length,
      TachographCertificateSignature signature)
    {
      return !TachographCryptography.VerifyDataSignature(data, position, length, signature, GetKeySpec()) ? ValidationStates.DataVerifyFailed : ValidationStates.Valid;
    }

    /// <summary>
    /// Tries the three test root certificates in turn and stops at the first that validates this
    /// certificate. Each attempt goes through Verify, so Status and ValidationText are left holding
    /// the last attempt's result.
    /// </summary>
    public bool IsTestCertificate()
    {
      return Verify(ErcaPublicKeys.ErcaAnnex1CTestCertificate1, out string _) >= ValidationStates.Valid || Verify(ErcaPublicKeys.ErcaAnnex1CTestCertificate2, out string _) >= ValidationStates.Valid || Verify(ErcaPublicKeys.ErcaAnnex1CTestCertificate3, out string _) >= ValidationStates.Valid;
    }

    protected override IEnumerable<CertificateElement> GetElements()
    {
      return new List<CertificateElement>()
      {
        Body,
        Signature
      };
    }
  }
}
