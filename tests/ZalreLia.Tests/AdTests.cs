using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Stubs.Device;
using Stubs.Server;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ZalreLia.AdMediation;
using ZalreLia.Utilities;

public class AdTests : GameTest
{
    readonly CultureInfo culture = CultureInfo.CurrentCulture;
    AdRequestInfo result;

    public AdTests()
    {
        foreach (AdNetwork network in new AdNetwork[] { IronSource.instance, Pokkt.instance, Zapr.instance })
        {
            network.HasVideo = network.HasInterstitial = false;
            network.AppKey = null;
        }
        NewLaunch();
    }

    public override void Dispose()
    {
        SetCountry(culture.Name);
        base.Dispose();
    }

    /// <summary>The mediation's state as a new process has it.</summary>
    static void NewLaunch()
    {
        foreach (string field in new[] { "instance", "currentAdRequest" })
            typeof(AdMediationManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    static void SetCountry(string cultureName)
    {
        CultureInfo.CurrentCulture = new CultureInfo(cultureName);
        CultureInfo.CurrentCulture.ClearCachedData();
        RGCountryUtil.Instance.Initialize();
    }

    /// <summary>The SDK starts, the age gate initialises the mediation, the main scene loads.</summary>
    static void Start(float age, string cultureName = "")
    {
        SetCountry(cultureName);
        Engine.LoadScene("Splash");
        RGAdMediationManager.Initialize(age);
        Engine.LoadScene(Scenes.Main);
        Engine.Step();
    }

    static void Ago(string sdkPref, int seconds)
    {
        RGPlayerPref.SetString(sdkPref, Util.GetMilliSeconds(DateTime.Now.AddSeconds(-seconds)).ToString());
    }

    void Show(string placement, bool video = true, int spend = 0)
    {
        result = null;
        if (video)
            AdMediationManager.ShowVideoAd(placement, spend, 0, info => result = info);
        else
            AdMediationManager.ShowInterstitialAd(placement, spend, 0, info => result = info);
        Assert.NotNull(result);
    }

    [Fact]
    public void MediationStartsTheNetworksTheConfigAllows()
    {
        Start(20, "en-IN");

        Assert.Equal("ironsource_app_key", IronSource.instance.AppKey);
        Assert.Equal("pokkt_app_key", Pokkt.instance.AppKey);
        Assert.Equal("zapr_app_key", Zapr.instance.AppKey);
        Assert.True(AdMediationManager.IsSDKInitializedAlready(AdSdk.ZAPR));
    }

    [Fact]
    public void ConfigDownloadedFromTheServerReplacesTheDefault()
    {
        using (GameServer server = GameServer.Start())
        {
            string copy = CopyServerData(server);
            File.WriteAllText(Path.Combine(copy, "rg_ad_mediation_config.txt"),
                server.ReadData("rg_ad_mediation_config.txt").Replace("Countries\": false", "Countries\": true"));
            IronSource.instance.HasVideo = true;
            Engine.LoadScene("Splash");
            RGAdMediationManager.Initialize(20);
            Assert.True(AdMediationManager.IsVideoAdAvailable("Ladder_Ad"));

            Engine.Run(2f);
            Assert.False(AdMediationManager.IsVideoAdAvailable("Ladder_Ad"));
        }
    }

    [Fact]
    public void ConfigDownloadedBeforeTheMediationStartsWaitsForIt()
    {
        typeof(AdMediationManager).TypeInitializer.Invoke(null, null);
        using (GameServer.Start())
        {
            Engine.LoadScene("Splash");
            Engine.Run(2f);
            Assert.False(Logged("NullReferenceException"));
            RGAdMediationManager.Initialize(20);
            Assert.True(AdMediationManager.IsSDKInitializedAlready(AdSdk.IRONSOURCE));
        }
    }

    [Fact]
    public void CountryAndAgeKeepNetworksOff()
    {
        Start(20, "en-US");
        Assert.True(AdMediationManager.IsSDKInitializedAlready(AdSdk.POKKT));
        Assert.False(AdMediationManager.IsSDKInitializedAlready(AdSdk.ZAPR));

        Engine.Reset();
        Start(8, "en-IN");
        Assert.True(AdMediationManager.IsSDKInitializedAlready(AdSdk.IRONSOURCE));
        Assert.False(AdMediationManager.IsSDKInitializedAlready(AdSdk.POKKT));
        Assert.False(AdMediationManager.IsSDKInitializedAlready(AdSdk.ZAPR));
        Zapr.instance.HasVideo = true;
        Assert.False(AdMediationManager.IsVideoAdAvailable("Ladder_Ad"));

        string config = ZalreLia.PluginsManager.GetFileData("rg_ad_mediation_config.txt");
        IronSource.instance.HasVideo = true;
        AdMediationConfig.Initialize(config.Replace("\"enabledAdSdk\": [\"IRONSOURCE\", ", "\"enabledAdSdk\": [").Replace("\"enabledCountryList\": []", "\"enabledCountryList\": [\"IN\"]"));
        Assert.False(AdMediationManager.IsVideoAdAvailable("Ladder_Ad"));
        AdMediationConfig.Initialize(config.Replace("\"enabledAdSdk\": [\"IRONSOURCE\", \"POKKT\", \"ZAPR\"],", "").Replace("{ \"name\": \"Ladder_Ad\",", "{ \"name\": \"Ladder_Ad\", \"sdkOrder\": [\"UNITYADS\", \"IRONSOURCE\"],"));
        Assert.True(AdMediationManager.IsVideoAdAvailable("Ladder_Ad"));
    }

    [Fact]
    public void RewardedVideoWalksTheNetworkOrder()
    {
        Start(20);
        Show(RGAdSupportManager.DAILY_CHALLENGE_REWARD_DOUBLE);
        Assert.True(result.IsRequestFailed);
        Assert.False(result.ShouldReleaseReward);

        IronSource.instance.HasVideo = true;
        Show(RGAdSupportManager.DAILY_CHALLENGE_REWARD_DOUBLE);
        Assert.True(result.IsRequestSuccessfull && result.ShouldReleaseReward);
        Assert.Equal(AdSdk.IRONSOURCE, result.RequestedSDK);
        Assert.True(Logged("Pokkt has no rewarded video for Daily_Challenge_Reward_Double"));
    }

    [Fact]
    public void DailyCapBlocksThePlacementUntilTheNextDay()
    {
        Start(20);
        Pokkt.instance.HasVideo = true;
        Show("Welcome_Back");
        Show("Welcome_Back");
        Assert.True(result.ShouldReleaseReward);
        Assert.False(AdMediationManager.IsVideoAdAvailable("Welcome_Back"));
        Show("Welcome_Back");
        Assert.True(result.IsRequestFailed);
        Assert.True(AdMediationManager.IsVideoAdAvailable("Ladder_Ad"));

        Ago("RG_AD_FREQUENCY_COUNT_DATE_Welcome_Back", 24 * 3600);
        Assert.True(AdMediationManager.IsVideoAdAvailable("Welcome_Back"));
        Show("Welcome_Back");
        Assert.True(result.ShouldReleaseReward);
        Assert.Equal(1, RGPlayerPref.GetInt("RG_AD_FREQUENCY_COUNT_FOR_DAYS_Welcome_Back", 0));
    }

    [Fact]
    public void AdShownWithoutACallbackCountsTowardsTheCap()
    {
        Start(20);
        Pokkt.instance.HasVideo = true;
        AdMediationManager.ShowVideoAd("Welcome_Back");
        AdMediationManager.ShowVideoAd("Welcome_Back");
        Assert.False(AdMediationManager.IsVideoAdAvailable("Welcome_Back"));
    }

    [Fact]
    public void AliasPlacementKeyInTheConfigsSpellingReachesTheNetwork()
    {
        Start(20);
        IronSource.instance.HasVideo = true;
        AdMediationConfig.Initialize(ZalreLia.PluginsManager.GetFileData("rg_ad_mediation_config.txt").Replace("{ \"name\": \"Ladder_Ad\",",
            "{ \"name\": \"Ladder_Ad\", \"sdkOrder\": [\"IronSource\"], \"sdkPlacementKeys\": { \"IronSource\": \"ladder_is\" },"));
        Show("Ladder_Ad");
        Assert.True(result.IsRequestSuccessfull);
        Assert.True(Logged("IronSource shows a rewarded video for ladder_is"));
    }

    [Fact]
    public void InterstitialWaitsForTheSecondLaunchAndItsDelays()
    {
        Start(20);
        IronSource.instance.HasInterstitial = IronSource.instance.HasVideo = true;
        Assert.False(AdMediationManager.IsInterstitialAdAvailable("Run_End"));

        NewLaunch();
        RGAdMediationManager.Initialize(20);
        Assert.False(AdMediationManager.IsInterstitialAdAvailable("Run_End"));
        Ago("rg_ad_monetization_session_start_time", 31);
        Assert.True(AdMediationManager.IsInterstitialAdAvailable("Run_End"));
        Show("Run_End", false);
        Assert.True(result.IsRequestSuccessfull);
        Assert.False(result.ShouldReleaseReward);

        Assert.False(AdMediationManager.IsInterstitialAdAvailable("Run_End"));
        Ago("rg_ad_monetization_last_interstitial_shown_time", 61);
        Assert.True(AdMediationManager.IsInterstitialAdAvailable("Run_End"));
        Show("Ladder_Ad");
        Assert.False(AdMediationManager.IsInterstitialAdAvailable("Run_End"));
    }

    [Fact]
    public void SpendTiersChooseWhichAdsShow()
    {
        Start(20);
        IronSource.instance.HasInterstitial = IronSource.instance.HasVideo = true;
        RGPlayerPref.SetInt("rg_ad_monetization_user_session_count", 2);
        Ago("rg_ad_monetization_session_start_time", 31);

        Assert.True(AdMediationManager.IsInterstitialAdAvailable("Run_End", 4, 0));
        Assert.False(AdMediationManager.IsInterstitialAdAvailable("Run_End", 30, 0));
        Assert.True(AdMediationManager.IsVideoAdAvailable("Ladder_Ad", 30, 0));
        Assert.False(AdMediationManager.IsVideoAdAvailable("Ladder_Ad", 51, 0));
        Show("Ladder_Ad", true, 51);
        Assert.True(result.IsRequestFailed);

        SetCountry("en-IN");
        Assert.False(AdMediationManager.IsVideoAdAvailable("Ladder_Ad", 30, 0));
    }

    [Fact]
    public void AdLadderGrantsEachRewardThenWaitsForTheReset()
    {
        Start(20);
        IronSource.instance.HasVideo = true;
        AdLadderPanel ladder = GUIManager.instance.AdLadderPanel.GetComponent<AdLadderPanel>();
        Tap("AdLadder");
        Assert.Equal("mystery_box", ladder.RewardsList[1].Sprite.spriteName);
        Assert.Equal("Krishna2Token", ladder.RewardsList[3].Sprite.spriteName);

        Tap("LadderWatchAd");
        Assert.Equal(100, DataManager.instance.GetTotalCoins());
        Assert.Equal("Congratulations !! You got 100 Coins", GameManager.instance.toastLabel.text);
        Assert.Equal("REWARDS COLLECTED: 1/10", ladder.RewardLabel.text);
        for (int i = 1; i < 10; i++)
            Tap("LadderWatchAd");

        Assert.Equal(1000, DataManager.instance.GetTotalCoins());
        Assert.Equal(6, DataManager.instance.GetNumOfMysteryBoxCollected());
        Assert.Equal(3, PlayerPrefs.GetInt("CharacterTokens_CHARACTER_2"));
        Assert.Equal(2, PlayerPrefs.GetInt("RewardCount_PREMIUM_CURRENCY"));
        Assert.False(ladder.AdSection.activeSelf);
        Assert.True(ladder.TimerSection.activeSelf);
        Engine.Step();
        Assert.Matches(@"^\d+:\d\d:\d\d$", ladder.TimerLabel.text);

        Tap("LadderClose");
        Assert.False(ladder.gameObject.activeSelf);
        Assert.True(GUIManager.instance.MainMenuPanel.activeSelf);

        Engine.LoadScene(Scenes.Main);
        ladder = GUIManager.instance.AdLadderPanel.GetComponent<AdLadderPanel>();
        Tap("AdLadder");
        Assert.True(ladder.TimerSection.activeSelf);
        PlayerPrefs.SetString("WBResetTicks", DateTime.Now.AddMinutes(-1).Ticks.ToString());
        Tap("LadderClose", "AdLadder");
        Assert.True(ladder.AdSection.activeSelf);
    }

    [Fact]
    public void WelcomeBackGreetsAReturningPlayerOnceASessionAndGrantsTheWatchedReward()
    {
        Start(20);
        Assert.False(Shown("WelcomeBackPanel"));
        NewProcess();
        NewLaunch();
        Start(20);
        WelcomeBackPanel welcome = GUIManager.instance.WelcomeBackPanel.GetComponent<WelcomeBackPanel>();
        Assert.True(welcome.gameObject.activeSelf && Shown("MainMenu"));
        Tap("Reward_0");
        Assert.Equal("Video Not Available", GameManager.instance.toastLabel.text);

        IronSource.instance.HasVideo = true;
        Tap("Reward_0");
        Assert.Equal(500, DataManager.instance.GetTotalCoins());
        Assert.False(welcome.CoinAdButton.activeSelf);
        Assert.True(welcome.CoinClaimed.activeSelf);

        Tap("Reward_1");
        Assert.True(welcome.OtherClaimed.activeSelf);
        Assert.True(DataManager.instance.GetNumOfMysteryBoxCollected() == 2 || PlayerPrefs.GetInt("CharacterTokens_CHARACTER_2") == 1
            || PlayerPrefs.GetInt("RewardCount_SHIELD") == 1 && PlayerPrefs.GetInt("RewardCount_COIN_MAGNET") == 1);

        Tap("WelcomeBackClose");
        Engine.LoadScene(Scenes.Main);
        Engine.Step();
        Assert.False(Shown("WelcomeBackPanel"));
    }

    [Fact]
    public void DailyChallengeRewardDoublesByVideo()
    {
        Start(20);
        PlayerPrefs.SetInt("TotalDaysForDailyChallenge", 2);
        Pokkt.instance.HasVideo = true;
        DailyChallengeReward reward = GameObject.Find("DailyChallengePanel").GetComponentInChildren<DailyChallengeReward>(true);
        reward.gameObject.SetActive(true);
        Assert.Equal(1000, DataManager.instance.GetTotalCoins());
        Assert.Equal(DailyRewardSubPanel.PanelStatus.CLAIMED, DailyChallengePanel.m_TodayRewardPanel.m_PanelStatus);
        Assert.True(reward.WatchVideo_Btn.activeSelf);

        Tap("WatchVideo_Btn");
        Assert.Equal(2000, DataManager.instance.GetTotalCoins());
        Assert.False(reward.WatchVideo_Btn.activeSelf);
        Assert.Equal("Reward Doubled", GameManager.instance.toastLabel.text);
    }
}
