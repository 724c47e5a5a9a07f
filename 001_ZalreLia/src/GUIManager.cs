using UnityEngine;

public enum GUIState
{
    BadgeUnlock,
    LevelUp,
    EndGame
}

public class GUIManager : MonoBehaviour
{
    public static GUIManager instance;

    public GameObject LevelUpPopup;
    public GameObject BadgeUnlockPanel;
    public GameObject LevelUpPanel;
    public GameObject PauseMenu;
    public GameObject MainMenuPanel;
    public GameObject AdLadderPanel;
    public GameObject WelcomeBackPanel;
    public GameObject EndGamePanel;
    public UILabel storeClothPriceTag;
    [HideInInspector]
    public bool shouldGetBackToClothsStore;

    void Awake()
    {
        instance = this;
    }

    public void ShowLevelUpPopup(bool show)
    {
        LevelUpPopup.SetActive(show);
    }

    public void ActivateMainMenuPanel()
    {
        activateObject(MainMenuPanel, true);
    }

    public void activateObject(GameObject obj, bool state)
    {
        obj.SetActive(state);
    }

    public void showGUI(GUIState state)
    {
        BadgeUnlockPanel.SetActive(state == GUIState.BadgeUnlock);
        LevelUpPanel.SetActive(state == GUIState.LevelUp);
        EndGamePanel.SetActive(state == GUIState.EndGame);
    }

    public void TogglePauseMenu(bool show)
    {
        PauseMenu.SetActive(show);
    }
}
