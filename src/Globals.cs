using System.Collections.Generic;
using ArabicSupport;
using UnityEngine;

/// <summary> The game's texts in the player's language (Arabic shaped), from Resources/Texts (a line each: key|English|Arabic) </summary>
public static class Globals
{
    static Dictionary<string, string[]> texts;

    public static string GetText(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string[]>();
            foreach (string line in Resources.Load<TextAsset>("Texts").text.Split('\n'))
            {
                string[] columns = line.TrimEnd('\r').Split('|');
                texts[columns[0]] = columns;
            }
        }
        string[] text;
        if (!texts.TryGetValue(key, out text))
            return key;
        int language = DataManager.instance.getLanguage();
        return language == (int)LanguageSelectionType.Arabic ? ArabicFixer.Fix(text[2], false, false) : text[1];
    }
}
