using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class LanguageTests : GameTest
{
    static void SetLanguage(LanguageSelectionType language)
    {
        PlayerPrefs.SetInt("Language", (int)language);
    }

    static Transform Part(string name) { return GameObject.Find(name).transform; }

    [Fact]
    public void ArabicChosenInTheSettingsShapesTheTextsAndMirrorsTheMenuEnglishPutsThemBack()
    {
        PlayerPrefs.SetInt("TotalCoins", 250);
        Engine.LoadScene(Scenes.Main);
        Tap("Settings", "Arabic");
        Assert.Equal("العب", Part("PlayLabel").GetComponent<UILabel>().text);
        Assert.Same(Part("Parent_Left"), Part("Store").parent);

        NewProcess();
        Engine.LoadScene(Scenes.Main);
        Engine.Step();
        Assert.Equal("\uFE80\uFE8D\uFEAE\uFEB8\uFEDF\uFE8D \uFEDE\uFEB8\uFED3", PopupTexts.instance.PurchaseFailed());
        Assert.Equal("\uFE94\uFEE4\uFEEC\uFEE4\uFEDF\uFE8D \uFE96\uFEE0\uFEE4\uFE98\uFEDB\uFE8D", PopupTexts.instance.MissionCompleted());
        Assert.Equal("العب", Part("PlayLabel").GetComponent<UILabel>().text);
        Assert.Equal("250", Part("TotalCoins").GetComponent<UILabel>().text);
        Assert.Same(Part("Parent_Left"), Part("Store").parent);
        Assert.Same(Part("Parent_Right"), Part("Settings").parent);
        Assert.Same(Part("Parent_TopLeft"), Part("LeaderBoard").parent);
        Assert.Same(Part("Parent_TopRight"), Part("MenuDrawer").parent);
        Assert.Equal(new Vector3(60, 0, 0), Part("Store").localPosition);
        Assert.Equal(UIBasicSprite.Flip.Horizontally, Part("MenuDrawer").GetComponent<UISprite>().flip);

        Tap("Settings", "English");
        Assert.Equal("Purchase failed", PopupTexts.instance.PurchaseFailed());
        Assert.Equal("PLAY", Part("PlayLabel").GetComponent<UILabel>().text);
        Assert.Same(Part("Parent_Right"), Part("Store").parent);
        Assert.Same(Part("Parent_Left"), Part("Settings").parent);
        Assert.Same(Part("Parent_TopRight"), Part("LeaderBoard").parent);
        Assert.Same(Part("Parent_TopLeft"), Part("MenuDrawer").parent);
        Assert.Equal(new Vector3(-60, 0, 0), Part("Store").localPosition);
        Assert.Equal(new Vector3(60, 0, 0), Part("MenuDrawer").localPosition);
        Assert.Equal(UIBasicSprite.Flip.Nothing, Part("LeaderBoard").GetComponent<UISprite>().flip);
    }

    [Theory]
    [InlineData("ب", "\uFE8F")]
    [InlineData("بيت", "\uFE96\uFEF4\uFE91")]
    [InlineData("بدر", "\uFEAD\uFEAA\uFE91")]
    [InlineData("سلام", "\uFEE1\uFEFC\uFEB3")]
    [InlineData("المستوى 12", "12 \uFEEF\uFEEE\uFE98\uFEB4\uFEE4\uFEDF\uFE8D")]
    [InlineData("لَكِن OK 3.5", "OK 3.5 \uFEE6\uFEDC\uFEDF")]
    public void ArabicLettersTakeTheirJoinedFormsRightToLeft(string text, string shown)
    {
        SetLanguage(LanguageSelectionType.Arabic);
        Engine.LoadScene(Scenes.Main);
        PopupTexts.instance.Level_Arb = text;

        Assert.Equal(shown, PopupTexts.instance.LevelNum());
    }
}
