// Server stand-in: the AES (CBC, PKCS7) the game's backend uses on its answers and on what the SDK sends, text as Base64.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Stubs.Server
{
    public static class ServerCrypto
    {
        /// <summary>The key and IV the backend shares with the SDK's client (a test may set another pair).</summary>
        public class Keys
        {
            public string Key = "SERVER_CRYPTO_KEY_PLACEHOLDER_32";
            public string IV = "SERVER_IV_PH_16B";
        }

        public static byte[] Encrypt(byte[] data, string key, string iv)
        {
            using (Aes aes = Create(key, iv)) return aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
        }

        public static string Encrypt(string text, string key, string iv)
        {
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(text), key, iv));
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
