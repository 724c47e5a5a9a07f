using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Stubs.Server;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class SocialTests : GameTest
{
    readonly GameServer server = GameServer.Start();

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }

    static void Start(float age = 30, int highScore = 0)
    {
        PlayerPrefs.SetFloat("Age_Gate_User_Age", age);
        PlayerPrefs.SetInt("StoryBoardShown", 1);
        PlayerPrefs.SetInt("HighScore", highScore);
        PlayerPrefs.SetInt("UnsubmittedHighScore", highScore);
        Engine.LoadScene("Splash");
        Assert.True(Engine.RunUntil(() => Engine.ActiveScene == Scenes.Main, 2f));
        Engine.Run(0.2f);
    }


    static string Toast { get { return GameManager.instance.toastLabel.text; } }

    static int Coins { get { return DataManager.instance.GetTotalCoins(); } }

    /// <summary>A board's rows as "rank|name|score", "|*" on the player's own.</summary>
    static string[] Rows(string board)
    {
        Engine.Run(0.5f);
        return GameObject.Find(board + "/Grid").transform.Cast<Transform>().Select(r => string.Join("|", new[] { "rankLabel", "nameLabel", "scoreLabel" }
            .Select(l => r.Find(l).GetComponent<UILabel>().text)) + (r.Find("highlightedImage").gameObject.activeSelf ? "|*" : string.Empty)).ToArray();
    }

    static string[] GiftAmounts(string popup)
    {
        return new[] { "CoinsCurrentCoins", "Revive_btn_CurrentPremiumCoins", "ScoreBooster_freeTokensLabel" }.Select(l => Text(popup + "/" + l)).ToArray();
    }

    [Fact]
    public void GlobalWeeklyAndDailyBoardsListTheTopPlayersAndThePlayerOutsideThemLast()
    {
        Start();
        Tap("LeaderBoard", "GlobalTab");
        string[] global = Rows("GlobalBoard");
        Assert.Equal(10, global.Length);
        Assert.Equal(new[] { "1|Kabir|9800", "2|Ananya|9100", "3|Priya|8700" }, global.Take(3));
        Assert.Equal(new[] { "9|Nikhil|4200", "-||-|*" }, global.Skip(8));
        Assert.All(GameObject.Find("GlobalBoard/Grid").transform.Cast<Transform>().Take(9), r => Assert.Equal(1, r.Find("pic").GetComponent<UITexture>().mainTexture.width));

        Tap("WeeklyTab");
        Assert.Equal("WEEKLY", Text("WeeklyTabLabel"));
        Assert.Equal(new[] { "1|Ananya|3500", "2|Arav|3100" }, Rows("WeeklyBoard").Take(2));

        Tap("LeaderboardClose");
        GameManager.instance.DailyLeaderBoard = 1;
        Tap("LeaderBoard", "WeeklyTab");
        Assert.Equal("DAILY", Text("WeeklyTabLabel"));
        Assert.Equal(new[] { "1|Vikram|1100", "2|Arav|1000" }, Rows("WeeklyBoard").Take(2));
    }

    [Fact]
    public void AnEmptyBoardListsOnlyThePlayer()
    {
        LeaderboardRoutes.Board(server).Clear();
        Start();
        Tap("LeaderBoard", "GlobalTab");
        Assert.Equal(new[] { "-||-|*" }, Rows("GlobalBoard"));
    }

    [Fact]
    public void AMinorSeesOnlyMeAndIsRankedByNameOnTheMinorsBoardWithoutBeingKept()
    {
        Start(10, 5000);
        Tap("LeaderBoard");
        Assert.Equal(new[] { "1|ME|5000|*" }, Rows("FriendsBoard"));

        Tap("GlobalTab");
        string[] global = Rows("GlobalBoard");
        Assert.Equal(10, global.Length);
        Assert.Equal("8|Me|5000|*", global[7]);
        Assert.False(LeaderboardRoutes.Board(server).ContainsKey("Me"));
    }

    [Fact]
    public void RemovingThePlayerFromAListOrPlacingThePlayerFirstLeavesTheOthersAsTheyAre()
    {
        Start();
        GameManager.instance.m_userID = "10001";
        List<FBUserData> list = new[] { "10001", "a", "b" }.Select(id => new FBUserData { id = id }).ToList();
        LeaderBoardManager.instance.SetUserPosition(list);
        Assert.Equal(new[] { "10001", "a", "b" }, list.Select(p => p.id));
        LeaderBoardManager.instance.RemoveUser(list);
        Assert.Equal(new[] { "a", "b" }, list.Select(p => p.id));

        list = new List<FBUserData> { new FBUserData { id = "10001" } };
        LeaderBoardManager.instance.RemoveUser(list);
        Assert.Empty(list);
    }

    [Fact]
    public void SignedInTheScoreIsSubmittedTheFriendsListedAndTheGiftGivenOnce()
    {
        Start(30, 6000);
        Tap("LeaderBoard", "FacebookLogin", "FaceBookLogingGift/Login");
        Assert.Equal(new[] { "1|Priya|8700", "2|Arjun|6000|*", "3|Rohan|5400" }, Rows("FriendsBoard"));
        Assert.Equal(6000L, (long)LeaderboardRoutes.Board(server)["10001"]["point"]);
        Assert.Equal(0, DataManager.instance.GetUnsubmittedHighScore());
        Assert.Equal(8700, PlayerPrefs.GetInt("NextFriendsScore"));

        Assert.Equal(new[] { "x500", "x5", "x2" }, GiftAmounts("FaceBookRewardsPopup"));
        Assert.Equal(500, Coins);
        Assert.Equal(5, DataManager.instance.GetReviveCount());
        Assert.Equal(2, PlayerPrefs.GetInt("RewardCount_SCORE_BOOSTER"));

        Tap("FaceBookRewardsPopup/RewardsClose", "FacebookLogin", "FaceBookLogingGift/Login");
        Engine.Run(0.5f);
        Assert.False(Shown("FaceBookRewardsPopup"));
        Assert.Equal(500, Coins);
        Assert.Equal("Logged into facebook", Toast);
    }

    [Fact]
    public void ShareAndInviteGiveTheirToastOrPopupAndTwentyCoinsPerInvite()
    {
        Start();
        GUIManager.instance.transform.Find("ErrorBadgeSharePopUp").gameObject.SetActive(true);
        Tap("ErrorBadgeSharePopUp/Yes_btn");
        Assert.Equal("Facebook Share Successful", Toast);

        Tap("LeaderBoard", "InviteFriends");
        Assert.Equal("Facebook invite failed. Please try again.", Text("FullyUpgradePopUp/m_desc"));
        Tap("FullyUpgradePopUp/Ok", "FacebookLogin", "FaceBookLogingGift/Login", "FaceBookRewardsPopup/RewardsClose", "InviteFriends");
        Assert.Equal("20 coins added!", Text("FullyUpgradePopUp/m_desc"));
        Assert.Equal(520, Coins);
        Assert.Equal("520", StoreData.instance.currentCoins.text);
    }

    [Fact]
    public void ACancelledSignInOrShareSaysSoAndTheSettingsShowSignedOut()
    {
        Start();
        FB.Cancel = true;
        SettingsEventReceiver settings = GUIManager.instance.settingsPanel.GetComponent<SettingsEventReceiver>();
        settings.fb_Label.text = "LOGOUT";
        Tap("Settings", "SettingsPanel/Facebook");
        Assert.Equal("Login Failed", Toast);
        Assert.Equal("LOGIN", settings.fb_Label.text);
        Assert.False(FacebookSDKManager.Instance.IsSessionValid());

        GUIManager.instance.transform.Find("ErrorBadgeSharePopUp").gameObject.SetActive(true);
        Tap("ErrorBadgeSharePopUp/Yes_btn");
        Assert.Equal("Facebook Share Failed", Toast);
    }

    [Fact]
    public void GiftAmountsComeFromThePricingServerElseItsSavedCopyElseTheDefault()
    {
        Start();
        Tap("LeaderBoard", "FacebookLogin");
        Assert.Equal(new[] { "x500", "x5", "x2" }, GiftAmounts("FaceBookLogingGift"));

        NewProcess();
        Application.internetReachability = NetworkReachability.NotReachable;
        Start();
        Tap("LeaderBoard", "FacebookLogin");
        Assert.Equal(new[] { "x500", "x5", "x2" }, GiftAmounts("FaceBookLogingGift"));

        NewProcess();
        File.Delete(ZalreLia.PluginsManager.GetZalreLiaDataFolderPath() + "/item_data.txt");
        Start();
        Tap("LeaderBoard", "FacebookLogin");
        Assert.Equal(new[] { "x250", "x3", "x1" }, GiftAmounts("FaceBookLogingGift"));
    }

    [Fact]
    public void WeeklyChallengeSignsInFirstThenListsTheServersPlayersAndWinnersWithPictures()
    {
        Start();
        Tap("WeeklyChallenge");
        Assert.True(FacebookSDKManager.Instance.IsSessionValid());
        Assert.True(Shown("LoadingPanel"));
        Engine.Run(0.5f);
        Assert.False(Shown("LoadingPanel"));
        Assert.Equal(new[] { "1 Ananya Rao 3500 1", "2 Arav Bose 3100 1" }, WeeklyRows("PlayersList").Take(2));

        Tap("WinnersTab");
        Engine.Run(0.5f);
        Assert.Equal(new[] { "1 Vikram Singh 4100 1", "1 Ananya Rao 3900 1", "1 Arav Bose 3600 1" }, WeeklyRows("WinnersList"));
        Assert.Equal("30 Nov - 6 Dec", Text("WinnersList/WinnerRow(Clone)/Week"));
        Assert.False(Shown("PlayersList"));

        Tap("WeeklyChallengeClose");
        Program.Tap("WeeklyChallenge");
        GameObject.Find("WinnersTab").SendMessage("OnClick");
        GameObject.Find("WinnersTab").SendMessage("OnClick");
        Engine.Run(0.5f);
        Assert.Equal(3, WeeklyChallengeTabEventListener.instance.WinnersList.transform.childCount);
        Assert.False(Logged("ArgumentException"));

        Tap("WeeklyChallengeClose", "Settings", "SettingsPanel/Facebook");
        Engine.Run(0.5f);
        Assert.True(Shown("FaceBookRewardsPopup"));
        Assert.False(Shown("WeeklyChallengePanel"));

        Application.internetReachability = NetworkReachability.NotReachable;
        Tap("FaceBookRewardsPopup/RewardsClose", "WeeklyChallenge");
        Engine.Run(0.5f);
        Assert.False(Shown("LoadingPanel"));
        Assert.Empty(WeeklyRows("PlayersList"));
    }

    static string[] WeeklyRows(string list)
    {
        return GameObject.Find(list).transform.Cast<Transform>().Select(r => string.Join(" ", new[] { "Serial Number", "FriendName", "Score" }.Select(l => r.Find(l).GetComponent<UILabel>().text))
            + " " + r.Find("Texture").GetComponent<UITexture>().mainTexture.width).ToArray();
    }
}
