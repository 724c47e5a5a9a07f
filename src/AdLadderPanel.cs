/*
 * Runs a rewarded-ad ladder that shows either the current tier's reward track or a countdown to
 * the next daily reset. Progress is kept in PlayerPrefs (tier, ads watched in the tier, completion
 * time and reset time), so it survives restarts. OnEnable has the config read its data and then
 * calls ShowPanel, which clears expired progress, picks the section to show and fills the reward
 * icons. WatchAd plays a video, and its success callback runs GiveRewards, which releases the
 * reward and then advances the ladder through UpdateAdVariables. LateUpdate counts down the timer
 * and calls ShowPanel again once the reset time is reached.
 */
using System;
using UnityEngine;

public class AdLadderPanel : MonoBehaviour
{
    public AdLadderConfig adLadderConfig;
    public GameObject TimerSection, AdSection;
    public UILabel RewardLabel;
    public UILabel TimerLabel;
    public UIProgressBar Progress;
    public RewardSprite[] RewardsList;
    public string[] SpriteNames;

    /// <summary>
    /// Defaults only; ShowPanel overwrites both counts from the config before they are used.
    /// </summary>
    private int NoOfRewards = 5;
    private int NoOfTiers = 2;
    /// <summary>
    /// True while every tier is finished and the panel is waiting for the reset time; ShowPanel and
    /// UpdateAdVariables set it.
    /// </summary>
    private bool bShowTimer = false;
    /// <summary>
    /// In-memory copy of ResetTimerTicks, read every frame by LateUpdate.
    /// </summary>
    private DateTime ResetDateTime;
    /// <summary>
    /// NONE means no character has been picked yet. GetCharacterTokenSpriteName fills it once, and
    /// GiveRewards releases this same type, so the token shown matches the token given.
    /// </summary>
    private CharacterType CapType = CharacterType.NONE;

    /// <summary>
    /// Index into the config's TierList, persisted under its own PlayerPrefs key.
    /// </summary>
    private int CurrentTier
    {
        get { return PlayerPrefs.GetInt("WBCurrentTier", 0); }
        set { PlayerPrefs.SetInt("WBCurrentTier", value); }
    }

    /// <summary>
    /// Ads watched in the current tier; it also indexes the ladder step whose reward is given next.
    /// </summary>
    private int NoOfAdsWatched
    {
        get { return PlayerPrefs.GetInt("WBNoOfAdsWatched", 0); }
        set { PlayerPrefs.SetInt("WBNoOfAdsWatched", value); }
    }

    /// <summary>
    /// Ticks when the last tier was completed, where 0 means the timer is not running. PlayerPrefs
    /// has no long setter, so the value is stored as a string; a non-numeric stored string makes
    /// long.Parse throw.
    /// </summary>
    private long CurrTimerTicks
    {
        get
        {
            return long.Parse(PlayerPrefs.GetString("WBCurrTicks", "0"));
        }
        set { PlayerPrefs.SetString("WBCurrTicks", value.ToString()); }
    }

    /// <summary>
    /// Ticks of the next reset moment, where 0 means none has been stored yet.
    /// </summary>
    private long ResetTimerTicks
    {
        get
        {
            return long.Parse(PlayerPrefs.GetString("WBResetTicks", "0"));
        }
        set { PlayerPrefs.SetString("WBResetTicks", value.ToString()); }
    }

    // Use this for initialization
    private void Start()
    {
    }

    private void LateUpdate()
    {
        if (bShowTimer)
        {
            if (DateTime.Now <= ResetDateTime)
            {
                TimeSpan MyTimeSpan = ResetDateTime - DateTime.Now;
                // Days are not printed, so a remaining span of 1 h 5 m 9 s shows as "1:05:09".
                TimerLabel.text = string.Format("{0:0}:{1:00}:{2:00}", MyTimeSpan.Hours, MyTimeSpan.Minutes, MyTimeSpan.Seconds);
                // Once the reset moment is reached or passed (the else branch covers frames that
                // jump past it), ShowPanel runs again and decides whether to clear progress.
                if (MyTimeSpan.TotalSeconds <= 0.1f)
                {
                    ResetAdLadderData();
                }
            }
            else
                ResetAdLadderData();
        }
    }

    void OnEnable()
    {
        // Must run before ShowPanel, which indexes adLadderConfig.data.
        adLadderConfig.ReadDataFromPlugin();
        ShowPanel();
    }

