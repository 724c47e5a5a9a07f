using UnityEngine;

public enum ClickType
{
    OnDailyChallengeRewardClick
}

public class GUIClickEventReceiver : MonoBehaviour
{
    public ClickType clickType;
}
