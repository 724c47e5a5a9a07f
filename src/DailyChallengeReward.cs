/*
 * Grants the daily challenge reward when this panel is enabled, and offers a rewarded video that
 * grants it a second time. OnEnable decides whether the watch-video button is shown. It then calls
 * ShowReward, which marks today's reward as claimed, picks a reward from the challenge day count
 * capped at 4, updates the stored safe box or coin total, and sends analytics. WatchAd requests
 * the video and passes its outcome to GameManager. DoubleReward repeats the same grant without
 * toasts or analytics.
 */
using UnityEngine;

public class DailyChallengeReward : MonoBehaviour
{
	public static DailyChallengeReward instance;

	public GameObject IngameCurrency;

	public GameObject SafeBox;

	public GameObject Rewards;

	public GameObject WatchVideo_Btn;

	public UILabel _ContinueLabel;

	public UILabel mysteryBoxCount;

	public GUIClickEventReceiver DailyChallengeRewardPanel;

	public Texture GreyTexture;

	public Texture YellowTexture;

	public HUDPanel panelHUD;

	public float rotationSpeed = 2f;

	/// <summary>
	/// Static, so it is built once on the first WatchAd call and then shared by every later request
	/// and every instance.
	/// </summary>
	private static ZalreLia.AdMediation.AdMediationManager.OnAdRequestResult onAdRequestResult;

	private void Awake()
	{
		instance = this;
	}

	private void OnEnable()
	{
		bool isVideoAvailable = RGAdSupportManager.IsVideoAvailable(RGAdSupportManager.DAILY_CHALLENGE_REWARD_DOUBLE);
		Debug.LogError(GameManager.instance.Daily_Challenge_Reward_Double_count + " IsVideoAdAvailable>>" + isVideoAvailable);
		// The button is hidden when the device is offline, when no video is ready, or when the
		// stored double count is below 1.
		if (Application.internetReachability == NetworkReachability.NotReachable || !isVideoAvailable || GameManager.instance.Daily_Challenge_Reward_Double_count < 1)
		{
			WatchVideo_Btn.SetActive(value: false);
		}
		else
		{
			WatchVideo_Btn.SetActive(value: true);
		}
		// ShowReward's EnableReward call shows the right visual again after this reset.
		IngameCurrency.SetActive(value: false);
		DailyChallengeRewardPanel.clickType = ClickType.OnDailyChallengeRewardClick;
		ShowReward();
		// This runs after ShowReward, so the label includes any safe boxes that were just added.
		mysteryBoxCount.text = DataManager.instance.GetNumOfMysteryBoxCollected().ToString();
	}

	private void ShowReward()
	{
		DailyChallengePanel.m_TodayRewardPanel.m_PanelStatus = DailyRewardSubPanel.PanelStatus.CLAIMED;
		PlayerPrefs.SetInt("DailyChallenge_Claimed", 1);
		int totalDaysForDailyChallenge = DataManager.instance.GetTotalDaysForDailyChallenge();
		// The day count is capped so that every value of 4 or more gives the same reward. For
		// example, a total of 7 becomes 4, which grants three safe boxes.
		int rewardDay = ((totalDaysForDailyChallenge <= 4) ? totalDaysForDailyChallenge : 4);
		switch (rewardDay)
		{
		case 0:
			// Analytics reports the day as total + 1, so a total of 0 is sent as day "1".
			RGAnalyticsManager.SendEvent_LittleSingham("Daily_Challenges", "SafeBox", (totalDaysForDailyChallenge + 1).ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			EnableReward(SafeBox);
			DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + 1);
			GameManager.instance.ShowToastmsg("Congratulations !! You got 1 Safe Box");
			FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_SBCollected("DailyChallengeReward");
			break;
		case 1:
		case 2:
		case 3:
		{
			EnableReward(IngameCurrency);
			// The amount uses the stored day total, not the capped value. For example, a total of
			// 3 gives 500 × 3 = 1500 coins.
			int coins = 500 * DataManager.instance.GetTotalDaysForDailyChallenge();
			GameManager.instance.ShowToastmsg("Congratulations !! You got " + coins + " Coins");
			DataManager.instance.adjustTotalCoins(coins);
			RGAnalyticsManager.SendEvent_LittleSingham("Daily_Challenges", "Coins", (totalDaysForDailyChallenge + 1).ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Source", "1", coins.ToString(), DataManager.instance.GetTotalCoins().ToString());
			break;
		}
		case 4:
			RGAnalyticsManager.SendEvent_LittleSingham("Daily_Challenges", "ThreeSafeBoxes", (totalDaysForDailyChallenge + 1).ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			EnableReward(SafeBox);
			DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + 3);
			GameManager.instance.ShowToastmsg("Congratulations !! You got 3 Safe Boxes");
			for (int i = 0; i < 3; i++)
			{
				FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_SBCollected("DailyChallengeReward");
			}
			break;
		// Only negative totals reach this case, because values above 4 are capped. It sends
		// analytics and grants nothing.
		default:
			RGAnalyticsManager.SendEvent_LittleSingham("Daily_Challenges", "ThreeSafeBoxes", (totalDaysForDailyChallenge + 1).ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
			break;
		}
	}

	public void DoubleReward()
	{
		WatchVideo_Btn.SetActive(value: false);
		panelHUD.Updatelabels();
		GameManager.instance.ShowToastmsg("Reward Doubled");
		int totalDaysForDailyChallenge = DataManager.instance.GetTotalDaysForDailyChallenge();
		int rewardDay = ((totalDaysForDailyChallenge <= 4) ? totalDaysForDailyChallenge : 4);
		// There is no default case, so a negative total grants nothing when the reward is doubled.
		switch (rewardDay)
		{
		case 0:
			EnableReward(SafeBox);
			DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + 1);
			break;
		case 1:
		case 2:
		case 3:
		{
			EnableReward(IngameCurrency);
			int amount = 500 * DataManager.instance.GetTotalDaysForDailyChallenge();
			DataManager.instance.adjustTotalCoins(amount);
			break;
		}
		case 4:
			EnableReward(SafeBox);
			DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + 3);
			break;
		}
	}

	public void WatchAd()
	{
		FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Watch_Ad("Rewarded", RGAdSupportManager.DAILY_CHALLENGE_REWARD_DOUBLE);
		if (onAdRequestResult == null)
		{
			onAdRequestResult = delegate (ZalreLia.AdMediation.AdRequestInfo info)
			{
				// The reward is released only when the request succeeded and the ad layer says the
				// reward should be released. Both flags are combined into the one boolean passed
				// on.
				GameManager.instance.OnIronSourceVideoGratified(RGAdSupportManager.DAILY_CHALLENGE_REWARD_DOUBLE, info.ShouldReleaseReward && info.IsRequestSuccessfull);
			};
		}
		RGAdSupportManager.ShowVideoRewardAd(RGAdSupportManager.DAILY_CHALLENGE_REWARD_DOUBLE, onAdRequestResult);
	}

	/// <summary>
	/// Hides both reward visuals, then shows only the one passed in.
	/// </summary>
	private void EnableReward(GameObject _activeReward)
	{
		IngameCurrency.SetActive(value: false);
		SafeBox.SetActive(value: false);
		_activeReward.SetActive(value: true);
	}

	internal void OnDailyChallengeRewardClick()
	{
		// A click on the reward panel moves the GUI to the end-game state.
		GUIManager.instance.showGUI(GUIState.EndGame);
	}
}
