using UnityEngine;

// The run's top-left panel: the distance run, the parts a boss fight hides, and the villain's claw-attack bar.
public class TopLeftPanel : MonoBehaviour
{
    public static TopLeftPanel instance;

    public UILabel distanceLabel;
    public GameObject[] bossfightExclusions;
    public UISprite panjaFillBar;
    [HideInInspector]
    public bool isPanjaAttackActive;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        distanceLabel.text = (int)InfiniteObjectGenerator.instance.CurrentMovingDistance + " m";
    }

    public void EnableBossfightExclusions(bool enable)
    {
        foreach (GameObject go in bossfightExclusions)
            go.SetActive(enable);
    }
}
