/*
 * Welcome-back panel offering two ad-gated rewards: a fixed coin amount, and one entry picked at
 * random from the reward ladder in the welcome-back config. OnEnable reloads the config and fills
 * in the labels and sprites. WatchAd checks connectivity and ad availability, and GiveRewards pays
 * out only when the ad callback reports success. The chosen ladder index and token character stay
 * in fields between display and payout, so the reward granted matches the one shown.
 */
using UnityEngine;
using ZalreLia.AdMediation;

public class WelcomeBackPanel : MonoBehaviour
{
    WelcomeBackConfig welcomeBackConfig;
    public RewardSprite coinReward;
    public RewardSprite otherReward;
    public GameObject CoinAdButton;
    public GameObject OtherAdButton;
    public GameObject CoinClaimed;
    public GameObject OtherClaimed;
    /// <summary>
    /// Stays NONE until first needed; once set it is never reset, so later displays reuse the same
    /// token character.
    /// </summary>
    CharacterType CapType = CharacterType.NONE;
    /// <summary>
    /// Ladder entry chosen in ShowPanel and read again in GiveRewards.
    /// </summary>
    int RewardIndex;
    public static bool bIsShown;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        // Config data is reloaded on each enable before the panel reads it.
        GameManager.instance.welcomeBackConfig.ReadDataFromPlugin();
        welcomeBackConfig = GameManager.instance.welcomeBackConfig;
        ShowPanel();
    }

    void ShowPanel()
    {
        coinReward.Quantity.text = "GET " + welcomeBackConfig.data.RewardCoins;
        // Integer Random.Range excludes its upper bound, so with 4 ladder entries the index is 0
        // to 3; the list needs at least one entry.
        RewardIndex = Random.Range(0, welcomeBackConfig.data.LadderList.Count);

        // Only the chosen entry's first reward sets the label and sprite; a character token
        // switches to the alternative reward once every character is unlocked.
        if (welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].SubRewardType == SubRewardType.CHARACTER_TOKEN)
        {
            if (CharacterManager.instance.IsAllCharacterUnlocked())
            {
                otherReward.Quantity.text = "GET " + welcomeBackConfig.data.CTAlternativeReward.RewardQty;
                otherReward.Sprite.spriteName = GetSpriteName(welcomeBackConfig.data.CTAlternativeReward.SubRewardType);
            }
            else
            {
                otherReward.Quantity.text = "GET " + welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].RewardQty;
                otherReward.Sprite.spriteName = GetCharacterTokenSpriteName();
            }
        }
        else
        {
            otherReward.Quantity.text = "GET " + welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].RewardQty;
            otherReward.Sprite.spriteName = GetSpriteName(welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].SubRewardType);
        }
        // Claimed markers are hidden again on every display.
        CoinClaimed.SetActive(false);
        OtherClaimed.SetActive(false);
        bIsShown = true;
    }

    /// <summary>
    /// All five power-up types share one bundle sprite; character tokens and unlisted types return
    /// an empty string, because token sprites come from GetCharacterTokenSpriteName.
    /// </summary>
    string GetSpriteName(SubRewardType type)
    {
        switch (type)
        {
            case SubRewardType.COINS:
                return "coin";
            case SubRewardType.PREMIUM_CURRENCY:
                return "shop_revive";
            case SubRewardType.POWERUP_SHIELD:
                return "Bunch_powerup";
            case SubRewardType.POWERUP_SPEEDBOOST:
                return "Bunch_powerup";
            case SubRewardType.POWERUP_COIN_MAGNET:
                return "Bunch_powerup";
            case SubRewardType.POWERUP_COIN_DOUBLER:
                return "Bunch_powerup";
            case SubRewardType.POWERUP_SCORE_BOOSTER:
                return "Bunch_powerup";
            case SubRewardType.BOOSTER_HEADSTART:
                return "Headstart";
            case SubRewardType.BOOSTER_MEGAHEADSTART:
                return "Megaheadstart";
            case SubRewardType.CHARACTER_TOKEN:
                break;
            case SubRewardType.MYSTERYBOX:
                return "Silver_misteryBox";
            default:
                break;
        }
        return string.Empty;
    }

    string GetCharacterTokenSpriteName()
    {
        // The next token character is fetched once and cached, so the sprite and the later payout
        // name the same character; CHARACTER_2 to 4 have their own sprites and any other value
        // uses the first.
        if (CapType == CharacterType.NONE)
        {
            CapType = CharacterManager.instance.GetNextCharacterToken();
        }
        switch (CapType)
        {
            case CharacterType.CHARACTER_2:    return "Krishna2Token";
            case CharacterType.CHARACTER_3:    return "Krishna3Token";
            case CharacterType.CHARACTER_4:    return "Krishna4Token";
            default:                           return "Krishna1Token";
        }
    }

    void GiveRewards(GameObject obj)
    {
        // The button is identified by its GameObject name: Reward_0 is the coin reward, and any
        // other name grants the ladder reward.
        if(obj.name == "Reward_0")
        {
            GameRewards.Instance.ReleaseReward(SubRewardType.COINS, welcomeBackConfig.data.RewardCoins);
            CoinAdButton.SetActive(false);
            CoinClaimed.SetActive(true);
            GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(SubRewardType.COINS, welcomeBackConfig.data.RewardCoins));
        }
        else
        {
            RewardType rewardType = welcomeBackConfig.data.LadderList[RewardIndex].RewardType;
            // Power-up entries grant every item in RewardsList; other types grant only the first
            // item, matching what was displayed.
            if (rewardType == RewardType.POWERUP)
            {
                int count = welcomeBackConfig.data.LadderList[RewardIndex].RewardsList.Count;
                for (int i = 0; i < count; i++)
                {
                    SubRewardType itemID = welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[i].SubRewardType;
                    int quantity = welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[i].RewardQty;
                    GameRewards.Instance.ReleaseReward(itemID, quantity);
                }
                GameManager.instance.ShowToastmsg("Power-Up Bunch have been added to your inventory.");
            }
            else
            {
                SubRewardType itemID = welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].SubRewardType;
                int val = welcomeBackConfig.data.LadderList[RewardIndex].RewardsList[0].RewardQty;
                
                if (itemID == SubRewardType.CHARACTER_TOKEN)
                {
                    if (CharacterManager.instance.IsAllCharacterUnlocked())
                    {
                        SubRewardType ID = welcomeBackConfig.data.CTAlternativeReward.SubRewardType;
                        int value = welcomeBackConfig.data.CTAlternativeReward.RewardQty;

                        GameRewards.Instance.ReleaseReward(ID, value);
                        GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(ID, value));
                    }
                    else
                    {
                        // Grants the cached CapType, while the toast text is built from itemID.
                        GameRewards.Instance.ReleaseReward(CapType, val);
                        GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(itemID, val));
                    }
                }
                else if (itemID == SubRewardType.MYSTERYBOX)
                {
                    // Mystery boxes use a separate release call that takes only the quantity.
                    GameRewards.Instance.ReleaseMysteryBoxReward(val);
                    GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(itemID, val));
                }
                else
                {
                    GameRewards.Instance.ReleaseReward(itemID, val);
                    GameManager.instance.ShowToastmsg(GameRewards.Instance.GetRewardText(itemID, val));
                }
            }
            OtherAdButton.SetActive(false);
            OtherClaimed.SetActive(true);
        }
    }

    public void HideScreen()
    {
        GUIManager.instance.ActivateMainMenuPanel();
        GUIManager.instance.activateObject(GUIManager.instance.WelcomeBackPanel, false);
    }

    public void WatchAd(GameObject obj)
    {
        // When offline only a toast is shown; when online the analytics event below is sent
        // whether or not a video was available.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (RGAdSupportManager.IsVideoAvailable("Welcome_Back"))
            {
                FirebaseAnalyticsManager.SharedInstance.SendAnalyticEvent_HomeTap(A_HomeTap.WatchVideo);
                FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", "Welcome_Back");
                // Rewards are granted only when the result both allows release and reports
                // success; obj is passed through so GiveRewards knows which button was pressed.
                RGAdSupportManager.ShowVideoRewardAd("Welcome_Back", OnAdRequestResult => {
                    if (OnAdRequestResult.ShouldReleaseReward && OnAdRequestResult.IsRequestSuccessfull)
                    {
                        GiveRewards(obj);
                    }
                });
            }
            else
            {
                GameManager.instance.ShowToastmsg("Video Not Available");
            }
            RGAnalyticsManager.SendEvent_LittleSingham("Main_Menu", "Rewarded_Video_Ads", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }
        else
        {
            GameManager.instance.ShowToastmsg("No Internet Available");
        }
    }
}
