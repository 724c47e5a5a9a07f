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

    // The reward screens: ladder reset hour, welcome-back config, daily challenge doubles, toast.
    public int AdLadderTimer;
    public WelcomeBackConfig welcomeBackConfig;
    public int Daily_Challenge_Reward_Double_count = 1;
    public UILabel toastLabel;

    void Awake()
    {
        instance = this;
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
