using UnityEngine;

public enum PlatformSlope { None, Up, Down }

// A piece of the track that runners stand on (runner kit): whether it turns or slopes.
public class PlatformObject : MonoBehaviour
{
    public bool rightTurn;
    public bool leftTurn;
    public PlatformSlope slope;
}
