/*
 * Encrypts a UTF-8 string under a passphrase and reverses it. Each Encrypt call draws a fresh
 * random salt and IV and derives a 32-byte key with Rfc2898DeriveBytes (PBKDF2, 1000 iterations).
 * It encrypts with Rijndael in CBC mode with a 256-bit block and PKCS7 padding, then returns
 * Base64 of salt, IV and ciphertext in that order. Decrypt slices that same layout, so both
 * methods must keep the 32-byte sizes, iteration count and cipher settings identical.
 */
using System.Security.Cryptography;
using System.Linq;
using System.IO;
using System;

internal static class MyCrypto
{
    public static string Encrypt(string plainText, string passPhrase)
    {
        // Both are 32 bytes; the IV must be 32 bytes to match the 256-bit block size set below.
        byte[] salt = GenerateRandomBytes();
        byte[] iv = GenerateRandomBytes();
        byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);

        using (var password = new Rfc2898DeriveBytes(passPhrase, salt, 1000))
        {
            byte[] keyBytes = password.GetBytes(32);
            using (RijndaelManaged symmetricKey = new RijndaelManaged())
            {
                // A 256-bit block makes this Rijndael rather than AES, whose block is fixed at 128
                // bits, so the IV is 32 bytes instead of 16.
                symmetricKey.BlockSize = 256;
                symmetricKey.Mode = CipherMode.CBC;
                symmetricKey.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, iv))
                {

                    using (MemoryStream memoryStream = new MemoryStream())
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                        // Writes the padded last block; without it the memory stream would hold no
                        // final block and Decrypt would fail on padding.
                        cryptoStream.FlushFinalBlock();
                        // A 5-byte input gives 32 salt + 32 IV + 32 ciphertext bytes (one padded
                        // block) = 96 bytes, which is 128 Base64 characters.
                        byte[] cipherTextBytes = salt;
                        cipherTextBytes = cipherTextBytes.Concat(iv).ToArray();
                        cipherTextBytes = cipherTextBytes.Concat(memoryStream.ToArray()).ToArray();
                        memoryStream.Close();
                        cryptoStream.Close();
                        return Convert.ToBase64String(cipherTextBytes);
                    }
                }
            }
        }


    }

    public static string Decrypt(string cipherText, string passPhrase)
    {
        byte[] cipherTextBytesWithSaltAndIv = Convert.FromBase64String(cipherText);
        // Offsets 0–31 are the salt, 32–63 the IV, and the rest the ciphertext, mirroring the
        // Encrypt layout.
        byte[] saltStringBytes = cipherTextBytesWithSaltAndIv.Take(32).ToArray();
        byte[] ivStringBytes = cipherTextBytesWithSaltAndIv.Skip(32).Take(32).ToArray();
        byte[] cipherTextBytes = cipherTextBytesWithSaltAndIv.Skip(32 * 2).Take(cipherTextBytesWithSaltAndIv.Length - 32 * 2).ToArray();

        using (var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, 1000))
        {
            byte[] keyBytes = password.GetBytes(32);
            using (RijndaelManaged symmetricKey = new RijndaelManaged())
            {
                symmetricKey.BlockSize = 256;
                symmetricKey.Mode = CipherMode.CBC;
                symmetricKey.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, ivStringBytes))
                {
                    using (MemoryStream memoryStream = new MemoryStream(cipherTextBytes))
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        // Plaintext is never longer than its padded ciphertext, so this buffer is
                        // large enough; decryptedByteCount trims it to the bytes actually read.
                        byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                        int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                        memoryStream.Close();
                        cryptoStream.Close();
                        return System.Text.Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Generates random bytes.
    /// </summary>
    private static byte[] GenerateRandomBytes()
    {
        // Fixed at 32 bytes, which the salt and IV offsets in Decrypt depend on.
        var bytes = new byte[32];
        using (var rngCsp = new RNGCryptoServiceProvider())
        {
            rngCsp.GetBytes(bytes);
        }
        return bytes;
    }

}
