using UnityEngine;

public enum ClickType
{
    DisablePopup,
    QuitGame,
    MainmenupopupNo,
    ReviveYes,
    ReviveNo,
    Settings,
    BackFromAbout,
    ShowLeaderboard,
    facebook,
    badgeShare,
    OnDailyChallengeRewardClick,
    FreeFaceBookRewardClose_btn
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
            case ClickType.MainmenupopupNo:
            case ClickType.FreeFaceBookRewardClose_btn:
                transform.parent.gameObject.SetActive(false);
                break;
            case ClickType.QuitGame:
                Application.Quit();
                break;
            case ClickType.ReviveYes:
                if (DataManager.instance.GetReviveCount() > 0)
                {
                    DataManager.instance.adjustReviveCount(-1);
                    GameManager.instance.ReviveUsedCount++;
                    transform.parent.gameObject.SetActive(false);
                    GameManager.instance.revive();
                }
                else
                    GUIManager.instance.ShowBuyMoreCurrencyPopup();
                break;
            case ClickType.ReviveNo:
                transform.parent.gameObject.SetActive(false);
                GameManager.instance.gameOver();
                break;
            case ClickType.Settings:
                GUIManager.instance.settingsPanel.SetActive(true);
                break;
            case ClickType.BackFromAbout:
                NGUITools.FindInParents<CreditsPanel>(gameObject).gameObject.SetActive(false);
                GUIManager.instance.settingsPanel.SetActive(true);
                break;
            case ClickType.ShowLeaderboard:
                transform.parent.gameObject.SetActive(false);
                GUIManager.instance.LeaderboardPanel.SetActive(true);
                break;
            case ClickType.facebook:
                transform.parent.gameObject.SetActive(false);
                FacebookSDKManager.Instance.Login();
                break;
            case ClickType.badgeShare:
                transform.parent.gameObject.SetActive(false);
                FacebookSDKManager.Instance.FeedShare();
                break;
            case ClickType.OnDailyChallengeRewardClick:
                DailyChallengeReward.instance.OnDailyChallengeRewardClick();
                break;
        }
    }
}
