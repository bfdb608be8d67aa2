/*
 * Holds fixed values keyed by key length: a byte array per AES key size, the supported curve
 * names, signature and HMAC algorithm names, and month counts for certificate validity. The
 * byte-array and HMAC lookups take the key length in bytes. The signature and curve lookups take
 * the bit length of the curve order. Any other length throws a TachographCertificateException
 * subclass.
 */
using System.Collections.Generic;

namespace TachoPlus.Security.Gen2
{
  public sealed class TachographDefinitions
  {
    /// <summary>
    /// GetCV returns this array for 16-byte keys; the sibling arrays serve 24 and 32 bytes,
    /// matching AES_KEY_SIZES in bits.
    /// </summary>
    private static byte[] CV_128 = new byte[16]
    {
       182,
       68,
       44,
       69,
       14,
       248,
       211,
       98,
       11,
       122,
       138,
       151,
       145,
       228,
       93,
       131
    };
    private static byte[] CV_192 = new byte[24]
    {
       114,
       173,
       234,
       250,
       0,
       187,
       244,
       238,
       244,
       153,
       21,
       112,
       91,
       126,
       238,
       187,
       28,
       84,
       237,
       70,
       139,
       14,
       248,
       37
    };
    private static byte[] CV_256 = new byte[32]
    {
       29,
       116,
       219,
       240,
       52,
       199,
       55,
       47,
       101,
       85,
       222,
       213,
       220,
       209,
       154,
       195,
       35,
       214,
       166,
       37,
       100,
       205,
       190,
       45,
       66,
       13,
       133,
       210,
       50,
       99,
       173,
       96
    };
    public static readonly List<string> CURVE_NAMES = new List<string>()
    {
      "secp256r1",
      "secp384r1",
      "secp521r1",
      "brainpoolp256r1",
      "brainpoolp384r1",
      "brainpoolp512r1"
    };
    public static readonly int[] AES_KEY_SIZES = new int[3]
    {
      128,
      192,
      256
    };
    /// <summary>
    /// 204 months is the ERCA key usage period that CheckErca applies to link certificates. The
    /// validity values equal the month counts given to the TachographCertificateType attributes.
    /// </summary>
    public const int KEY_USAGE_PERIOD_ERCA = 204;
    public const int CERTIFICATE_VALIDITY_ERCA = 411;
    public const int CERTIFICATE_VALIDITY_ERCA_LINK = 207;
    public const int CERTIFICATE_VALIDITY_MSCA_VU_EGF = 207;
    public const int CERTIFICATE_VALIDITY_MSCA_CARD = 85;
    public const int CERTIFICATE_VALIDITY_DRIVER_CARD_MA = 60;
    public const int CERTIFICATE_VALIDITY_DRIVER_CARD_SIGN = 61;
    public const int CERTIFICATE_VALIDITY_WORKSHOP_CARD_MA = 12;
    public const int CERTIFICATE_VALIDITY_WORKSHOP_CARD_SIGN = 13;
    public const int CERTIFICATE_VALIDITY_CONTROL_CARD_MA = 24;
    public const int CERTIFICATE_VALIDITY_COMPANY_CARD_MA = 60;
    public const int CERTIFICATE_VALIDITY_VU_MA = 183;
    public const int CERTIFICATE_VALIDITY_VU_SIGN = 183;
    public const int CERTIFICATE_VALIDITY_EGF_MA = 180;

    /// <summary>
    /// Maps a key length in bytes to its byte array, for example 24 to CV_192. The returned array
    /// is the shared static instance itself.
    /// </summary>
    public static byte[] GetCV(int keyLengthInBytes)
    {
      switch (keyLengthInBytes)
      {
        case 16:
          return TachographDefinitions.CV_128;
        case 24:
          return TachographDefinitions.CV_192;
        case 32:
          return TachographDefinitions.CV_256;
        default:
          throw new NoCvDefined(keyLengthInBytes);
      }
    }

    /// <summary>
    /// 512 and 521 both map to SHA-512 because GetBitLength reports 512 for brainpool 512-bit
    /// curves and 521 for secp521r1.
    /// </summary>
    public static string GetSignatureAlgorithmName(int keyLengthInBits)
    {
      switch (keyLengthInBits)
      {
        case 256:
          return "SHA-256withECDSA";
        case 384:
          return "SHA-384withECDSA";
        case 512:
        case 521:
          return "SHA-512withECDSA";
        default:
          throw new NoSignatureAlgorithmDefined(keyLengthInBits);
      }
    }

    /// <summary>
    /// Only SEC curve names are returned, so a 512-bit length also yields secp521r1.
    /// </summary>
    public static string GetSecCurveName(int keyLengthInBits)
    {
      switch (keyLengthInBits)
      {
        case 256:
          return "secp256r1";
        case 384:
          return "secp384r1";
        case 512:
        case 521:
          return "secp521r1";
        default:
          throw new NoSignatureAlgorithmDefined(keyLengthInBits);
      }
    }

    /// <summary>
    /// The HMAC hash grows with the key: 16, 24 and 32 bytes give SHA-256, SHA-384 and SHA-512.
    /// </summary>
    public static string HmacHashAlgorithm(int keyLengthInBytes)
    {
      switch (keyLengthInBytes)
      {
        case 16:
          return "HmacSHA256";
        case 24:
          return "HmacSHA384";
        case 32:
          return "HmacSHA512";
        default:
          throw new NoHmacHashAlgorithmDefined(keyLengthInBytes);
      }
    }
  }
}
