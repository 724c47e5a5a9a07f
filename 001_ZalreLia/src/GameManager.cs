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

    void Awake()
    {
        instance = this;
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
}
