/*
 * Drives the leaderboard screen's friends and global tabs. Selecting a tab destroys previously
 * spawned rows, then starts a coroutine that shows a loading panel and polls SocialManager each
 * frame until leaderboard parsing and that tab's profile pictures are ready. It then shows one
 * list, hides the other, swaps the tab sprites and asks the list to populate itself. While the
 * screen is enabled the three shared reference fonts point at the Arabic font; disabling clears
 * the rows and restores fonts by the saved language.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RGSdk;


public class LeaderboardTabEventListener : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened listener.
    /// </summary>
    public static LeaderboardTabEventListener instance;

    public GameObject FriendList;
    public GameObject GlobalList;
    public UIButton FriendTab;
    public UIButton GlobalTab;
    public UIScrollView ScrollView;

    void Start()
    {

    }

    void OnEnable()
    {
        // Every language gets the Arabic font while this screen is open; OnDisable puts back the
        // language-specific fonts.
        GameManager.instance.referenceFont_GearedSlab.replacement = GameManager.instance.arabicFont;
        GameManager.instance.referenceFont_KirvyBold.replacement = GameManager.instance.arabicFont;
        GameManager.instance.referenceFont_KirvyLight.replacement = GameManager.instance.arabicFont;

    

        ScrollView.ResetPosition();
        // The friends tab is always the one shown on opening.
        SetFriendsTab();
        FriendTab.GetComponent<UISprite>().spriteName = "tab_selected";
        GlobalTab.GetComponent<UISprite>().spriteName = "tab_unselected";

    }

    void Awake()
    {
        instance = this;
    }

    public void SetFriendsTab()
    {
        // Old rows are destroyed before the coroutine starts, because it can run to completion
        // inside this same call when everything is already loaded.
        Destroydata();
        ScrollView.ResetPosition();
        StartCoroutine(LoadingFriendTabSelected());
        ScrollView.ResetPosition();
    }

    public void SetGlobalTab()
    {
        Destroydata();
        ScrollView.ResetPosition();
        StartCoroutine(LoadingGlobalTabSelected());
        ScrollView.ResetPosition();
    }

    public IEnumerator LoadingFriendTabSelected()
    {
        GUIManager.instance.ShowLoadingPanel(true);
        while (!SocialManager.instance.LocalPicsLoaded || !SocialManager.instance.isLeaderboardsParsingDone)
        {
            Debug.Log(" Local List Profile Pics Status =" + SocialManager.instance.LocalPicsLoaded.ToString());
            // With parsing done and zero local friends there is nothing to wait for, so the flag
            // is set true and the loop exits on its next check.
            if (SocialManager.instance.isLeaderboardsParsingDone && FacebookUserData.Local_Friends == 0)
                SocialManager.instance.LocalPicsLoaded = true;
            yield return null;
        }
        GUIManager.instance.ShowLoadingPanel(false);
        Debug.Log(" Local List Opened");
        ScrollView.ResetPosition();
        InfiniteRunnerStarterPackUtility.ActiveRecursively(FriendList.transform, true);
        InfiniteRunnerStarterPackUtility.ActiveRecursively(GlobalList.transform, false);
        ScrollView.ResetPosition();
        FriendTab.GetComponent<UISprite>().spriteName = "tab_selected";
        GlobalTab.GetComponent<UISprite>().spriteName = "tab_unselected";

        FriendList.GetComponent<LeaderboardFriendsList>().ShowFriendsList();

    }

    public IEnumerator LoadingGlobalTabSelected()
    {
        GUIManager.instance.ShowLoadingPanel(true);
        while (!SocialManager.instance.GlobalPicsLoaded || !SocialManager.instance.isLeaderboardsParsingDone)
        {
            if (SocialManager.instance.isLeaderboardsParsingDone && FacebookUserData.Global_Friends == 0)
                SocialManager.instance.GlobalPicsLoaded = true;
            yield return null;
        }
        GUIManager.instance.ShowLoadingPanel(false);
        ScrollView.ResetPosition();
        InfiniteRunnerStarterPackUtility.ActiveRecursively(FriendList.transform, false);
        InfiniteRunnerStarterPackUtility.ActiveRecursively(GlobalList.transform, true);
        ScrollView.ResetPosition();
        FriendTab.GetComponent<UISprite>().spriteName = "tab_unselected";
        GlobalTab.GetComponent<UISprite>().spriteName = "tab_selected";
        // Only this path also sets the button's normal sprite to the selected image.
        GlobalTab.GetComponent<UIButton>().normalSprite = "tab_selected";
        GlobalList.GetComponent<LeaderboardGlobalList>().ShowGlobalList();
    }
    void OnDisable()
    {
        Destroydata();

        ScrollView.ResetPosition();

        // The saved language index is cast to the enum and compared by name, so only the value
        // named Arabic keeps the Arabic font.
        if (((LanguageSelectionType)DataManager.instance.getLanguage()).ToString().Equals("Arabic"))
        {
            GameManager.instance.referenceFont_GearedSlab.replacement = GameManager.instance.arabicFont;
            GameManager.instance.referenceFont_KirvyBold.replacement = GameManager.instance.arabicFont;
            GameManager.instance.referenceFont_KirvyLight.replacement = GameManager.instance.arabicFont;
        }
        else
        {
            GameManager.instance.referenceFont_GearedSlab.replacement = GameManager.instance.font_GearedSlab;
            GameManager.instance.referenceFont_KirvyBold.replacement = GameManager.instance.font_KirvyBold;
            GameManager.instance.referenceFont_KirvyLight.replacement = GameManager.instance.font_KirvyLight;

        }
    }
    void Destroydata()
    {
        // Entries are read by index 0 to Count-1 and destroyed, then both collections are cleared,
        // so the next tab load starts with no rows.
        for (int i = 0; i < LeaderboardFriendsList.Friends_Dic.Count; i++)
        {
            Destroy(LeaderboardFriendsList.Friends_Dic[i]);

        }
        for (int i = 0; i < LeaderboardGlobalList.Global_Dic.Count; i++)
        {
            Destroy(LeaderboardGlobalList.Global_Dic[i]);

        }
        LeaderboardFriendsList.Friends_Dic.Clear();
        LeaderboardGlobalList.Global_Dic.Clear();
    }
}
