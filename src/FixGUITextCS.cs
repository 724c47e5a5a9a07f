/*
 * On enable, sets this object's UILabel to the English or Arabic string according to DataManager's
 * stored language, passing the Arabic one through Arabic_txt; any other language leaves the label
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class FixGUITextCS : MonoBehaviour
{

    public string  Arabic_text;
    public string  English_Text; 
    void  OnEnable()
    {
        LanguageSelectionType currentLang = (LanguageSelectionType)DataManager.instance.getLanguage();

        if (currentLang == LanguageSelectionType.English)
            this.gameObject.GetComponent<UILabel>().text = English_Text;
        
        else if(currentLang == LanguageSelectionType.Arabic)
            this.gameObject.GetComponent<UILabel>().text = Arabic_txt(Arabic_text);

    }

    public static string Arabic_txt(string originalText)
    {

        // In each word, every 'ि' is swapped with the character before it, so the characters a, b,
        // ि become a, ि, b; splitting on single spaces keeps repeated spaces when the words are
        // rejoined.
        string[] _words = originalText.Split(' ');
        for (int i = 0; i < _words.Length; i++)
        {
            if (_words[i].Contains("ि"))
            {
                char[] charArray = _words[i].ToCharArray();
                for (int x = 0; x < charArray.Length; x++)
                {
                    if (charArray[x] == 'ि')
                    {
                        charArray[x] = charArray[x - 1];
                        charArray[x - 1] = 'ि';
                    }
                }
                _words[i] = new string(charArray);
            }
        }
        originalText = string.Join(" ", _words);

        return originalText;

    }

}
