using UnityEngine;

// Runner kit: the level generator's odds for an object; the track here is laid by the scene, so it holds nothing.
public class AppearanceProbability : MonoBehaviour
{
}
