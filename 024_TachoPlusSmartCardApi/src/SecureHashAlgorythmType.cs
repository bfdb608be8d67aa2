/*
 * Maps the key length of the card's PKI to the hash algorithm used with it. The enum starts at
 * NONE, so a zero value means no algorithm. Lengths 256 and 384 select the same-sized SHA-2
 * variant, and 512 and 521 both select SHA512. Every other length, including RSA sizes such as
 * 1024 or 2048, yields NONE.
 */
namespace TachoPlus.SmartCardApi
{
    /// <summary>
    /// Defines possible types of Secure hash algorythms assigned according to lentgth of a key (in bits) used in card PKI
    /// </summary>
    public enum SecureHashAlgorythmType : byte
    {
        NONE,       ///< No SHA defined for the length of key
        SHA1,       ///< SHA 1
        SHA256,     ///< SHA 256
        SHA384,     ///< SHA 384
        SHA512,     ///< SHA 512
        None = NONE ///< the name 038's ScardAdapter uses
    }

    /// <summary>
    /// Provides static methods for SecureHashAlgorythmType handling
    /// </summary>
    public static class SecureHashAlgorythmTypeUtils
    {
        /// <summary>
        /// Returns SecureHashAlgorythmType for the length of key
        /// </summary>
        /// <param name="keyLengthInBits">Key length in bits</param>
        /// <returns>proper SecureHashAlgorythmType</returns>
        public static SecureHashAlgorythmType GetSecureHashAlgorythmType(int keyLengthInBits)
        {
            // SHA1 is never returned by this mapping; a caller gets it only by naming it directly.
            switch (keyLengthInBits)
            {
                case 256:
                    return SecureHashAlgorythmType.SHA256;
                case 384:
                    return SecureHashAlgorythmType.SHA384;
                case 512:
                case 521:
                    return SecureHashAlgorythmType.SHA512;
                default: //incl: case 1024, 2048 and other erroneous values
                    return SecureHashAlgorythmType.NONE;
            }
        }
    }
}
