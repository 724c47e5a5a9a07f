// Server stand-in: the AES (CBC, PKCS7) the game's backend uses on its answers and on what the SDK sends, text as Base64.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Stubs.Server
{
    public static class ServerCrypto
    {
        public static string Encrypt(string text, string key, string iv)
        {
            using (Aes aes = Create(key, iv))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decrypt(string base64, string key, string iv)
        {
            using (Aes aes = Create(key, iv))
            {
                byte[] data = Convert.FromBase64String(base64);
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        static Aes Create(string key, string iv)
        {
            Aes aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(iv);
            return aes;
        }
    }
}
