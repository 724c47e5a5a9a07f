/*
 * Declares an empty asset type that can be created from the editor menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NarrativeObject", menuName = "LittleSingham_R/NarrativeObject", order = 0)]
public class NarrativeObject : ScriptableObject
{
}
