using UnityEngine;

public enum GUIState
{
    BadgeUnlock,
    LevelUp
}

public class GUIManager : MonoBehaviour
{
    public static GUIManager instance;

    public GameObject LevelUpPopup;
    public GameObject BadgeUnlockPanel;
    public GameObject LevelUpPanel;
    public GameObject PauseMenu;

    void Awake()
    {
        instance = this;
    }

    public void ShowLevelUpPopup(bool show)
    {
        LevelUpPopup.SetActive(show);
    }

    public void showGUI(GUIState state)
    {
        BadgeUnlockPanel.SetActive(state == GUIState.BadgeUnlock);
        LevelUpPanel.SetActive(state == GUIState.LevelUp);
    }

    public void TogglePauseMenu(bool show)
    {
        PauseMenu.SetActive(show);
    }
}
