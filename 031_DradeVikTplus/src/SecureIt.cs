/*
 * Extension methods that convert between SecureString and plain text, and encrypt or decrypt that
 * text with AesEncrypt under a fixed embedded key or with Windows DPAPI for the current user. The
 * Decrypt methods swallow every failure and return an empty SecureString, so a caller cannot tell
 * bad input from an empty secret.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

public static class SecureIt
{
    /// <summary>
    /// Reading key here works despite its later declaration because a const is a compile-time
    /// value, not a field initialized in order.
    /// </summary>
    private static readonly byte[] entropy = Encoding.Unicode.GetBytes(key);
    private const string key = "<encryption-key>";

    public static string EncryptString(this SecureString input)
    {
        if (input == null) return null;
        // An empty SecureString becomes an empty string, which AesEncrypt.Encrypt rejects with
        // ArgumentNullException.
        return AesEncrypt.Encrypt(input.ToInsecureString() , key);
    }

    public static string EncryptStringUserScope(this SecureString input)
    {
        if (input == null) return null;
        // With CurrentUser scope, only the same Windows user account, giving the same entropy
        // bytes, can unprotect the result.
        return Convert.ToBase64String(
            ProtectedData.Protect(
                Encoding.Unicode.GetBytes(input.ToInsecureString()),
                entropy,
                DataProtectionScope.CurrentUser));
    }

    public static SecureString DecryptString(this string encryptedData)
    {
        if (encryptedData == null) return null;
        try
        {
            return AesEncrypt.Decrypt(encryptedData, key).ToSecureString();
        }
        catch
        {
            return new SecureString();
        }
    }

    public static SecureString DecryptStringUserScope(this string encryptedData)
    {
        if (encryptedData == null) return null;
        try
        {
            byte[] decryptedData = ProtectedData.Unprotect(
                Convert.FromBase64String(encryptedData),
                entropy,
                DataProtectionScope.CurrentUser);
            return Encoding.Unicode.GetString(decryptedData).ToSecureString();
        }
        catch
        {
            return new SecureString();
        }
    }

    public static SecureString ToSecureString(this IEnumerable<char> input)
    {
        if (input == null) return null;
        SecureString secure = new SecureString();
        foreach (var c in input)
        {
            secure.AppendChar(c);
        }
        // Made read-only so callers can't append to the returned secret.
        secure.MakeReadOnly();
        return secure;
    }

    public static string ToInsecureString(this SecureString input)
    {
        if (input == null) return null;
        string returnValue;
        IntPtr ptr = Marshal.SecureStringToBSTR(input);
        try
        {
            returnValue = Marshal.PtrToStringBSTR(ptr);
        }
        finally
        {
            // Runs in finally so the unmanaged BSTR copy is zeroed and freed even if conversion
            // throws; the returned managed string itself is not cleared.
            Marshal.ZeroFreeBSTR(ptr);
        }
        return returnValue;
    }
}
