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

public class CharacterManager : MonoBehaviour
{
    public static CharacterManager instance;

    void Awake()
    {
        instance = this;
    }

    public CharacterType CurrentSelChar
    {
        get { return (CharacterType)PlayerPrefs.GetInt("CurrentSelChar", 0); }
        set { PlayerPrefs.SetInt("CurrentSelChar", (int)value); }
    }

    public bool IsAllCharacterUnlocked()
    {
        return GetNextCharacterToken() == CharacterType.NONE;
    }

    /// <summary> The first locked character, whose tokens the rewards collect </summary>
    public CharacterType GetNextCharacterToken()
    {
        for (CharacterType type = CharacterType.CHARACTER_2; type < CharacterType.NONE; type++)
            if (PlayerPrefs.GetInt("CharacterUnlocked_" + type, 0) == 0)
                return type;
        return CharacterType.NONE;
    }
}
