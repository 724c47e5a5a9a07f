using UnityEngine;

// An object of the track that the runner meets (runner kit); deactivated, it leaves the track.
public class CollidableObject : MonoBehaviour
{
    public virtual void deactivate()
    {
        gameObject.SetActive(false);
    }
}
