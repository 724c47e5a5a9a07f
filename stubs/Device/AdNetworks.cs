// Device stand-in: the Android SDKs of the ad networks ironSource, Pokkt and Zapr, as the game's ad bridges
// (RGAdNetworkManager) reach them. A network has a rewarded video or an interstitial only when a test's switch says so
// (default: none); showing one completes at once, and the network answers its bridge through UnitySendMessage.
using UnityEngine;
using UnityEngine.StandIn;

namespace Stubs.Device
{
    public abstract class AdNetwork
    {
        /// <summary>Test-only switches: the network has an ad to show.</summary>
        public bool HasVideo, HasInterstitial;
        /// <summary>The app key the game started the network with; null until started.</summary>
        public string AppKey;
        string listener;

        public void init(string appKey, string listenerObject)
        {
            AppKey = appKey;
            listener = listenerObject;
        }

        public void loadRewardedVideo(string placement) { }
        public void loadInterstitial(string placement) { }
        public bool isRewardedVideoAvailable(string placement) { return HasVideo; }
        public bool isInterstitialReady(string placement) { return HasInterstitial; }
        public void showRewardedVideo(string placement) { Show(HasVideo, "rewarded video", placement); }
        public void showInterstitial(string placement) { Show(HasInterstitial, "interstitial", placement); }

        void Show(bool available, string ad, string placement)
        {
            Debug.Log(GetType().Name + (available ? " shows a " : " has no ") + ad + " for " + placement);
            UnityPlayer.UnitySendMessage(listener, available ? "OnAdShown" : "OnAdFailed", placement);
        }
    }

    [JavaClass("com.ironsource.unity.androidbridge.AndroidBridge")]
    public class IronSource : AdNetwork
    {
        public static readonly IronSource instance = new IronSource();
        public static IronSource getInstance() { return instance; }
    }

    [JavaClass("com.pokkt.unity.PokktBridge")]
    public class Pokkt : AdNetwork
    {
        public static readonly Pokkt instance = new Pokkt();
        public static Pokkt getInstance() { return instance; }
    }

    [JavaClass("com.zapr.unity.ZaprBridge")]
    public class Zapr : AdNetwork
    {
        public static readonly Zapr instance = new Zapr();
        public static Zapr getInstance() { return instance; }
    }
}
