using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZalreLia.PricingTool;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [HideInInspector]
    public int ReviveUsedCount;
    [HideInInspector]
    public int bossFightCount;
    [HideInInspector]
    public float bossFightEntryDistance;
    [HideInInspector]
    public string obstacleName;

    // The run's state (runner kit): the villain ahead, the enemy behind, how long a revived run stays in revive.
    public VillainAIController enemy;
    public AIMotor chaser;
    public float reviveDuration = 2f;
    ObstacleObject hitObstacle;
    [HideInInspector]
    public bool gameActive;
    [HideInInspector]
    public bool shouldPlayerRun;
    [HideInInspector]
    public bool _gamePaused;
    [HideInInspector]
    public bool isReviveActive;
    [HideInInspector]
    public bool isBossFightActive;

    public event Action<bool> onPauseGame;

    // The runner's model of each character, and the banner shown over the menus
    public PlayerDummy[] characters;
    [HideInInspector]
    public string BannerAdPlacement;

    // The reward screens: ladder reset hour, welcome-back config, daily challenge doubles, toast.
    public int AdLadderTimer;
    public WelcomeBackConfig welcomeBackConfig;
    public int Daily_Challenge_Reward_Double_count = 1;
    public UILabel toastLabel;

    // The festival config (a CDN file) and the festival it makes active.
    public FestivalsConfigData festivalsConfig;
    [HideInInspector]
    public Festival activeFestival;

    // The player on the leaderboards (the Facebook id and name; "Me" for a minor), the weekly (0) or daily board, the screens' fonts.
    [HideInInspector]
    public string m_userID = string.Empty;
    [HideInInspector]
    public string m_username = string.Empty;
    public int DailyLeaderBoard;
    public UIFont referenceFont_GearedSlab;
    public UIFont referenceFont_KirvyBold;
    public UIFont referenceFont_KirvyLight;
    public UIFont arabicFont;
    public UIFont font_GearedSlab;
    public UIFont font_KirvyBold;
    public UIFont font_KirvyLight;

    // The pricing tool's items: from the server, else its saved copy, else the Resources default.
    public ItemCollection virtualItems
    {
        get
        {
            PricingToolManager.Initialize();
            return PricingToolManager.GetAllItems();
        }
    }

    void Awake()
    {
        instance = this;
        festivalsConfig.ReadDataFromPlugin();
        activeFestival = festivalsConfig.data.festival;
    }

    // A player still signed in (from an earlier run) is known again on the leaderboards, the new high score submitted
    void Start()
    {
        UpdateActiveCharacter();
        if (FacebookSDKManager.Instance.IsSessionValid())
            GetFacebookProfile();
    }

    public void UpdateActiveCharacter()
    {
        foreach (PlayerDummy character in characters)
            character.gameObject.SetActive(character.characterType == CharacterManager.instance.CurrentSelChar);
    }

    public bool isGameActive()
    {
        return gameActive;
    }

    public void startGame()
    {
        gameActive = shouldPlayerRun = true;
        DataManager.instance.RunNumber++;
        FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Run_Start();
    }

    // The runner met an obstacle: the run stops there and the revive popup offers to go on
    public void obstacleCollision(ObstacleObject obstacle)
    {
        hitObstacle = obstacle;
        obstacleName = obstacle.name;
        shouldPlayerRun = false;
        PlayerController.instance.bDeathAnimatPlaying = true;
        chaser.GameOver(GameOverType.Obstacle);
        GUIManager.instance.activateObject(GUIManager.instance.RevivePopup, true);
    }

    // A token spent: the obstacle is cleared and the runners restart, in revive for a while, from the run's distance
    public void revive()
    {
        hitObstacle.deactivate();
        isReviveActive = shouldPlayerRun = true;
        PlayerController.instance.bDeathAnimatPlaying = false;
        chaser.ResetValues(true);
        enemy.GetComponent<EnemyVFXManager>().ShowReviveEffect();
        Invoke("endRevive", reviveDuration);
    }

    void endRevive()
    {
        isReviveActive = false;
    }

    // The run ends: its score is kept (the high score when above it), the run reported and the end screen shown
    public void gameOver()
    {
        gameActive = shouldPlayerRun = false;
        DataManager.instance.SaveScore();
        FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Run_Complete();
        GUIManager.instance.showGUI(GUIState.EndGame);
    }

    // The end screen's way back: the main scene afresh, for a new run
    public void backToMainMenu()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void pauseGame(bool pause)
    {
        _gamePaused = pause;
        if (pause)
            FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Run_Pause();
        if (onPauseGame != null)
            onPauseGame(pause);
    }

    public void ShowToastmsg(string message)
    {
        toastLabel.text = message;
        toastLabel.gameObject.SetActive(true);
        CancelInvoke("HideToast");
        Invoke("HideToast", 2f);
    }

    void HideToast()
    {
        toastLabel.gameObject.SetActive(false);
    }

    public void SetEnglishFont()
    {
        referenceFont_GearedSlab.replacement = font_GearedSlab;
        referenceFont_KirvyBold.replacement = font_KirvyBold;
        referenceFont_KirvyLight.replacement = font_KirvyLight;
    }

    // Once signed in: the player's id and name from Facebook, then the friends board (the player's score submitted).
    public void GetFacebookProfile()
    {
        FacebookSDKManager.OnGraphApiSucceded += OnFacebookProfile;
        FacebookSDKManager.Instance.GraphAPI("/me", HttpMethod.GET, null);
    }

    void OnFacebookProfile(IResult result)
    {
        FacebookSDKManager.OnGraphApiSucceded -= OnFacebookProfile;
        m_userID = result.ResultDictionary["id"].ToString();
        m_username = result.ResultDictionary["name"].ToString();
        LeaderBoardManager.instance.StartCoroutine(LeaderBoardManager.instance.GetFacebookFriendsData());
    }

    public void OnIronSourceVideoGratified(string placement, bool isRewarded)
    {
        if (isRewarded && placement == RGAdSupportManager.DAILY_CHALLENGE_REWARD_DOUBLE)
            DailyChallengeReward.instance.DoubleReward();
    }
}
