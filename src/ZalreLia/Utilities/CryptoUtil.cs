using System;
using System.Security.Cryptography;
using System.Text;

namespace ZalreLia.Utilities
{
    /// <summary> AES (CBC) of the SDK: text is carried as Base64; the short forms use the client's key (the one GameVariableAPI holds) </summary>
    public static class CryptoUtil
    {
        const string KEY = "SERVER_CRYPTO_KEY_PLACEHOLDER_32";
        const string IV = "SERVER_IV_PH_16B";

        public static string EncryptData(string data)
        {
            return EncryptData(data, KEY, IV, PaddingMode.PKCS7);
        }

        public static string DecryptData(string data)
        {
            return DecryptData(data, KEY, IV, PaddingMode.PKCS7);
        }

        public static byte[] DecryptBytes(byte[] data)
        {
            return Transform(data, KEY, IV, PaddingMode.PKCS7, false);
        }

        public static string EncryptData(string data, string key, string iv, PaddingMode padding)
        {
            byte[] bytes = data == null ? null : Transform(Encoding.UTF8.GetBytes(data), key, iv, padding, true);
            return bytes == null ? null : Convert.ToBase64String(bytes);
        }

        public static string DecryptData(string data, string key, string iv, PaddingMode padding)
        {
            if (string.IsNullOrEmpty(data))
                return null;
            try
            {
                byte[] bytes = Transform(Convert.FromBase64String(data), key, iv, padding, false);
                return bytes == null ? null : Encoding.UTF8.GetString(bytes);
            }
            catch (FormatException e)
            {
                ZalreLiaLogs.Log("CryptoUtil.DecryptData()->>" + e.Message);
            }
            return null;
        }

        public static string DecryptDataFromFile(string path, string tag)
        {
            string data = Util.ReadFile(path);
            if (string.IsNullOrEmpty(data))
            {
                ZalreLiaLogs.Log(tag + "No data in file: " + path);
                return null;
            }
            return DecryptData(data);
        }

        static byte[] Transform(byte[] data, string key, string iv, PaddingMode padding, bool encrypt)
        {
            try
            {
                using (Aes aes = Aes.Create())
                {
                    aes.Key = Encoding.UTF8.GetBytes(key);
                    aes.IV = Encoding.UTF8.GetBytes(iv);
                    aes.Padding = padding;
                    ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
                    return transform.TransformFinalBlock(data, 0, data.Length);
                }
            }
            catch (Exception e)
            {
                ZalreLiaLogs.Log("CryptoUtil->>" + e.Message);
            }
            return null;
        }
    }
}
