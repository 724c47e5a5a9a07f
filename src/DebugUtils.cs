using UnityEngine;

public enum DebugCategory
{
    ALL
}

public static class DebugUtils
{
    public static void Log(string message, int level, DebugCategory category)
    {
        Debug.Log("[" + category + "] " + message);
    }
}
