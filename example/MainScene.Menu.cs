using UnityEngine;

// The main menu's buttons (the main menu panel of the GUI manager) and the GUI manager's popups (closed at the start):
// quit, revive, the end screen (score, high score, coins and the way back to the menu), the error popups, settings
// with the credits, free coins, the ad ladder (AdLadder), buy more coins or tokens, fully upgraded, the purchase
// blocker, the character token notification; the shop with its four tabs: a tap on a row picks it, the tab's select
// button selects, unlocks or buys it, a row's Unlock and Upgrade buttons spend coins on it. Also the runner's model and
// narrative of each character.
public static partial class Scenes
{
    static void Menu()
    {
        GUIManager gui = Object.FindObjectOfType<GUIManager>();
        GameManager game = Object.FindObjectOfType<GameManager>();
        new GameObject("SpecialPowerUpManager").AddComponent<SpecialPowerUpManager>();
        new GameObject("InfiniteObjectManager").AddComponent<InfiniteObjectManager>();
        new GameObject("UIManager").AddComponent<UIManager>();
        GameObject models = new GameObject("Characters");
        game.characters = new PlayerDummy[5];
        NarrativeProfile[] profiles = new NarrativeProfile[5];
        for (int i = 0; i < 5; i++)
        {
            game.characters[i] = Child(models, ((CharacterType)i).ToString()).AddComponent<PlayerDummy>();
            game.characters[i].characterType = (CharacterType)i;
            profiles[i] = new NarrativeProfile { name = "Narrative" + i, player = game.characters[i], transformPairs = new TransformPair[0], vfx = new GameObject[0] };
        }
        new GameObject("NarrativeManager").AddComponent<NarrativeManager>().profiles = profiles;

        GameObject quit = Popup<QuitGamePopUp>(gui, "QuitGamePopUp").gameObject;
        gui.RevivePopup = Popup<RevivePopUp>(gui, "RevivePopUp").gameObject;
        gui.EndGamePanel = Popup<Transform>(gui, "EndGamePanel").gameObject;
        gui.endGameScore = Label(gui.EndGamePanel, "EndScore");
        gui.endGameHighScore = Label(gui.EndGamePanel, "EndHighScore");
        gui.endGameTotalCoins = Label(gui.EndGamePanel, "EndTotalCoins");
        Button(gui.EndGamePanel, "MainMenu_btn", game.backToMainMenu);
        Popup<ErrorPopUp>(gui, "ErrorPopUp");
        Popup<ErrorPopUpShare>(gui, "ErrorPopUpShare");
        Popup<ErrorBadgeSharePopUp>(gui, "ErrorBadgeSharePopUp");
        CharacterTokenNotification token = Popup<CharacterTokenNotification>(gui, "CharacterTokenNotification");
        token.characterImages = new GameObject[5];
        for (int i = 0; i < 5; i++)
            token.characterImages[i] = Child(token.gameObject, "Image" + i);
        Receiver(token.gameObject, "Close", ClickType.DisablePopup);
        gui.FullyupgradePopup = Popup<FullyUpgradePopUp>(gui, "FullyUpgradePopUp").gameObject;
        Receiver(gui.FullyupgradePopup, "Ok", ClickType.DisablePopup);
        gui.BuyMoreCoinsPopup = Popup<Transform>(gui, "BuyMoreCoinsPopup").gameObject;
        Receiver(gui.BuyMoreCoinsPopup, "Close", ClickType.DisablePopup);
        gui.BuyMoreCurrencyPopup = Popup<Transform>(gui, "BuyMoreCurrencyPopup").gameObject;
        Receiver(gui.BuyMoreCurrencyPopup, "Close", ClickType.DisablePopup);
        gui.BlockerPopup = Popup<Transform>(gui, "BlockerPopup").gameObject;
        CreditsPanel credits = Popup<CreditsPanel>(gui, "CreditsPanel");
        credits.gameObject.AddComponent<GUIClickEventReceiver>();
        credits._ScrollView = Child(credits.gameObject, "CreditsScrollView").AddComponent<UIScrollView>();
        gui.settingsPanel = Popup<Transform>(gui, "SettingsPanel").gameObject;
        Button(gui.settingsPanel, "About", () => { gui.settingsPanel.SetActive(false); credits.gameObject.SetActive(true); });
        Receiver(gui.settingsPanel, "Close", ClickType.DisablePopup);
        GameObject free = Popup<FreeCoins>(gui, "FreeCoinsPanel").gameObject;
        gui.facebookLikeUsButton = Child(free, "FacebookLikeUs");
        gui.facebookLikeUsButton.AddComponent<UISprite>().spriteName = "button_facebook";
        Child(gui.facebookLikeUsButton, "LikeReward");
        Receiver(free, "Close", ClickType.DisablePopup);

        GameObject menu = GameObject.Find("MainMenu");
        menu.AddComponent<HideBuyNaansScreen>().hideBuyNaansScreen = gui.BuyMoreCoinsPopup;
        ArabicMenu buttons = menu.GetComponent<ArabicMenu>();
        EventDelegate.Set(buttons.Store_GO.AddComponent<UIButton>().onClick, () => gui.specialPowerUpPanel.SetActive(true));
        buttons.Settings_GO.AddComponent<GUIClickEventReceiver>().clickType = ClickType.Settings;
        Button(menu, "FreeCoins", () => free.SetActive(true));
        Button(menu, "AdLadder", () => gui.activateObject(gui.AdLadderPanel, true));
        gui.MainMenuPanel = menu;
        Button(menu, "Quit", () => quit.SetActive(true));
        Shop(gui);
    }

