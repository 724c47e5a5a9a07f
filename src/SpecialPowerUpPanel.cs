/*
 * Runs a shop-style panel with four tabs: characters, hoverboards, head starts and mega head
 * starts. In it the player browses an item, unlocks it with coins, tokens or an in-app purchase,
 * upgrades power-ups level by level, and picks the one to use. Tab buttons call EnablePanel, which
 * records activePanel, shows one panel and refreshes its cards. Most later refreshes, such as
 * UpdateSelectbutton and UpdateCurrentLevelBars, read activePanel and the selected* indexes
 * instead of taking arguments, so those fields must be set before a refresh runs. Item state lives
 * in SpecialPowerUpManager, CharacterManager and DataManager; this class changes it and then
 * redraws the matching NGUI widgets.
 */
using System.Collections;
using UnityEngine;

public class SpecialPowerUpPanel : MonoBehaviour
{
    public enum SelectionStates
    {
        Select,
        Selected,
        Unlocked
    }
    /// <summary>
    /// Static handle to the panel, assigned in Awake; a later Awake on a second copy would
    /// overwrite it.
    /// </summary>
    public static SpecialPowerUpPanel instance;
    /// <summary>
    /// Tab currently shown. It also indexes the per-tab arrays selectButtonTexts, coinsOnButton,
    /// lockedButton and tokensOnButton, so their element order must follow the numeric values of
    /// SelectableType.
    /// </summary>
    public SelectableType activePanel;

    [HideInInspector]
    public SpecialPowerUpsUI[] hoverBoardsUI, headStartsUI, megaHeadStartsUI;

    /// <summary>
    /// One entry per character, where entry i shows the CharacterType whose numeric value is i.
    /// </summary>
    public System.Collections.Generic.List<CharactersUI> charactersUI;
    [HideInInspector]
    public GameObject dragHoverBoard, dragHeadStart, dragMegaHeadStart, hoverboardPanel, headStartPanel, megaHeadStartPanel;

    public GameObject dragCharacters, charactersPanel;
    public UIButton characterButton;

    /// <summary>
    /// Indexes of the item being browsed on each tab. This class only reads them, and they can
    /// differ from the item in use: activeHoverBoard and the others, or
    /// CharacterManager.CurrentSelChar for characters.
    /// </summary>
    public int selectedHoverBoard, selectedHeadStart, selectedMegaHeadStart,selectedCharacter;

    /// <summary>
    /// Labels must hold plain integer text, because the count-up coroutines parse them as their
    /// starting value.
    /// </summary>
    public UILabel CurrentCoins, CurrentPremiumCoins;
    public UILabel[] selectButtonTexts;
    public GameObject[] lockedButton, coinsOnButton, tokensOnButton;
    /// <summary>
    /// Sprite names for the character tab button when it is and is not the shown tab.
    /// </summary>
    const string SELECTED = "ButtonoOff", 
        UNSELECTED = "Button_normal";

    /// <summary>
    /// Background sprite names that UpdateBG puts on the browsed and the other character cells.
    /// </summary>
    const string SELECTED_BG = "day-selected",
UNSELECTED_BG = "day-deselected";

    const string DISPLAY_UNLOCK = "";
    /// <summary>
    /// Localized button captions, filled once in Awake and not changed afterwards.
    /// </summary>
    string DISPLAY_SELECT, DISPLAY_SELECTED;

    public Color textDefault;
    public GameObject dummyTick, buttonBGElements;

    // Use this for initialization
    private void Awake()
    {
        // Unity runs Awake before OnEnable, so the singleton, captions and default tab all exist
        // by the time OnEnable calls EnablePanel.
        instance = this;
        DISPLAY_SELECT = Globals.GetText("Select");
        DISPLAY_SELECTED = Globals.GetText("Selected");
        ResizeUIButtons();

    // Characters is the first tab shown; OnEnable reopens whichever tab was last active.
    activePanel = SelectableType.characters;
    }

    private void Start()
    {
        // Start runs after the first OnEnable. It fills every character profile, the character
        // card details and the level bars of all three power-up kinds, including tabs that are not
        // shown yet.
        UpdateAllPanelDetails();

    }

    private void OnEnable()
    {
        // The subscription lasts only while the panel is enabled, and OnDisable removes it. This
        // keeps a hidden panel from reacting to purchases and stops handlers from stacking up each
        // time the panel is shown again.
        IAPManager.OnPurcahseComplete += OnPurchase;

        EnablePanel(activePanel);
        // Restarting both count-up animations lets the labels catch up with totals that changed
        // while the panel was hidden.
        CoinUpdate();
        TokenUpdate();
    }

    private void OnDisable()
    {
        IAPManager.OnPurcahseComplete -= OnPurchase;
    }

    private void ResizeUIButtons()
    {
    }

