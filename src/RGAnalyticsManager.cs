using ZalreLia.CPPHelper;

/// <summary> The game's events to the SDK's analytics (PELLERIA) </summary>
public class RGAnalyticsManager
{
    public static void SendEvent_LittleSingham(string eventName, string subEventName, params string[] values)
    {
        ZalreLiaCPPManager.SendPELLERIAEvent(eventName, subEventName, string.Join("|", values), string.Empty, string.Empty);
    }
}
