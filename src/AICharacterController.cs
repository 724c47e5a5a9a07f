/*
 * Drives a runner character without player input. Each Update first sphere-casts ahead and answers
 * a new obstacle in its lane by jumping, sliding or changing lane. It then raycasts down, first
 * against the platform layer and then the floor layer, to snap the character to the ground or
 * apply jump and fall velocity, and steers x toward the current lane's target position. LateUpdate
 * sets the run animation speed from the distance covered. A slide shrinks the capsule collider
 * until the named doSlide coroutine ends, and pausing stops that coroutine and starts it again.
 * init, called from Awake, must run before anything else because every other method uses the
 * components and singletons it caches.
 */
using UnityEngine;
using System;
using System.Collections;

public class AICharacterController : MonoBehaviour
{

    public PlayerAnimation playerAnimation;
    [HideInInspector]
    public DistanceValueList forwardSpeeds;
    public float horizontalSpeed = 0f; // this is just a cosmetic horizontal movement during character transparent from platform to platform
    [HideInInspector]
    float currentHorizontalDisp; // to reduce it gradually
    float minForwardSpeed;
    float maxForwardSpeed;
    /// <summary>
    /// A slide swaps in this centre together with COLLIDER_HEIGHT_DO_SLIDE, and stopSlide puts back
    /// COLLIDER_CENETR_NORMAL with COLLIDER_HEIGHT_NORMAL, so the collider's top drops from 1.3 to
    /// 0.65.
    /// </summary>
    private Vector3 COLLIDER_CENETR_DO_SLIDE = new Vector3(0, 0.3f, 0);
    private Vector3 COLLIDER_CENETR_NORMAL = new Vector3(0, 0.65f, 0);
    /// <summary>
    /// Spread between the highest and lowest forward speed; LateUpdate divides by it to turn a
    /// speed into a 0..1 fraction.
    /// </summary>
    float forwardSpeedDelta;

    GameManager gameManager;
    InfiniteObjectGenerator infiniteObjectGenerator;

    private Transform thisTransform;
    private CapsuleCollider capsuleCollider;
    private Vector3 targetPosition;
    private Quaternion targetRotation;
    private Vector3 startPosition;
    private Quaternion startRotation;
    private Vector3 turnOffset;
    private Vector3 curveOffset;
    /// <summary>
    /// Sideways offset of the chosen lane: the slot's integer value times slotDistance, so with
    /// slotDistance 2 a slot of value 1 gives 2.
    /// </summary>
    private float targetSlotValue;

    public SlotPosition currentSlotPosition;
    private bool onGround;
    private float pauseTime;

    // Jump Stuff
    public int jumpHeight;
    /// <summary>
    /// Current upward speed of a jump; it starts at jumpHeight and gravity is added to it every
    /// airborne frame.
    /// </summary>
    float jumpSpeed;
    bool isJumping;
    /// <summary>
    /// True from jump() until the first airborne frame, so the grounded branch of Update does not
    /// end the jump on the frame it starts.
    /// </summary>
    bool isJumpPending;
    bool isSliding;
    int platformLayer;
    /// <summary>
    /// Set to -1 as a marker when the character is grounded this frame; any other value makes
    /// Update apply jump or fall velocity.
    /// </summary>
    float hitDistance;
    int prevHitHashCode;
    int floorLayer;
    public float gravity;
    /// <summary>
    /// Set on a grounded frame so the next airborne frame skips both the fall velocity and the
    /// clamp to the ground point.
    /// </summary>
    bool skipFrame;
    float jumpLandTime;
    private const float COLLIDER_HEIGHT_DO_SLIDE = 0.65f;
    private const float COLLIDER_HEIGHT_NORMAL = 1.3f;

    // Slide Stuff
    public float slideDuration;
    /// <summary>
    /// Holds the slide's duration and start time so that a pause can stop the slide and resume it
    /// later.
    /// </summary>
    CoroutineData slideData;
    int obstacleLayer;
    public float radius = 0.65f;
    /// <summary>
    /// Kept between frames so DodgeObstacle reacts only once to each new collider it hits.
    /// </summary>
    RaycastHit obstacleHit;


    public Vector3 placement;

    internal VillainAIController m_VillainController;

    void Awake()
    {
        init();
    }

