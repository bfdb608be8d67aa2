/*
 * Validates tachograph certificates against their issuing CA certificate or against themselves,
 * and creates and checks ECDSA signatures. VerifyCertificateSignature runs CheckCertificate on
 * both certificates, then checks the reference chain, the ERCA rules, validity nesting, key
 * strength, the authorisation pairing taken from TachographCertificateType attributes and finally
 * the signature. Every failure message is appended to one text. Each check may lower the returned
 * ValidationStates, and values below Ok are treated as failures. The hash and signature algorithm
 * are always picked from the bit length of the curve order through TachographDefinitions.
 */
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using System;
using System.IO;
using System.Text;
using GaltaFen.DataContract;

namespace TachoPlus.Security.Gen2
{
  public class TachographCryptography
  {
    /// <summary>
    /// Both certificates are required. Every check runs whatever the earlier results, so
    /// errorDescription collects all messages, one per line. The returned state is the one set by
    /// the last failing check, or the combined CheckCertificate state when no later check fails.
    /// </summary>
    public static ValidationStates VerifyCertificateSignature(
      TachographCertificate certificate,
      TachographCertificate caCertificate,
      out string errorDescription)
    {
      StringBuilder output = new StringBuilder();
      ValidationStates certificateState = CheckCertificate(certificate, out string checkError);
      if (certificateState < ValidationStates.Valid)
        output.AppendLine(checkError);
      ValidationStates caState = CheckCertificate(caCertificate, out checkError);
      if (caState < ValidationStates.Valid)
        output.AppendLine(checkError);
      // A CA failure takes precedence over the subject's state. For example, an Expired subject
      // with an Ok CA yields Expired, but a Nok CA yields Nok whatever the subject state.
      ValidationStates result = caState >= ValidationStates.Valid ? certificateState : caState;
      if (!caCertificate.Body.CertificateHolderReference.Matches(certificate.Body.CertificateAuthorityReference))
      {
        result = ValidationStates.Invalid;
        output.AppendLine("certificate authority reference does not equal CA certificate holder reference");
      }
      // For ERCA subjects the CA acts as signer in CheckErca. A link certificate must start at
      // least 204 months after that signer, and the holder reference must carry the EC nation
      // codes.
      if (certificate.Body.CertificateHolderAuthorisation.EquipmentType == DradeVik.Tplus.EquipmentType.ERCA)
      {
        ValidationStates ercaState = CheckErca(certificate, caCertificate, out checkError);
        if (ercaState < ValidationStates.Valid)
        {
          output.AppendLine(checkError);
          result = ValidationStates.Invalid;
        }
      }
      // The subject's validity must lie within the CA's: starting earlier or ending later gives
      // InvalidSequence.
      if (certificate.GetEffectiveDate() < caCertificate.GetEffectiveDate())
      {
        result = ValidationStates.InvalidSequence;
        output.AppendLine("certificate validity period preceeds the CA certificate validity period");
      }
      if (certificate.GetExpirationDate() > caCertificate.GetExpirationDate())
      {
        result = ValidationStates.InvalidSequence;
        output.AppendLine("certificate validity period exceeds the CA certificate validity period");
      }
      // IsWeaker is true when the CA curve order has fewer bits than the subject's, unless the CA
      // has 512 bits. For example, CA 256 with subject 384 fails, while CA 512 with subject 521
      // passes. Link certificates are exempt from this check.
      if (IsWeaker(caCertificate.GetBitLength(), certificate.GetBitLength()) && !certificate.IsLinkCertificate())
      {
        result = ValidationStates.InvalidSequence;
        output.AppendLine("certificate is signed with a weaker key");
      }
      if (!AuthorisationMatch(certificate, caCertificate))
      {
        result = ValidationStates.Invalid;
        output.AppendLine("signer authorisation does not match the certificate authorisation");
      }
      // A key, signature or IO error during verification is not reported here; it is thrown as
      // CertificateValidationFailure.
      if (!IsSignatureValid(certificate, caCertificate))
      {
        result = ValidationStates.Invalid;
        output.AppendLine("Certificate signature is invalid, or not signed by CertificateAuthority");
      }
      errorDescription = output.ToString();
      return result;
    }

