/*
 * Loads the achievement XML for the current language from Resources and fills AchievementManager's
 * achievements array with one Achievement per Achievement element, in document order, so element i
 * goes into slot i.
 */
using System.Xml;
using UnityEngine;

public class AchievementXMLReader
{

    public AchievementXMLReader()
    {
    }

    public static void ReadXML()
    {
        TextAsset textAsset;
        // The stored language number is cast to LanguageSelectionType and compared by its name.
        // Arabic loads the Arabic file, and every other language falls back to the English file.
        switch (((LanguageSelectionType)DataManager.instance.getLanguage()).ToString())
        {
            case "English":
                textAsset = (TextAsset)Resources.Load("GD_Achievements", typeof(TextAsset));
                break;
            case "Arabic":
                textAsset = (TextAsset)Resources.Load("GD_Achievements_Arabic", typeof(TextAsset));
                break;
            default:
                textAsset = (TextAsset)Resources.Load("GD_Achievements", typeof(TextAsset));
                break;
        }

        var xmlDoc = new XmlDocument();
        // A null resolver means LoadXml fetches no external DTDs or entities.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(textAsset.text);
        XmlNodeList achievementNodeList = xmlDoc.GetElementsByTagName("Achievement");

        // The achievements array needs at least Count slots. Each element needs Name, UniqueId,
        // Description, Goal and Icon children, because SelectSingleNode returns null for a missing
        // child and reading InnerText on it then throws.
        for (var i = 0; i < achievementNodeList.Count; i++)
        {
            AchievementManager.instance.achievements[i] = new Achievement();
            XmlNode achievementNode = achievementNodeList[i];

            XmlNode name = achievementNode.SelectSingleNode("Name");
            // Names are stored upper-cased.
            AchievementManager.instance.achievements[i].SetName(name.InnerText.ToUpper());

            XmlNode uniqueId = achievementNode.SelectSingleNode("UniqueId");
            AchievementManager.instance.achievements[i].SetId(uniqueId.InnerText);

            XmlNode description = achievementNode.SelectSingleNode("Description");
            AchievementManager.instance.achievements[i].SetAchievemtnDescription(description.InnerText);

            XmlNode goal = achievementNode.SelectSingleNode("Goal");
            AchievementManager.instance.achievements[i].SetAchievementGoal(goal.InnerText);

            XmlNode Icon = achievementNode.SelectSingleNode("Icon");
            AchievementManager.instance.achievements[i].SetIcon(Icon.InnerText);
        }
    }
}
