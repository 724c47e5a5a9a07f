namespace ZalreLia
{
    /// <summary> The SDK's MiniJSON: objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;, numbers as long or double; handed on to the MiniJSON plug-in </summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return MiniJSON.Json.Deserialize(json);
        }

        public static string Serialize(object obj)
        {
            return MiniJSON.Json.Serialize(obj);
        }
    }
}
