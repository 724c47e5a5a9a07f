// Google Mobile Ads stand-in: a banner view, which writes to the log when it is shown (loaded) and destroyed.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) { Debug.Log("Banner shown: " + adUnitId + " at " + position); }

        public void Destroy() { Debug.Log("Banner destroyed: " + adUnitId); }
    }
}
