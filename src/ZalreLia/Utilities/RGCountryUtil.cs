using System.Globalization;

namespace ZalreLia.Utilities
{
    /// <summary> Country of the device, from its regional settings </summary>
    public class RGCountryUtil
    {
        public static readonly RGCountryUtil Instance = new RGCountryUtil();

        string country;
        string countryCode;

        public void Initialize()
        {
            RegionInfo region = RegionInfo.CurrentRegion;
            country = region.EnglishName;
            countryCode = region.TwoLetterISORegionName;
            ZalreLiaLogs.Log("RGCountryUtil.Initialize()->>Country: " + country + ", Code: " + countryCode);
        }

        public static string GetCountry()
        {
            return Instance.country;
        }

        public static string GetCountryCode()
        {
            if (Instance.countryCode == null)
                Instance.Initialize();
            return Instance.countryCode;
        }
    }
}
