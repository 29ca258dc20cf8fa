using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts and decrypts the licence texts and the licence configuration file: AES (Rijndael with
/// a 128-bit block) in CBC mode, the ciphertext as Base64. The product's key is not part of this
/// source, and none stands in for it: each run draws a key of its own and keeps it only in memory,
/// so no licence text can be made or read with a key known from the source.
/// </summary>
internal static class RijndaelHelper
{
    private static readonly byte[] key = CreateKey();

    /// <summary>
    /// Returns an empty string for text that does not decrypt with the key, so a caller reading
    /// its lines finds every field missing.
    /// </summary>
    public static string Decrypt(string cipherText)
    {
        try
        {
            byte[] data = Convert.FromBase64String(cipherText);
            using (Rijndael rijndael = CreateRijndael())
            using (ICryptoTransform decryptor = rijndael.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
        catch (FormatException)
        {
            return string.Empty;
        }
        catch (CryptographicException)
        {
            return string.Empty;
        }
    }

    public static string Encrypt(string plainText)
    {
        byte[] data = Encoding.UTF8.GetBytes(plainText);
        using (Rijndael rijndael = CreateRijndael())
        using (ICryptoTransform encryptor = rijndael.CreateEncryptor())
        {
            return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
        }
    }

    private static Rijndael CreateRijndael()
    {
        Rijndael rijndael = Rijndael.Create();
        rijndael.Mode = CipherMode.CBC;
        rijndael.Padding = PaddingMode.PKCS7;
        rijndael.Key = key;
        byte[] iv = new byte[16];
        Array.Copy(key, iv, 16);
        rijndael.IV = iv;
        return rijndael;
    }

    private static byte[] CreateKey()
    {
        byte[] value = new byte[32];
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
        {
            random.GetBytes(value);
        }
        return value;
    }
}
