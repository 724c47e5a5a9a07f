/*
 * Allocates 100 LevelUp slots and runs the level-up XML reader on Awake, then returns values for
 * the player's current progression level.
 */
using UnityEngine;

public class LevelUpManager : MonoBehaviour
{

    public static LevelUpManager instance;
    private const int TOTAL_LEVELS = 100;
    public LevelUp[] gameLevels;

    void Awake()
    {
        instance = this;
        gameLevels = new LevelUp[TOTAL_LEVELS];
        MissionXMLReader.ReadLevelUpXML();	
    }

    public int GetBonusCoinsForCurrentLevel()
    {
        // The progression level is the array index, so it must be 0 to 99 and its slot non-null.
        return gameLevels[DataManager.instance.GetProgressionLevel()].GetBonusCoins();
    }
    
    public int GetNumberOfStarsRequiredforCurrenLevel()
    {
        return gameLevels[DataManager.instance.GetProgressionLevel()].GetNumberOfStars();
    }
    
}
