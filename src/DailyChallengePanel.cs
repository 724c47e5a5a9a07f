using UnityEngine;

public class DailyChallengePanel : MonoBehaviour
{
    public static DailyRewardSubPanel m_TodayRewardPanel;

    void Awake()
    {
        m_TodayRewardPanel = GetComponentInChildren<DailyRewardSubPanel>(true);
    }
}

public class DailyRewardSubPanel : MonoBehaviour
{
    public enum PanelStatus
    {
        UNCLAIMED,
        CLAIMED
    }

    public PanelStatus m_PanelStatus;
}
