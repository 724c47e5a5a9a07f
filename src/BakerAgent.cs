/*
 * Drives an automated runner. Each LateUpdate pushes it forward at a fixed 17 units per second,
 * then probes ahead with physics box casts to pick a jump, a slide or a lane change. Checkpath
 * fills two flag vectors: possibleActions (move left, act vertically, move right) and exitSlot
 * (left, centre or right lane usable). ObtainFinalResult turns those flags into one call on the
 * BakerMotor, and TakeVerticalDecision maps the obstacle type ahead to Jump or Slide. ResetAI
 * switches the motor off around a respawn and StartRun switches it back on.
 */
using UnityEngine;

public class BakerAgent : MonoBehaviour
{
    private BakerMotor motor;
    private AIAnimationController animationController;

    /// <summary>
    /// Layers that every box cast tests against; trigger colliders count too, because each cast
    /// passes QueryTriggerInteraction.Collide.
    /// </summary>
    public LayerMask mask;

    /// <summary>
    /// Obstacle straight ahead from the latest scan. TakeVerticalDecision reads its type, so it
    /// must be set before any vertical decision.
    /// </summary>
    public ObstacleObject frontObstacle;
    public ObstacleObject leftObstacle;
    /// <summary>
    /// Holds whatever obstacle the last neighbouring-lane scan met, on either side; leftObstacle is
    /// only ever cleared.
    /// </summary>
    public ObstacleObject rightObstacle;

    private RaycastHit hit;


    /// <summary>
    /// Base reach in world units of the forward cast. The generator's delta.z is added on top, and
    /// indentDistance is added as well for neighbouring lanes.
    /// </summary>
    public int castDistance = 7;
   

    public LevelDesignHelper levelDesignHelper;
    public InfiniteObjectGenerator infiniteObjectGenerator;

    /// <summary>
    /// Per-scan flags, each 1 or 0: x means a move left exists, y means the obstacle ahead can be
    /// jumped or slid, z means a move right exists.
    /// </summary>
    private Vector3 possibleActions = new Vector3 (0, 0, 0);
    /// <summary>
    /// Per-scan state for left, centre and right lanes: 1 usable, -1 blocked sideways by a side
    /// cast, 0 unknown or not usable. The current lane is marked 1 only when the obstacle ahead can
    /// be passed vertically.
    /// </summary>
    public Vector3 exitSlot = new Vector3(0, 0, 0);


    /// <summary>
    /// Extra reach for the neighbouring-lane forward casts, beyond the reach of the main cast.
    /// </summary>
    private float indentDistance = 1f;

    /// <summary>
    /// Half-width of the cast box across the direction of travel; 0.3 gives a box 0.6 units wide.
    /// </summary>
    private float castWidth = 0.3f;
    // Use this for initialization
    void Awake()
    {
        motor = GetComponent<BakerMotor>();
        animationController = GetComponent<AIAnimationController>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Forward motion is applied here, not in BakerMotor, whose Update only changes x and y.
        // The scan then runs from the new position.
        transform.position += 17f * Time.deltaTime * Vector3.forward;
        Checkpath();
    }

