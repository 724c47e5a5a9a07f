using System.Linq;
using Stubs.Server;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class MenuTests : GameTest
{
    static GUIManager Gui { get { return GUIManager.instance; } }
    static SpecialPowerUpPanel Shop { get { return SpecialPowerUpPanel.instance; } }
    static SpecialPowerUpsData PowerUps { get { return SpecialPowerUpManager.instance.specialPowerUpData.data; } }
    static int Coins { get { return DataManager.instance.GetTotalCoins(); } }
    static int Tokens { get { return DataManager.instance.GetReviveCount(); } }

    static void Start(int coins, int tokens = 0)
    {
        PlayerPrefs.SetInt("TotalCoins", coins);
        PlayerPrefs.SetInt("RewardCount_PREMIUM_CURRENCY", tokens);
        Engine.LoadScene(Scenes.Main);
        Engine.Run(0.2f);
    }


    static void Open(string popup) { Gui.transform.Find(popup).gameObject.SetActive(true); }

    [Fact]
    public void QuitAsksWithABannerThenQuits()
    {
        Start(0);
        Tap("Quit");
        Assert.True(Logged("Banner shown: Banner_GameExit at Bottom"));
        Tap("QuitGamePopUp/No_btn");
        Assert.False(Shown("QuitGamePopUp"));
        Assert.True(Logged("Banner destroyed: Banner_GameExit"));
        Assert.False(Logged("Application.Quit"));

        Tap("Quit", "QuitGamePopUp/Yes_btn");
        Assert.True(Logged("Application.Quit"));
    }

    [Fact]
    public void NoBannerOnceAdsAreRemoved()
    {
        PlayerPrefs.SetInt("AdRemoval", 1);
        Start(0);
        Tap("Quit", "QuitGamePopUp/No_btn");
        Assert.False(Logged("Banner"));
    }

    [Fact]
    public void ErrorPopupsCloseAndTheLoginErrorLeadsToTheLeaderboard()
    {
        Start(0);
        foreach (string popup in new[] { "ErrorPopUp", "ErrorPopUpShare", "ErrorBadgeSharePopUp" })
        {
            Open(popup);
            Tap(popup + "/No_btn");
            Assert.False(Shown(popup));
        }
        Open("ErrorPopUp");
        Assert.Equal("Facebook login failed", Text("m_Description"));
        Tap("ErrorPopUp/Yes_btn");
        Assert.False(Shown("ErrorPopUp"));
        Assert.True(Gui.LeaderboardPanel.activeSelf);
    }

    [Fact]
    public void CreditsFromSettingsScrollWithinTheirBoundsAndGoBack()
    {
        Start(0);
        Tap("Settings", "About");
        Transform view = GameObject.Find("CreditsScrollView").transform;
        Engine.Run(1f);
        Assert.Equal(258f, view.GetComponent<SpringPanel>().target.y, 1);
        Assert.InRange(view.localPosition.y, 1f, 257f);
        view.localPosition = new Vector3(0, 5000, 0);
        Engine.Step();
        Assert.Equal(3300f, view.GetComponent<SpringPanel>().target.y, 1);
        view.localPosition = new Vector3(0, 1000, 0);
        Engine.Run(1f);
        Assert.Equal(1000f, view.localPosition.y, 1);

        Tap("Backbutton");
        Assert.False(Shown("CreditsPanel"));
        Assert.True(Shown("SettingsPanel"));
    }

    [Fact]
    public void FreeCoinsGreysTheLikeButtonOnceLiked()
    {
        PlayerPrefs.SetInt("IsFacebookLiked", 1);
        Start(0);
        Tap("FreeCoins");
        Assert.Equal("button_facebook_disable", GameObject.Find("FacebookLikeUs").GetComponent<UISprite>().spriteName);
        Assert.False(Shown("LikeReward"));
    }

    [Fact]
    public void CharacterBoughtWithCoinsBecomesTheRunnerWithItsPowerUpFrequency()
    {
        Start(6000);
        Tap("Store", "Character1");
        Assert.Equal("5000", Text("charactersPanel/Select/Text"));
        Tap("charactersPanel/Select");
        Assert.Equal(1000, Coins);
        Assert.True(CharacterManager.instance.IsCharacterUnlocked(CharacterType.CHARACTER_2));
        Assert.Equal(CharacterType.CHARACTER_1, CharacterManager.instance.CurrentSelChar);

        Tap("charactersPanel/Select");
        Assert.Equal(1000, Coins);
        Assert.Equal(CharacterType.CHARACTER_2, CharacterManager.instance.CurrentSelChar);
        Assert.Equal(new[] { "CHARACTER_2" }, GameObject.Find("Characters").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.Equal(2, InfiniteObjectManager.instance.powerUpFrequencies[(int)PowerUpTypes.CoinMagnet]);
        Assert.True(Shown("Character1/selected") && Shown("SelectedMark") && !Shown("Character1/locked"));
    }

    [Fact]
    public void PremiumCharacterCostsTokensNotCoins()
    {
        Start(100, 10);
        Tap("Store", "Character2", "charactersPanel/Select");
        Assert.Equal(0, Tokens);
        Assert.Equal(100, Coins);
        Assert.True(CharacterManager.instance.IsCharacterUnlocked(CharacterType.CHARACTER_3));
    }

    [Fact]
    public void ShortOfCurrencyTheBuyMorePopupOpensAndNothingIsUnlocked()
    {
        Start(4999, 9);
        Tap("Store", "Character1", "charactersPanel/Select");
        Assert.True(Shown("BuyMoreCoinsPopup"));
        Tap("Character2", "charactersPanel/Select");
        Assert.True(Shown("BuyMoreCurrencyPopup"));
        Assert.Equal(Gui.specialPowerUpPanel, Gui.CallBack_Object);
        Assert.Equal(new[] { 4999, 9 }, new[] { Coins, Tokens });
        Assert.False(CharacterManager.instance.IsCharacterUnlocked(CharacterType.CHARACTER_2) || CharacterManager.instance.IsCharacterUnlocked(CharacterType.CHARACTER_3));
    }

    [Fact]
    public void IapCharacterShowsTheStorePriceAndStaysLockedUnpaid()
    {
        using (GameServer.Start())
        {
            Engine.LoadScene("Splash");
            Engine.Run(1f);
            Start(0);
            Tap("Store", "Character3");
            Assert.Equal("₹159.00", Text("charactersPanel/Select/Text"));
            Tap("charactersPanel/Select");
            Assert.False(Shown("BlockerPopup"));
            Assert.True(Logged("IAPManager.OnPurchase()->>com.ralletec.littlekrishnarunner.character4, purchased: False"));
            Assert.False(CharacterManager.instance.IsCharacterUnlocked(CharacterType.CHARACTER_4));

            Application.internetReachability = NetworkReachability.NotReachable;
            Tap("charactersPanel/Select");
            Assert.Equal("No network connection. Please try again.", Text("FullyUpgradePopUp/m_desc"));
        }
    }

    [Fact]
    public void TokenNotificationCountsTheTokensLeftToUnlock()
    {
        PlayerPrefs.SetInt("CharacterTokens_CHARACTER_2", 20);
        Start(0);
        CharacterTokenNotification.CollectedCharToken = CharacterType.CHARACTER_2;
        Open("CharacterTokenNotification");
        Assert.Equal("Collect 30 more tokens to unlock WARRIOR KRISHNA", Text("titleDesc"));
        Assert.Equal("20/50", Text("progressLabel"));
        Assert.True(Shown("Image1") && !Shown("Image0"));
    }

    [Fact]
    public void PowerUpsUnlockUpgradeAndSelectAndTheChoicesPersist()
    {
        Start(20000);
        Tap("Store", "HoverBoardTab", "hoverBoard0/Upgrade", "hoverBoard1/Unlock", "hoverBoardPanel/Select");
        Tap("MegaHeadStartTab", "megaHeadStart1/Unlock", "megaHeadStartPanel/Select");
        Assert.False(Shown("hoverBoardPanel"));
        Assert.Equal(20000 - 500 - 3000 - 10000, Coins);
        Assert.Equal(1, SpecialPowerUpManager.instance.activeMegaHeadStart);
        Assert.True(Shown("megaHeadStartPanel/SelectedMark") && !Shown("megaHeadStartPanel/Select"));

        NewProcess();
        Start(Coins);
        Tap("Store", "HoverBoardTab");
        Assert.Equal(1, PowerUps.hoverBoards[0].currentLevel);
        Assert.Equal(SpecialPowerUpSelectionStates.unLocked, PowerUps.hoverBoards[1].status);
        Assert.Equal(1, SpecialPowerUpManager.instance.activeHoverBoard);
        Assert.True(Shown("hoverBoard1/Selected") && !Shown("hoverBoard0/Selected"));
        Assert.Equal("1000", Text("hoverBoard0/Cost"));
        Assert.True(Shop.hoverBoardsUI[0].upgradeGrid.transform.GetChild(0).GetComponent<UISprite>().enabled);
        Assert.False(Shop.hoverBoardsUI[0].upgradeGrid.transform.GetChild(1).GetComponent<UISprite>().enabled);
    }

    [Fact]
    public void UpgradesCostMoreEachLevelUntilFullyUpgraded()
    {
        Start(4000);
        Tap("Store", "MegaHeadStartTab", "megaHeadStart0/Upgrade");
        Assert.Equal("3000", Text("megaHeadStart0/Cost"));
        Tap("megaHeadStart0/Upgrade");
        Assert.Equal(new[] { 2500, 1 }, new[] { Coins, PowerUps.megaHeadStarts[0].currentLevel });
        Assert.True(Shown("BuyMoreCoinsPopup"));

        PlayerPrefs.SetInt("TotalCoins", 3000);
        Tap("megaHeadStart0/Upgrade");
        Assert.Equal(0, Coins);
        Assert.False(Shown("megaHeadStart0/Upgrade"));
        Tap("megaHeadStart0/FullyUpgraded");
        Assert.Equal("Fully upgraded!", Text("FullyUpgradePopUp/m_desc"));
    }

    [Fact]
    public void CountersCountToTheNewBalance()
    {
        Start(1000, 5);
        Tap("Store");
        int shown = int.Parse(Shop.CurrentCoins.text);
        Assert.InRange(shown, 1, 999);
        Engine.Run(1.5f);
        Assert.Equal(new[] { "1000", "5" }, new[] { Shop.CurrentCoins.text, Shop.CurrentPremiumCoins.text });

        Tap("HoverBoardTab", "hoverBoard0/Upgrade");
        Assert.InRange(int.Parse(Shop.CurrentCoins.text), 501, 999);
        Engine.Run(1.5f);
        Assert.Equal("500", Shop.CurrentCoins.text);
    }

    [Fact]
    public void ADestroyedDuplicateLeavesTheSharedUIManager()
    {
        Start(0);
        UIManager ui = UIManager.Instance;
        Assert.NotNull(ui);
        Object.Destroy(Object.Instantiate(ui.gameObject));
        Engine.Step();
        Assert.Same(ui, UIManager.Instance);
    }
}
