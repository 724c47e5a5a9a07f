/*
 * Keeps the character roster, which Awake loads from a JSON text file into characterInfoData.
 * Keeps the player's progress for those characters in PlayerPrefs under keys built from the enum
 * member name: the selected character, collected tokens and unlock flags. Each per-type getter
 * goes through GetCharacterData, which first merges the stored token count into the configured
 * entry.
 */
using UnityEngine;

public enum CharacterType
{
    CHARACTER_1,
    CHARACTER_2,
    CHARACTER_3,
    CHARACTER_4,
    CHARACTER_5,
    NONE
}

public enum UnlockingMethod
{
    NONE,
    IAP,
    GrindCurrency,
    PremiumCurrency
}

public class CharacterManager : MonoBehaviour
{
    public static CharacterManager instance;

    public CharacterInfoData characterInfoData;

    void Awake()
    {
        instance = this;
        // FromJsonOverwrite writes into the existing characterInfoData object, so fields absent
        // from the file keep their inspector values.
        JsonUtility.FromJsonOverwrite(ZalreLia.PluginsManager.GetFileData("CharacterInfoData.txt"), characterInfoData);
    }

    public CharacterType CurrentSelChar
    {
        // Defaults to 0, which is CHARACTER_1, when nothing has been saved.
        get { return (CharacterType)PlayerPrefs.GetInt("CurrentSelChar", 0); }
        set { PlayerPrefs.SetInt("CurrentSelChar", (int)value); }
    }

    public static string GetCharacterName(CharacterType type)
    {
        return Globals.GetText(type.ToString());
    }

    /// <summary> The character's data, with the tokens collected for it </summary>
    public Character GetCharacterData(CharacterType type)
    {
        Character data = characterInfoData.CharacterInfoList.Find(c => c.type == type);
        // The type must exist in CharacterInfoList for Find to return an entry; the key reads like
        // CharacterTokens_CHARACTER_3.
        data.CollectedTokens = PlayerPrefs.GetInt("CharacterTokens_" + type, 0);
        return data;
    }

    /// <summary> Unlocked once bought (a store purchase once verified), earned, or when free </summary>
    public bool IsCharacterUnlocked(CharacterType type)
    {
        // True if either the stored flag is 1 or the configured entry has bIsUnlocked set.
        return PlayerPrefs.GetInt("CharacterUnlocked_" + type, 0) == 1 || GetCharacterData(type).bIsUnlocked;
    }

    public void SetCharacterUnlocked(CharacterType type)
    {
        PlayerPrefs.SetInt("CharacterUnlocked_" + type, 1);
    }

    public string GetProductId(CharacterType type)
    {
        return GetCharacterData(type).ProductId;
    }

    public int GetCharacterUnlockAmount(CharacterType type)
    {
        return GetCharacterData(type).UnlockAmount;
    }

    public PowerUpTypes GetLinkedPowerup(CharacterType type)
    {
        return GetCharacterData(type).LinkedPowerup;
    }

    public int GetPowerupFrequency(CharacterType type)
    {
        return GetCharacterData(type).PowerupFrequency;
    }

    public bool IsAllCharacterUnlocked()
    {
        return GetNextCharacterToken() == CharacterType.NONE;
    }

    /// <summary> The first locked character, whose tokens the rewards collect </summary>
    public CharacterType GetNextCharacterToken()
    {
        // Starts at CHARACTER_2, so CHARACTER_1 is never returned, and checks only the stored
        // flag, not bIsUnlocked. With CHARACTER_2 and CHARACTER_3 flagged it returns CHARACTER_4;
        // with all four flagged it returns NONE.
        for (CharacterType type = CharacterType.CHARACTER_2; type < CharacterType.NONE; type++)
            if (PlayerPrefs.GetInt("CharacterUnlocked_" + type, 0) == 0)
                return type;
        return CharacterType.NONE;
    }
}
