using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ZalreLia.InboxSystem;

namespace ZalreLia.Utilities
{
    /// <summary> String key-value store kept in a JSON file, written on every change </summary>
    public class RGPref
    {
        readonly string path;
        readonly Dictionary<string, object> data;

        public RGPref(string path)
        {
            this.path = path;
            string json = Util.ReadFile(path);
            try
            {
                data = (json == null ? null : JsonConvert.DeserializeObject<Dictionary<string, object>>(json)) ?? new Dictionary<string, object>();
            }
            catch (JsonException)
            {
                data = new Dictionary<string, object>();
            }
        }

        public Dictionary<string, object> GetDictionary
        {
            get { return data; }
        }

        public bool HasKey(string key)
        {
            return data.ContainsKey(key);
        }

        public void SetString(string key, string value)
        {
            data[key] = value;
            Save();
        }

        public void DeleteKey(string key)
        {
            if (data.Remove(key))
                Save();
        }

        internal void DeleteKeys(System.Func<string, bool> match)
        {
            List<string> keys = data.Keys.Where(match).ToList();
            keys.ForEach(x => data.Remove(x));
            if (keys.Count > 0)
                Save();
        }

        public void Save()
        {
            Util.WriteFile(path, JsonConvert.SerializeObject(data), false);
        }
    }

    /// <summary> The SDK's own preferences, in its data folder </summary>
    public static class RGPlayerPref
    {
        static RGPref store;

        /// <summary> Read on first use, as the age gate sets the SDK's prefs before the SDK starts </summary>
        static RGPref pref
        {
            get
            {
                if (store == null)
                    CreateInstance();
                return store;
            }
        }

        public static void CreateInstance()
        {
            store = new RGPref(RGUnityManager.GetZalreLiaDataFolderPath() + "/RGPlayerPref.json");
        }

        public static bool HasKey(string key)
        {
            return pref.HasKey(key);
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return pref.GetDictionary.TryGetValue(key, out value) ? value.ToString() : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            pref.SetString(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Util.ConvertStringTo(GetString(key, null), defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void DeleteKey(string key)
        {
            pref.DeleteKey(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Util.ConvertStringTo(GetString(key, null), defaultValue);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return Util.ConvertStringTo(GetString(key, null), defaultValue);
        }

        public static void SetBool(string key, bool value)
        {
            SetString(key, value.ToString());
        }

        public static void DeleteAllKeyIfContains(string text)
        {
            pref.DeleteKeys(x => x.Contains(text));
        }
    }

    /// <summary> Preferences of the player's account (inbox states), apart from the device-only ones </summary>
    public static class PluginsCloudPref
    {
        static RGPref pref;

        public static void Initialize()
        {
            pref = new RGPref(RGUnityManager.GetZalreLiaDataFolderPath() + "/PluginsCloudPref.json");
        }

        public static string GetStringFromCloud(string key)
        {
            object value;
            return pref.GetDictionary.TryGetValue(key, out value) ? value.ToString() : null;
        }

        public static void SetStringInCloud(string key, string value)
        {
            pref.SetString(key, value);
        }

        /// <summary> Deletes the keys ("rewardId_suffix") of one reward </summary>
        public static void DeleteRewardKeys(string rewardId)
        {
            pref.DeleteKeys(x => x.Split('_')[0] == rewardId);
        }

        public static void DeleteAll()
        {
            pref.DeleteKeys(x => true);
        }

        /// <summary> Deletes the keys ("rewardId_suffix") of rewards that have expired </summary>
        public static void DeleteExpiredInboxData()
        {
            pref.DeleteKeys(x => Reward.IsRewardExpired(x.Split('_')[0]));
        }
    }
}