    /// <summary>
    /// Enable Ad or Timer Section
    /// Also adjust Ad Tier and Progress bar and set rewards accordingly
    /// </summary>
    private void ShowPanel()
    {
        // Both sections are hidden so that exactly one is switched back on below.
        AdSection.SetActive(false);
        TimerSection.SetActive(false);

        // An hour of day; the DateTime constructor throws for values outside 0–23.
        int ResetTime_Hour = GameManager.instance.AdLadderTimer;
        // On first run, the reset is set to today at the configured hour; if that moment has
        // already passed, the next block moves it forward.
        if (ResetTimerTicks == 0)
        {
            DateTime MyDateTime = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, ResetTime_Hour, 0, 0);
            ResetTimerTicks = MyDateTime.Ticks;
        }
        ResetDateTime = new DateTime(ResetTimerTicks);
        // For example, with hour 5 and the current time 09:00 on day D against a stored reset of D
        // 05:00, all progress is cleared and the reset becomes D+1 05:00.
        if (System.DateTime.Now >= ResetDateTime)
        {
            CurrentTier = 0;
            NoOfAdsWatched = 0;
            CurrTimerTicks = 0;
            bShowTimer = false;
            if (System.DateTime.Now >= ResetDateTime)
                ResetDateTime = System.DateTime.Today.AddDays(1).AddHours(ResetTime_Hour);
            ResetTimerTicks = ResetDateTime.Ticks;
        }

