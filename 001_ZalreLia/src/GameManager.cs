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
