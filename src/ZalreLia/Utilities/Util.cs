using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

namespace ZalreLia.Utilities
{
    public static class Util
    {
        static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static bool IsNetworkAvailable()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static bool IsEditor()
        {
            return Application.isEditor;
        }

        public static void putStringInPref(string key, string value)
        {
            RGPlayerPref.SetString(key, value);
        }

        public static void putFloatInPref(string key, float value)
        {
            RGPlayerPref.SetFloat(key, value);
        }

        public static void putIntInPref(string key, int value)
        {
            RGPlayerPref.SetInt(key, value);
        }

        public static T ConvertStringTo<T>(string value, T defaultValue)
        {
            return string.IsNullOrEmpty(value) ? defaultValue : ConvertTo(value, defaultValue);
        }

        static T ConvertTo<T>(object value, T defaultValue)
        {
            if (value == null)
                return defaultValue;
            try
            {
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static object GetObjectFromJson(Dictionary<string, object> jsonData, string key, object defaultValue = null)
        {
            object value;
            return jsonData != null && jsonData.TryGetValue(key, out value) && value != null ? value : defaultValue;
        }

        public static string GetStringFromJson(Dictionary<string, object> jsonData, string key, string defaultValue = null)
        {
            return ConvertTo(GetObjectFromJson(jsonData, key, null), defaultValue);
        }

        public static float GetFloatFromJson(Dictionary<string, object> jsonData, string key, float defaultValue)
        {
            return ConvertTo(GetObjectFromJson(jsonData, key, null), defaultValue);
        }

        public static int GetIntFromJson(Dictionary<string, object> jsonData, string key, int defaultValue)
        {
            return ConvertTo(GetObjectFromJson(jsonData, key, null), defaultValue);
        }

        public static bool GetBoolFromJson(Dictionary<string, object> jsonData, string key, bool defaultValue = false)
        {
            return ConvertTo(GetObjectFromJson(jsonData, key, null), defaultValue);
        }

        public static long GetMilliSeconds(DateTime dateTime)
        {
            return (long)new TimeSpan(dateTime.Ticks - epoch.Ticks).TotalMilliseconds;
        }

        public static DateTime GetDateFromMillis(long milliSeconds)
        {
            return epoch.AddMilliseconds(milliSeconds);
        }

        public static DateTime GetDateFromMillis(string milliSeconds)
        {
            return GetDateFromMillis(ConvertStringTo(milliSeconds, 0L));
        }

        /// <summary> Milliseconds since 1970 of an HTTP Date header (RFC 1123, GMT) </summary>
        public static long GetMillisFromServerTime(string serverTime)
        {
            return GetMilliSeconds(DateTime.Parse(serverTime, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal));
        }

        public static string GenerateMD5FromString(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", string.Empty).ToLower();
            }
        }

        public static string ReadFileFromResourceFolder(string path)
        {
            TextAsset asset = Resources.Load<TextAsset>(path);
            return asset != null ? asset.text : null;
        }

        public static string ReadFromExternalStorage_Android(string fileName)
        {
            if (Application.platform != RuntimePlatform.Android)
                return null;
            return ReadFile(AndroidNativeManager.GetExternalStoragePath() + "/" + fileName);
        }

        public static bool IsFileExist(string path)
        {
            return File.Exists(path);
        }

        public static string ReadFile(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public static byte[] ReadFile_Bytes(string path)
        {
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public static bool WriteFile(string path, string data, bool append)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (append)
                    File.AppendAllText(path, data);
                else
                    File.WriteAllText(path, data);
                return true;
            }
            catch (Exception e)
            {
                ZalreLiaLogs.Log("Util.WriteFile()->>Path: " + path + ", " + e.Message);
            }
            return false;
        }

        public static bool WriteFile(string path, byte[] data)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, data);
                return true;
            }
            catch (Exception e)
            {
                ZalreLiaLogs.Log("Util.WriteFile()->>Path: " + path + ", " + e.Message);
            }
            return false;
        }

        /// <summary> Creates the folder that holds this path (a file's or, ending in '/', a folder's) </summary>
        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
        }

        public static bool DeleteFile(string path)
        {
            if (!File.Exists(path))
                return false;
            File.Delete(path);
            return true;
        }

        public static void DeleteDirectory(string path, bool recursive = true)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, recursive);
        }

        public static void CopyDirectory(string source, string destination, bool recursive, string searchPattern)
        {
            Directory.CreateDirectory(destination);
            foreach (string file in Directory.GetFiles(source, string.IsNullOrEmpty(searchPattern) ? "*" : searchPattern))
                File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), true);
            if (!recursive)
                return;
            foreach (string directory in Directory.GetDirectories(source))
                CopyDirectory(directory, Path.Combine(destination, Path.GetFileName(directory)), true, searchPattern);
        }

        public static Texture2D LoadTextureFromFile(string path, bool highQuality, bool shouldCompress)
        {
            byte[] bytes = ReadFile_Bytes(path);
            if (bytes == null)
                return null;
            Texture2D texture = new Texture2D(2, 2, highQuality ? TextureFormat.RGBA32 : TextureFormat.RGB24, false);
            texture.LoadImage(bytes);
            if (shouldCompress)
                texture.Compress(highQuality);
            return texture;
        }

        public static void DestroyTexture(Texture2D texture)
        {
            if (texture != null)
                UnityEngine.Object.Destroy(texture);
        }

        /// <summary> The [Description] of an enum value, else its name </summary>
        public static string GetDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = field == null ? null : field.GetCustomAttribute<DescriptionAttribute>();
            return attribute != null ? attribute.Description : value.ToString();
        }

        public static T ParseEnum<T>(string value, Type enumType)
        {
            object result;
            return Enum.TryParse(enumType, value, true, out result) ? (T)result : default(T);
        }

        /// <summary> Keeps an object in a file, with its types, as BinaryFormatter did </summary>
        public static bool WriteObjectToStorage(object obj, string path)
        {
            return WriteFile(path, JsonConvert.SerializeObject(obj, storageSettings), false);
        }

        public static object ReadObjectFromStorage(string path)
        {
            try
            {
                string json = ReadFile(path);
                return json == null ? null : JsonConvert.DeserializeObject(json, storageSettings);
            }
            catch (Exception e)
            {
                ZalreLiaLogs.Log("Util.ReadObjectFromStorage()->>Path: " + path + ", " + e.Message);
            }
            return null;
        }

        public static byte[] DecompressBytes(byte[] data)
        {
            return Ionic.Zlib.ZlibStream.UncompressBuffer(data);
        }

        static readonly JsonSerializerSettings storageSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };
    }
}
