using UnityEngine;

// The enemy's animations: each move sets its trigger on the Animator.
public class AIAnimationController : MonoBehaviour
{
    public void Strafe(bool right) { GetComponent<Animator>().SetTrigger(right ? "StrafeRight" : "StrafeLeft"); }
    public void Jump() { GetComponent<Animator>().SetTrigger("Jump"); }
    public void TriggerSlide() { GetComponent<Animator>().SetTrigger("Slide"); }
}
