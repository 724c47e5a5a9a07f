using UnityEngine;

// The run's right panel: the power-up buttons, the hoverboard's among them.
public class InGameRightPanel : MonoBehaviour
{
    public static InGameRightPanel instance;

    public GameObject hoverBoardButton;
    public GameObject[] powerUpButtons;

    void Awake()
    {
        instance = this;
    }

    public void ForceDisableHoverBoard()
    {
        hoverBoardButton.SetActive(false);
    }

    public void enablePowerUps()
    {
        hoverBoardButton.SetActive(true);
        foreach (GameObject go in powerUpButtons)
            go.SetActive(true);
    }
}
