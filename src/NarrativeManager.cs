using UnityEngine;

/// <summary> The cut-scene before the run: one profile a character, the current character's set up </summary>
public class NarrativeManager : MonoBehaviour
{
    public static NarrativeManager instance;

    public NarrativeProfile[] profiles;

    void Awake()
    {
        instance = this;
    }

    public void InitializeNarrative()
    {
        foreach (NarrativeProfile profile in profiles)
        {
            if (profile.player.characterType == CharacterManager.instance.CurrentSelChar)
                profile.InitializeProfile();
            else
                profile.prefab.SetActive(false);
        }
    }
}
