using System.Globalization;
using System.IO;
using AgeGate;
using Stubs.Device;
using Stubs.Server;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using ZalreLia.AdMediation;
using ZalreLia.Utilities;

public class FirstScenesTests : GameTest
{
    readonly CultureInfo culture = CultureInfo.CurrentCulture;

    public override void Dispose()
    {
        CultureInfo.CurrentCulture = culture;
        RGCountryUtil.Instance.Initialize();
        base.Dispose();
    }

    static void Licence()
    {
        Engine.LoadScene(Scenes.First);
        Tap("DownButton", "SelectAge");
    }

    [Fact]
    public void AgeGateStoresTheHeldYearsAgeAndAsksAnIndianAdultsOptionalPermissions()
    {
        CultureInfo.CurrentCulture = new CultureInfo("hi-IN");
        CultureInfo.CurrentCulture.ClearCachedData();
        RGCountryUtil.Instance.Initialize();
        Engine.LoadScene(Scenes.First);
        GameObject down = GameObject.Find("DownButton");
        PointerEventData press = new PointerEventData(null);
        ExecuteEvents.Execute(down, press, ExecuteEvents.pointerEnterHandler);
        ExecuteEvents.Execute(down, press, ExecuteEvents.pointerDownHandler);
        Engine.Run(2f);
        ExecuteEvents.Execute(down, press, ExecuteEvents.pointerUpHandler);
        Tap("SelectAge");

        float age = PlayerPrefs.GetFloat("Age_Gate_User_Age");
        Assert.Equal(23, age);
        Assert.Equal(age, AdMediationManager.GetCurrentAgeFromPref());
        Assert.True(Shown("RGUnityMainThreadHelper"));
        Assert.True(PermissionPatch.isPermissionGranted(null, "android.permission.RECORD_AUDIO"));
        Assert.False(Shown("AgeGate"));
        Assert.True(Shown("LicenseAgreement"));
    }

    [Theory]
    [InlineData("DownButton", 13, false)]
    [InlineData("UpButton", 12, true)]
    public void UnderTheLegalAgeTheMinorPathRuns(string button, int age, bool minor)
    {
        Engine.LoadScene(Scenes.First);
        Tap(button);
        Tap("SelectAge");

        Assert.Equal(age, AgeGateManager.Age);
        Assert.Equal(minor, AgeGateManager.IsMinor);
        Assert.Equal(minor, Shown("MinorNotice"));
    }

    [Fact]
    public void AnEmptyLegalAgeFromTheServerLeavesTheAgeGateAtItsDefault()
    {
        using (GameServer server = GameServer.Start())
        {
            string copy = CopyServerData(server);
            File.WriteAllText(Path.Combine(copy, "game_variables.json"), File.ReadAllText(Path.Combine(copy, "game_variables.json")).Replace("\"13\"", "\"\""));
            Engine.LoadScene("Splash");
            Assert.True(Engine.RunUntil(() => ZalreLia.PluginsManager.GetVariableValue("Legal_Age") == string.Empty, 2f));

            Engine.LoadScene(Scenes.First);
            Tap("DownButton", "SelectAge");
            Assert.False(Logged("FormatException"));
            Assert.Equal(13, AgeGateManager.Age);
            Assert.False(AgeGateManager.IsMinor);
        }
    }

