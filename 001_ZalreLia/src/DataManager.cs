using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static DataManager instance;

    private int score;

    // The main menu's coin counter, shown again each time the menu opens.
    public UILabel totalCoinsLabel;

    void Awake()
    {
        instance = this;
    }

    public int RunNumber
    {
        get { return PlayerPrefs.GetInt("RunNumber", 0); }
        set { PlayerPrefs.SetInt("RunNumber", value); }
    }

    public int getLanguage()
    {
        return PlayerPrefs.GetInt("Language", (int)LanguageSelectionType.English);
    }

    public int GetProgressionLevel()
    {
        return PlayerPrefs.GetInt("ProgressionLevel", 0);
    }

    public int getScore()
    {
        return score;
    }

    public int GetDailyLettersCount()
    {
        return PlayerPrefs.GetInt("DailyLettersCount", 0);
    }

    public int GetTotalDaysForDailyChallenge()
    {
        return PlayerPrefs.GetInt("TotalDaysForDailyChallenge", 0);
    }

    public int GetTotalCoins()
    {
        return PlayerPrefs.GetInt("TotalCoins", 0);
    }

    public void ReAssignTotalCoins()
    {
        totalCoinsLabel.text = GetTotalCoins().ToString();
    }
}
