using UnityEngine;

public class InfiniteObjectGenerator : MonoBehaviour
{
    public static InfiniteObjectGenerator instance;

    [HideInInspector]
    public float CurrentMovingDistance;

    // The track comes to the runner: the level laid under this object moves back by each step the runner runs.
    public float slotDistance = 2.2f;
    [HideInInspector]
    public Vector3 delta;
    [HideInInspector]
    public bool portalOpen;

    void Awake()
    {
        instance = this;
    }

    public void moveObjects(Vector3 step)
    {
        delta = step;
        CurrentMovingDistance += step.magnitude;
        transform.position -= step;
    }
}

public enum StartNodeType { Regular, PortalEntry, PortalExit }
