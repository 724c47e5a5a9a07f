// Infinite Runner Starter Pack stand-in: its utility, which (de)activates an object with all its children.
using UnityEngine;

public static class InfiniteRunnerStarterPackUtility
{
    public static void ActiveRecursively(this Transform obj, bool active)
    {
        foreach (Transform child in obj) ActiveRecursively(child, active);
        obj.gameObject.SetActive(active);
    }
}
