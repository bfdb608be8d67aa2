/*
 * Encrypts a string with AES under a key and IV derived from a password and a fresh 32-byte salt,
 * and decrypts the result. Encrypt emits Base64 of the salt followed by the ciphertext. Decrypt
 * splits that layout back apart and rederives the key and IV from the password and the stored
 * salt. For that to work, both methods must read the derived bytes in the same order and sizes.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Linq;

public class AesEncrypt
{
    private static readonly int _saltSize = 32;

    public static string Encrypt(string plainText, string key)
    {
        if (string.IsNullOrEmpty(plainText)) throw new ArgumentNullException("plainText");
        if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");

        byte[] encrypted;
        byte[] salt;

        // Passing a size instead of a salt makes Rfc2898DeriveBytes generate a random salt, so
        // encrypting the same text twice gives different output.
        using (var deriveBytes = new Rfc2898DeriveBytes(key, _saltSize))
        {
            salt = deriveBytes.Salt;
            byte[] iv = deriveBytes.GetBytes(32);
            byte[] testIV = deriveBytes.GetBytes(16);

            using (var aes = new AesManaged())
            {
                // CreateEncryptor takes the key first, so the 32-byte iv array acts as a 256-bit
                // AES key and the 16-byte testIV as the block IV.
                using (var encryptor = aes.CreateEncryptor(iv,testIV))
                using (var memoryStream = new MemoryStream())
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                using (var streamWriter = new StreamWriter(cryptoStream))
                {
                    streamWriter.Write(plainText);
                    // Closing here flushes the final padded block into memoryStream before ToArray
                    // reads it; without it the ciphertext would be cut short.
                    streamWriter.Close();
                    encrypted = memoryStream.ToArray();
                    // Example: a 32-byte salt and 16 bytes of ciphertext give a 48-byte buffer,
                    // with the ciphertext starting at index 32.
                    Array.Resize(ref salt, salt.Length + encrypted.Length);
                    Array.Copy(encrypted, 0, salt, _saltSize, encrypted.Length);
                    return Convert.ToBase64String(salt);
                }
            }
        }
        
    }

    public static string Decrypt(string ciphertext, string key)
    {
        if (string.IsNullOrEmpty(ciphertext)) throw new ArgumentNullException("cipherText");
        if (string.IsNullOrEmpty(key)) throw new ArgumentNullException("key");

        byte[] cipherBytes = Convert.FromBase64String(ciphertext);
        // The first 32 bytes are the salt written by Encrypt; everything after them is ciphertext.
        byte[] salt = cipherBytes.Take(_saltSize).ToArray();
        byte[] encrypted = cipherBytes.Skip(_saltSize).Take(cipherBytes.Length - _saltSize).ToArray();

        using (var deriveBytes = new Rfc2898DeriveBytes(key, salt))
        {
            // Read in the same order and sizes as Encrypt, 32 then 16, so the same key and IV come
            // out of the same password and salt.
            byte[] iv = deriveBytes.GetBytes(32);
            byte[] iv2 = deriveBytes.GetBytes(16);

            using (var aes = new AesManaged())
            using (var decryptor = aes.CreateDecryptor(iv, iv2))
            using (var memoryStream = new MemoryStream(encrypted))
            using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
            using (var streamReader = new StreamReader(cryptoStream))
            {
                return streamReader.ReadToEnd();
            }
        }
        
    }
}
