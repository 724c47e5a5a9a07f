using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class StoreTests : GameTest
{
    static StoreViewCustomCharacter View { get { return StoreViewCustomCharacter.instance; } }
    static string PriceTag { get { return GUIManager.instance.storeClothPriceTag.text; } }
    static bool Shows(string tile, string mark) { return GameObject.Find(tile).transform.Find(mark).gameObject.activeSelf; }
    static int Slot(int slot) { return StoreData.instance.customizationData[slot - 1].getPrice(); }

    static void OpenStore()
    {
        Engine.LoadScene(Scenes.Main);
        Program.Command("tap ClothsStore_btn");
    }

    /// <summary>The mesh worn of a set and the texture it wears.</summary>
    static string Worn(GameObject[] meshes)
    {
        GameObject mesh = Array.Find(meshes, m => m.activeSelf);
        return mesh.name + ":" + mesh.GetComponent<Renderer>().material.mainTexture.name;
    }

    [Fact]
    public void TappedTilesDressThePreviewMarkTheTileAndSaveTheChoice()
    {
        OpenStore();
        Tap("Jacket_Blue", "HalfPant_Red", "Shoes_Blue_Denim");

        Assert.Equal("Jacket:Jacket_Blue", Worn(View._Shirt_));
        Assert.Equal("Half_Pant:HalfPant_Red", Worn(View._Pant_));
        Assert.Equal("Shoes_Blue_Denim", View._shoe_.GetComponent<Renderer>().material.mainTexture.name);
        Assert.True(Shows("Jacket_Blue", "Glow"));
        Assert.False(Shows("Jacket_Blue", "Tick"));
        Assert.False(Shows("Default_Shirt_Blue", "Glow"));
        Assert.True(Shows("Default_Shirt_Blue", "Tick"));
        Assert.True(Shows("HalfPant_Red", "Glow"));
        Assert.Equal("Jacket_Blue", View.shirtsButton.GetComponent<UISprite>().spriteName);
        Assert.Equal(new[] { 3, 9, 9, 3, 7, 7, 3, 3 }, Array.ConvertAll(new[] { "ShirtNum", "ShirtMatNum", "CurrentAppliedShirt", "PantNum", "PantMatNum", "CurrentAppliedPant", "ShoeMatNum", "CurrentAppliedShoes" }, k => PlayerPrefs.GetInt(k)));
        Assert.Equal("Jacket_Blue HalfPant_Red Shoes_Blue_Denim", PlayerPrefs.GetString("CurrentShirtDes") + " " + PlayerPrefs.GetString("CurrentPantDes") + " " + PlayerPrefs.GetString("CurrentShoestDes"));
    }

    [Fact]
    public void PriceTagSumsTheWornUnboughtItemsAndBuyShowsWhileAnyIsWorn()
    {
        OpenStore();
        Assert.False(Shown("PriceBG") || Shown("Buy_btn"));

        Tap("Jacket_Blue", "HalfPant_Red", "Shoes_Blue_Denim");
        Assert.Equal((Slot(10) + Slot(20) + Slot(24)).ToString(), PriceTag);
        Assert.True(Shown("Buy_btn") && Shown("PriceBG"));
        Assert.Equal(Slot(10).ToString(), View.shirtsButton.transform.Find("Tag/TagLabel").GetComponent<UILabel>().text);

        Tap("Jacket_Orange");
        Assert.Equal((Slot(8) + Slot(20) + Slot(24)).ToString(), PriceTag);

        Tap("Default_Shirt_Blue", "Default_Pant_DarkBlue");
        Assert.Equal(Slot(24).ToString(), PriceTag);
        Assert.True(Shown("Buy_btn"));

        Tap("Default_Shoes");
        Assert.Equal("0", PriceTag);
        Assert.False(Shown("PriceBG") || Shown("Buy_btn") || View.shirtsButton.transform.Find("Tag").gameObject.activeSelf);
    }

    [Fact]
    public void LeavingTheStoreBringsBackTheOutfitItOpenedWith()
    {
        PlayerPrefs.SetInt("ShirtBought_9", 1);
        OpenStore();
        Tap("Jacket_Blue");
        NewProcess();
        OpenStore();
        Assert.Equal("Jacket:Jacket_Blue", Worn(View._Shirt_));

        Tap("Default_Shirt_Yellow", "HalfPant_Red", "Shoes_Blue_Gray");
        Program.Command("tap Back_btn");

        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("ClothsStore"));
        Assert.Equal("Jacket:Jacket_Blue", Worn(View._Shirt_));
        Assert.Equal("Default_Pant:Default_Pant_DarkBlue", Worn(View._Pant_));
        Assert.Equal("Default_Shoes", View._shoe_.GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal(new[] { 3, 9, 9, 0, 0, 0, 0, 0 }, Array.ConvertAll(new[] { "ShirtNum", "ShirtMatNum", "CurrentAppliedShirt", "PantNum", "PantMatNum", "CurrentAppliedPant", "ShoeMatNum", "CurrentAppliedShoes" }, k => PlayerPrefs.GetInt(k)));

        Program.Command("tap ClothsStore_btn");
        Assert.False(Shown("PriceBG") || Shown("Buy_btn"));
    }

    [Fact]
    public void BuyingSpendsTheTotalAndTheRunWearsWhatWasBoughtWithUnboughtItemsBackToTheDefault()
    {
        PlayerPrefs.SetInt("TotalCoins", 1000);
        OpenStore();
        Tap("Jacket_Blue", "HalfPant_Red", "Buy_btn");
        Assert.True(Shown("BuyMoreCoinsPopup"));
        Assert.Equal(1000, DataManager.instance.GetTotalCoins());
        Assert.False(Shows("Jacket_Blue", "Tick"));

        Tap("BuyMoreCoinsPopup/Close", "Default_Pant_DarkBlue", "Buy_btn");
        Assert.Equal(1000 - Slot(10), DataManager.instance.GetTotalCoins());
        Assert.Equal(1, PlayerPrefs.GetInt("ShirtBought_9"));
        Assert.False(Shown("Buy_btn") || Shown("PriceBG"));

        Tap("Shoes_Blue_Denim", "Back_btn", "Play");
        GameCostume costume = PlayerController.instance.GetComponent<GameCostume>();
        Assert.Equal("Jacket:Jacket_Blue", Worn(costume.Shirt_Type));
        Assert.Equal("Default_Pant:Default_Pant_DarkBlue", Worn(costume.Pant_Type));
        Assert.Equal("Default_Shoes", costume.Shoe_Type[0].GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal(new[] { 9, 0, 0 }, new[] { PlayerPrefs.GetInt("CurrentAppliedShirt"), PlayerPrefs.GetInt("CurrentAppliedPant"), PlayerPrefs.GetInt("CurrentAppliedShoes") });
    }

    [Fact]
    public void OwnedItemsCostNothing()
    {
        PlayerPrefs.SetInt("ShirtBought_9", 1);
        OpenStore();
        Assert.True(Shows("Jacket_Blue", "Tick"));

        Tap("Jacket_Blue");
        Assert.Equal("0", PriceTag);
        Assert.False(Shown("Buy_btn") || View.shirtsButton.transform.Find("Tag").gameObject.activeSelf);
    }

    [Fact]
    public void PantTilesShowThePricesOfSlotsFourteenOn()
    {
        OpenStore();
        for (int id = 0; id < 9; id++)
        {
            PantSelect pant = View.PantsGridParent.transform.GetChild(id).GetComponent<PantSelect>();
            Assert.Equal(id == 0 ? "0" : Slot(13 + id).ToString(), pant.transform.Find("PriceLabel/Label").GetComponent<UILabel>().text);
        }
    }

    [Fact]
    public void TheSavedShoeDescriptionIsTheTappedShoes()
    {
        OpenStore();
        Tap("Shoes_Blue_Gray", "Shoes_Blue_Denim");

        Assert.Equal("Shoes_Blue_Denim", PlayerPrefs.GetString("CurrentShoestDes"));
        Assert.Equal(Slot(24).ToString(), PriceTag);
    }
}