    /// <summary>
    /// Checks a root certificate: its validity, a signature verified with its own public key, equal
    /// holder and authority references, and the ERCA rules with the certificate as its own signer.
    /// It is an instance method but uses no instance state.
    /// </summary>
    public ValidationStates CheckSelfSignedCertificate(
      TachographCertificate certificate,
      out string errorDescription)
    {
      StringBuilder output = new StringBuilder();
      ValidationStates validationStates = CheckCertificate(certificate, out string checkError);
      if (validationStates < ValidationStates.Valid)
        output.AppendLine(checkError);
      if (!IsSignatureValid(certificate, certificate))
      {
        validationStates = ValidationStates.Invalid;
        output.AppendLine("Certificate is not properly self-signed");
      }
      if (!certificate.IsSelfSigned())
      {
        validationStates = ValidationStates.Invalid;
        output.AppendLine("Certificate is not properly self-signed");
      }
      // When IsSelfSigned holds, the certificate is not a link certificate, so CheckErca only
      // tests the nation codes of its holder reference.
      if (certificate.IsAuthorisationType(DradeVik.Tplus.EquipmentType.ERCA))
      {
        ValidationStates status = CheckErca(certificate, certificate, out string ercaError);
        if (status < ValidationStates.Valid)
        {
          validationStates = ValidationStates.Invalid;
          output.AppendLine(string.Format("Erca check failed with status {0}, error: {1}", status, ercaError));
        }
      }
      errorDescription = output.ToString();
      return validationStates;
    }

    /// <summary>
    /// Checks that the profile identifier is zero and that the validity period fits the holder's
    /// authorisation type. A non-zero identifier only adds a message; the returned state comes from
    /// CheckValidityPeriod alone.
    /// </summary>
    private static ValidationStates CheckCertificate(
      TachographCertificate certificate,
      out string errorDescription)
    {
      errorDescription = "";
      if (certificate.Body.CertificateProfileIdentifier.Value != 0)
        errorDescription = "certificate profile identifier should be zero";
      ValidationStates validationStates = CheckValidityPeriod(certificate.Body, out string validityError);
      // The two messages are always joined with a newline, so the text is never empty even when
      // both checks pass.
      errorDescription = errorDescription + Environment.NewLine + validityError;
      return validationStates;
    }

    /// <summary>
    /// Returns Nok for a link certificate that starts less than 204 months (KEY_USAGE_PERIOD_ERCA)
    /// after the signer's effective date. For example, a signer effective at time T needs the link
    /// to be effective at T plus 17 years or later. Only when that passes is the holder reference
    /// parsed as a CertificateAuthorityKID and its nation codes checked.
    /// </summary>
    private static ValidationStates CheckErca(
      TachographCertificate ercaCert,
      TachographCertificate signerCert,
      out string errorDescription)
    {
      ValidationStates validationStates = ValidationStates.Valid;
      errorDescription = "";
      if (ercaCert.IsLinkCertificate() && ercaCert.GetEffectiveDate() < signerCert.GetEffectiveDate().AddMonths(204))
      {
        errorDescription = "link certificate effective validity starts before end of signing key usage period";
        validationStates = ValidationStates.Invalid;
      }
      if (validationStates >= ValidationStates.Valid)
        validationStates = CheckCertificationAuthorityKid(new CertificateAuthorityKID(ercaCert.Body.CertificateHolderReference.GetContents()), out errorDescription);
      return validationStates;
    }

    private static ValidationStates CheckCertificationAuthorityKid(
      CertificateAuthorityKID kid,
      out string errorDescription)
    {
      ValidationStates validationStates = ValidationStates.Valid;
      errorDescription = "";
      StringBuilder stringBuilder = new StringBuilder();
      // The alpha code is compared as text including the trailing space, so it must read exactly
      // "EC ".
      if (!Encoding.ASCII.GetString(kid.NationAlpha.Native).Equals("EC "))
      {
        validationStates = ValidationStates.Invalid;
        stringBuilder.AppendLine("nation alpha of ERCA certificate holder reference is not equal to EC: " + (string) kid.NationAlpha);
      }
      // 253 is 0xFD, the value named in the message.
      if ((byte) kid.NationNumericVal != 253)
      {
        validationStates = ValidationStates.Invalid;
        stringBuilder.AppendLine("nation numeric of ERCA certificate holder reference is not equal to 0xFD");
      }
      errorDescription = stringBuilder.ToString();
      return validationStates;
    }

