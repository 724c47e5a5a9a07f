using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [HideInInspector]
    public int ReviveUsedCount;
    [HideInInspector]
    public int bossFightCount;
    [HideInInspector]
    public float bossFightEntryDistance;
    [HideInInspector]
    public string obstacleName;

    // The festival config (a CDN file) and the festival it makes active.
    public FestivalsConfigData festivalsConfig;
    [HideInInspector]
    public Festival activeFestival;

    void Awake()
    {
        instance = this;
        festivalsConfig.ReadDataFromPlugin();
        activeFestival = festivalsConfig.data.festival;
    }
}