    [Fact]
    public void LicenceTextsOpenAndCloseAndAcceptGoesOnToSplash()
    {
        Licence();
        foreach (string text in new[] { "PrivacyPolicy", "TermsConditions", "EULA", "Disclaimer" })
        {
            Tap(text);
            Assert.True(Shown(text + "Text"));
            Assert.True(Logged("Firebase event: Agreement {AgreementTap=" + text + "}"));
            Tap(text + "Close");
            Assert.False(Shown(text + "Text"));
        }
        Tap("EULA");
        Program.Command("key Escape");
        Assert.False(Shown("EULAText"));
        Assert.False(Logged("Toast:"));
        Program.Command("key Escape");
        Assert.True(Logged("Toast: Device Back Key will not work on this screen"));
        Assert.Equal("no key named Back", Program.Command("key Back"));
        Assert.Equal("no key named ", Program.Command("key"));
        Assert.Equal("wait SECONDS: a number of seconds", Program.Command("wait soon"));

        Tap("CheckBox");
        Tap("Accept");
        Assert.True(Logged("Firebase event: UserConsent_Accept"));
        Assert.True(Logged("Firebase event: User_Age {Age=13, is_minor=False}"));
        Assert.Equal(13, AdMediationManager.GetCurrentAgeFromPref());
        Assert.Equal(1, PlayerPrefs.GetInt("EULA_ACCEPTED"));
        Assert.Equal("Splash", Engine.ActiveScene);
    }

    [Fact]
    public void AcceptWorksOnlyOnceTheAgeIsGivenAndWhileTheBoxIsTicked()
    {
        Engine.LoadScene(Scenes.First);
        Button accept = GameObject.Find("Accept").GetComponent<Button>();
        Tap("CheckBox");
        Assert.False(accept.interactable);
        Tap("DownButton", "SelectAge", "Accept", "CheckBox");
        Assert.True(accept.interactable);
        Tap("CheckBox");
        Assert.False(accept.interactable);
        Tap("Accept");

        Assert.Equal(Scenes.First, Engine.ActiveScene);
        Assert.False(PlayerPrefs.HasKey("EULA_ACCEPTED"));
    }

    [Fact]
    public void StoragePopupAsksForTheMissingPermission()
    {
        Engine.LoadScene("Splash");
        Engine.Step();
        Assert.True(Shown("PermissionWindow"));
        Assert.Equal("Ok", GameObject.Find("YesLabel").GetComponent<UILabel>().text);
        Tap("Settings");
        Assert.True(Logged("Android settings: app info"));
        Tap("No");
        Assert.True(Logged("Application.Quit"));
        Tap("Yes");
        Assert.False(Shown("MarshmallowPopUp"));
        Assert.True(PermissionPatch.isPermissionGranted(null, AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE));

        NewProcess();
        Engine.LoadScene("Splash");
        Engine.Step();
        Assert.False(Shown("MarshmallowPopUp"));
    }

    [Fact]
    public void BackFromTheSettingsWithThePermissionThePopupCloses()
    {
        Engine.LoadScene("Splash");
        Engine.Step();
        Tap("Settings");
        PermissionPatch.Grant(AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE);
        Engine.Pause(true);
        Assert.True(Shown("PermissionWindow"));
        Engine.Pause(false);
        Assert.False(Shown("MarshmallowPopUp"));
    }

    [Fact]
    public void StoryboardTapAfterTwoSecondsOpensTheMainSceneAndLaterStartsGoPastWithTheAdNetworksAndTheSavedFiles()
    {
        using (GameServer.Start())
        {
            Engine.LoadScene("Splash");
            UISprite next = GameObject.Find("NextButton").GetComponent<UISprite>();
            Program.Command("tap");
            Assert.Equal(0, next.alpha);
            Engine.Run(2f);
            Assert.Equal(1, next.alpha);
            Program.Command("tap");
            Engine.Run(0.2f);
            Assert.Equal(Scenes.Main, Engine.ActiveScene);
            Assert.Equal(1, PlayerPrefs.GetInt("StoryBoardShown"));

            NewProcess();
            PlayerPrefs.SetFloat("Age_Gate_User_Age", 30);
            PlayerPrefs.SetInt("EULA_ACCEPTED", 1);
            Engine.LoadScene(Scenes.First);
            Assert.True(Engine.RunUntil(() => Engine.ActiveScene == Scenes.Main, 2f));
            Assert.True(Logged("RGAdMediationManager->>UsingCurrentAge: 30"));
            Assert.True(Shown("RGIronSourceManager"));
            Assert.True(Shown("RepublicDayBanner"));
        }
    }
}
