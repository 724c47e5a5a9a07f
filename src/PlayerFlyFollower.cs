/*
 * Follows the player's position every frame and sets animator speed to 0 while the game is paused.
 * It plays left or right fly triggers whenever the player controller raises FlyStrafe.
 */
using UnityEngine;

public class PlayerFlyFollower : MonoBehaviour
{
    public Animator animator;

    /// <summary>
    /// Needs PlayerController.instance to exist when enabled; OnDisable unsubscribes, so a disabled
    /// follower gets no triggers.
    /// </summary>
    private void OnEnable()
    {
        PlayerController.instance.FlyStrafe += FlyStrafe;
    }

    private void OnDisable()
    {
        PlayerController.instance.FlyStrafe -= FlyStrafe;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = PlayerController.instance.transform.position;

        if (GameManager.instance._gamePaused)
        {
            animator.speed = 0;
        }
        else
        {
            animator.speed = 1;
        }
    }

    public void FlyStrafe(bool right)
    {
        if (right)
        {
            animator.SetTrigger("FlyRight");
        }
        else
        {
            animator.SetTrigger("FlyLeft");
        }
    }
}
