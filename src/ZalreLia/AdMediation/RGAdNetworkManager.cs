using UnityEngine;

namespace ZalreLia.AdMediation
{
    /// <summary> Bridge to an ad network's Android SDK, registered with the mediation; the SDK answers through UnitySendMessage </summary>
    public abstract class RGAdNetworkManager : RGAdSDK
    {
        AndroidJavaObject network;

        protected static void Initialize<T>(AdSdk sdk, string javaClass) where T : RGAdNetworkManager
        {
            if (AdMediationManager.IsSDKInitializedAlready(sdk))
                return;
            T manager = new GameObject(typeof(T).Name).AddComponent<T>();
            manager.network = new AndroidJavaClass(javaClass).CallStatic<AndroidJavaObject>("getInstance");
            manager.network.Call("init", AdMediationManager.GetSDKKey(sdk.ToString()), manager.name);
            AdMediationManager.RegisterAdSDK(sdk, manager);
        }

        public override void PreloadVideoAd(string placement)
        {
            network.Call("loadRewardedVideo", placement);
        }

        public override void ShowVideoAd(string placement)
        {
            network.Call("showRewardedVideo", placement);
        }

        public override void PreloadInterstitialAds(string placement)
        {
            network.Call("loadInterstitial", placement);
        }

        public override void ShowInterstitialAds(string placement)
        {
            network.Call("showInterstitial", placement);
        }

        public override bool IsRewardVideoAvailable(string placement)
        {
            return network.Call<bool>("isRewardedVideoAvailable", placement);
        }

        public override bool IsInterstitialAvailable(string placement)
        {
            return network.Call<bool>("isInterstitialReady", placement);
        }

        void OnAdShown(string placement)
        {
            AdMediationManager.OnAdRequestSuccess();
        }

        void OnAdFailed(string placement)
        {
            AdMediationManager.OnAdRequestFailed();
        }
    }

    public class RGIronSourceManager : RGAdNetworkManager
    {
        public static void Initialize()
        {
            Initialize<RGIronSourceManager>(AdSdk.IRONSOURCE, "com.ironsource.unity.androidbridge.AndroidBridge");
        }
    }

    public class RGPokktManager : RGAdNetworkManager
    {
        public static void Initialize()
        {
            Initialize<RGPokktManager>(AdSdk.POKKT, "com.pokkt.unity.PokktBridge");
        }
    }

    public class RGZaprManager : RGAdNetworkManager
    {
        public static void Initialize()
        {
            Initialize<RGZaprManager>(AdSdk.ZAPR, "com.zapr.unity.ZaprBridge");
        }
    }
}
