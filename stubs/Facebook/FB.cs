// Facebook SDK stand-in (Facebook.Unity): signs in the user that Facebook/user.json names, answers the graph requests
// /me and /me/friends from that file, and completes the share and invite dialogs at once (an invite goes to all the
// friends and needs the player signed in). The session lasts as long as the process.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Facebook.Unity
{
    public enum HttpMethod { GET, POST, DELETE }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IAppRequestResult : IResult { }

    class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }

        public Result(JObject raw)
        {
            RawResult = raw.ToString(Newtonsoft.Json.Formatting.None);
            ResultDictionary = (IDictionary<string, object>)MiniJSON.Json.Deserialize(RawResult);
        }
    }

    public static class FB
    {
        /// <summary>Test switch: the player cancels every dialog (sign-in, share, invite).</summary>
        public static bool Cancel;

        public static bool IsLoggedIn { get; private set; }

        static JObject User { get { return JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Facebook", "user.json"))); } }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            IsLoggedIn |= !Cancel;
            callback(Dialog(new JObject { ["user_id"] = User["id"], ["access_token"] = Guid.NewGuid().ToString("N") }));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            JObject user = User;
            JObject answer = query == "/me" ? new JObject { ["id"] = user["id"], ["name"] = user["name"] }
                : query == "/me/friends" ? new JObject { ["data"] = user["friends"] } : null;
            if (!IsLoggedIn) callback(Failed("An active access token must be used to query information about the current user."));
            else callback(answer != null ? new Result(answer) : Failed("Unknown path components: " + query));
        }

        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "",
            Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            callback(Dialog(new JObject { ["id"] = User["id"] + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) }));
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            List<string> ids = new List<string>();
            foreach (JToken friend in User["friends"]) ids.Add((string)friend["id"]);
            callback(!IsLoggedIn ? Failed("Not signed in") : Dialog(new JObject { ["request"] = Guid.NewGuid().ToString("N"), ["to"] = string.Join(",", to ?? ids) }));
        }

        static Result Dialog(JObject answer)
        {
            return Cancel ? new Result(new JObject { ["cancelled"] = true }) { Cancelled = true } : new Result(answer);
        }

        static Result Failed(string error)
        {
            return new Result(new JObject { ["error"] = error }) { Error = error };
        }
    }
}
