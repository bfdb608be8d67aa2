using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DradeVik
{
    /// <summary>
    /// Symmetric encryption of short strings and byte arrays under a key the caller names
    /// (registry values, stored passwords, document files). Key and IV are derived from the key
    /// text, so data encrypted with one key text decrypts only with the same key text. Strings
    /// travel as Base64 of their UTF-8 bytes.
    /// </summary>
    public class CryptIO
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("DradeVik.CryptIO");

        private readonly byte[] _key;
        private readonly byte[] _iv;

        public CryptIO(string key)
        {
            using (var derive = new Rfc2898DeriveBytes(key ?? string.Empty, Salt, 1000))
            {
                _key = derive.GetBytes(32);
                _iv = derive.GetBytes(16);
            }
        }

        public string encryptString(string text)
        {
            return Convert.ToBase64String(EncryptBytes(Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>
        /// Throws FormatException for text that is not Base64 and CryptographicException for data
        /// that was not encrypted under this key; callers catch these.
        /// </summary>
        public string decryptString(string encrypted)
        {
            return Encoding.UTF8.GetString(DecryptBytes(Convert.FromBase64String(encrypted)));
        }

        public byte[] EncryptBytes(byte[] data)
        {
            using (var aes = Aes.Create())
                return Transform(aes.CreateEncryptor(_key, _iv), data);
        }

        public byte[] DecryptBytes(byte[] data)
        {
            using (var aes = Aes.Create())
                return Transform(aes.CreateDecryptor(_key, _iv), data);
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] data)
        {
            using (transform)
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                    cs.Write(data, 0, data.Length);
                return ms.ToArray();
            }
        }
    }
}
