// iTween stand-in: the tween calls the game makes; nothing is animated (a punch ends where it began).
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static void PunchScale(GameObject target, Vector3 amount, float time) { }
}
