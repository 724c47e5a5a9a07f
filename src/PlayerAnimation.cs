using UnityEngine;

// A runner's animations (runner kit): each move sets its trigger on the Animator; the run speed is its parameter.
public class PlayerAnimation : MonoBehaviour
{
    public float runTransitionTime = 0.2f;

    Animator animator;

    public void init()
    {
        animator = GetComponent<Animator>();
    }

    public void setRunSpeed(float speed, float t)
    {
        animator.SetFloat("Speed", speed);
    }

    public void run() { animator.SetTrigger("Run"); }
    public void Jump() { animator.SetTrigger("Jump"); }
    public void JumpFromSlide() { animator.SetTrigger("JumpFromSlide"); }
    public void slide() { animator.SetTrigger("Slide"); }
    public void slideFromJump() { animator.SetTrigger("SlideFromJump"); }
    public void strafe(bool right) { animator.SetTrigger(right ? "StrafeRight" : "StrafeLeft"); }
    public void Flystrafe(bool right) { animator.SetTrigger(right ? "FlyRight" : "FlyLeft"); }
    public void MoveToIdleFromCatch() { animator.SetTrigger("Idle"); }
    public void TurnFront() { animator.SetTrigger("TurnFront"); }
    public void StartWickedAnimation() { animator.SetTrigger("Wicked"); }

    public void reset()
    {
        animator.Rebind();
    }
}
