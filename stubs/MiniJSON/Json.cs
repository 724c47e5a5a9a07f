// MiniJSON stand-in (MiniJSON.Json and the Facebook SDK's copy Facebook.MiniJSON.Json), handing on to Newtonsoft.Json.
// Objects come back as Dictionary<string, object>, arrays as List<object>, numbers as long or double; bad JSON as null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                    return ToObject(JToken.ReadFrom(reader));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToObject(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)token).Properties()) dict[p.Name] = ToObject(p.Value);
                    return dict;
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken item in token) list.Add(ToObject(item));
                    return list;
                case JTokenType.Integer: return (long)token;
                case JTokenType.Float: return (double)token;
                default: return ((JValue)token).Value;
            }
        }

        public static string Serialize(object obj) { return ToToken(obj).ToString(Formatting.None); }

        static JToken ToToken(object value)
        {
            if (value == null || value is string || value is bool) return new JValue(value);
            if (value is IDictionary dict)
            {
                JObject o = new JObject();
                foreach (DictionaryEntry e in dict) o[e.Key.ToString()] = ToToken(e.Value);
                return o;
            }
            if (value is IList list)
            {
                JArray a = new JArray();
                foreach (object item in list) a.Add(ToToken(item));
                return a;
            }
            if (value is float f) return new JRaw(f.ToString("R", CultureInfo.InvariantCulture));
            if (value is double || value is decimal) return new JRaw(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
            if (value is int || value is long || value is uint || value is ulong || value is short || value is ushort || value is byte || value is sbyte) return new JValue(value);
            return new JValue(value.ToString());
        }
    }
}

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json) { return global::MiniJSON.Json.Deserialize(json); }
        public static string Serialize(object obj) { return global::MiniJSON.Json.Serialize(obj); }
    }
}
