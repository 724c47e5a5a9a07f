// An obstacle on the track (runner kit): how it must be passed, and its lane.
public class ObstacleObject : CollidableObject
{
    public enum ObstacleType { NONE, JUMP_ONLY, SLIDE_ONLY, JUMP_SLIDE, MUST_AVOID, NO_OBSTACLE }

    public ObstacleType m_obstacletype;
    public SlotPosition currentslot;
}
