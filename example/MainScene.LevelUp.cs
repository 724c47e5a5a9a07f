using UnityEngine;

// The level-up popup (under the GUI manager, hidden until shown), the level table and the missions.
public static partial class Scenes
{
    static void LevelUp()
    {
        new GameObject("LevelUpManager").AddComponent<LevelUpManager>();
        new GameObject("MissionManager").AddComponent<MissionManager>();
        GUIManager gui = Object.FindObjectOfType<GUIManager>();
        GameObject popup = Child(gui.gameObject, "LevelUpPopup");
        Button(popup, "ContinueButton", popup.AddComponent<LevelUpPopup>().OnClickContinue);
        popup.SetActive(false);
        gui.LevelUpPopup = popup;
    }
}
