using UnityEngine;

// MainScene_UI_No_Turns, the player's language and the festival: the popup texts in English and Arabic, and on the main
// menu (MainScene.Run.cs) the buttons that change sides for Arabic, the Play label in the player's language, the coin
// counter and the festival banner.
public static partial class Scenes
{
    static void Language()
    {
        PopupTexts texts = new GameObject("PopupTexts").AddComponent<PopupTexts>();
        texts.RenreliaCustomer_Eng = "You are a Renrelia customer"; texts.RenreliaCustomer_Arabic = "أنت من عملاء رينريليا";
        texts.PurchaseSuccessfull_Eng = "Purchase successful"; texts.PurchaseSuccessfull_Arb = "تم الشراء بنجاح";
        texts.PurchaseFailed_Eng = "Purchase failed"; texts.PurchaseFailed_Arb = "فشل الشراء";
        texts.Store_Offline_Eng = "The store is offline"; texts.Store_Offline_Arb = "المتجر غير متصل";
        texts.Store_Select_Eng = "Select"; texts.Store_Select_Arb = "اختر";
        texts.Store_Selected_Eng = "Selected"; texts.Store_Selected_Arb = "تم الاختيار";
        texts.MissionCompleted_Eng = "Mission completed"; texts.MissionCompleted_Arb = "اكتملت المهمة";
        texts.InvalidNumber_Eng = "Invalid number"; texts.InvalidNumber_Arb = "رقم غير صالح";
        texts.Level_Eng = "Level"; texts.Level_Arb = "المستوى";
        texts.LowScore_Eng = "Good try!"; texts.LowScore_Arb = "محاولة جيدة!";
        texts.MidScore_Eng = "Well done!"; texts.MidScore_Arb = "أحسنت!";
        texts.HighScore_Eng = "Amazing!"; texts.HighScore_Arb = "رائع!";
        texts.ProcessText_Eng = "Processing..."; texts.ProcessText_Arb = "جار المعالجة...";
        texts.EnterHere_Eng = "Enter here"; texts.EnterHere_Arb = "أدخل هنا";
        texts.ValidNumber_Eng = "Please enter a valid number"; texts.ValidNumber_Arb = "الرجاء إدخال رقم صحيح";
        texts.LapCompleteText_Eng = "Lap complete"; texts.LapCompleteText_Arb = "اكتملت اللفة";
        texts.Finished_Eng = "Finished"; texts.Finished_Arb = "انتهى";
        texts.youhave_Eng = "You have"; texts.youhave_Arb = "لديك";
        texts.NoVideo_Eng = "No video available"; texts.NoVideo_Arb = "لا يوجد فيديو متاح";

        GameObject menu = GameObject.Find("MainMenu");
        ArabicMenu arabic = menu.AddComponent<ArabicMenu>();
        arabic.Parent_Left = MenuPart(menu, "Parent_Left", -400, -250);
        arabic.Parent_Right = MenuPart(menu, "Parent_Right", 400, -250);
        arabic.Parent_TopLeft = MenuPart(menu, "Parent_TopLeft", -400, 250);
        arabic.Parent_TopRight = MenuPart(menu, "Parent_TopRight", 400, 250);
        arabic.Settings_GO = MenuPart(arabic.Parent_Left, "Settings", 60, 0);
        arabic.Store_GO = MenuPart(arabic.Parent_Right, "Store", -60, 0);
        arabic.MenuDrawer_GO = MenuPart(arabic.Parent_TopLeft, "MenuDrawer", 60, 0);
        arabic.LeaderBoard_GO = MenuPart(arabic.Parent_TopRight, "LeaderBoard", -60, 0);
        foreach (GameObject button in new[] { arabic.Settings_GO, arabic.Store_GO, arabic.MenuDrawer_GO, arabic.LeaderBoard_GO })
            button.AddComponent<UISprite>();

        GameObject playLabel = MenuPart(menu.transform.Find("Play").gameObject, "PlayLabel", 0, 0);
        playLabel.AddComponent<UILabel>();
        FixGUITextCS play = playLabel.AddComponent<FixGUITextCS>();
        play.English_Text = "PLAY";
        play.Arabic_text = "العب";
        Object.FindObjectOfType<DataManager>().totalCoinsLabel = MenuPart(menu, "TotalCoins", 300, 300).AddComponent<UILabel>();

        BannerDisplay festival = menu.AddComponent<BannerDisplay>();
        festival.banner = MenuPart(menu, "RepublicDayBanner", 0, 150);
        festival.banner.AddComponent<UISprite>();
    }

    static GameObject MenuPart(GameObject parent, string name, float x, float y)
    {
        GameObject part = Child(parent, name);
        part.transform.localPosition = new Vector3(x, y, 0);
        return part;
    }
}
