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
      (byte) 182,
      (byte) 68,
      (byte) 44,
      (byte) 69,
      (byte) 14,
      (byte) 248,
      (byte) 211,
      (byte) 98,
      (byte) 11,
      (byte) 122,
      (byte) 138,
      (byte) 151,
      (byte) 145,
      (byte) 228,
      (byte) 93,
      (byte) 131
    };
    private static byte[] CV_192 = new byte[24]
    {
      (byte) 114,
      (byte) 173,
      (byte) 234,
      (byte) 250,
      (byte) 0,
      (byte) 187,
      (byte) 244,
      (byte) 238,
      (byte) 244,
      (byte) 153,
      (byte) 21,
      (byte) 112,
      (byte) 91,
      (byte) 126,
      (byte) 238,
      (byte) 187,
      (byte) 28,
      (byte) 84,
      (byte) 237,
      (byte) 70,
      (byte) 139,
      (byte) 14,
      (byte) 248,
      (byte) 37
    };
    private static byte[] CV_256 = new byte[32]
    {
      (byte) 29,
      (byte) 116,
      (byte) 219,
      (byte) 240,
      (byte) 52,
      (byte) 199,
      (byte) 55,
      (byte) 47,
      (byte) 101,
      (byte) 85,
      (byte) 222,
      (byte) 213,
      (byte) 220,
      (byte) 209,
      (byte) 154,
      (byte) 195,
      (byte) 35,
      (byte) 214,
      (byte) 166,
      (byte) 37,
      (byte) 100,
      (byte) 205,
      (byte) 190,
      (byte) 45,
      (byte) 66,
      (byte) 13,
      (byte) 133,
      (byte) 210,
      (byte) 50,
      (byte) 99,
      (byte) 173,
      (byte) 96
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
