using UnityEngine;

// MainScene_UI_No_Turns, the rewarded-ad screens: the ad ladder, the welcome-back popup and the daily challenge
// panel with its reward popup (the screens closed at the start), and the HUD the popup updates.
public static partial class Scenes
{
    static void Ads()
    {
        GUIManager gui = GameObject.Find("GUIManager").GetComponent<GUIManager>();

        AdLadderPanel ladder = new GameObject("AdLadderPanel").AddComponent<AdLadderPanel>();
        ladder.AdSection = AdsChild(ladder.gameObject, "AdSection");
        ladder.TimerSection = AdsChild(ladder.gameObject, "TimerSection");
        ladder.TimerLabel = AdsChild(ladder.TimerSection, "TimerLabel").AddComponent<UILabel>();
        AdsButton(ladder.AdSection, "LadderWatchAd", ladder.WatchAd);
        AdsButton(ladder.gameObject, "LadderClose", ladder.HideScreen);
        ladder.RewardsList = new RewardSprite[] { new RewardSprite(), new RewardSprite(), new RewardSprite(), new RewardSprite(), new RewardSprite() };
        ladder.SpriteNames = new[] { "coin", "shield", "speedboost", "Headstart", "magnet", "doublecoin", "scorebooster", "Megaheadstart", "shop_revive", "char_token" };
        gui.AdLadderPanel = ladder.gameObject;

        WelcomeBackPanel welcome = new GameObject("WelcomeBackPanel").AddComponent<WelcomeBackPanel>();
        welcome.CoinAdButton = AdsChild(welcome.gameObject, "Reward_0");
        welcome.OtherAdButton = AdsChild(welcome.gameObject, "Reward_1");
        AdsButton(welcome.CoinAdButton, null, () => welcome.WatchAd(welcome.CoinAdButton));
        AdsButton(welcome.OtherAdButton, null, () => welcome.WatchAd(welcome.OtherAdButton));
        AdsButton(welcome.gameObject, "WelcomeBackClose", welcome.HideScreen);
        gui.WelcomeBackPanel = welcome.gameObject;

        GameObject challenge = new GameObject("DailyChallengePanel");
        challenge.AddComponent<DailyChallengePanel>();
        AdsChild(challenge, "TodayReward").AddComponent<DailyRewardSubPanel>();
        DailyChallengeReward reward = AdsChild(challenge, "DailyChallengeReward").AddComponent<DailyChallengeReward>();
        reward.panelHUD = new GameObject("HUDPanel").AddComponent<HUDPanel>();
        reward.WatchVideo_Btn = AdsChild(reward.gameObject, "WatchVideo_Btn");
        AdsButton(reward.WatchVideo_Btn, null, reward.WatchAd);

        ladder.gameObject.SetActive(false);
        welcome.gameObject.SetActive(false);
        reward.gameObject.SetActive(false);
    }

    static GameObject AdsChild(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>An NGUI button whose click calls the handler, as its onClick list set in the Inspector does; a null name makes the object itself the button.</summary>
    static void AdsButton(GameObject parent, string name, EventDelegate.Callback onClick)
    {
        EventDelegate.Add((name == null ? parent : AdsChild(parent, name)).AddComponent<UIButton>().onClick, onClick);
    }
}
