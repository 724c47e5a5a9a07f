using GoogleMobileAds.Api;

/// <summary> The game's AdMob banner: one at a time, for the placement the screen names </summary>
public class RGAdmobManager
{
    public static readonly RGAdmobManager Instance = new RGAdmobManager();

    BannerView banner;

    public void ShowAdMobBanner(string placement, AdPosition position)
    {
        DestroyBannerAd();
        banner = new BannerView(placement, AdSize.Banner, position);
        banner.LoadAd(new AdRequest.Builder().Build());
    }

    public void DestroyBannerAd()
    {
        if (banner != null)
        {
            banner.Destroy();
            banner = null;
        }
    }
}