    static void Shop(GUIManager gui)
    {
        SpecialPowerUpPanel shop = Popup<SpecialPowerUpPanel>(gui, "SpecialPowerUpPanel");
        GameObject go = gui.specialPowerUpPanel = shop.gameObject;
        shop.CurrentCoins = Label(go, "CurrentCoins");
        shop.CurrentPremiumCoins = Label(go, "CurrentPremiumCoins");
        shop.CurrentCoins.text = shop.CurrentPremiumCoins.text = "0";
        Receiver(go, "ShopBack", ClickType.DisablePopup);
        shop.characterButton = Button(go, "CharactersTab", shop.EnableCharactersPanel).GetComponent<UIButton>();
        shop.characterButton.gameObject.AddComponent<UISprite>();
        Button(go, "HoverBoardTab", shop.EnableHoverboardPanel);
        Button(go, "HeadStartTab", shop.EnableHeadStartPanel);
        Button(go, "MegaHeadStartTab", shop.EnableMegaHeadStartPanel);
        shop.selectButtonTexts = new UILabel[4];
        shop.coinsOnButton = new GameObject[4];
        shop.tokensOnButton = new GameObject[4];
        shop.lockedButton = new GameObject[4];
        GameObject[] panels = new GameObject[4];
        for (int t = 0; t < 4; t++)
        {
            SelectableType type = (SelectableType)t;
            panels[t] = Child(go, type + "Panel");
            GameObject select = Button(panels[t], "Select", type == SelectableType.characters ? (EventDelegate.Callback)shop.SelectCharacter : shop.SelectCurrentSP);
            shop.selectButtonTexts[t] = Label(select, "Text");
            shop.coinsOnButton[t] = Child(select, "Coins");
            shop.tokensOnButton[t] = Child(select, "Tokens");
            shop.tokensOnButton[t].SetActive(false);
            shop.lockedButton[t] = Child(panels[t], "SelectedMark");
        }
        shop.hoverboardPanel = panels[0];
        shop.headStartPanel = panels[1];
        shop.megaHeadStartPanel = panels[2];
        shop.charactersPanel = panels[3];
        shop.dragHoverBoard = Child(go, "DragHoverBoard");
        shop.dragHeadStart = Child(go, "DragHeadStart");
        shop.dragMegaHeadStart = Child(go, "DragMegaHeadStart");
        shop.dragCharacters = Child(go, "DragCharacters");
        shop.hoverBoardsUI = Rows(shop, panels[0], SelectableType.hoverBoard, 2, i => shop.selectedHoverBoard = i);
        shop.headStartsUI = Rows(shop, panels[1], SelectableType.headStart, 1, i => shop.selectedHeadStart = i);
        shop.megaHeadStartsUI = Rows(shop, panels[2], SelectableType.megaHeadStart, 2, i => shop.selectedMegaHeadStart = i);
        for (int i = 0; i < 5; i++)
        {
            int n = i;
            GameObject row = Button(panels[3], "Character" + i, () => { shop.selectedCharacter = n; shop.UpdateInfo(SelectableType.characters); shop.UpdateBG(); });
            CharactersUI ui = row.AddComponent<CharactersUI>();
            ui.characterProfileHolder = Child(Child(row, "Profile"), "ProfileHolder");
            GameObject linked = Child(row, "LinkedPowerUp");
            ui.powerupImage = Button(linked, "PowerUpImage", shop.OnTapPowerup).AddComponent<UISprite>();
            ui.notification = Child(linked, "Notification");
            ui.notification.AddComponent<ToolTipAnimation>();
            shop.charactersUI.Add(ui);
        }
    }

