/*
 * Trigger volume: a Player entering auto-jumps with this trigger's velocity and type. An AI
 * entering is forced to jump only for Trampoline triggers.
 */
using UnityEngine;

public class AutoJumpTrigger : MonoBehaviour {

    public AutoJumperType jumperType;

    public float jumpHeight;

    public float jumpVelocity;

    public float minDistance;

    public float midDistance;

    public float maxDistance;

    public bool draw;

    private const int gravity = 30;
    private const int segments = 30;

    private const int minSpeed = 17;
    private const int midSpeed = 20;
    private const int maxSpeed = 23;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerController.instance.AutoJump(false, jumpVelocity, jumperType);
        }

        // The two checks are independent, and an AI is ignored for any other jumper type.
        if (other.CompareTag("AI") && jumperType == AutoJumperType.Trampoline)
        {
            GameManager.instance.enemy.ForcedJump();
        }
    }
}
