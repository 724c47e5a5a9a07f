using UnityEngine;

public enum GUIState
{
    BadgeUnlock,
    LevelUp,
    EndGame
}

public class GUIManager : MonoBehaviour
{
    public static GUIManager instance;

    public GameObject LevelUpPopup;
    public GameObject BadgeUnlockPanel;
    public GameObject LevelUpPanel;
    public GameObject PauseMenu;
    public GameObject MainMenuPanel;
    public GameObject AdLadderPanel;
    public GameObject WelcomeBackPanel;
    public GameObject EndGamePanel;
    public GameObject RevivePopup;
    public UILabel storeClothPriceTag;
    [HideInInspector]
    public bool shouldGetBackToClothsStore;

    // The shop and its popups; the settings, leaderboard and free coins screens
    public GameObject specialPowerUpPanel;
    [HideInInspector]
    public GameObject CallBack_Object;
    public GameObject FullyupgradePopup;
    public GameObject BuyMoreCoinsPopup;
    public GameObject BuyMoreCurrencyPopup;
    public GameObject BlockerPopup;
    public GameObject settingsPanel;
    public GameObject LeaderboardPanel;
    public GameObject facebookLikeUsButton;

    // The leaderboard's loading spinner, the Facebook rewards popup, the weekly challenge screen, the end screen's coins
    public GameObject loadingPanel;
    public GameObject faceBookRewardsPopup;
    public GameObject weeklyChallengePanel;
    public UILabel endGameTotalCoins;
    public UILabel endGameScore;
    public UILabel endGameHighScore;
    [HideInInspector]
    public bool isFromWeeklyChallenge;
    public static GameObject PopupObject;
    public static bool ispopupOn;

    void Awake()
    {
        instance = this;
    }

    // A returning player (a later session than the first) is welcomed back over the main menu, once a session
    void Start()
    {
        if (!global::WelcomeBackPanel.bIsShown && ZalreLia.AdMediation.AdMonetizationManager.GetUserSessionCount() > 1)
            activateObject(WelcomeBackPanel, true);
    }

    public void ShowLevelUpPopup(bool show)
    {
        LevelUpPopup.SetActive(show);
    }

    public void ActivateMainMenuPanel()
    {
        activateObject(MainMenuPanel, true);
    }

    public void activateObject(GameObject obj, bool state)
    {
        obj.SetActive(state);
    }

    public void showGUI(GUIState state)
    {
        BadgeUnlockPanel.SetActive(state == GUIState.BadgeUnlock);
        LevelUpPanel.SetActive(state == GUIState.LevelUp);
        EndGamePanel.SetActive(state == GUIState.EndGame);
        if (state != GUIState.EndGame)
            return;
        endGameScore.text = DataManager.instance.getScore().ToString();
        endGameHighScore.text = DataManager.instance.getHighScore().ToString();
        endGameTotalCoins.text = DataManager.instance.GetTotalCoins().ToString();
    }

    public void TogglePauseMenu(bool show)
    {
        PauseMenu.SetActive(show);
    }

    public void ShowFullyUpgradePopup(bool show)
    {
        FullyupgradePopup.SetActive(show);
    }

    public void ShowBuyMoreCoinsPopup()
    {
        BuyMoreCoinsPopup.SetActive(true);
    }

    public void ShowBuyMoreCurrencyPopup()
    {
        BuyMoreCurrencyPopup.SetActive(true);
    }

    public void EnableBlockerPopup(bool enable)
    {
        BlockerPopup.SetActive(enable);
    }

    public void ShowLeaderboardLoading(bool show, bool animate)
    {
        loadingPanel.SetActive(show);
        loadingPanel.GetComponent<Animation>().enabled = show && animate;
    }

    public void ShowLoadingPanel(bool show)
    {
        ShowLeaderboardLoading(show, true);
    }

    // The Facebook gift, given once: its amounts added and shown
    public void ShowFaceBookRewards()
    {
        StorePanel.instance.ClaimFBReward();
        PopupObject = faceBookRewardsPopup;
        ispopupOn = true;
        PopupObject.SetActive(true);
    }

    // The menu's weekly challenge: a player signed in to Facebook sees it at once; one signed out is signed in for it
    // first, and the sign-in's LoginSuccess opens it
    public void OpenWeeklyChallenge()
    {
        isFromWeeklyChallenge = !FacebookSDKManager.Instance.IsSessionValid();
        if (isFromWeeklyChallenge)
            FacebookSDKManager.Instance.Login();
        else
            ShowWeeklyChallengeScreen();
    }

    // The screen, its players and winners asked of the leaderboard server; a later sign-in goes on as it did
    public void ShowWeeklyChallengeScreen()
    {
        isFromWeeklyChallenge = false;
        StartCoroutine(SocialManager.instance.GetWeeklyChallenge());
        weeklyChallengePanel.SetActive(true);
    }
}
