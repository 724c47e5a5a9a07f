// Device stand-in: the Java side of the maker's push plug-in (com.seldetro.plugins.pushnotification): registration
// with the push service (the token comes back to the SDK's manager object through UnitySendMessage, as the plug-in
// answers), the payload a tapped notification leaves for the game, and the local notifications the device schedules.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine.StandIn;

namespace Stubs.Device
{
    [JavaClass("com.seldetro.plugins.pushnotification.RGPushNotification")]
    public class RGPushNotification
    {
        /// <summary>What the device was registered with, and the push service's token.</summary>
        public static string gameId, url, token, nightConfig;
        public static bool enabled, inBackground;

        /// <summary>Test switch: the payload (a JSON list) that a tapped notification leaves until the game reads it.</summary>
        public static string pendingPayload;

        public static string registerForGCM(Activity context, string projectId, string gameId, string url) { return Register(gameId, url); }
        public static string registerForADM(Activity context, string gameId, string url) { return Register(gameId, url); }

        static string Register(string gameId, string url)
        {
            RGPushNotification.gameId = gameId;
            RGPushNotification.url = url;
            if (token == null) token = "push-" + System.Guid.NewGuid().ToString("N");
            UnityPlayer.UnitySendMessage("RGPluginManager", "OnPushNotificationRegistration", token);
            return token;
        }

        public static string getPushNotificationToken(Activity context) { return token; }
        public static void setPushNotificationState(Activity context, bool value) { enabled = value; }
        public static bool isNotificationEnabled(Activity context) { return enabled; }
        public static void updateNotificationConfigData(Activity context, string config) { nightConfig = config; }
        public static void setIsGameInBackground(Activity context, bool value) { inBackground = value; }
        public static void clearNotifications(Activity context) { }

        public static string getSavedPushPayloadData(Activity context)
        {
            string payload = pendingPayload;
            pendingPayload = null;
            return payload;
        }
    }

    [JavaClass("com.seldetro.plugins.pushnotification.RGLocalNotification")]
    public class RGLocalNotification
    {
        /// <summary>Scheduled notifications by id: the payload (JSON) and the time in millis.</summary>
        public static Dictionary<int, KeyValuePair<string, long>> scheduled = new Dictionary<int, KeyValuePair<string, long>>();

        public static void scheduleLocalNotification(Activity context, string json, long timeInMillis, string imagePath)
        {
            scheduled[(int)JObject.Parse(json)["pnid"]] = new KeyValuePair<string, long>(json, timeInMillis);
        }

        public static void cancelLocalNotification(Activity context, int id) { scheduled.Remove(id); }
    }
}
