using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static DataManager instance;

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

    public void setLanguage(int language)
    {
        PlayerPrefs.SetInt("Language", language);
    }

    public int GetProgressionLevel()
    {
        return PlayerPrefs.GetInt("ProgressionLevel", 0);
    }

    // The score is the distance run
    public int getScore()
    {
        return (int)InfiniteObjectGenerator.instance.CurrentMovingDistance;
    }

    public int GetDailyLettersCount()
    {
        return PlayerPrefs.GetInt("DailyLettersCount", 0);
    }

    public int GetTotalDaysForDailyChallenge()
    {
        return PlayerPrefs.GetInt("TotalDaysForDailyChallenge", 0);
    }

    public bool getSFXState() { return PlayerPrefs.GetInt("sfx", 1) == 1; }
    public bool getMusicState() { return PlayerPrefs.GetInt("music", 1) == 1; }

    public int GetSlideCount() { return PlayerPrefs.GetInt("SlideCount", 0); }
    public void SetSlideCount(int count) { PlayerPrefs.SetInt("SlideCount", count); }
    public int GetCentreSlideCount() { return PlayerPrefs.GetInt("CentreSlideCount", 0); }
    public void SetCentreSlideCount(int count) { PlayerPrefs.SetInt("CentreSlideCount", count); }
    public int GetLeftSlideCount() { return PlayerPrefs.GetInt("LeftSlideCount", 0); }
    public void SetLeftSlideCount(int count) { PlayerPrefs.SetInt("LeftSlideCount", count); }
    public int GetRightSlideCount() { return PlayerPrefs.GetInt("RightSlideCount", 0); }
    public void SetRightSlideCount(int count) { PlayerPrefs.SetInt("RightSlideCount", count); }

    public int GetTotalCoins()
    {
        return PlayerPrefs.GetInt("TotalCoins", 0);
    }

    public void adjustTotalCoins(int amount)
    {
        PlayerPrefs.SetInt("TotalCoins", GetTotalCoins() + amount);
    }

    // The premium currency (tokens), spent on revives and premium characters; the ad rewards add to the same count.
    public int GetReviveCount()
    {
        return PlayerPrefs.GetInt("RewardCount_PREMIUM_CURRENCY", 0);
    }

    public void adjustReviveCount(int amount)
    {
        PlayerPrefs.SetInt("RewardCount_PREMIUM_CURRENCY", GetReviveCount() + amount);
    }

    public int GetUpgradeLevel(string id) { return PlayerPrefs.GetInt("UpgradeLevel_" + id, 0); }
    public void SetUpgradeLevel(string id, int level) { PlayerPrefs.SetInt("UpgradeLevel_" + id, level); }

    // The best score, the part of it not yet on the leaderboard server, and the next friend's score to beat
    public int getHighScore() { return PlayerPrefs.GetInt("HighScore", 0); }

    // A run's score above the high score becomes it, and the score the friends board submits next
    public void SaveScore()
    {
        int score = getScore();
        if (score <= getHighScore())
            return;
        PlayerPrefs.SetInt("HighScore", score);
        SetUnsubmittedHighScore(score);
    }

    public int GetUnsubmittedHighScore() { return PlayerPrefs.GetInt("UnsubmittedHighScore", 0); }
    public void SetUnsubmittedHighScore(int score) { PlayerPrefs.SetInt("UnsubmittedHighScore", score); }
    public void SetNextFriendsScore(int score) { PlayerPrefs.SetInt("NextFriendsScore", score); }

    public int getAdRemoval() { return PlayerPrefs.GetInt("AdRemoval", 0); }

    public int GetNumOfMysteryBoxCollected()
    {
        return PlayerPrefs.GetInt("NumOfMysteryBoxCollected", 0);
    }

    public void SetNumOfMysteryBoxCollected(int count)
    {
        PlayerPrefs.SetInt("NumOfMysteryBoxCollected", count);
    }

    public bool GetBronzebadge()
    {
        return PlayerPrefs.GetInt("BronzeBadge", 0) == 1;
    }

    public void SetBronzeBadge(bool unlocked)
    {
        PlayerPrefs.SetInt("BronzeBadge", unlocked ? 1 : 0);
    }

    public bool GetSilverbadge()
    {
        return PlayerPrefs.GetInt("SilverBadge", 0) == 1;
    }

    public void SetSilverBadge(bool unlocked)
    {
        PlayerPrefs.SetInt("SilverBadge", unlocked ? 1 : 0);
    }

    public bool GetGoldbadge()
    {
        return PlayerPrefs.GetInt("GoldBadge", 0) == 1;
    }

    public void SetGoldBadge(bool unlocked)
    {
        PlayerPrefs.SetInt("GoldBadge", unlocked ? 1 : 0);
    }

    public bool GetPlatinumbadge()
    {
        return PlayerPrefs.GetInt("PlatinumBadge", 0) == 1;
    }

    public void SetPlatinumBadge(bool unlocked)
    {
        PlayerPrefs.SetInt("PlatinumBadge", unlocked ? 1 : 0);
    }

    public void ReAssignTotalCoins()
    {
        totalCoinsLabel.text = GetTotalCoins().ToString();
    }
}