    void Checkpath()
    {
        float slotPos;

        // Lane alignment test: the fractional part of x over lane spacing must be under 0.01. With
        // spacing 2.2, x 2.2 gives 1.0 and passes, while x 2.19 gives 0.995 and fails. So
        // decisions happen only when x is at or just past a multiple of the spacing.
        slotPos = transform.position.x / infiniteObjectGenerator.slotDistance;
        
        // The box is 0.6 wide and 2 tall with no depth, raised half a unit and swept forward; the
        // whole scan runs only when it hits something.
        if ((slotPos - Mathf.Floor (slotPos) < 0.01f) && !motor.isSlideGoingOn() && Physics.BoxCast(transform.position + 0.5f*Vector3.up, new Vector3(castWidth, 1, 0), transform.forward, out hit, Quaternion.identity, castDistance + infiniteObjectGenerator.delta.z, mask, QueryTriggerInteraction.Collide))
        {
            
            // Side results from a previous scan are cleared so they never carry into this one.
            rightObstacle = null;
            leftObstacle = null;

            // The hit collider may sit on a child object, so its parent is tried next. If neither
            // carries an ObstacleObject, the scan ends with no decision.
            frontObstacle = hit.transform.GetComponent<ObstacleObject>();
            if (frontObstacle == null)
            {
                Debug.LogError("hitObject is " + hit.transform.name);
                frontObstacle = hit.transform.parent.GetComponent<ObstacleObject>();
                if (frontObstacle == null)
                {
                    return;
                }
            }

            // A NO_OBSTACLE marker ends the scan and leaves the previous flags untouched.
            if (frontObstacle.m_obstacletype == ObstacleObject.ObstacleType.NO_OBSTACLE)
            {
                return;
            }
            // Both flag sets are rebuilt from zero for every scan that gets this far.
            exitSlot = Vector3.zero;
            possibleActions = Vector3.zero;

            // Any type other than MUST_AVOID can be handled by jumping or sliding; for example,
            // JUMP_ONLY sets y to 1.
            if (frontObstacle.m_obstacletype != ObstacleObject.ObstacleType.MUST_AVOID)
            {
                possibleActions.y = 1;
            }
            else
            {
                possibleActions.y = 0;
            }

            // When vertical handling works, the current lane is marked usable and the decision is
            // made at once. ObtainFinalResult then sees an exit sum of 1 with y at 1 and calls
            // TakeVerticalDecision. So for the three named lanes, reaching the side scans means y
            // is 0.
            var lane = motor.GetCurrentSlotPosition();
            
            switch (lane)
            {
                case BakerMotor.SlotPosition.Left:
                    possibleActions.z = 1f;
                    if (possibleActions.y == 1f)
                    {
                        exitSlot.x = 1;
                        ObtainFinalResult();
                        return;
                    }
                    break;
                case BakerMotor.SlotPosition.Center:
                    possibleActions.x = 1f;
                    possibleActions.z = 1f;
                    if (possibleActions.y == 1f)
                    {
                        exitSlot.y = 1;
                        ObtainFinalResult();
                        return;
                    }
                    break;
                case BakerMotor.SlotPosition.Right:
                    possibleActions.x = 1f;
                    if (possibleActions.y == 1f)
                    {
                        exitSlot.z = 1;
                        ObtainFinalResult();
                        return;
                    }
                    break;
            }                        

            RaycastHit sideHit;
            // The origin sits on the centre of the current lane at the agent's height and depth,
            // so lateral casts start from lane centre even if x is slightly off it.
            var origin = new Vector3((int)motor.GetCurrentSlotPosition()* infiniteObjectGenerator.slotDistance, transform.position.y , transform.position.z);

            // Each cast sweeps sideways one lane spacing with a box 2 tall and 0.6 deep. A hit
            // marks the neighbouring lane on that side as -1, so the loop below skips it.
            switch(motor.GetCurrentSlotPosition())
            {
                case BakerMotor.SlotPosition.Left:
                    if (Physics.BoxCast(origin + 0.5f * Vector3.up, new Vector3(0, 1, castWidth), transform.right, out sideHit, Quaternion.identity, infiniteObjectGenerator.slotDistance, mask, QueryTriggerInteraction.Collide))
                    {
                        exitSlot.y = -1;
                    }
                    break;
                case BakerMotor.SlotPosition.Center:
                    if (Physics.BoxCast(origin + 0.5f * Vector3.up, new Vector3(0, 1, castWidth), -transform.right, out sideHit, Quaternion.identity, infiniteObjectGenerator.slotDistance, mask, QueryTriggerInteraction.Collide))
                    {
                        exitSlot.x = -1;
                    }

                    if (Physics.BoxCast(origin + 0.5f * Vector3.up, new Vector3(0, 1, castWidth), transform.right, out sideHit, Quaternion.identity, infiniteObjectGenerator.slotDistance , mask, QueryTriggerInteraction.Collide))
                    {
                        exitSlot.z = -1;
                    }
                    break;
                case BakerMotor.SlotPosition.Right:
                    if (Physics.BoxCast(origin + 0.5f * Vector3.up, new Vector3(0, 1, castWidth), -transform.right, out sideHit, Quaternion.identity, infiniteObjectGenerator.slotDistance, mask, QueryTriggerInteraction.Collide))
                    {
                        exitSlot.y = -1;
                    }
                    break;
            }

            // i runs -1, 0, 1, the values BakerMotor.SlotPosition uses for left, centre and right,
            // and the current lane is skipped. A lane found blocked sideways is reset to 0 and is
            // not scanned forward.
            for (int i = -1; i < 2 ; i++)
            {                
                if (i != (int)motor.GetCurrentSlotPosition())
                {                    
                    switch ((AIMotor.SlotPosition)i)
                    {
                        case AIMotor.SlotPosition.Left:
                            if (exitSlot.x == -1)
                            {
                                exitSlot.x = 0;
                                continue;
                            }
                            break;
                        case AIMotor.SlotPosition.Center:
                            if (exitSlot.y == -1)
                            {
                                exitSlot.y = 0;
                                continue;
                            }
                            break;
                        case AIMotor.SlotPosition.Right:
                            if (exitSlot.z == -1)
                            {
                                exitSlot.z = 0;
                                continue;
                            }
                            break;
                    }

                    // This forward cast starts from the neighbouring lane's centre and reaches
                    // indentDistance further than the main cast.
                    origin = new Vector3(i * infiniteObjectGenerator.slotDistance, transform.position.y, transform .position.z);

                    if(Physics.BoxCast(origin + 0.5f*Vector3.up, new Vector3(castWidth, 1, 0), transform.forward, out hit, Quaternion.identity, castDistance + indentDistance + infiniteObjectGenerator.delta.z, mask, QueryTriggerInteraction.Collide))
                    {
                        rightObstacle = hit.transform.GetComponent<ObstacleObject>();
                        // A lane counts as usable if the obstacle there can be jumped or slid. A
                        // hit on MUST_AVOID, on NO_OBSTACLE, or on a collider without
                        // ObstacleObject leaves the lane at 0.
                        if (rightObstacle != null && rightObstacle.m_obstacletype != ObstacleObject.ObstacleType.NO_OBSTACLE && rightObstacle.m_obstacletype != ObstacleObject.ObstacleType.MUST_AVOID)
                        {
                            switch ((AIMotor.SlotPosition)i)
                            {
                                case AIMotor.SlotPosition.Left:
                                    exitSlot.x = 1;
                                    break;
                                case AIMotor.SlotPosition.Center:
                                    exitSlot.y = 1;
                                    break;
                                case AIMotor.SlotPosition.Right:
                                    exitSlot.z = 1;
                                    break;

                            }
                        }
                    }
                    else
                    {
                        // Nothing lies ahead in that lane within reach, so the lane is usable.
                        switch ((AIMotor.SlotPosition)i)
                        {
                            case AIMotor.SlotPosition.Left:
                                exitSlot.x = 1;
                                break;
                            case AIMotor.SlotPosition.Center:
                                exitSlot.y = 1;
                                break;
                            case AIMotor.SlotPosition.Right:
                                exitSlot.z = 1;
                                break;
                        }
                    }
                }
            }
            // Example: centre lane, MUST_AVOID ahead, right side blocked and left lane clear. That
            // gives exitSlot (1, 0, 0) and possibleActions (1, 0, 1), so ObtainFinalResult moves
            // left.
            ObtainFinalResult();
        }
    }