    /// <summary>
    /// Converts the body dates to local time and delegates with the holder's equipment type.
    /// DateTimeOffset comparisons use the instant rather than the offset.
    /// </summary>
    private static ValidationStates CheckValidityPeriod(
      TachographCertificateBody body,
      out string errorDescription)
    {
      return CheckValidityPeriod(body.CertificateHolderAuthorisation.EquipmentType, body.CertificateEffectiveDate.GetUtcDateTime().LocalDateTime, body.CertificateExpirationDate.GetUtcDateTime().LocalDateTime, out errorDescription);
    }

    /// <summary>
    /// Runs all date checks against the current time, and each failing check overwrites the state.
    /// So an expired certificate whose dates are also reversed ends as Nok. The period must then
    /// fit some TachographCertificateType with the same authorisation type; if none fits, the state
    /// becomes InvalidSequence.
    /// </summary>
    private static ValidationStates CheckValidityPeriod(
      DradeVik.Tplus.EquipmentType authorisationType,
      DateTimeOffset effectiveDate,
      DateTimeOffset expirationDate,
      out string errorDescription)
    {
      errorDescription = "";
      ValidationStates validationStates = ValidationStates.Valid;
      StringBuilder stringBuilder = new StringBuilder();
      if (DateTimeOffset.Now < effectiveDate)
      {
        validationStates = ValidationStates.Invalid;
        stringBuilder.AppendLine("certificate is not yet valid");
      }
      if (expirationDate < DateTimeOffset.Now)
      {
        validationStates = ValidationStates.Elapsed;
        stringBuilder.AppendLine("certificate is expired");
      }
      if (expirationDate < effectiveDate)
      {
        validationStates = ValidationStates.Invalid;
        stringBuilder.AppendLine("certificate expiration date is before its effective date");
      }
      if (expirationDate.Equals(effectiveDate))
      {
        validationStates = ValidationStates.Invalid;
        stringBuilder.AppendLine("certificate expiration date is equal to its effective date");
      }
      // A type fits when expiration minus (effective plus Validity months) is under one minute,
      // and the difference is not absolute. With Validity 85, an expiration at effective plus 85
      // months, or 30 seconds later, fits. One a month later does not, and any shorter period fits
      // too.
      foreach (TachographCertificateType enumValue in DradeVik.Tplus.Utils.EnumUtils.GetValues<TachographCertificateType>())
      {
        if (DradeVik.Tplus.Utils.EnumUtils.GetAttributeOfType<TachographCertificateTypeAttr>(enumValue).AuthorisationType == authorisationType && expirationDate - effectiveDate.AddMonths(DradeVik.Tplus.Utils.EnumUtils.GetAttributeOfType<TachographCertificateTypeAttr>(enumValue).Validity) < TimeSpan.FromMinutes(1.0))
        {
          errorDescription = stringBuilder.ToString();
          return validationStates;
        }
      }
      validationStates = ValidationStates.InvalidSequence;
      stringBuilder.AppendLine("certificate validity period does not match with holder authorisation type " + authorisationType.ToString());
      errorDescription = stringBuilder.ToString();
      return validationStates;
    }

