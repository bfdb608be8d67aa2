/*
 * Defines the exceptions for certificate handling, all derived from TachographCertificateException
 * so callers can catch a single type. TachographDefinitions lookups throw the No types for
 * unsupported key lengths. Cryptographic errors are wrapped in CertificateValidationFailure or
 * CertificateSigningFailure, with the original exception kept as inner exception.
 */
using System;

namespace TachoPlus.Security.Gen2
{
  public class TachographCertificateException : Exception
  {
    public TachographCertificateException(string message)
      : base(message)
    {
    }

    public TachographCertificateException(string message, Exception ex)
      : base(message, ex)
    {
    }
  }

  public class NoCvDefined : TachographCertificateException
  {
    public NoCvDefined(int keyLengthInBytes)
      : base("No CV defined for key length of " + keyLengthInBytes.ToString() + " bytes")
    {
    }
  }

  public class NoSignatureAlgorithmDefined : TachographCertificateException
  {
    public NoSignatureAlgorithmDefined(int keyLengthInBits)
      : base("No signature algorithm defined for key length of " + keyLengthInBits.ToString() + " bits")
    {
    }
  }

  public class NoHmacHashAlgorithmDefined : TachographCertificateException
  {
    public NoHmacHashAlgorithmDefined(int keyLengthInBytes)
      : base("No HMAC hash algorithm defined for key length of " + keyLengthInBytes.ToString() + " bytes")
    {
    }
  }

  /// <summary>
  /// Thrown by TachographCryptography.IsSignatureValid around key, signature and IO errors, so a
  /// broken signature can surface as an exception rather than as a false result.
  /// </summary>
  public class CertificateValidationFailure : TachographCertificateException
  {
    public CertificateValidationFailure(Exception cause)
      : base("Certificate validation failed", cause)
    {
    }
  }

  public class InvalidSignature : TachographCertificateException
  {
    public InvalidSignature()
      : base("Certificate signature is invalid")
    {
    }
  }

  public class SignatureAlgorithmNotSupported : TachographCertificateException
  {
    public SignatureAlgorithmNotSupported(Exception cause)
      : base("Signature algorithm is not supported", cause)
    {
    }
  }

  /// <summary>
  /// Thrown by TachographCryptography.GetSignature around key and signature errors.
  /// </summary>
  public class CertificateSigningFailure : TachographCertificateException
  {
    public CertificateSigningFailure(Exception cause)
      : base("Certificate signing failed", cause)
    {
    }
  }
}
