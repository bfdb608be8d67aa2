/*
 * Wraps RSACryptoServiceProvider to generate key pairs, encrypt and decrypt short strings, and
 * read the embedded public key from an assembly's manifest resources. Text becomes bytes as UTF-16
 * (Encoding.Unicode) before encryption and goes back to text the same way after decryption.
 * Ciphertext travels as Base64, so EncryptString and DecryptString undo each other when the keys
 * form a matching pair. Keys are exchanged as the XML strings that ToXmlString produces and
 * FromXmlString reads.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace TachoPlus.Licensing
{
    public class EncryptionUtils
    {
        #region RSA
        public static string GetCurrentPublicKey(Assembly executingAssembly)
        {
            return GetResourceTextFile("DradeVik.Tplus.publicKey.xml", executingAssembly);
        }

        /// <summary>
        /// Returns an empty string instead of throwing when the named resource is not embedded in
        /// the assembly, so callers must treat empty as missing.
        /// </summary>
        public static string GetResourceTextFile(string filename, Assembly executingAssembly)
        {
            string result = string.Empty;

            using (Stream stream = executingAssembly.GetManifestResourceStream(filename))
            {
                if (stream == null) return result;
                using (StreamReader sr = new StreamReader(stream))
                {
                    result = sr.ReadToEnd();
                }
            }
            return result;
        }

        /// <summary>
        /// Out arguments bind by name, so the reversed order in the call to Keys still puts the
        /// private key in privateKey and the public key in publicKey.
        /// </summary>
        public static void GenerateNewKeys(out string privateKey, out string publicKey)
        {
            Keys(out publicKey, out privateKey);
        }

        public static string EncryptString(string publicKey, string source)
        {
            return Convert.ToBase64String(Encrypt(publicKey, source));
        }

        public static string DecryptString(string privateKey, string encryptedString)
        {
            byte[] data = Convert.FromBase64String(encryptedString);
            byte[] decryptedData = Decrypt(privateKey, data);
            return Encoding.Unicode.GetString(decryptedData);
        }

        private static void Keys(out string publicKeyString, out string privateKeyString)
        {
            // Each call creates a fresh 1024-bit pair; ToXmlString(false) exports only the public
            // modulus and exponent, while true adds the private parameters.
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
            publicKeyString = rsa.ToXmlString(false);
            privateKeyString = rsa.ToXmlString(true);
        }

        private static byte[] Encrypt(string publicKey, string uncryptedString)
        {
            var cspParameters = new CspParameters { ProviderType = 1 /* PROV_RSA_FULL */ };
            var rsaProvider = new RSACryptoServiceProvider(cspParameters);
            rsaProvider.FromXmlString(publicKey);
            byte[] plainBytes = Encoding.Unicode.GetBytes(uncryptedString);
            // Passing false selects PKCS#1 v1.5 padding. With a 1024-bit key one block holds at
            // most 117 bytes, which is 58 UTF-16 characters, and longer input makes Encrypt throw.
            return rsaProvider.Encrypt(plainBytes, false);
        }

        private static byte[] Decrypt(string privateKey, byte[] encryptedBytes)
        {
            var cspParameters = new CspParameters { ProviderType = 1 /* PROV_RSA_FULL */ };
            var rsaProvider = new RSACryptoServiceProvider(cspParameters);
            rsaProvider.FromXmlString(privateKey);
            return rsaProvider.Decrypt(encryptedBytes, false);
        }
        #endregion
    }


}