    /// <summary>
    /// Looks for a certificate type whose authorisation type equals the subject's and whose
    /// SignerType, itself a TachographCertificateType, has the CA's authorisation type. For
    /// example, a VU_MA subject needs a CA with the authorisation type of MSCA_VU_EGF. If no such
    /// pair exists, it returns false.
    /// </summary>
    private static bool AuthorisationMatch(
      TachographCertificate certificate,
      TachographCertificate caCertificate)
    {
      DradeVik.Tplus.EquipmentType subjectAuthorisationType = certificate.Body.CertificateHolderAuthorisation.EquipmentType;
      DradeVik.Tplus.EquipmentType caAuthorisationType = caCertificate.Body.CertificateHolderAuthorisation.EquipmentType;
      foreach (TachographCertificateType enumValue in DradeVik.Tplus.Utils.EnumUtils.GetValues<TachographCertificateType>())
      {
        if (DradeVik.Tplus.Utils.EnumUtils.GetAttributeOfType<TachographCertificateTypeAttr>(enumValue).AuthorisationType == subjectAuthorisationType && DradeVik.Tplus.Utils.EnumUtils.GetAttributeOfType<TachographCertificateTypeAttr>(DradeVik.Tplus.Utils.EnumUtils.GetAttributeOfType<TachographCertificateTypeAttr>(enumValue).SignerType).AuthorisationType == caAuthorisationType)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Verifies the subject's signature with the CA's public key; passing the subject twice checks
    /// a self-signature.
    /// </summary>
    private static bool IsSignatureValid(
      TachographCertificate certificate,
      TachographCertificate caCertificate)
    {
      return IsSignatureValid(certificate, caCertificate.GetKeySpec());
    }

    /// <summary>
    /// The signed data is the raw contents of the body's primitive encoding. Key, signature and IO
    /// errors are rethrown wrapped in CertificateValidationFailure.
    /// </summary>
    private static bool IsSignatureValid(
      TachographCertificate certificate,
      ECPublicKeyParameters publicKeySpec)
    {
      try
      {
        byte[] contents = certificate.Body.PrimitiveBody.GetContents();
        return VerifyDataSignature(contents, 0, contents.Length, certificate.Signature, publicKeySpec);
      }
      catch (Exception ex) when (ex is InvalidKeyException || ex is SignatureException || ex is IOException)
      {
        throw new CertificateValidationFailure(ex);
      }
    }

    /// <summary>
    /// Verifies the signature over length bytes from startPosition, using the algorithm chosen from
    /// the key's curve order. For example, a 384-bit order gives SHA-384withECDSA, and an
    /// unsupported length throws NoSignatureAlgorithmDefined.
    /// </summary>
    public static bool VerifyDataSignature(
      byte[] data,
      int startPosition,
      int length,
      TachographCertificateSignature signature,
      ECPublicKeyParameters publicKeySpec)
    {
      ISigner signatureAlgorithm = GetSignatureAlgorithm(publicKeySpec.Parameters);
      signatureAlgorithm.Init(false, publicKeySpec);
      signatureAlgorithm.BlockUpdate(data, startPosition, length);
      return signatureAlgorithm.VerifySignature(signature.GetEncodedSignature());
    }

    /// <summary>
    /// Signs body with the CA private key on domain parameters rebuilt from the SEC named curve
    /// found by the key's AlgorithmName, or on the key's own parameters when no such curve is
    /// found, while the hash is chosen from the key's own parameters.
    /// The result records the curve order bit length, and key and signature errors are rethrown as
    /// CertificateSigningFailure.
    /// </summary>
    public static TachographCertificateSignature GetSignature(
      byte[] body,
      ECPrivateKeyParameters caPrivateKey)
    {
      try
      {
        X9ECParameters X9ECParameters = SecNamedCurves.GetByName(caPrivateKey.AlgorithmName);
        ECDomainParameters parameterSpec = X9ECParameters != null ? new ECDomainParameters(X9ECParameters.Curve, X9ECParameters.G, X9ECParameters.N, X9ECParameters.H) : caPrivateKey.Parameters;
        ECPrivateKeyParameters privateKeyParameters = new ECPrivateKeyParameters(caPrivateKey.D, parameterSpec);
        ISigner signatureAlgorithm = GetSignatureAlgorithm(caPrivateKey.Parameters);
        signatureAlgorithm.Init(true, privateKeyParameters);
        signatureAlgorithm.BlockUpdate(body, 0, body.Length);
        return new TachographCertificateSignature(signatureAlgorithm.GenerateSignature(), GetBitLength(caPrivateKey.Parameters));
      }
      catch (Exception ex) when (ex is InvalidKeyException || ex is SignatureException)
      {
        throw new CertificateSigningFailure(ex);
      }
    }

    public static ISigner GetSignatureAlgorithm(ECDomainParameters parameters)
    {
      return SignerUtilities.GetSigner(TachographDefinitions.GetSignatureAlgorithmName(GetBitLength(parameters)));
    }

    /// <summary>
    /// The bit length of the curve order N serves as the key size everywhere here, for example 521
    /// for secp521r1 and 512 for brainpoolp512r1.
    /// </summary>
    private static int GetBitLength(ECDomainParameters parameterSpec)
    {
      return parameterSpec.N.BitLength;
    }

    /// <summary>
    /// True when the first key is shorter than the second, except that a 512-bit first key never
    /// counts as weaker.
    /// </summary>
    private static bool IsWeaker(int bitLength1, int bitLength2)
    {
      return bitLength1 < bitLength2 && bitLength1 != 512;
    }
  }
}
