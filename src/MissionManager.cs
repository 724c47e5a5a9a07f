using UnityEngine;

public class MissionManager : MonoBehaviour
{
    public static MissionManager instance;
    private const int TOTAL_MISSIONS = 6;
    public Mission[] missions;

    void Awake()
    {
        instance = this;
        missions = new Mission[TOTAL_MISSIONS];
    }

    void Start()
    {
        MissionXMLReader.ReadMissionXML();
    }
}