    /// <summary>
    /// Turns the flags into one motor call. With more than one usable lane, it acts vertically only
    /// if all three actions exist; otherwise it strafes by the product tests, or at random when
    /// neither holds. With at most one usable lane, it prefers the vertical action. Otherwise it
    /// heads from the centre toward whichever side lane is marked 1, and from a side lane toward
    /// the centre. From the centre with neither side marked 1, nothing is called.
    /// </summary>
    private void ObtainFinalResult()
    {
        if (exitSlot.x + exitSlot.y + exitSlot.z > 1)
        {
            if ((possibleActions.x + possibleActions.y + possibleActions.z) > 1)
            {
                if ((possibleActions.x + possibleActions.y + possibleActions.z) == 3)
                {
                    TakeVerticalDecision();
                }
                else if (possibleActions.x * possibleActions.y>0)
                {
                    motor.ChangeSlots(true);
                }
                else if (possibleActions.y * possibleActions.z>0)
                {
                    motor.ChangeSlots(false);
                }
                else
                {
                    // Example: centre lane with both side lanes clear gives an exit sum of 2 and
                    // actions (1, 0, 1). Neither product test holds, so a side is picked at
                    // random.
                    motor.ChangeSlots(UnityEngine.Random.value > 0.5f);
                }
            }
            else
            {
                // Only one action exists here: x means moving left and z means moving right, both
                // toward the centre from a side lane.
                if (possibleActions.y == 1)
                {
                    TakeVerticalDecision();
                    return;
                }
                else if (possibleActions.x == 1)
                {
                    motor.ChangeSlots(false);
                    return;
                }
                else if (possibleActions.z == 1)
                {
                    motor.ChangeSlots(true);
                    return;
                }
            }
        }
        else
        {
            if(possibleActions.y == 1)
            {
                TakeVerticalDecision();
                return;
            }
            else if(possibleActions.x+ possibleActions.z == 2)
            { 
                if(exitSlot.x == 1)
                {
                    motor.ChangeSlots(false);
                    return;
                }
                else if (exitSlot.z == 1)
                {
                    motor.ChangeSlots(true);
                    return;
                }
            }
            else if(possibleActions.x ==1)
            {
                motor.ChangeSlots(false);
                return;
            }
            else
            {
                motor.ChangeSlots(true);
                return;

            }
        }
    }

    /// <summary>
    /// JUMP_SLIDE is handled by sliding; any other type calls nothing.
    /// </summary>
    void TakeVerticalDecision()
    {
        switch (frontObstacle.m_obstacletype)
        {
            case ObstacleObject.ObstacleType.JUMP_ONLY:
                motor.Jump();
                break;            
            case ObstacleObject.ObstacleType.SLIDE_ONLY:             
                motor.Slide();
                break;
            case ObstacleObject.ObstacleType.JUMP_SLIDE:
                motor.Slide();
                break;
        }
    }

    /// <summary>
    /// ResetValues relies on the transform cached in BakerMotor.Init, so this must run after the
    /// motor has started. Disabling the motor stops its Update, but this agent's LateUpdate keeps
    /// advancing and scanning; StartRun turns the motor back on.
    /// </summary>
    public void ResetAI()
    {
        motor.ResetValues(false);
        motor.enabled = false;
        // This is set after ResetValues restores the motor's recorded start position, so this
        // fixed point is the one that holds.
        transform.position = new Vector3(0, -0.84f, 17);
        animationController.TriggerRun();
    }

    public void StartRun()
    {
        motor.enabled = true;
    }


}