    public void EnablePanel(SelectableType panel)
    {
        // activePanel is stored first because UpdateSelectbutton, reached through
        // UpdatePanelDetails and UpdatePanelInfo, reads the field instead of the argument.
        activePanel = panel;
        // Every panel and its drag area is hidden before the chosen pair is shown, so exactly one
        // tab is visible at a time.
        charactersPanel.SetActive(false);
        dragCharacters.SetActive(false);
        hoverboardPanel.SetActive(false); dragHoverBoard.SetActive(false);
        headStartPanel.SetActive(false); dragHeadStart.SetActive(false);
        megaHeadStartPanel.SetActive(false); dragMegaHeadStart.SetActive(false);
        // The character tab button goes back to its unselected sprite here and is set to the
        // selected sprite only in the characters case below.
        characterButton.normalSprite = UNSELECTED;

        switch (panel)
        {
            case SelectableType.hoverBoard: hoverboardPanel.SetActive(true); dragHoverBoard.SetActive(true); break;
            case SelectableType.headStart: headStartPanel.SetActive(true); dragHeadStart.SetActive(true); break;
            case SelectableType.megaHeadStart: megaHeadStartPanel.SetActive(true); dragMegaHeadStart.SetActive(true); break;
            case SelectableType.characters:
                charactersPanel.SetActive(true);
                dragCharacters.SetActive(true);
                characterButton.normalSprite = SELECTED;
                break;
        }

        // For the characters tab this call finds no power-up array and changes nothing; character
        // cards are refreshed by UpdateCharacterPanelInfo instead.
        UpdatePanelDetails(panel);
    }
    public void EnableHoverboardPanel()
    {
        // The click sound plays only when sound effects are on in the saved settings. The three
        // similar handlers below follow the same pattern, each switching to its own tab.
        if (DataManager.instance.getSFXState())
        {
            AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress);
        }
        EnablePanel(SelectableType.hoverBoard);
    }

    public void EnableHeadStartPanel()
    {
        if (DataManager.instance.getSFXState())
        {
            AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress);
        }
        EnablePanel(SelectableType.headStart);
    }

    public void EnableMegaHeadStartPanel()
    {
        if (DataManager.instance.getSFXState())
        {
            AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress);
        }
        EnablePanel(SelectableType.megaHeadStart);
    }

    public void EnableCharactersPanel()
    {
        if (DataManager.instance.getSFXState())
        {
            AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress);
        }
        EnablePanel(SelectableType.characters);
    }

    private void UpdateAllPanelDetails()
    {
        // Profiles come first so that coming-soon overlays are in place before the details of the
        // browsed card are drawn.
        UpdateAllCharacterProfiles();

        UpdateCharacterPanelInfo();

        UpdateAllLevelBars();
    }

    private void UpdateSelectbutton()
    {
        // Picks the button label, coin icon, token icon and the object shown when the item is
        // already in use, all for the current tab, by casting activePanel to an array index.
        UILabel selectButtonText = selectButtonTexts[(int)activePanel];
        GameObject coinsOnButtons = coinsOnButton[(int)activePanel];
        GameObject lockedButtons = lockedButton[(int)activePanel];
        GameObject tokenOnbuttons = tokensOnButton[(int)activePanel];

        switch (activePanel)
        {
            case SelectableType.hoverBoard:
                // Three cases follow for each power-up kind. An unlocked item already in use hides
                // the button and shows the in-use object. An unlocked item not in use shows
                // "Select". A locked item shows its unlock cost with the coin icon.
                if (SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards[selectedHoverBoard].status != SpecialPowerUpSelectionStates.locked)
                {
                    if (SpecialPowerUpManager.instance.activeHoverBoard == selectedHoverBoard)
                    {
                        selectButtonText.transform.parent.gameObject.SetActive(false);
                        coinsOnButtons.SetActive(false);
                        lockedButtons.SetActive(true);
                    }
                    else
                    {
                        selectButtonText.text = DISPLAY_SELECT;
                        selectButtonText.transform.parent.gameObject.SetActive(true);
                        coinsOnButtons.SetActive(false);
                        lockedButtons.SetActive(false);
                    }
                }
                else
                {
                    // The caption is DISPLAY_UNLOCK followed by the unlock cost, e.g. a cost of
                    // 500 ends in "500".
                    selectButtonText.text = string.Empty + DISPLAY_UNLOCK + SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards[selectedHoverBoard].unlockCost.ToString();
                    selectButtonText.transform.parent.gameObject.SetActive(true);
                    coinsOnButtons.SetActive(true);
                    lockedButtons.SetActive(false);
                }
                break;

            case SelectableType.headStart:
                if (SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts[selectedHeadStart].status != SpecialPowerUpSelectionStates.locked)
                {
                    if (SpecialPowerUpManager.instance.activeHeadStart == selectedHeadStart)
                    {
                        selectButtonText.transform.parent.gameObject.SetActive(false);
                        coinsOnButtons.SetActive(false);
                        lockedButtons.SetActive(true);
                    }
                    else
                    {
                        selectButtonText.text = DISPLAY_SELECT;
                        selectButtonText.transform.parent.gameObject.SetActive(true);
                        coinsOnButtons.SetActive(false);
                        lockedButtons.SetActive(false);
                    }
                }
                else
                {
                    selectButtonText.text = string.Empty + DISPLAY_UNLOCK + SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts[selectedHeadStart].unlockCost.ToString();
                    selectButtonText.transform.parent.gameObject.SetActive(true);
                    coinsOnButtons.SetActive(true);
                    lockedButtons.SetActive(false);
                }
                break;

            case SelectableType.megaHeadStart:
                if (SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts[selectedMegaHeadStart].status != SpecialPowerUpSelectionStates.locked)
                {
                    if (SpecialPowerUpManager.instance.activeMegaHeadStart == selectedMegaHeadStart)
                    {
                        selectButtonText.transform.parent.gameObject.SetActive(false);
                        coinsOnButtons.SetActive(false);
                        lockedButtons.SetActive(true);

                    }
                    else
                    {
                        selectButtonText.text = DISPLAY_SELECT;
                        selectButtonText.transform.parent.gameObject.SetActive(true);
                        coinsOnButtons.SetActive(false);
                        lockedButtons.SetActive(false);
                    }
                }
                else
                {
                    selectButtonText.text = string.Empty + DISPLAY_UNLOCK + SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts[selectedMegaHeadStart].unlockCost.ToString();
                    selectButtonText.transform.parent.gameObject.SetActive(true);
                    coinsOnButtons.SetActive(true);
                    lockedButtons.SetActive(false);
                }
                break;
            case SelectableType.characters:

                // Characters are compared against CharacterManager.CurrentSelChar, the character
                // in use, not against the browsed index.
                if (CharacterManager.instance.IsCharacterUnlocked((CharacterType)selectedCharacter))
                {
                    if ((int)CharacterManager.instance.CurrentSelChar == selectedCharacter)
                    {
                        selectButtonText.transform.parent.gameObject.SetActive(false);
                        coinsOnButtons.SetActive(false);
                        lockedButtons.SetActive(true);

                    }
                    else
                    {
                        selectButtonText.text = DISPLAY_SELECT;
                        selectButtonText.transform.parent.gameObject.SetActive(true);
                        coinsOnButtons.SetActive(false);
                        tokenOnbuttons.SetActive(false);
                        lockedButtons.SetActive(false);
                    }
                }
                else
                {
                    Character data = CharacterManager.instance.GetCharacterData((CharacterType)selectedCharacter);
                    // Coming-soon characters get no button at all; the others show a price chosen
                    // by how they unlock.
                    if (!data.comingSoon)
                    {
                        selectButtonText.transform.parent.gameObject.SetActive(true);
                        switch (data.unlockBy)
                        {
                            // NONE leaves the caption and icons as they were before this call.
                            case UnlockingMethod.NONE:
                                break;
                            case UnlockingMethod.IAP:
                                // IAP shows the store's price string for the character's product
                                // id, with neither currency icon.
                                selectButtonText.text = IAPManager.instance.GetIAPPrice(CharacterManager.instance.GetProductId((CharacterType)selectedCharacter));
                                coinsOnButtons.SetActive(false);
                                tokenOnbuttons.SetActive(false);
                                break;
                            case UnlockingMethod.GrindCurrency:
                                // Coin and token unlocks both show the same amount from
                                // CharacterManager and differ only in which currency icon is
                                // shown.
                                selectButtonText.text = string.Empty + CharacterManager.instance.GetCharacterUnlockAmount((CharacterType)selectedCharacter);
                                coinsOnButtons.SetActive(true);
                                tokenOnbuttons.SetActive(false);
                                break;
                            case UnlockingMethod.PremiumCurrency:
                                selectButtonText.text = string.Empty + CharacterManager.instance.GetCharacterUnlockAmount((CharacterType)selectedCharacter);
                                coinsOnButtons.SetActive(false);
                                tokenOnbuttons.SetActive(true);
                                break;
                        }
                    }else
                    {
                        selectButtonText.transform.parent.gameObject.SetActive(false);
                    }
                    lockedButtons.SetActive(false);
                }
                break;
        }
    }

    public void UpdateBG()
    {
        switch (activePanel)
        {
            case SelectableType.characters:
                // Only the browsed character cell gets the selected background; e.g. with
                // selectedCharacter 2, cells 0, 1, 3 and the rest get UNSELECTED_BG.
                for (int i = 0; i < charactersUI.Count; i++)
                {
                    if (i == selectedCharacter)
                    {
                        charactersUI[i].background.spriteName = SELECTED_BG;
                    }
                    else
                    {
                        charactersUI[i].background.spriteName = UNSELECTED_BG;
                    }
                }
                break;

            case SelectableType.hoverBoard:
                break;

            case SelectableType.headStart:
                break;

            case SelectableType.megaHeadStart:
                break;
        }
    }

    /// <summary>
    /// Returns a localization key, not display text; UpdateLinkedPowerUpDetails passes it through
    /// Globals.GetText. Unlisted types, including None, give an empty key.
    /// </summary>
    public string GetPowerupLabelId(PowerUpTypes type)
    {
        switch (type)
        {
            case PowerUpTypes.CoinMagnet:
                return "COIN MAGNET";
            case PowerUpTypes.DoubleCoin:
                return "DOUBLE COIN";
            case PowerUpTypes.Invincibility:
                return "BODY ARMOR";
            case PowerUpTypes.JetPack:
                return "JETPACK";
            case PowerUpTypes.SpeedIncrease:
                return "POWER BOOTS";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Maps a power-up to the atlas sprite shown beside it on a character card. Unlisted types give
    /// an empty name.
    /// </summary>
    public string GetSpriteNameForPowerup(PowerUpTypes type)
    {
        switch (type)
        {
            case PowerUpTypes.CoinMagnet:
                return "shop_coinmagnet";
            case PowerUpTypes.DoubleCoin:
                return "shop_double coin";
            case PowerUpTypes.Invincibility:
                return "shop_shield";
            case PowerUpTypes.JetPack:
                return "Shop_Jepack";
            case PowerUpTypes.SpeedIncrease:
                return "shop_speedboost";
            default:
                return string.Empty;
        }
    }

    public void NoInternetOnPurchase()
    {
        // Reuses the fully-upgraded popup as a generic message box by showing it and then
        // replacing its description with the no-network text.
        GUIManager.instance.ShowFullyUpgradePopup(true);
        GUIManager.instance.FullyupgradePopup.GetComponent<FullyUpgradePopUp>().m_desc.text = Globals.GetText("No_Network_Connection");
    }

    private void OnPurchase()
    {
        // Removes the blocker that SelectCharacter raised before starting a store purchase.
        GUIManager.instance.EnableBlockerPopup(false);
        switch (activePanel)
        {
            case SelectableType.characters:
                // Only the characters tab reacts, redrawing cards and the button so a newly bought
                // character shows as unlocked.
                UpdateCharacterPanelInfo();
                break;

            case SelectableType.hoverBoard:
                break;

            case SelectableType.headStart:
                break;

            case SelectableType.megaHeadStart:
                break;
        }
    }

    /// <summary>
    /// Shows the info object of the browsed item on the given tab; for characters it redraws the
    /// whole character panel instead.
    /// </summary>
    public void UpdateInfo(SelectableType panel)
    {
        switch (panel)
        {
            case SelectableType.hoverBoard:
                UpdatePanelInfo(hoverBoardsUI, selectedHoverBoard);
                break;
            case SelectableType.headStart:
                UpdatePanelInfo(headStartsUI, selectedHeadStart);
                break;
            case SelectableType.megaHeadStart:
                UpdatePanelInfo(megaHeadStartsUI, selectedMegaHeadStart);
                break;
            case SelectableType.characters:
                UpdateCharacterPanelInfo();
                break;
        }
    }

    private void UpdatePanelInfo(SpecialPowerUpsUI[] powerUpsUI, int infoID)
    {
        // Exactly one card's info object stays visible, the one at infoID; an infoID outside the
        // array hides them all.
        for (int i = 0; i < powerUpsUI.Length; i++)
        {
            if (i != infoID)
            {
                powerUpsUI[i].info.SetActive(false);
            }
            else
            {
                powerUpsUI[i].info.SetActive(true);
            }
        }

        // The select button reads activePanel, not the array passed in, so this assumes powerUpsUI
        // belongs to the active tab.
        UpdateSelectbutton();
    }

    private void UpdatePanelDetails(SelectableType panel)
    {
        // Empty defaults make the loop below do nothing when the panel is characters, the one
        // SelectableType value with no case here.
        SpecialPowerUpsUI[] powerUpsUI = new SpecialPowerUpsUI[0];
        SpecialPowerUps[] powerUps = new SpecialPowerUps[0];
        int activePowerUps = 0;

        switch (panel)
        {
            case SelectableType.hoverBoard: powerUpsUI = hoverBoardsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards; activePowerUps = SpecialPowerUpManager.instance.activeHoverBoard; break;
            case SelectableType.headStart: powerUpsUI = headStartsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts; activePowerUps = SpecialPowerUpManager.instance.activeHeadStart; break;
            case SelectableType.megaHeadStart: powerUpsUI = megaHeadStartsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts; activePowerUps = SpecialPowerUpManager.instance.activeMegaHeadStart; break;
        }

        for (int i = 0; i < powerUpsUI.Length; i++)
        {
            powerUpsUI[i].displayName.text = powerUps[i].displayName;
            powerUpsUI[i].description.text = powerUps[i].description;
            // Cost shows the price of the next level only while one exists. For example, with four
            // upgradeCost entries, level 2 shows upgradeCost[3], while at level 3 the label keeps
            // its old text and the fully-upgraded badge appears below.
            if(powerUps[i].currentLevel < powerUps[i].upgradeCost.Length - 1)
                powerUpsUI[i].cost.text = powerUps[i].upgradeCost[powerUps[i].currentLevel + 1].ToString();

            // Statuses other than locked and unLocked change none of these widgets.
            switch (powerUps[i].status)
            {
                case SpecialPowerUpSelectionStates.locked:
                    powerUpsUI[i].unlockButton.SetActive(true);
                    powerUpsUI[i].lockedGrid.SetActive(true);
                    powerUpsUI[i].locked.gameObject.SetActive(true);
                    powerUpsUI[i].upgradeButton.SetActive(false);
                    powerUpsUI[i].fullyUpgraded.SetActive(false);
                    // Locked cards grey out their description, and unlocked cards below restore
                    // textDefault.
                    powerUpsUI[i].description.color = Color.grey;
                    powerUpsUI[i].selected.gameObject.SetActive(false);
                    break;
                case SpecialPowerUpSelectionStates.unLocked:
                    powerUpsUI[i].unlockButton.SetActive(false);
                    powerUpsUI[i].lockedGrid.SetActive(false);
                    powerUpsUI[i].locked.gameObject.SetActive(false);
                    if (powerUps[i].currentLevel == powerUps[i].upgradeCost.Length - 1)
                    {
                        powerUpsUI[i].upgradeButton.SetActive(false);
                        powerUpsUI[i].fullyUpgraded.SetActive(true);
                    }
                    else
                    {
                        powerUpsUI[i].upgradeButton.SetActive(true);
                        powerUpsUI[i].fullyUpgraded.SetActive(false);
                    }
                    powerUpsUI[i].description.color = textDefault;
                    powerUpsUI[i].selected.gameObject.SetActive(false);
                    break;
            }

            // The in-use marker is drawn only on an unlocked card whose index equals the manager's
            // active index for this kind; the switch above has already cleared it on every card.
            if (powerUps[i].status == SpecialPowerUpSelectionStates.unLocked)
            {
                if (i == activePowerUps)
                {
                    powerUpsUI[i].selected.gameObject.SetActive(true);
                }
                else
                {
                    powerUpsUI[i].selected.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Redraws the upgrade pips of the browsed item on the active tab only. The tab must be one of
    /// the three power-up kinds, because the empty default array cannot be indexed.
    /// </summary>
    private void UpdateCurrentLevelBars()
    {
        SpecialPowerUpsUI[] powerUpsUI = new SpecialPowerUpsUI[0];
        SpecialPowerUps[] powerUps = new SpecialPowerUps[0];
        int selected = 0;

        switch (activePanel)
        {
            case SelectableType.hoverBoard: powerUpsUI = hoverBoardsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards; selected = selectedHoverBoard; break;
            case SelectableType.headStart: powerUpsUI = headStartsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts; selected = selectedHeadStart; break;
            case SelectableType.megaHeadStart: powerUpsUI = megaHeadStartsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts; selected = selectedMegaHeadStart; break;
        }

        // Each child of upgradeGrid is one pip. Children with an index below currentLevel are lit:
        // at level 2 with five pips, pips 0 and 1 show and 2 to 4 are hidden.
        for (int i = 0; i < powerUpsUI[selected].upgradeGrid.transform.childCount; i++)
        {
            if (i < powerUps[selected].currentLevel)
            {
                powerUpsUI[selected].upgradeGrid.transform.GetChild(i).GetComponent<UISprite>().enabled = true;
            }
            else
            {
                powerUpsUI[selected].upgradeGrid.transform.GetChild(i).GetComponent<UISprite>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Same pip rule as UpdateCurrentLevelBars, but applied to every card of the given kind; count
    /// comes from the UI array, so it is 0 for characters.
    /// </summary>
    private void UpdateLevelBars(SelectableType panel)
    {
        SpecialPowerUpsUI[] powerUpsUI = new SpecialPowerUpsUI[0];
        SpecialPowerUps[] powerUps = new SpecialPowerUps[0];
        int count = 0;
        switch (panel)
        {
            case SelectableType.hoverBoard: powerUpsUI = hoverBoardsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards; count = hoverBoardsUI.Length; break;
            case SelectableType.headStart: powerUpsUI = headStartsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts; count = headStartsUI.Length; break;
            case SelectableType.megaHeadStart: powerUpsUI = megaHeadStartsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts; count = megaHeadStartsUI.Length; break;
        }

        for (int j = 0; j < count; j++)
        {
            for (int i = 0; i < powerUpsUI[j].upgradeGrid.transform.childCount; i++)
            {
                if (i < powerUps[j].currentLevel)
                {
                    powerUpsUI[j].upgradeGrid.transform.GetChild(i).GetComponent<UISprite>().enabled = true;
                }
                else
                {
                    powerUpsUI[j].upgradeGrid.transform.GetChild(i).GetComponent<UISprite>().enabled = false;
                }
            }
        }

    }

    /// <summary>
    /// Called from Start so that all three power-up tabs show correct pips before any of them is
    /// opened.
    /// </summary>
    private void UpdateAllLevelBars()
    {
        UpdateLevelBars(SelectableType.headStart);
        UpdateLevelBars(SelectableType.megaHeadStart);
        UpdateLevelBars(SelectableType.hoverBoard);
    }

    /// <summary>
    /// Handles the upgrade and unlock buttons of the active power-up tab. An unlocked item goes up
    /// one level, and a locked item is unlocked; either way it is paid in coins. When coins are
    /// short, the buy-coins popup opens and no state changes.
    /// </summary>
    public void UpgradeCurrentItem()
    {
        SpecialPowerUpsUI[] powerUpsUI = new SpecialPowerUpsUI[0];
        SpecialPowerUps[] powerUps = new SpecialPowerUps[0];
        int selected = 0;

        switch (activePanel)
        {
            case SelectableType.hoverBoard: powerUpsUI = hoverBoardsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards; selected = selectedHoverBoard; break;
            case SelectableType.headStart: powerUpsUI = headStartsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts; selected = selectedHeadStart; break;
            case SelectableType.megaHeadStart: powerUpsUI = megaHeadStartsUI; powerUps = SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts; selected = selectedMegaHeadStart; break;
        }

        if (powerUps[selected].status != SpecialPowerUpSelectionStates.locked)
        {
            // The next level's price is read from upgradeCost at currentLevel + 1. For example, at
            // level 1 with costs {0, 100, 250, 600} the upgrade costs 250, and afterwards the
            // level is 2.
            int cost = (int)powerUps[selected].upgradeCost[powerUps[selected].currentLevel + 1];
            if (DataManager.instance.GetTotalCoins() >= cost)
            {
                powerUps[selected].currentLevel++;
                DataManager.instance.adjustTotalCoins(-cost);
                // Level and coins are changed in memory first, then the item's level is persisted
                // through SaveLevel.
                SpecialPowerUpManager.instance.specialPowerUpData.SaveLevel(powerUps[selected]);
            }
            else
            {
                // CallBack_Object records this panel before the popup opens so GUIManager knows
                // which panel launched it.
                GUIManager.instance.CallBack_Object = GUIManager.instance.specialPowerUpPanel;
                GUIManager.instance.ShowBuyMoreCoinsPopup();
            }
        }
        else
        {
            int unlockingCost = powerUps[selected].unlockCost;
            if (DataManager.instance.GetTotalCoins() >= unlockingCost)
            {
                // Unlocking only flips the status to unLocked and persists it; the level is left
                // unchanged.
                powerUps[selected].status = SpecialPowerUpSelectionStates.unLocked;
                SpecialPowerUpManager.instance.specialPowerUpData.SaveStatus(powerUps[selected]);
                DataManager.instance.adjustTotalCoins(-unlockingCost);
            }
            else
            {
                GUIManager.instance.CallBack_Object = GUIManager.instance.specialPowerUpPanel;
                GUIManager.instance.ShowBuyMoreCoinsPopup();
            }
        }

        // All four refreshes run whether or not the purchase went through, so the cards, pips,
        // coin counter and button redraw from the stored data either way.
        UpdatePanelDetails(activePanel);

        UpdateCurrentLevelBars();

        CoinUpdate();

        UpdateSelectbutton();
    }

    public void SelectCurrentSP()
    {
        // Taps made while more than one finger is on the screen are ignored.
        if (Input.touchCount > 1)
        {
            return;
        }

        switch (activePanel)
        {
            case SelectableType.hoverBoard:
                if (SpecialPowerUpManager.instance.specialPowerUpData.data.hoverBoards[selectedHoverBoard].status != SpecialPowerUpSelectionStates.locked)
                {
                    // Choosing an unlocked item only records its index as the manager's active
                    // one; choosing a locked item goes through UpgradeCurrentItem, which unlocks
                    // it when coins allow.
                    SpecialPowerUpManager.instance.activeHoverBoard = selectedHoverBoard;
                }
                else
                {
                    UpgradeCurrentItem();
                }
                break;
            case SelectableType.headStart:
                if (SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts[selectedHeadStart].status != SpecialPowerUpSelectionStates.locked)
                {
                    SpecialPowerUpManager.instance.activeHeadStart = selectedHeadStart;
                }
                else
                {
                    UpgradeCurrentItem();
                }
                break;
            case SelectableType.megaHeadStart:
                if (SpecialPowerUpManager.instance.specialPowerUpData.data.megaHeadStarts[selectedMegaHeadStart].status != SpecialPowerUpSelectionStates.locked)
                {
                    SpecialPowerUpManager.instance.activeMegaHeadStart = selectedMegaHeadStart;
                }
                else
                {
                    UpgradeCurrentItem();
                }
                break;
            case SelectableType.characters:
                if (SpecialPowerUpManager.instance.specialPowerUpData.data.headStarts[selectedHeadStart].status != SpecialPowerUpSelectionStates.locked)
                {
                    SpecialPowerUpManager.instance.activeHeadStart = selectedHeadStart;
                }
                else
                {
                    UpgradeCurrentItem();
                }
                break;
        }

        // Redraws cards so the in-use marker moves, then the button so it shows the in-use state
        // for the new choice.
        UpdatePanelDetails(activePanel);

        UpdateSelectbutton();
    }

    public void CoinUpdate()
    {
        // Stopping by name before starting again keeps a single counter animation running; both
        // calls must use the string form for the stop to match the start.
        StopCoroutine("CoinUpdateAnimation");
        StartCoroutine("CoinUpdateAnimation");
    }

    IEnumerator CoinUpdateAnimation()
    {
        // Counts from the number currently shown toward the stored total in about ten steps, 0.1
        // seconds apart.
        int count = int.Parse(CurrentCoins.text);
        int real = DataManager.instance.GetTotalCoins();
        // For example, 100 shown and 250 stored gives a step of 15, i.e. ten ticks. With 100 shown
        // and 105 stored the division gives 0, so the step becomes 1 and five ticks run. When the
        // two values are equal, the step is -1 and neither loop runs.
        int step = (real - count) / 10;
        if (step == 0)
        {
            step = real > count ? 1 : -1;
        }
        if (step > 0)
        {
            while (count < real)
            {
                count += step;
                // Clamping keeps an uneven last step from overshooting, e.g. 100 toward 123 moves
                // by 2 and ends exactly on 123.
                if (count > real)
                {
                    count = real;
                }
                CurrentCoins.text = count.ToString();
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            while (count > real)
            {
                count += step;
                if (count < real)
                {
                    count = real;
                }
                CurrentCoins.text = count.ToString();
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Same restart pattern as CoinUpdate, for the premium label.
    /// </summary>
    public void TokenUpdate()
    {
        StopCoroutine("TokenUpdateAnimation");
        StartCoroutine("TokenUpdateAnimation");
    }

    IEnumerator TokenUpdateAnimation()
    {
        // Mirrors CoinUpdateAnimation step for step, but targets DataManager's revive count, the
        // currency this panel spends for premium character unlocks.
        int count = int.Parse(CurrentPremiumCoins.text);
        int real = DataManager.instance.GetReviveCount();
        int step = (real - count) / 10;
        if (step == 0)
        {
            step = real > count ? 1 : -1;
        }
        if (step > 0)
        {
            while (count < real)
            {
                count += step;
                if (count > real)
                {
                    count = real;
                }
                CurrentPremiumCoins.text = count.ToString();
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            while (count > real)
            {
                count += step;
                if (count < real)
                {
                    count = real;
                }
                CurrentPremiumCoins.text = count.ToString();
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Redraws every character card and then the select button. The browsed card
    /// (selectedCharacter) gets the full details; the others only get their name and markers.
    /// </summary>
    public void UpdateCharacterPanelInfo()
    {
        for (int i = 0; i < charactersUI.Count; i++)
        {
            charactersUI[i].displayName.text = CharacterManager.GetCharacterName((CharacterType)i);

            // Both markers are cleared on every card first and set again at the end of the loop,
            // so stale markers from an earlier selection do not remain.
            charactersUI[i].selected.gameObject.SetActive(false);
            charactersUI[i].locked.gameObject.SetActive(false);

            if (i == selectedCharacter)
            {

                Character data = CharacterManager.instance.GetCharacterData((CharacterType)i);

                // Only the browsed card shows the parent of its profile holder; the other cards
                // hide it in the else branch.
                charactersUI[i].characterProfileHolder.transform.parent.gameObject.SetActive(true);
                // The progress bar is shown here and then hidden again below for NONE and IAP
                // characters, so this call must come before the switch.
                UpdateCharacterProgressBar(i, data);
                UpdateLinkedPowerUpDetails(i, data);
                UpdateCharacterProfile(i, data);


                switch (data.unlockBy)
                {
                    case UnlockingMethod.NONE:
                        charactersUI[i].description.text = Globals.GetText("Free_Character");
                        charactersUI[i].progress.gameObject.SetActive(false);
                        break;

                    case UnlockingMethod.IAP:
                        charactersUI[i].description.text = Globals.GetText("Unlock_Character");
                        charactersUI[i].progress.gameObject.SetActive(false);
                        break;

                    case UnlockingMethod.GrindCurrency:
                        charactersUI[i].description.text = Globals.GetText("Unlock_With_Soft_Currency");
                        break;

                    case UnlockingMethod.PremiumCurrency:
                        charactersUI[i].description.text = Globals.GetText("Unlock_With_Hard_Currency");
                        break;
                }
            }
            else
            {
                charactersUI[i].characterProfileHolder.transform.parent.gameObject.SetActive(false);
            }

            // The selected marker follows the character in use, which can differ from the browsed
            // card.
            if (i == (int)CharacterManager.instance.CurrentSelChar)
            {
                charactersUI[i].selected.gameObject.SetActive(true);
            }

            if (!CharacterManager.instance.IsCharacterUnlocked((CharacterType)i))
            {
                charactersUI[i].locked.gameObject.SetActive(true);
            }
        }

        // Reads activePanel, so the character button is only redrawn correctly while the
        // characters tab is the active one.
        UpdateSelectbutton();
    }

    /// <summary>
    /// Applies the coming-soon or normal look to every character card; called once from Start.
    /// </summary>
    private void UpdateAllCharacterProfiles()
    {
        for (int i = 0; i < charactersUI.Count; i++)
        {
            UpdateCharacterProfile(i, CharacterManager.instance.GetCharacterData((CharacterType)i));
        }
    }

    private void UpdateCharacterProfile(int i, Character chardata)
    {
        // A coming-soon character hides its profile holder and shows the coming-soon patch and the
        // greyed image; any other character shows the reverse.
        if (chardata.comingSoon)
        {
            charactersUI[i].characterProfileHolder.gameObject.SetActive(false);
            charactersUI[i].comingSoonPatch.gameObject.SetActive(true);
            charactersUI[i].greyedImage.gameObject.SetActive(true);
        }
        else
        {
            charactersUI[i].characterProfileHolder.gameObject.SetActive(true);
            charactersUI[i].comingSoonPatch.gameObject.SetActive(false);
            charactersUI[i].greyedImage.gameObject.SetActive(false);

        }
    }

    private void UpdateCharacterProgressBar(int i, Character chardata)
    {
        {
            charactersUI[i].progress.gameObject.SetActive(true);

            if (CharacterManager.instance.IsCharacterUnlocked((CharacterType)i))
            {
                // An unlocked character shows a full bar with the requirement on both sides, e.g.
                // "10/10", whatever its collected count.
                charactersUI[i].progress.value = 1;

                charactersUI[i].progressLabel.text = chardata.ReqCharToken + "/" + chardata.ReqCharToken;
            }
            else
            {
                // A locked character shows collected over required, e.g. 3 of 10 tokens gives 0.3
                // and "3/10".
                charactersUI[i].progress.value = (float)chardata.CollectedTokens / (float)chardata.ReqCharToken;

                charactersUI[i].progressLabel.text = chardata.CollectedTokens + "/" + chardata.ReqCharToken;
            }
        }
    }

    private void UpdateLinkedPowerUpDetails(int i, Character chardata)
    {
        // Cards whose character has a linked power-up show the notification, a localized
        // description and the power-up's sprite; cards without one hide the notification and the
        // image's parent.
        if (chardata.LinkedPowerup != PowerUpTypes.None)
        {
            charactersUI[i].notification.SetActive(true);

            string labelId = GetPowerupLabelId(chardata.LinkedPowerup);
            string labelText = Globals.GetText(labelId);

            // Bracketed codes are NGUI colour tags, each closed by [-], so the localized power-up
            // name is coloured apart from the fixed English text around it.
            charactersUI[i].powerupDesc.text = "[424F7BFF]" +"INCREASE FREQUENCY OF" + "[-]" + " " + "[FE7400FF]" + labelText + "[-]" + " " + "[424F7BFF]"+ "POWERUP IN THE RUN" + "[-]";

            charactersUI[i].powerupImage.spriteName = GetSpriteNameForPowerup(chardata.LinkedPowerup);
        }
        else
        {
            charactersUI[i].notification.SetActive(false);
            charactersUI[i].powerupImage.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fades the progress bar, its label, the name, the description and the image of one character
    /// card to 0.8 alpha.
    /// </summary>
    private void SetDisabled(int index)
    {
        float alpha = 0.8f;
        charactersUI[index].progress.alpha = alpha;
        charactersUI[index].progressLabel.alpha = alpha;
        charactersUI[index].displayName.alpha = alpha;
        charactersUI[index].description.alpha = alpha;
        charactersUI[index].image.alpha = alpha;
    }

    public void SelectCharacter()
    {
        if (DataManager.instance.getSFXState())
        {
            AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress);
        }
        // Locked characters go through purchase or currency unlock by their unlock method.
        // Unlocked ones become the character in use.
        if (!CharacterManager.instance.IsCharacterUnlocked((CharacterType)selectedCharacter))
        {
            UnlockingMethod method = CharacterManager.instance.GetCharacterData((CharacterType)selectedCharacter).unlockBy;
            switch (method)
            {
                case UnlockingMethod.NONE:
                    break;
                case UnlockingMethod.IAP:
                    // Without network the purchase is not attempted, and the no-network popup
                    // opens in place of the blocker.
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        NoInternetOnPurchase();
                        return;
                    }
                    string IAP_ID = CharacterManager.instance.GetProductId((CharacterType)selectedCharacter);
                    // The blocker stays up until OnPurchase removes it once IAPManager raises its
                    // completion event.
                    GUIManager.instance.EnableBlockerPopup(true);

                    // The character is bought as a non-consumable product, using its product id
                    // from CharacterManager.
                    IAPManager.Instance.PurchaseIAPItem(IAP_ID, ZalreLia.Billing.RGPurchaseType.NON_CONSUMABLE);
                    break;
                case UnlockingMethod.GrindCurrency:
                    int grindCost = CharacterManager.instance.GetCharacterUnlockAmount((CharacterType)selectedCharacter);

                    // The coin check and the deduction use the same amount, so a successful unlock
                    // leaves the total at or above zero; the counter animation and the cards then
                    // redraw.
                    if (DataManager.instance.GetTotalCoins() >= grindCost)
                    {
                        DataManager.instance.adjustTotalCoins(-grindCost);
                        CharacterManager.instance.SetCharacterUnlocked((CharacterType)selectedCharacter);
                        CoinUpdate();
                        UpdateCharacterPanelInfo();
                    }
                    else
                    {
                        GUIManager.instance.CallBack_Object = GUIManager.instance.specialPowerUpPanel;
                        GUIManager.instance.ShowBuyMoreCoinsPopup();
                    }
                    break;
                case UnlockingMethod.PremiumCurrency:
                    int premiumCost = CharacterManager.instance.GetCharacterUnlockAmount((CharacterType)selectedCharacter);

                    // Premium unlocks spend the revive count shown in CurrentPremiumCoins; when it
                    // is too low, the buy-currency popup opens instead of the coins one.
                    if (DataManager.instance.GetReviveCount() >= premiumCost)
                    {
                        DataManager.instance.adjustReviveCount(-premiumCost);
                        CharacterManager.instance.SetCharacterUnlocked((CharacterType)selectedCharacter);
                        TokenUpdate();
                        UpdateCharacterPanelInfo();
                    }
                    else
                    {
                        GUIManager.instance.CallBack_Object = GUIManager.instance.specialPowerUpPanel;
                        GUIManager.instance.ShowBuyMoreCurrencyPopup();
                    }
                    break;
            }
        }
        else
        {
            // CurrentSelChar is set first because the refresh, narrative, game and spawn calls
            // after it all read the character in use.
            CharacterManager.instance.CurrentSelChar = (CharacterType)selectedCharacter;
            // The analytics event carries the tab name from activePanel and the chosen character's
            // display name.
            FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_select_content(activePanel.ToString(), CharacterManager.GetCharacterName((CharacterType)selectedCharacter));
            UpdateCharacterPanelInfo();
            NarrativeManager.instance.InitializeNarrative();
            GameManager.instance.UpdateActiveCharacter();
            // Gives the spawner the new character's linked power-up and its frequency, so runs
            // favour that power-up.
            InfiniteObjectManager.instance.SetPowerupFrequency(CharacterManager.instance.GetLinkedPowerup(CharacterManager.instance.CurrentSelChar), CharacterManager.instance.GetPowerupFrequency(CharacterManager.instance.CurrentSelChar));
        }

    }

    public void OnTapPowerup()
    {
        // Shows the power-up notification on the browsed character's card.
        charactersUI[selectedCharacter].notification.gameObject.SetActive(true);
    }

    public void DeleteRadhaCharacterUI()
    {
        // Runs only when the list holds exactly five cards. It destroys the grid object and the
        // component of the fifth card and then removes that card from the list, so loops over
        // charactersUI skip it from then on.
        if(charactersUI.Count == 5)
        {
            Destroy(charactersUI[4].gridObject);
            Destroy(charactersUI[4]);
            charactersUI.RemoveAt(4);
        }  
    }
}
