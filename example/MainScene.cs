using UnityEngine;

// MainScene_UI_No_Turns: the main menu, the shops and the run, with the main managers.
public static partial class Scenes
{
    public const string Main = "MainScene_UI_No_Turns";

    static void MainScene()
    {
        GameObject managers = new GameObject("GameManager");
        managers.AddComponent<GameManager>();
        managers.AddComponent<DataManager>();
        managers.AddComponent<CharacterManager>();
        new GameObject("GUIManager").AddComponent<GUIManager>();
        new GameObject("InfiniteObjectGenerator").AddComponent<InfiniteObjectGenerator>();
        LevelUp();
        Billing();
        Run();
        Ads();
        Language();
        Store();
        Menu();
        Social();
    }
}
