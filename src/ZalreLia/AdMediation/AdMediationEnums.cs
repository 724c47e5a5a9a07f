namespace ZalreLia.AdMediation
{
    public enum AdSdk
    {
        NONE,
        IRONSOURCE,
        POKKT,
        ZAPR,
        UPSIGHT
    }

    public enum AdType
    {
        AD_INTERSTITIAL,
        AD_REWARD_VIDEO
    }

    public enum RequestType
    {
        AD_PRELOAD,
        AD_SHOW
    }
}
