using UnityEngine;

/// <summary> Runner kit: the objects the track is made of; here, how often each power-up appears in the run </summary>
public class InfiniteObjectManager : MonoBehaviour
{
    public static InfiniteObjectManager instance;

    public int[] powerUpFrequencies = new int[(int)PowerUpTypes.None + 1];

    void Awake()
    {
        instance = this;
    }

    public void SetPowerupFrequency(PowerUpTypes type, int frequency)
    {
        powerUpFrequencies[(int)type] = frequency;
    }
}
