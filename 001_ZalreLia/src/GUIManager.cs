using UnityEngine;

public enum GUIState
{
    EndGame
}

public class GUIManager : MonoBehaviour
{
    public static GUIManager instance;

    public GameObject MainMenuPanel;
    public GameObject AdLadderPanel;
    public GameObject WelcomeBackPanel;
    public GameObject EndGamePanel;

    void Awake()
    {
        instance = this;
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
        if (state == GUIState.EndGame)
            activateObject(EndGamePanel, true);
    }
}
