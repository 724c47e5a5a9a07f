using UnityEngine;

public class ObstaclesClearTrigger : MonoBehaviour
{
    /// <summary>
    /// Check is collision is with player and cleans the last trap
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Only objects on layer 9 are handled. GetComponentsInChildren also includes the entering
        // object itself.
        if (other.gameObject.layer == 9)
        {
            CollidableObject[] allCols = other.GetComponentsInChildren<CollidableObject>();
            foreach (CollidableObject col in allCols)
                col.deactivate();
        }
    }
}
