using UnityEngine;
using ArabicSupport;

public class Fix3dTextCS : MonoBehaviour
{
    // The Arabic text shaped and in display order; shown on the label when one is given.
    public static string Arabic(string text, UILabel label)
    {
        string fixedText = ArabicFixer.Fix(text, false, false);
        if (label != null)
            label.text = fixedText;
        return fixedText;
    }

    // Shows the game's text of this key (Globals) on this object's label
    public void TextFixer(string key)
    {
        GetComponent<UILabel>().text = Globals.GetText(key);
    }
}