        // A completion time earlier than the current reset means the ladder was finished in this
        // period, so the timer is shown instead of the ads.
        if (CurrTimerTicks != 0)
        {
            DateTime SavedDateTime = new DateTime(CurrTimerTicks);
            DateTime CurrDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, ResetTime_Hour, 0, 0);
            if (SavedDateTime < ResetDateTime)
            {
                bShowTimer = true;
            }
        }

        if (bShowTimer)
        {
            TimerSection.SetActive(true);
        }
        else
        {
            AdSection.SetActive(true);
        }

        // Only the current tier's length is read. RewardsList needs at least that many slots, or
        // the loop below throws.
        NoOfRewards = adLadderConfig.data.TierList[CurrentTier].LadderList.Count;
        NoOfTiers = adLadderConfig.data.TierList.Count;
        for (int i = 0; i < NoOfRewards; i++)
        {
            // Only the first reward of each ladder step is displayed.
            RewardInfo MyReward = adLadderConfig.data.TierList[CurrentTier].LadderList[i].RewardsList[0];
            RewardsList[i].Quantity.text = MyReward.RewardQty + string.Empty;
            if (MyReward.SubRewardType == SubRewardType.CHARACTER_TOKEN)
            {
                if (CharacterManager.instance.IsAllCharacterUnlocked())
                {
                    PowerUpDataManager.eRewardType eReward = GameRewards.Instance.GetGameRewardType(MyReward.SubRewardType);
                    // SpriteNames is indexed by the enum value minus one, so its order must follow
                    // eRewardType starting at value 1.
                    RewardsList[i].Sprite.spriteName = SpriteNames[(int)(eReward - 1)];
                }
                else
                    RewardsList[i].Sprite.spriteName = GetCharacterTokenSpriteName();
            }
            else if (MyReward.SubRewardType == SubRewardType.MYSTERYBOX)
            {
                RewardsList[i].Sprite.spriteName = "mystery_box";
            }
            else
            {
                PowerUpDataManager.eRewardType eReward = GameRewards.Instance.GetGameRewardType(MyReward.SubRewardType);
                RewardsList[i].Sprite.spriteName = SpriteNames[(int)(eReward - 1)];
            }
        }
        UpdateAdProgress();
    }

    /// <summary>
    /// Update Ad Progress by 1 watched ad
    /// </summary>
    private void UpdateAdProgress()
    {
        // Float division; for example, 3 of 5 ads gives a bar value of 0.6.
        Progress.value = NoOfAdsWatched / (NoOfRewards * 1.0f);
        // Counts earlier tiers as full. For example, tier 1 with 2 ads watched, 5 rewards per tier
        // and 2 tiers shows "7/10".
        int TotalAds = NoOfAdsWatched + (NoOfRewards * CurrentTier);
        RewardLabel.text = string.Format("REWARDS COLLECTED: {0}/{1}", TotalAds, NoOfTiers * NoOfRewards);
    }

    private string GetCharacterTokenSpriteName()
    {
        // The character is chosen once and kept for the component's lifetime.
        if (CapType == CharacterType.NONE)
            CapType = CharacterManager.instance.GetNextCharacterToken();
        switch (CapType)
        {
            case CharacterType.CHARACTER_2:
                {
                    return "Krishna2Token";
                }
            case CharacterType.CHARACTER_3:
                {
                    return "Krishna3Token";
                }
            case CharacterType.CHARACTER_4:
                {
                    return "Krishna4Token";
                }
            default:
                {
                    return "Krishna1Token";
                }
        }
    }

    /// <summary>
    /// Modify data and progress whenever a new ad is watched
    /// </summary>
    private void UpdateAdVariables()
    {
        // With 5 rewards and 2 tiers, the fifth ad in tier 0 moves to tier 1 with the count at 0.
        // The fifth ad in tier 1 returns to tier 0, records the completion time and starts the
        // timer.
        NoOfAdsWatched += 1;
        if (NoOfAdsWatched % NoOfRewards == 0)
        {
            if (CurrentTier < NoOfTiers - 1)
            {
                CurrentTier += 1;
                NoOfAdsWatched = 0;
            }
            else
            {
                CurrentTier = 0;
                NoOfAdsWatched = 0;
                bShowTimer = true;
                CurrTimerTicks = System.DateTime.Now.Ticks;
                int ResetTime_Hour = GameManager.instance.AdLadderTimer;
                // The reset is today at the configured hour, or tomorrow at that hour if it has
                // already passed.
                ResetDateTime = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, ResetTime_Hour, 0, 0);
                if (System.DateTime.Now >= ResetDateTime)
                    ResetDateTime = System.DateTime.Today.AddDays(1).AddHours(ResetTime_Hour);
                ResetTimerTicks = ResetDateTime.Ticks;
            }
            // Redraws the sections and icons for the new tier or for timer mode.
            ShowPanel();
        }
    }

    private void ResetAdLadderData()
    {
        ShowPanel();
    }

    /// <summary>
    /// Release, Show Message and update Ad progress
    /// </summary>
    private void GiveRewards()
    {
        // Read before UpdateAdVariables advances the index, so the reward given is the one for the
        // step just watched.
        SubRewardType MyType = adLadderConfig.data.TierList[CurrentTier].LadderList[NoOfAdsWatched].RewardsList[0].SubRewardType;
        int MyQty = adLadderConfig.data.TierList[CurrentTier].LadderList[NoOfAdsWatched].RewardsList[0].RewardQty;
        if (MyType == SubRewardType.CHARACTER_TOKEN)
        {
            if (CharacterManager.instance.IsAllCharacterUnlocked())
            {
                // Once every character is unlocked, a token step pays the config's alternative
                // reward instead.
                SubRewardType MyAlternativeType = adLadderConfig.data.CTAlternativeReward.SubRewardType;
                int MyAlternativeQty = adLadderConfig.data.CTAlternativeReward.RewardQty;
                GameRewards.Instance.ReleaseReward(MyAlternativeType, MyAlternativeQty);
                GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(MyAlternativeType, MyAlternativeQty));
            }
            else
            {
                // Uses the CharacterType overload with CapType, the character whose token icon
                // ShowPanel displayed.
                GameRewards.Instance.ReleaseReward(CapType, MyQty);
                GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(MyType, MyQty));
            }
        }
        else if (MyType == SubRewardType.MYSTERYBOX)
        {
            GameRewards.Instance.ReleaseMysteryBoxReward(MyQty);
            GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(MyType, MyQty));
        }
        else
        {
            GameRewards.Instance.ReleaseReward(MyType, MyQty);
            GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(MyType, MyQty));
        }

        UpdateAdVariables();
        // Refreshes the bar and label after ads that don't complete a tier; ShowPanel already does
        // this for ads that do.
        UpdateAdProgress();
    }

    public void HideScreen()
    {
        GUIManager.instance.ActivateMainMenuPanel();
        GUIManager.instance.activateObject(GUIManager.instance.AdLadderPanel, false);
    }

    public void WatchAd()
    {
        // Without a connection, only a toast is shown and no ad or analytics call is made.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (RGAdSupportManager.IsVideoAvailable("Ladder_Ad"))
            {
                FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", "Ladder_Ad");
                RGAdSupportManager.ShowVideoRewardAd("Ladder_Ad", (ZalreLia.AdMediation.AdRequestInfo OnAdRequestResult) =>
                {
                    // The reward is given only when the request succeeded and the mediation layer
                    // allows the release.
                    if (OnAdRequestResult.ShouldReleaseReward == true && OnAdRequestResult.IsRequestSuccessfull == true)
                    {
                        GiveRewards();
                    }
                });
            }
            else
            {
                GameManager.instance.ShowToastmsg("Video Not Available");
            }

            // Sent whenever the device is online, whether or not a video was available.
            RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu", "Rewarded_Video_Ads", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        else
        {
            GameManager.instance.ShowToastmsg("No Internet Available");
        }
    }
}
