using UnityEngine;

// MainScene_UI_No_Turns, the social screens (closed at the start): the leaderboard, opened by the menu's LeaderBoard
// button, with its Friends, Global and Weekly tabs, a row prefab and the loading spinner; on the Friends tab the
// Facebook gift popup (FacebookLogin: sign in for the gift) and InviteFriends; the Facebook listener, the store's gift
// and the rewards popup; the weekly challenge screen (the menu's WeeklyChallenge button) with its Players and Winners
// tabs; the settings' Facebook button and language choice (English, Arabic). A row's labels and images are the
// placeholders named after its fields.
public static partial class Scenes
{
    static void Social()
    {
        GameManager game = Object.FindObjectOfType<GameManager>();
        GUIManager gui = Object.FindObjectOfType<GUIManager>();
        LeaderBoardManager manager = game.gameObject.AddComponent<LeaderBoardManager>();
        new GameObject("FacebookEventListener").AddComponent<FacebookEventListener>();
        new GameObject("SocialManager").AddComponent<SocialManager>();
        new GameObject("StorePanel").AddComponent<StorePanel>();
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        gui.loadingPanel = Popup<Animation>(gui, "LoadingPanel").gameObject;

        LeaderBoardPanel board = manager.leaderBoardPanel = Popup<LeaderBoardPanel>(gui, "LeaderboardPanel");
        GameObject go = gui.LeaderboardPanel = board.gameObject;
        board.friendsTab_Tex = Tab(go, "FriendsTab", board.FacebookLeaderboardTab, out board.friendsTab_Label);
        board.globalTab_Tex = Tab(go, "GlobalTab", board.GlobalLeaderboardTab, out board.globalTab_Label);
        board.weeklyTab_Tex = Tab(go, "WeeklyTab", board.WeeklyLeaderboardTab, out board.weeklyTab_Label);
        board.friendList_Grid = Board(go, "FriendsBoard", out board.friendsLeaderboard, out board.friendsDrag);
        board.globalList_Grid = Board(go, "GlobalBoard", out board.globalLeaderboard, out board.globalDrag);
        board.weeklyList_Grid = Board(go, "WeeklyBoard", out board.weeklyLeaderboard, out board.weeklyDrag);
        board.ActiveLabelColor = Color.white;
        board.InActiveLabelColor = Color.grey;
        LeaderBoardProfile row = Child(prefabs, "LeaderboardRow").AddComponent<LeaderBoardProfile>();
        row.baseColorStlyes = new[] { Color.white, new Color(0.9f, 0.9f, 1f), Color.grey };
        row.medalSpriteName = new[] { "medal_gold", "medal_silver", "medal_bronze" };
        board.profileObject = row.gameObject;
        Receiver(go, "LeaderboardClose", ClickType.DisablePopup);
        Button(board.friendsLeaderboard, "InviteFriends", FacebookSDKManager.Instance.Invite);
        GameObject gift = Popup<FaceBookLogingGift>(gui, "FaceBookLogingGift").gameObject;
        Receiver(gift, "Login", ClickType.facebook);
        Button(board.friendsLeaderboard, "FacebookLogin", () => gift.SetActive(true));
        FreeFaceBookRewardy rewards = Popup<FreeFaceBookRewardy>(gui, "FaceBookRewardsPopup");
        Button(rewards.gameObject, "RewardsClose", rewards.DisablePopUp);
        gui.faceBookRewardsPopup = rewards.gameObject;

        UILabel message = gui.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc = Label(gui.FullyupgradePopup, "m_desc");
        message.gameObject.AddComponent<Fix3dTextCS>();
        SettingsEventReceiver settings = gui.settingsPanel.AddComponent<SettingsEventReceiver>();
        settings.fb_Label = Label(Receiver(gui.settingsPanel, "Facebook", ClickType.facebook).gameObject, "FacebookLabel");
        settings.fb_Label.text = settings.loggedOut = "LOGIN";
        Button(gui.settingsPanel, "English", settings.SetEnglish);
        Button(gui.settingsPanel, "Arabic", settings.SetArabic);

        WeeklyChallengeTabEventListener weekly = Popup<WeeklyChallengeTabEventListener>(gui, "WeeklyChallengePanel");
        gui.weeklyChallengePanel = weekly.gameObject;
        weekly.PlayersTab = Tab(weekly.gameObject, "PlayersTab", weekly.SetPlayersTab, out UILabel label);
        weekly.WinnersTab = Tab(weekly.gameObject, "WinnersTab", weekly.SetWinnersTab, out label);
        weekly.ScrollView = Child(weekly.gameObject, "ScrollView").AddComponent<UIScrollView>();
        weekly.PlayersList = Child(weekly.ScrollView.gameObject, "PlayersList");
        WeeklyChallengePlayersList players = weekly.PlayersList.AddComponent<WeeklyChallengePlayersList>();
        Transform player = (players.Achievement = WeeklyRow(prefabs, "PlayerRow")).transform;
        players.NameLabel = player.Find("FriendName").gameObject;
        players.SerielNumberLabel = player.Find("Serial Number").gameObject;
        players.Score = player.Find("Score").gameObject;
        weekly.WinnersList = Child(weekly.ScrollView.gameObject, "WinnersList");
        GameObject winner = WeeklyRow(prefabs, "WinnerRow");
        Label(winner, "Week");
        weekly.WinnersList.AddComponent<WeeklyChallengeWinnersList>().Achievement = winner;
        Receiver(weekly.gameObject, "WeeklyChallengeClose", ClickType.DisablePopup);

        ArabicMenu menu = Object.FindObjectOfType<ArabicMenu>();
        EventDelegate.Set(menu.LeaderBoard_GO.AddComponent<UIButton>().onClick, () => gui.LeaderboardPanel.SetActive(true));
        Button(menu.gameObject, "WeeklyChallenge", gui.OpenWeeklyChallenge);
    }

    static UIButton Tab(GameObject parent, string name, EventDelegate.Callback onClick, out UILabel label)
    {
        GameObject tab = Button(parent, name, onClick);
        tab.AddComponent<UISprite>();
        label = Label(tab, name + "Label");
        return tab.GetComponent<UIButton>();
    }

    /// <summary>A board of the leaderboard: its page, the drag area and the grid its rows go in.</summary>
    static GameObject Board(GameObject parent, string name, out GameObject page, out GameObject drag)
    {
        page = Child(parent, name);
        drag = Child(page, "Drag");
        return Child(page, "Grid");
    }

    static GameObject WeeklyRow(GameObject prefabs, string name)
    {
        GameObject row = Child(prefabs, name);
        foreach (string part in new[] { "FriendName", "Score", "Serial Number" })
            Label(row, part);
        Child(row, "Texture").AddComponent<UITexture>();
        return row;
    }
}
