using System;
using System.IO;
using Stubs.Server;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class LevelUpTests : GameTest
{
    static void LoadMain(int progressionLevel)
    {
        PlayerPrefs.SetInt("ProgressionLevel", progressionLevel);
        Engine.LoadScene(Scenes.Main);
        Engine.Step();
    }

    static void Continue()
    {
        GUIManager.instance.ShowLevelUpPopup(true);
        Program.Tap("ContinueButton");
    }

    [Fact]
    public void LevelTableIsReadAtStart()
    {
        LoadMain(99);
        Assert.All(LevelUpManager.instance.gameLevels, Assert.NotNull);
        Assert.Equal(27, LevelUpManager.instance.GetNumberOfStarsRequiredforCurrenLevel());
        Assert.Equal(5050, LevelUpManager.instance.GetBonusCoinsForCurrentLevel());
    }

    [Fact]
    public void PopupShowsTheNewLevelAndContinueGoesBackToTheGame()
    {
        LoadMain(3);
        GUIManager gui = GUIManager.instance;
        gui.TogglePauseMenu(true);
        gui.ShowLevelUpPopup(true);
        Assert.Equal(new[] { "5", "X5", "250" }, new[] { Text("CurrentLevel"), Text("ScoreMultiplier"), Text("RewardAmount") });

        Program.Tap("ContinueButton");
        Assert.False(gui.LevelUpPopup.activeSelf);
        Assert.False(gui.PauseMenu.activeSelf);
        Assert.True(gui.LevelUpPanel.activeSelf);
        Assert.False(gui.BadgeUnlockPanel.activeSelf);
    }

    [Fact]
    public void MultiplierStopsAtThirty()
    {
        LoadMain(40);
        GUIManager.instance.ShowLevelUpPopup(true);
        Assert.Equal("42", Text("CurrentLevel"));
        Assert.Equal("X30", Text("ScoreMultiplier"));
    }

    [Fact]
    public void BadgesComeBronzeSilverGoldPlatinumEachOnce()
    {
        LoadMain(99);
        DataManager data = DataManager.instance;
        Func<bool>[] badges = { data.GetBronzebadge, data.GetSilverbadge, data.GetGoldbadge, data.GetPlatinumbadge };
        for (int i = 0; i <= badges.Length; i++)
        {
            Continue();
            for (int b = 0; b < badges.Length; b++) Assert.Equal(b <= i, badges[b]());
            Assert.Equal(i < badges.Length, GUIManager.instance.BadgeUnlockPanel.activeSelf);
        }
        Assert.True(GUIManager.instance.LevelUpPanel.activeSelf);
    }

    [Fact]
    public void MissionsComeFromResourcesOffline()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        LoadMain(0);
        Assert.All(MissionManager.instance.missions, Assert.NotNull);
        Mission m = MissionManager.instance.missions[2];
        Assert.Equal(new object[] { 2, "HIGH JUMPER", "M003", "Medium", "2", "Jump 25 times in one run", "Jumps:", "25", 400, "Indian-patch", "Icon_Jump" },
            new object[] { m.missionType, m.name, m.id, m.difficulty, m.numOfStars, m.description, m.concatDescription, m.goal, m.skipCost, m.iconBaseImage, m.iconImage });
    }

    [Fact]
    public void ArabicMissionsComeFromTheCdnWhenOnlineElseFromResources()
    {
        using (GameServer server = GameServer.Start())
        {
            string copy = CopyServerData(server);
            File.WriteAllText(Path.Combine(copy, "GD_Missions_Arabic.txt"), server.ReadData("GD_Missions_Arabic.txt").Replace("<Goal>25<", "<Goal>30<"));
            PlayerPrefs.SetInt("Language", (int)LanguageSelectionType.Arabic);
            Engine.LoadScene("Splash");
            Engine.Run(2f);
            LoadMain(0);
            Assert.Equal("القافز", MissionManager.instance.missions[2].name);
            Assert.Equal("30", MissionManager.instance.missions[2].goal);
        }
        NewProcess();
        Application.internetReachability = NetworkReachability.NotReachable;
        LoadMain(0);
        Assert.Equal("اقفز 25 مرة في جولة واحدة", MissionManager.instance.missions[2].description);
        Assert.Equal("25", MissionManager.instance.missions[2].goal);
    }
}
