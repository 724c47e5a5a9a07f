using ZalreLia.Utilities;

namespace ZalreLia.CPPHelper
{
    /// <summary> Front of the SDK's native (C++) analytics library, which this build does not hold: the events go to the log </summary>
    public static class ZalreLiaCPPManager
    {
        static string pbUserId;

        public static void Initialize()
        {
            ZalreLiaLogs.LogImportant("ZalreLiaCPPManager.Initialize()->>GameId: " + PluginsManager.gameId);
        }

        public static void InitializeRGAnalytics()
        {
            ZalreLiaLogs.LogImportant("ZalreLiaCPPManager.InitializeRGAnalytics()");
        }

        public static void SendPELLERIAEvent(string eventName, string subEventName, string param1, string param2, string param3)
        {
            ZalreLiaLogs.LogImportant("PELLERIA Event: " + string.Join(", ", eventName, subEventName, param1, param2, param3) + (pbUserId == null ? string.Empty : ", User: " + pbUserId));
        }

        public static void SetPBUserId(string userId)
        {
            pbUserId = userId;
        }
    }
}
