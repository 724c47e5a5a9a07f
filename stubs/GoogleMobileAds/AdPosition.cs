// Google Mobile Ads stand-in: where a banner is shown.
namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }
}
