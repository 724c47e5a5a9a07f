using UnityEngine;

// Runner kit: the level generator's spacing rules for an object; the track here is laid by the scene, so it holds nothing.
public class CollidableAppearanceRules : MonoBehaviour
{
}
