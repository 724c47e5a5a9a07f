using UnityEngine;

// The level-up popup (under the GUI manager, hidden until shown), the level table and the missions.
public static partial class Scenes
{
    static void LevelUp()
    {
        new GameObject("LevelUpManager").AddComponent<LevelUpManager>();
        new GameObject("MissionManager").AddComponent<MissionManager>();
        GUIManager gui = Object.FindObjectOfType<GUIManager>();
        GameObject popup = new GameObject("LevelUpPopup");
        popup.transform.SetParent(gui.transform, false);
        LevelUpPopup levelUp = popup.AddComponent<LevelUpPopup>();
        GameObject button = new GameObject("ContinueButton");
        button.transform.SetParent(popup.transform, false);
        EventDelegate.Set(button.AddComponent<UIButton>().onClick, levelUp.OnClickContinue);
        popup.SetActive(false);
        gui.LevelUpPopup = popup;
    }
}
