using UnityEngine;

// An obstacle that moves along its forward at its speed while the runner runs.
public class MovingObstacleObject : CollidableObject
{
    public ObstacleObject.ObstacleType m_obstacletype;
    public float speed;

    void Update()
    {
        if (GameManager.instance.shouldPlayerRun && !GameManager.instance._gamePaused)
            transform.position += transform.forward * speed * Time.deltaTime;
    }
}