    public void init()
    {
        thisTransform = transform;
        capsuleCollider = GetComponent<CapsuleCollider>();
        playerAnimation = GetComponent<PlayerAnimation>();
        playerAnimation.init();

        // Platform and floor are turned into bit masks for Physics.Raycast, while obstacleLayer
        // keeps the plain layer index.
        platformLayer = 1 << LayerMask.NameToLayer("Platform");
        floorLayer = 1 << LayerMask.NameToLayer("Floor");
        obstacleLayer = LayerMask.NameToLayer("Obstacle");

        startPosition = thisTransform.position;
        startRotation = thisTransform.rotation;
        slideData = new CoroutineData();

        infiniteObjectGenerator = InfiniteObjectGenerator.instance;
        gameManager = GameManager.instance;

        forwardSpeeds.init(); // make sure that it won't miss any difficulty data
        targetSlotValue = (int)currentSlotPosition * infiniteObjectGenerator.slotDistance;
        currentSlotPosition = SlotPosition.Center;
        forwardSpeeds.getMinMaxValue(out minForwardSpeed, out maxForwardSpeed);
        forwardSpeedDelta = maxForwardSpeed - minForwardSpeed;

        GameManager.instance.onPauseGame += gamePaused;
        // reset uses slideData, playerAnimation and infiniteObjectGenerator, so it has to come
        // after they are assigned above.
        reset();

        m_VillainController = GetComponent<VillainAIController>();
    }
    

    void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Runs in a fixed order: obstacle reaction, then vertical motion, then horizontal steering and
    /// the move, then the keyboard keys.
    /// </summary>
    void Update()
    {
        DodgeObstacle();


        RaycastHit hit;
        Vector3 v = Vector3.zero;

        // The ray starts at the collider centre and has no length limit. The floor layer is only
        // tried when no platform lies below.
        if (Physics.Raycast(thisTransform.position + capsuleCollider.center, -thisTransform.up, out hit, float.PositiveInfinity, platformLayer))
        {
            hitDistance = hit.distance;
            if (prevHitHashCode != hit.GetHashCode())
            {
                prevHitHashCode = hit.GetHashCode();
            }

            // With the normal collider centre 0.65 above the origin, a distance of at most 0.65
            // means the origin is at or below the surface that was hit.
            if (hit.distance <= 0.65f + 0.0001f)
            { // boundary condition to detect nearly zero difference

                onGround = true;
                if (isJumping)
                {
                    // On the frame a jump starts the character is still on the ground, so the
                    // first upward step is applied here and it is marked airborne.
                    if (isJumpPending)
                    {
                        v.y += jumpSpeed;
                        jumpSpeed += gravity * Time.deltaTime;
                        onGround = false;

                    }
                    else
                    {
                        // Ground contact after the pending flag was cleared means the character
                        // has landed, so the jump ends and the run animation plays again.
                        isJumping = false;
                        jumpLandTime = Time.time;
                        if (enabled && GameManager.instance.isGameActive())
                        {
                            playerAnimation.run();
                        }
                    }
                }
                else
                {
                    // When not jumping, the character is snapped to the surface height.
                    Vector3 pos = thisTransform.position;
                    pos.y = hit.point.y;
                    thisTransform.position = pos;
                }
                skipFrame = true;
                hitDistance = -1f;

            }


        }
        else if (Physics.Raycast(thisTransform.position + capsuleCollider.center, -thisTransform.up, out hit, float.PositiveInfinity, floorLayer))
        {

            hitDistance = hit.distance;
            if (hit.distance <= 0.65f + 0.0001f)
            { // boundary condition to detect nearly zero difference

                onGround = true;
                hitDistance = -1f;

            }
        }



        if (hitDistance != -1)
        {
            if (isJumping)
            {
                v.y += jumpSpeed;
                jumpSpeed += gravity * Time.deltaTime;
                if (isJumpPending)
                {
                    // After the first airborne frame the jump is no longer pending, so the next
                    // ground contact counts as a landing.
                    isJumpPending = false;

                }
            }
            else
            {
                // When falling without a jump, gravity is used directly as a constant vertical
                // velocity and is not accumulated.
                if (!skipFrame)
                    v.y = gravity;
            }
            if (skipFrame)
            {
                skipFrame = false;
            }
            else
            {
                if (hitDistance != 0)
                {
                    // Limits a downward step so it stops at the hit point. For example, y 1.0, hit
                    // 0.5, v.y -20 and dt 0.05 would end at 0.0, so v.y becomes (0.5-1.0)/0.05 =
                    // -10.
                    if (thisTransform.position.y + v.y * Time.deltaTime < hit.point.y)
                    {
                        v.y = (hit.point.y - thisTransform.position.y) / Time.deltaTime;
                    }
                    
                }
            }

            onGround = false;
        }


        // After a lane change sets this to 10, it rises by one each frame while it is no more than
        // horizontalSpeed, which raises the sideways speed cap.
        if (currentHorizontalDisp <= horizontalSpeed)
        {
            currentHorizontalDisp++; // this makes smooth start to horizaontal movement
        }

        var deltaX = (targetPosition.x - thisTransform.position.x) * Mathf.Abs(Mathf.Cos(targetRotation.eulerAngles.y * Mathf.Deg2Rad)) / Time.deltaTime;
        var deltaZ = (targetPosition.z - thisTransform.position.z) * Mathf.Abs(Mathf.Sin(targetRotation.eulerAngles.y * Mathf.Deg2Rad)) / Time.deltaTime;
        v.x += Mathf.Clamp(deltaX, -currentHorizontalDisp, currentHorizontalDisp);
        v.z += Mathf.Clamp(deltaZ, 0,0 );

        thisTransform.position += v * Time.deltaTime;

        if (Input.GetKeyUp(KeyCode.L))
        {
            changeSlots(false);
        }
        if (Input.GetKeyUp(KeyCode.R))
        {
            changeSlots(true);
        }
        if (Input.GetKeyUp(KeyCode.H))
        {
            changeSlots(SlotPosition.Left);
        }
        if (Input.GetKeyUp(KeyCode.I))
        {
            changeSlots(SlotPosition.Right);
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            jump(false);
        }
        if (Input.GetKeyUp(KeyCode.LeftAlt))
        {
            slide();
        }


    }

