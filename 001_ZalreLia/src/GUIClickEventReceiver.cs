using UnityEngine;

public enum ClickType
{
    DisablePopup,
    OnDailyChallengeRewardClick
}

/// <summary> A popup's button: its click does what its click type names </summary>
public class GUIClickEventReceiver : MonoBehaviour
{
    public ClickType clickType;

    void OnClick()
    {
        switch (clickType)
        {
            case ClickType.DisablePopup:
                transform.parent.gameObject.SetActive(false);
                break;
            case ClickType.OnDailyChallengeRewardClick:
                DailyChallengeReward.instance.OnDailyChallengeRewardClick();
                break;
        }
    }
}
