using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalreLia.Utilities
{
    /// <summary> Object (de)serialization of the SDK, through the helper handed to Initialize </summary>
    public static class JsonHelper
    {
        static RGJsonHelper helper = new RGJsonHelper();

        public static void Initialize(RGJsonHelper jsonHelper)
        {
            helper = jsonHelper;
        }

        public static string SerializeObject(object obj)
        {
            return helper.SerializeObject(obj);
        }

        public static string SerializeObject<T>(T obj)
        {
            return helper.SerializeObject(obj);
        }

        public static T DeserializeObject<T>(string json)
        {
            return helper.DeserializeObject<T>(json);
        }
    }

    public class RGJsonHelper
    {
        public string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public T DeserializeObject<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
                return default(T);
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception e)
            {
                ZalreLiaLogs.Log("RGJsonHelper.DeserializeObject()->>" + e.Message);
            }
            return default(T);
        }
    }
}
