using UnityEngine;

// MainScene_UI_No_Turns, the rewarded-ad screens: the ad ladder, the welcome-back popup and the daily challenge
// panel with its reward popup (the screens closed at the start), and the HUD the popup updates.
public static partial class Scenes
{
    static void Ads()
    {
        GUIManager gui = GameObject.Find("GUIManager").GetComponent<GUIManager>();

        AdLadderPanel ladder = new GameObject("AdLadderPanel").AddComponent<AdLadderPanel>();
        ladder.AdSection = Child(ladder.gameObject, "AdSection");
        ladder.TimerSection = Child(ladder.gameObject, "TimerSection");
        ladder.TimerLabel = Child(ladder.TimerSection, "TimerLabel").AddComponent<UILabel>();
        Button(ladder.AdSection, "LadderWatchAd", ladder.WatchAd);
        Button(ladder.gameObject, "LadderClose", ladder.HideScreen);
        ladder.RewardsList = new RewardSprite[] { new RewardSprite(), new RewardSprite(), new RewardSprite(), new RewardSprite(), new RewardSprite() };
        ladder.SpriteNames = new[] { "coin", "shield", "speedboost", "Headstart", "magnet", "doublecoin", "scorebooster", "Megaheadstart", "shop_revive", "char_token" };
        gui.AdLadderPanel = ladder.gameObject;

        WelcomeBackPanel welcome = new GameObject("WelcomeBackPanel").AddComponent<WelcomeBackPanel>();
        welcome.CoinAdButton = Child(welcome.gameObject, "Reward_0");
        welcome.OtherAdButton = Child(welcome.gameObject, "Reward_1");
        EventDelegate.Set(welcome.CoinAdButton.AddComponent<UIButton>().onClick, () => welcome.WatchAd(welcome.CoinAdButton));
        EventDelegate.Set(welcome.OtherAdButton.AddComponent<UIButton>().onClick, () => welcome.WatchAd(welcome.OtherAdButton));
        Button(welcome.gameObject, "WelcomeBackClose", welcome.HideScreen);
        gui.WelcomeBackPanel = welcome.gameObject;

        GameObject challenge = new GameObject("DailyChallengePanel");
        challenge.AddComponent<DailyChallengePanel>();
        Child(challenge, "TodayReward").AddComponent<DailyRewardSubPanel>();
        DailyChallengeReward reward = Child(challenge, "DailyChallengeReward").AddComponent<DailyChallengeReward>();
        reward.panelHUD = new GameObject("HUDPanel").AddComponent<HUDPanel>();
        reward.WatchVideo_Btn = Child(reward.gameObject, "WatchVideo_Btn");
        EventDelegate.Set(reward.WatchVideo_Btn.AddComponent<UIButton>().onClick, reward.WatchAd);

        ladder.gameObject.SetActive(false);
        welcome.gameObject.SetActive(false);
        reward.gameObject.SetActive(false);
    }
}
