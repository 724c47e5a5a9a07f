using UnityEngine;

public class InfiniteObjectGenerator : MonoBehaviour
{
    public static InfiniteObjectGenerator instance;

    [HideInInspector]
    public float CurrentMovingDistance;

    void Awake()
    {
        instance = this;
    }
}
