/*
 * Provides an empty handler taking an integer, for scene events to target.
 */
using UnityEngine;

public class OnFlyEventsReciever : MonoBehaviour
{
    public void EnableHoverBoard(int i)
    {
    }
}
