using ZalreLia.AdMediation;

/// <summary> The game's door to the SDK's ad mediation </summary>
public class RGAdSupportManager
{
    public const string DAILY_CHALLENGE_REWARD_DOUBLE = "Daily_Challenge_Reward_Double";

    public static bool IsVideoAvailable(string placement)
    {
        return AdMediationManager.IsVideoAdAvailable(placement);
    }

    public static void ShowVideoRewardAd(string placement, AdMediationManager.OnAdRequestResult callback)
    {
        AdMediationManager.ShowVideoAd(placement, callback);
    }
}
