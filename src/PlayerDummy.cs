using UnityEngine;

/// <summary>
/// Data-only component pairing an Animator with a CharacterType.
/// </summary>
public class PlayerDummy : MonoBehaviour
{
    public Animator animator;
    public CharacterType characterType;
}
