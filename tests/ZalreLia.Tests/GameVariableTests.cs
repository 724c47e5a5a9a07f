using System.Collections.Generic;
using System.IO;
using Stubs.Server;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ZalreLia;
using ZalreLia.GameBalancing;

public class GameVariableTests : GameTest
{
    readonly GameServer server = GameServer.Start();
    readonly List<string> downloaded = new List<string>();
    bool requiredDone;

    public GameVariableTests()
    {
        CopyServerData(server);
    }

    void Change(string file, string from, string to)
    {
        string path = Path.Combine(server.DataFolder, file);
        File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
    }

    static string Default(string file)
    {
        return File.ReadAllText(Path.Combine(Resources.Root, "WelvinorGamesData/game_variable_api_files", file));
    }

    void Start()
    {
        downloaded.Clear();
        requiredDone = false;
        GameBalancingPlugin.OnFileDownloadComplete += downloaded.Add;
        GameBalancingPlugin.OnAllRequiredFilesDownloadComplete += () => requiredDone = true;
        Engine.LoadScene("Splash");
        Engine.Run(2f);
    }

    void Restart()
    {
        NewProcess();
        Start();
    }

    [Fact]
    public void StartDownloadsVariablesAndFiles()
    {
        Change("game_variables.json", "\"13\"", "\"16\"");
        Change("WelcomeBackConfig.txt", "500", "900");
        Start();

        Assert.True(requiredDone);
        Assert.Equal(new[] { "AdLadderConfig.txt", "WelcomeBackConfig.txt", "GD_Missions.txt", "GD_Missions_Arabic.txt", "rg_ad_mediation_config.txt", "FestivalsConfigData.txt", "CharacterInfoData.txt", "SpecialPowerUpData.txt" }, downloaded);
        Assert.Equal("16", PluginsManager.GetVariableValue("Legal_Age"));
        Assert.Equal(10, PluginsManager.GetVariableValue<int>("TIME_OUT_FOR_IAP_VERIFICATION_IN_SEC"));
        foreach (string name in downloaded)
        {
            Assert.Equal(server.ReadData(name), PluginsManager.GetFileData(name));
            Assert.True(File.Exists(PluginsManager.GetZalreLiaDataFolderPath() + "/CDN_Files/" + name));
        }
    }

    [Fact]
    public void OfflineAnswersTheLastDownloadElseTheDefaults()
    {
        Change("game_variables.json", "\"13\"", "\"16\"");
        Change("AdLadderConfig.txt", "300", "700");
        server.Stop();
        Start();
        Assert.Equal("13", PluginsManager.GetVariableValue("Legal_Age"));
        Assert.Equal(Default("AdLadderConfig.txt"), PluginsManager.GetFileData("AdLadderConfig.txt"));

        using (GameServer again = GameServer.Start())
        {
            again.DataFolder = server.DataFolder;
            Restart();
            Assert.True(requiredDone);
        }
        Restart();
        Assert.Empty(downloaded);
        Assert.Equal("16", PluginsManager.GetVariableValue("Legal_Age"));
        Assert.Contains("700", PluginsManager.GetFileData("AdLadderConfig.txt"));
    }

    [Fact]
    public void ARequiredFileChangedOnTheServerIsSeen()
    {
        Start();
        List<bool> answers = new List<bool>();
        GameBalancingPlugin.IsAnyRequiredFileChangeOnServer(answers.Add);
        Engine.Run(1f);
        Change("AdLadderConfig.txt", "300", "700");
        GameBalancingPlugin.IsAnyRequiredFileChangeOnServer(answers.Add);
        Engine.Run(1f);

        Assert.Equal(new[] { false, true }, answers);
    }

    [Fact]
    public void OnlyAFileWhoseMd5ChangedIsDownloadedAgain()
    {
        Start();
        Change("WelcomeBackConfig.txt", "500", "900");
        Restart();

        Assert.Equal(new[] { "WelcomeBackConfig.txt" }, downloaded);
        Assert.Contains("900", PluginsManager.GetFileData("WelcomeBackConfig.txt"));
    }

    [Fact]
    public void AnAnswerThatDoesNotDecryptLeavesTheDefaults()
    {
        Change("game_variables.json", "\"13\"", "\"16\"");
        server.State<ServerCrypto.Keys>().Key = "ANOTHER_KEY_THE_CLIENT_LACKS_32B";
        Start();

        Assert.Equal("13", PluginsManager.GetVariableValue("Legal_Age"));
        Assert.Equal(new[] { "AdLadderConfig.txt" }, downloaded);
        Assert.Equal(Default("WelcomeBackConfig.txt"), PluginsManager.GetFileData("WelcomeBackConfig.txt"));
    }

    [Fact]
    public void AMissingRequiredFileKeepsItsDefaultAndHoldsTheOthers()
    {
        File.Delete(Path.Combine(server.DataFolder, "AdLadderConfig.txt"));
        Start();

        Assert.False(requiredDone);
        Assert.Empty(downloaded);
        Assert.Equal(Default("AdLadderConfig.txt"), PluginsManager.GetFileData("AdLadderConfig.txt"));
    }

    public override void Dispose()
    {
        server.Dispose();
        base.Dispose();
    }
}