    /// <summary>
    /// The sphere cast hits all layers and reaches radius+10 ahead. The ObstacleObject is looked up
    /// on the collider or its parent; a parent's obstacle is treated as being in the current lane.
    /// </summary>
    void DodgeObstacle()
    {
        RaycastHit old = obstacleHit;
        Debug.DrawRay(thisTransform.position + capsuleCollider.center + placement, thisTransform.forward, Color.red, 0.1f);

        if (Physics.SphereCast(thisTransform.position + capsuleCollider.center + placement, radius, thisTransform.forward, out obstacleHit, radius + 10))
        {
            if (old.collider != obstacleHit.collider)
            {
                ObstacleObject.ObstacleType type = ObstacleObject.ObstacleType.NONE;
                ObstacleObject obstObject = obstacleHit.collider.GetComponent<ObstacleObject>();
                SlotPosition pos = SlotPosition.Center;
                if (obstObject != null)
                {
                    pos = obstObject.currentslot;
                }

                if (obstObject != null)
                {
                    type = obstObject.m_obstacletype;
                    // Colliders named bridgepillar also get a random lane change, on top of the
                    // action for their type.
                    if (obstacleHit.collider.name.Contains("bridgepillar"))
                    {
                        changeSlots((UnityEngine.Random.value > 0.5f));
                    }
                }
                else if (obstacleHit.collider.GetComponent<MovingObstacleObject>() != null)
                {
                    type = obstacleHit.collider.GetComponent<MovingObstacleObject>().m_obstacletype;
                }
                else if (obstacleHit.collider.transform.parent != null && obstacleHit.collider.transform.parent.GetComponent<ObstacleObject>() != null)
                {
                    obstObject = obstacleHit.collider.transform.parent.GetComponent<ObstacleObject>();
                    type = obstObject.m_obstacletype;
                    pos = this.currentSlotPosition;
                }
                if (obstObject != null)
                {
                    // Only an obstacle in the character's own lane causes a jump, slide or lane
                    // change.
                    if (currentSlotPosition == pos)
                    {
                        if (type == ObstacleObject.ObstacleType.JUMP_ONLY)
                        {
                            jump(false);
                        }
                        else if (type == ObstacleObject.ObstacleType.SLIDE_ONLY)
                        {
                            slide();
                        }
                        else if (type == ObstacleObject.ObstacleType.JUMP_SLIDE)
                        {
                            if (UnityEngine.Random.value > 0.5f)
                            {
                                jump(false);
                            }
                            else
                            {
                                slide();
                            }
                        }
                        else if(type == ObstacleObject.ObstacleType.MUST_AVOID)
                        {
                            changeSlots((UnityEngine.Random.value > 0.5f));
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// isSliding is always cleared, but the collider is restored only while the game is active.
    /// force plays run unless a revive is active; doSlide passes false because it has already
    /// played run.
    /// </summary>
    void stopSlide(bool force)
    {
        isSliding = false;
        if (!gameManager.isGameActive())
        {
            return;
        }
        if (force && gameManager.isGameActive() && !GameManager.instance.isReviveActive)
        {
            playerAnimation.run();
        }
        capsuleCollider.height = COLLIDER_HEIGHT_NORMAL;
        capsuleCollider.center = COLLIDER_CENETR_NORMAL;
    }

    /// <summary>
    /// Skipped while the game is inactive, while the death animation plays, or while the player
    /// should not run.
    /// </summary>
    public void LateUpdate()
    {
        if (!gameManager.isGameActive() || PlayerController.instance.bDeathAnimatPlaying)
        {
            return;
        }

        if (!GameManager.instance.shouldPlayerRun)
        {
            return;
        }


        var value = forwardSpeeds.getValue(PlayerController.instance.totalMoveDistance, gameObject.name);
        if (gameManager.shouldPlayerRun && !gameManager.isReviveActive)
        {
            // The second argument is the speed's fraction of the range: min 10, max 20 and value
            // 15 give 0.5, and a zero range gives 1.
            playerAnimation.setRunSpeed(value, forwardSpeedDelta == 0 ? 1f : (value - minForwardSpeed) / forwardSpeedDelta);
        }
        
    }

    public void ResetAnimationSpeed()
    {
        playerAnimation.setRunSpeed(17, 0);
    }

    /// <summary>
    /// Works only when jumpHeight is positive and the character is grounded, and fromTrigger calls
    /// are ignored. It does not touch the collider, so a slide keeps its shrunk collider until
    /// doSlide ends.
    /// </summary>
    public void jump(bool fromTrigger)
    {
        if (jumpHeight > 0 && !inAir())
        {
            if (fromTrigger)
            {
                return;
            }
            jumpSpeed = jumpHeight;
            isJumping = isJumpPending = true;
            if (!isSliding)
            {
                playerAnimation.Jump();
            }
            else if (isSliding == true)
            {
                playerAnimation.JumpFromSlide();
            }
        }
    }

    /// <summary>
    /// If the player should not run, a slide is refused on the ground but allowed in the air. A
    /// slide in the air cancels the jump at once, so Update then falls at gravity speed. The
    /// coroutine is started by name so gamePaused can stop it by the same name.
    /// </summary>
    public void slide()
    {

        if (GameManager.instance.shouldPlayerRun == false && !inAir())
        {
            return;
        }
        if (!GameManager.instance.isGameActive())
        {
            return;
        }
        if (slideDuration > 0 && !isSliding)
        {
            isSliding = true;
            if (inAir())
            {
                isJumping = false;
                jumpLandTime = Time.time;
                playerAnimation.slideFromJump();
            }
            else
            {
                playerAnimation.slide();
            }
            capsuleCollider.height = COLLIDER_HEIGHT_DO_SLIDE;
            capsuleCollider.center = COLLIDER_CENETR_DO_SLIDE;
            slideData.duration = slideDuration;
            StartCoroutine("doSlide");
        }
    }

    /// <summary>
    /// gamePaused starts this again from the top after a pause, with whatever duration
    /// slideData.calcuateNewDuration left in it.
    /// </summary>
    IEnumerator doSlide()
    {
        slideData.startTime = Time.time;
        yield return new WaitForSeconds(slideData.duration);
        if (enabled && GameManager.instance.isGameActive())
        { // if condition is not true then it means game is over
            playerAnimation.run();
            yield return new WaitForSeconds(playerAnimation.runTransitionTime);
        }
        stopSlide(false);
    }


    /// <summary>
    /// At yaw 0, x is the lane offset alone and z is the start z. At yaw 90, x is the start x and z
    /// is minus the lane offset, so the lane offset always lies across the facing direction.
    /// </summary>
    public void updateTargetPosition(float yAngle)
    {
        targetPosition.x = startPosition.x * Mathf.Abs(Mathf.Sin(yAngle * Mathf.Deg2Rad));
        targetPosition.z = startPosition.z * Mathf.Abs(Mathf.Cos(yAngle * Mathf.Deg2Rad));
        targetPosition += turnOffset + curveOffset;
        targetPosition.x += targetSlotValue * Mathf.Cos(yAngle * Mathf.Deg2Rad);
        targetPosition.z += targetSlotValue * -Mathf.Sin(yAngle * Mathf.Deg2Rad);
    }

    /// <summary>
    /// The result is clamped to -1..1, so moving outward from an outer lane gives the same slot and
    /// the other overload returns at once.
    /// </summary>
    public void changeSlots(bool right)
    {
        var nextSlot = (SlotPosition)Mathf.Clamp((int)currentSlotPosition + (right ? 1 : -1), -1, 1);
        changeSlots(nextSlot);
    }

    /// <summary>
    /// A jump across two lanes goes to Center first and schedules the far lane 0.25 s later, so the
    /// second hop is a single lane. Setting currentHorizontalDisp to 10 restarts the sideways speed
    /// cap.
    /// </summary>
    public void changeSlots(SlotPosition targetSlot)
    {
        if (targetSlot == currentSlotPosition)
        {
            return;
        }
        var finalSlot = targetSlot;
        var isTwoLanesAway = Mathf.Abs((int)targetSlot - (int)currentSlotPosition) == 2;
        if (isTwoLanesAway)
        {
            targetSlot = SlotPosition.Center;
        }

        if (!inAir())
        {
            playerAnimation.strafe((int)currentSlotPosition < (int)targetSlot);
        }
        else
        {
            playerAnimation.Flystrafe((int)currentSlotPosition < (int)targetSlot);
        }
        currentSlotPosition = targetSlot;
        currentHorizontalDisp = 10;
        targetSlotValue = (int)currentSlotPosition * infiniteObjectGenerator.slotDistance;
        updateTargetPosition(targetRotation.eulerAngles.y);

        if (isTwoLanesAway)
        {
            StartCoroutine(waitforsecondstochangelane(finalSlot));
        }
    }
    IEnumerator waitforsecondstochangelane(SlotPosition pos)
    {
        yield return new WaitForSeconds(0.25f);
        changeSlots(pos);
    }
    #region API

    public SlotPosition getCurrentSlotPosition()
    {
        return currentSlotPosition;
    }
   

    public bool inAir()
    {
        return !onGround;
    }

    #endregion

    public void Run()
    {
        playerAnimation.setRunSpeed(1,1);
    }

    /// <summary>
    /// Returns to the start pose, the centre lane and the start rotation, and resets the animation
    /// and the speed table.
    /// </summary>
    public void reset()
    {
        thisTransform.position = startPosition;
        thisTransform.rotation = startRotation;

        slideData.duration = 0f;

        onGround = true;
        prevHitHashCode = -1;
        currentSlotPosition = SlotPosition.Center;
        targetSlotValue = (int)currentSlotPosition * infiniteObjectGenerator.slotDistance;
        playerAnimation.reset();
        forwardSpeeds.reset();

        targetRotation = startRotation;
        updateTargetPosition(targetRotation.eulerAngles.y);

        StartIdleAnim();
    }

    public void StartIdleAnim() {
        playerAnimation.MoveToIdleFromCatch();
    }

    public void OnDestroy()
    {
        gameManager.onPauseGame -= gamePaused;
        Debug.Log("Destroying CharacterController");
    }

    /// <summary>
    /// Disabling the component stops Update and LateUpdate. A running slide is stopped and given a
    /// new duration on pause, then started again on resume.
    /// </summary>
    void gamePaused(bool paused)
    {
        if (paused)
        {
            pauseTime = Time.time;
            enabled = false;
        }
        else
        {
            enabled = true;
        }

        if (isSliding)
        { // handling slide during game pause
            if (paused)
            {
                StopCoroutine("doSlide");
                slideData.calcuateNewDuration();
            }
            else
            {
                StartCoroutine("doSlide");
            }
        }
    }


    public void TurnFront() {
        VillainAIController .IsVillainStanding= false;
        playerAnimation.TurnFront();
    }

    public void StartWickedAnimation(bool isstanding =true)
    {
        VillainAIController.IsVillainStanding = isstanding;
        playerAnimation.StartWickedAnimation();
    }

    
}
