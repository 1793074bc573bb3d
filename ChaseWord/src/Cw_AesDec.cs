/*
 * Encrypts a string with AES into Base64 text and decrypts it back. Both methods derive the key
 * and IV bytes the same way, so a round trip needs the same key string. The IV comes from a fixed
 * constant string. Aes.Create uses the library defaults, CBC mode with PKCS7 padding. Text passes
 * through StreamWriter and StreamReader, which both default to UTF-8.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ChaseWord
{
    class Cw_AesDec
    {
        // 加密
        public static string EncryptStringToBytes_Aes(string plainText, string Key)
        {
            // A null plainText and an empty one both throw ArgumentNullException.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");

            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");

            string my_aesIV = "gsf4jvkyhye5/d7k";

            byte[] bIV = new byte[16];
            Array.Copy(Encoding.UTF8.GetBytes(my_aesIV.PadRight(bIV.Length)), bIV, bIV.Length);

            // The key is padded with spaces to 32 characters, UTF-8 encoded, and cut to its first
            // 32 bytes. For "abc" that gives the three letters plus 29 space bytes. Any characters
            // past the first 32 bytes are ignored, and multi-byte characters use up that limit
            // faster.
            byte[] bKey = new byte[32];
            Array.Copy(Encoding.UTF8.GetBytes(Key.PadRight(bKey.Length)), bKey, bKey.Length);

            byte[] bRet;

            using (Aes aes = Aes.Create())
            {
                aes.Key = bKey;
                aes.IV = bIV;

                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                        // The array is read only after the StreamWriter is disposed. Disposing it
                        // closes the CryptoStream, which writes the final padded block. Reading
                        // earlier would miss that block.
                        bRet = msEncrypt.ToArray();
                    }
                }
            }
            return Convert.ToBase64String(bRet);
        }

        // 解密
        public static string DecryptStringFromBytes_Aes(string cipherText, string Key)
        {
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");

            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");

            string my_aesIV = "gsf4jvkyhye5/d7k";


            byte[] bIV = new byte[16];
            Array.Copy(Encoding.UTF8.GetBytes(my_aesIV.PadRight(bIV.Length)), bIV, bIV.Length);

            byte[] bKey = new byte[32];
            Array.Copy(Encoding.UTF8.GetBytes(Key.PadRight(bKey.Length)), bKey, bKey.Length);

            string plaintext;

            using (Aes aes = Aes.Create())
            {
                aes.Key = bKey;
                aes.IV = bIV;

                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                // Invalid Base64 throws FormatException. Bytes that fail the padding check throw
                // CryptographicException.
                using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            return plaintext;
        }
    }
}
