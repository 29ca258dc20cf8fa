using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts and decrypts the licence texts and the licence configuration file: AES (Rijndael with
/// a 128-bit block) in CBC mode, the ciphertext as Base64. Key and IV are derived from the
/// product's key resource, whose text is not part of this source.
/// </summary>
internal static class RijndaelHelper
{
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
        byte[] secret = Encoding.UTF8.GetBytes(Resources.EN_DATABASE_CONFIG_KEY);
        Rijndael rijndael = Rijndael.Create();
        rijndael.Mode = CipherMode.CBC;
        rijndael.Padding = PaddingMode.PKCS7;
        using (SHA256 sha = SHA256.Create())
        {
            rijndael.Key = sha.ComputeHash(secret);
        }
        using (MD5 md5 = MD5.Create())
        {
            rijndael.IV = md5.ComputeHash(secret);
        }
        return rijndael;
    }
}
