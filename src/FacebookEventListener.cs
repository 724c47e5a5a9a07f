/*
 * Subscribes to the static success and failure events of FacebookSDKManager while the component is
 * enabled and unsubscribes when it is disabled. Each event is turned into game feedback such as
 * toasts, popups, a settings label reset or a coin reward. A successful login either returns to
 * the weekly challenge screen or fetches the profile. A successful invite adds 20 coins and
 * refreshes the coin labels.
 */
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Handles events relating to the social networking service.
/// </summary>
public class FacebookEventListener : MonoBehaviour
{
    /// <summary>
    /// Adds all event handlers when the component is enabled.
    /// </summary>
    void OnEnable()
    {
        // Each += here has a matching -= in OnDisable; without it, the static event would keep
        // calling this component after it is disabled.
        FacebookSDKManager.OnLoginSucceded += LoginSuccess;
        FacebookSDKManager.OnLoginFailed += LoginFailed;

        FacebookSDKManager.OnLinkShareSucceded += dialogCompletedWithUrlEvent;
        FacebookSDKManager.OnLinkShareFailed += dialogFailedEvent;

        FacebookSDKManager.OnGraphApiSucceded += graphRequestCompletedEvent;
        FacebookSDKManager.OnGraphApiFailed += facebookCustomRequestFailed;

        FacebookSDKManager.OnFeedShareSucceded += ShareSuccess;
        FacebookSDKManager.OnFeedShareFailed += ShareFailed;

        FacebookSDKManager.OnAppRequestSucceded += InviteSuccess;
        FacebookSDKManager.OnAppRequestFailed += InviteFailed;
    }

    /// <summary>
    /// Removes all event handlers when the component is disabled.
    /// </summary>
    void OnDisable()
    {
        FacebookSDKManager.OnLoginSucceded -= LoginSuccess;
        FacebookSDKManager.OnLoginFailed -= LoginFailed;

        FacebookSDKManager.OnLinkShareSucceded -= dialogCompletedWithUrlEvent;
        FacebookSDKManager.OnLinkShareFailed -= dialogFailedEvent;

        FacebookSDKManager.OnGraphApiSucceded -= graphRequestCompletedEvent;
        FacebookSDKManager.OnGraphApiFailed -= facebookCustomRequestFailed;

        FacebookSDKManager.OnFeedShareSucceded -= ShareSuccess;
        FacebookSDKManager.OnFeedShareFailed -= ShareFailed;

        FacebookSDKManager.OnAppRequestSucceded -= InviteSuccess;
        FacebookSDKManager.OnAppRequestFailed -= InviteFailed;
    }
    private void LoginSuccess(IResult result)
    {
        // When the weekly challenge flag is set, the profile fetch and toast are skipped. The flag
        // is left set here, unlike in LoginFailed.
        if (GUIManager.instance.isFromWeeklyChallenge)
        {
            GUIManager.instance.ShowWeeklyChallengeScreen();
            return;
        }

        GameManager.instance.GetFacebookProfile();

        // The toast shows only when StorePanel reports the Facebook claim as made.
        if (StorePanel.instance.IsFBClaimed())
        {
            GameManager.instance.ShowToastmsg("Logged into facebook");
        }
    }

    private void LoginFailed(IResult result)
    {
        GameManager.instance.ShowToastmsg("Login Failed");
        // Clearing the flag means a later successful login takes the profile path instead of
        // returning to the weekly challenge screen.
        GUIManager.instance.isFromWeeklyChallenge = false;
        // Resets the settings label to the loggedOut text held by the same SettingsEventReceiver
        // component.
        GUIManager.instance.settingsPanel.GetComponent<SettingsEventReceiver>().fb_Label.text = GUIManager.instance.settingsPanel.GetComponent<SettingsEventReceiver>().loggedOut;
    }

    private void dialogCompletedWithUrlEvent(IResult result)
    {
        
    }

    private void dialogFailedEvent(IResult result)
    {
        
    }

    private void facebokDialogCompleted()
    {
        Debug.Log("facebokDialogCompleted");
    }

    private void graphRequestCompletedEvent(IResult result)
    {
    }
    private void facebookCustomRequestFailed(IResult result)
    {
    }
    private void facebookComposerCompletedEvent(bool didSucceed)
    {
        Debug.Log("facebookComposerCompletedEvent did succeed: " + didSucceed);
    }
    private void reauthorizationSucceededEvent()
    {
        Debug.Log("reauthorizationSucceededEvent");

        
    }

    private void reauthorizationFailedEvent()
    {
        // Stores 1 under this key and saves at once so the value persists between sessions.
        PlayerPrefs.SetInt("isPublishPermissionDenied", 1);
        PlayerPrefs.Save();
    }

    private void ShareSuccess(IResult result)
    {
        GameManager.instance.ShowToastmsg("Facebook Share Successful");
    }

    private void ShareFailed(IResult result)
    {
        GameManager.instance.ShowToastmsg("Facebook Share Failed");
    }

    private void InviteSuccess(IResult result)
    {
        object recipients = null;
        // The "to" value is cast to string and split on commas, so "a,b,c" gives three ids. A
        // value that is not a string makes the cast throw.
        if (result.ResultDictionary.TryGetValue("to", out recipients))
        {
            string[] ids = ((string)recipients).Split(',');
            if (ids.Length > 0)
            {
                Debug.Log("DEV ------------- Requests sent to ids"+ids.Length);

                // The coin total sent with the event is read before adjustTotalCoins runs, so it
                // is the balance without the 20 coins.
                RGAnalyticsManager.SendEvent_LittleSingham("Invite_Friends", "Leaderboards", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "Source", "1", "20", DataManager.instance.GetTotalCoins().ToString());
                DataManager.instance.adjustTotalCoins(20);
                GUIManager.instance.ShowFullyUpgradePopup(true);
                // TextFixer first sets the description from the "CoinsAdded" key. The label text
                // is then read back and passed to string.Format with "20" as its first argument,
                // so this step has to come before the format.
                GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("CoinsAdded");
                string finalString = GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<UILabel>().text;
                finalString = string.Format(finalString, "20");
                GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<UILabel>().text = finalString;
                // Both coin labels are set after the adjustment so they show the new total.
                GUIManager.instance.endGameTotalCoins.text = DataManager.instance.GetTotalCoins().ToString();
                StoreData.instance.currentCoins.text = DataManager.instance.GetTotalCoins().ToString();
            }
        }
    }

    private void InviteFailed(IResult result)
    {
        GUIManager.instance.ShowFullyUpgradePopup(true);
        // Uses the same popup as the success path, but shows the failure text and leaves coins
        // unchanged.
        GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.GetComponent<Fix3dTextCS>().TextFixer("FacebookInviteFailed");
    }
}
