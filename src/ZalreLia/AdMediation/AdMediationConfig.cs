using System.Collections.Generic;
using ZalreLia.Utilities;

namespace ZalreLia.AdMediation
{
    /// <summary> The ad mediation config (rg_ad_mediation_config.txt): networks, countries, ages, placements and monetization rules </summary>
    [System.Serializable]
    public class AdMediationConfig
    {
        static AdMediationConfig instance;

        public bool shouldDisableAdSdksForAllCountries;
        public List<string> enabledAdSdk;
        public List<string> enabledCountryList;
        public List<string> disabledCountryList;
        public List<string> defaultSdkOrderForVideoRewardAds;
        public List<string> defaultSdkOrderForInterstitialAds;
        // SDK name -> the only country codes where it runs
        public Dictionary<string, List<string>> sdkEnabledCountryList;
        // SDK name -> the age under which a child is kept from it
        public Dictionary<string, float> sdkMinimumAge;
        // SDK keys by name, e.g. the app key of each SDK
        public Dictionary<string, string> sdkKeys;
        public List<RGAdPlacement> placements;
        public AdMonetizationKeys adMonetizationKeys;
        public TierWiseAdMonetizationConfig tierWiseAdMonetizationConfig;

        public static AdMediationConfig GetInstance()
        {
            return instance;
        }

        public static void Initialize(string json)
        {
            AdMediationConfig config = JsonHelper.DeserializeObject<AdMediationConfig>(json);
            if (config == null)
            {
                ZalreLiaLogs.Log("AdMediationConfig.Initialize()->>Problem in reading Ad Mediation Config Data");
                return;
            }
            if (config.enabledAdSdk != null)
                config.enabledAdSdk = config.enabledAdSdk.ConvertAll(sdk => sdk.ToUpper());
            if (config.placements != null)
                config.placements.ForEach(placement => placement.ChangeFrequencyDictKeysToLower());
            if (config.tierWiseAdMonetizationConfig != null)
                config.tierWiseAdMonetizationConfig.VerifyConfigData();
            instance = config;
        }

        public static string GetConfigKeyForSDK(string key, string defaultValue)
        {
            string value;
            if (instance != null && instance.sdkKeys != null && instance.sdkKeys.TryGetValue(key, out value))
                return value;
            return defaultValue;
        }

        public RGAdPlacement GetPlacementInfo(string placement)
        {
            return placements == null ? null : placements.Find(item => item.name == placement);
        }

        public bool IsSDKEnabledForCountry(AdSdk sdk)
        {
            List<string> countries;
            if (sdkEnabledCountryList == null || !sdkEnabledCountryList.TryGetValue(sdk.ToString(), out countries))
                return true;
            return countries.Contains(RGCountryUtil.GetCountryCode());
        }

        public bool IsSDKNotEnabledForChildren(AdSdk sdk, float currentAge)
        {
            float minimumAge;
            return sdkMinimumAge != null && sdkMinimumAge.TryGetValue(sdk.ToString(), out minimumAge) && currentAge < minimumAge;
        }
    }
}