    /// <summary>A shop tab's rows: a tap on a row shows its info, Unlock and Upgrade spend coins on it, FullyUpgraded says so.</summary>
    static SpecialPowerUpsUI[] Rows(SpecialPowerUpPanel shop, GameObject panel, SelectableType type, int count, System.Action<int> pick)
    {
        SpecialPowerUpsUI[] rows = new SpecialPowerUpsUI[count];
        for (int i = 0; i < count; i++)
        {
            int n = i;
            GameObject row = Button(panel, type.ToString() + i, () => { pick(n); shop.UpdateInfo(type); });
            SpecialPowerUpsUI ui = rows[i] = new SpecialPowerUpsUI();
            ui.displayName = Label(row, "Name");
            ui.description = Label(row, "Description");
            ui.cost = Label(row, "Cost");
            ui.unlockCost = Label(row, "UnlockCost");
            ui.selected = Child(row, "Selected").AddComponent<UISprite>();
            ui.locked = Child(row, "Locked").AddComponent<UISprite>();
            ui.upgradeGrid = Child(row, "Levels").AddComponent<UIGrid>();
            for (int l = 0; l < 5; l++)
                Child(ui.upgradeGrid.gameObject, "Level" + l).AddComponent<UISprite>();
            ui.unlockButton = Button(row, "Unlock", () => { pick(n); shop.UpgradeCurrentItem(); });
            ui.upgradeButton = Button(row, "Upgrade", () => { pick(n); shop.UpgradeCurrentItem(); });
            ui.fullyUpgraded = Button(row, "FullyUpgraded", () => GUIManager.instance.ShowFullyUpgradePopup(true));
            ui.info = Child(row, "Info");
            ui.info.SetActive(false);
            ui.lockedGrid = Child(row, "LockedGrid");
        }
        return rows;
    }

    /// <summary>A popup under the GUI manager, closed until shown; its buttons left unassigned are placeholders named after their fields.</summary>
    static T Popup<T>(GUIManager gui, string name) where T : Component
    {
        GameObject popup = Child(gui.gameObject, name);
        popup.SetActive(false);
        T component = popup.GetComponent<T>();
        return component != null ? component : popup.AddComponent<T>();
    }

    static GUIClickEventReceiver Receiver(GameObject parent, string name, ClickType type)
    {
        GUIClickEventReceiver receiver = Child(parent, name).AddComponent<GUIClickEventReceiver>();
        receiver.clickType = type;
        return receiver;
    }

    static UILabel Label(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<UILabel>();
    }
}
