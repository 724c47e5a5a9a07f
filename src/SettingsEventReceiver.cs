using UnityEngine;

/// <summary> The settings panel: the Facebook button's label and its text when signed out; the language choice </summary>
public class SettingsEventReceiver : MonoBehaviour
{
    public UILabel fb_Label;
    public string loggedOut;

    public void SetEnglish() { SetLanguage(LanguageSelectionType.English); }

    public void SetArabic() { SetLanguage(LanguageSelectionType.Arabic); }

    // The choice is written through DataManager; the menu changes sides and its texts change language in place
    void SetLanguage(LanguageSelectionType language)
    {
        DataManager.instance.setLanguage((int)language);
        ArabicMenu menu = FindObjectOfType<ArabicMenu>();
        if (language == LanguageSelectionType.Arabic)
            menu.ArabicSetting();
        else
            menu.EnglishSetting();
        foreach (FixGUITextCS text in FindObjectsOfType<FixGUITextCS>())
        {
            text.enabled = false;
            text.enabled = true;
        }
    }
}
