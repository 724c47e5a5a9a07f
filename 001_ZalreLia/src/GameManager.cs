using System;
using UnityEngine;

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

    // The run's state (runner kit).
    public VillainAIController enemy;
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

    void Awake()
    {
        instance = this;
        festivalsConfig.ReadDataFromPlugin();
        activeFestival = festivalsConfig.data.festival;
    }

    void Start()
    {
        UpdateActiveCharacter();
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

    public void OnIronSourceVideoGratified(string placement, bool isRewarded)
    {
        if (isRewarded && placement == RGAdSupportManager.DAILY_CHALLENGE_REWARD_DOUBLE)
            DailyChallengeReward.instance.DoubleReward();
    }
}
