/*
 * Kinematic lane motor for the runner. Init forces the rigidbody to be moved only by script,
 * builds layer masks and resets state. Each Update raycasts down to platforms or floor to ground,
 * launch or drop the body, then eases x toward the target lane under a speed cap. ChangeSlots sets
 * the target lane, and Jump sets an upward speed that Update integrates with gravity. Slide
 * shrinks the capsule for slideDuration through a coroutine, and Update reads and clears the jump
 * flags that Jump and Slide set.
 */
using System;
using System.Collections;
using UnityEngine;

public class BakerMotor : MonoBehaviour {

    /// <summary>
    /// The values double as lane multipliers: lane times slot spacing gives the lane's x, so Right
    /// with spacing 2.2 sits at x 2.2.
    /// </summary>
    public enum SlotPosition
    {
        Left = -1,
        Center = 0,
        Right = 1,
    }

    /// <summary>
    /// Cap in units per second on sideways speed while changing lanes.
    /// </summary>
    public float horizontalSpeed = 15;
    public float gearUpSpeed = 17;
    public float jumpHeight = 5;
    /// <summary>
    /// Added to jumpSpeed per second while jumping. When not jumping, it is also used directly as
    /// the falling speed.
    /// </summary>
    public float gravity = -15;
    public float slideDuration = .75f;
    public Vector3 rayCastOrigin = new Vector3 (0,1.4f,0.2f);

    /// <summary>
    /// Slides are refused while the body's world y is above this.
    /// </summary>
    public float minHeightForSlide = 3f;

    /// <summary>
    /// Capsule centre while sliding; it pairs with COLLIDER_HEIGHT_DO_SLIDE, and the NORMAL pair
    /// restores the full shape.
    /// </summary>
    Vector3 COLLIDER_CENETR_DO_SLIDE = new Vector3(0, 0.3f, 0);
    Vector3 COLLIDER_CENETR_NORMAL = new Vector3(0, 1f, 0);

    [HideInInspector]
    public DistanceValueList forwardSpeeds;
    /// <summary>
    /// Minimum seconds between landing and the next jump.
    /// </summary>
    public float repeatedJumpDelay = 0;
    /// <summary>
    /// Added to the hit point when snapping to ground, and to the grounding threshold.
    /// </summary>
    public Vector3 pivotOffset;
    
    float jumpForce;
    float jumpDownwardForce;

    Transform thisTransform;
    CapsuleCollider capsuleCollider;
    public InfiniteObjectGenerator infiniteObjectGenerator;
    PowerUpManager powerUpManager;

    GameManager gameManager;
    AIAnimationController animationController;

    Vector3 forwardVelocity;
    float totalMoveDistance;
    /// <summary>
    /// Changed only by ResetValues and ChangeSlots; BakerAgent reads it through
    /// GetCurrentSlotPosition.
    /// </summary>
    SlotPosition currentSlotPosition;
    Quaternion targetRotation;
    Vector3 targetPosition;
    float targetHorizontalPosition;
    /// <summary>
    /// Gates UpdateTargetPosition; ResetValues sets it true.
    /// </summary>
    bool canUpdatePosition;
    
    float minForwardSpeed;
    float maxForwardSpeed;
    float forwardSpeedDelta;
    
    float jumpSpeed;
    bool isJumping;
    /// <summary>
    /// True from Jump until the first frame off the ground, so the grounded branch of Update
    /// launches instead of landing.
    /// </summary>
    bool isJumpPending;
    bool isSliding;
    bool isStumbling;
    float turnRequestTime;
    bool turnRightRequest;
    float turnTime;
    float jumpLandTime;
    public bool onGround;
    /// <summary>
    /// Set on each grounded frame; on the next frame off the ground, the constant fall speed is
    /// skipped once.
    /// </summary>
    bool skipFrame;
    Transform prevHitTransform;
    
    float reviveTime;
    
    int platformLayer;
    int floorLayer;
    int wallLayer;
    int obstacleLayer;

    Vector3 startPosition;
    Quaternion startRotation;
    
    Vector3 turnOffset;
    Vector3 curveOffset;
    Vector3 prevTurnOffset;
    PlatformObject platformObject;
    
    float curveMoveDistance;
    float curveTime;
    int curveDistanceMapIndex;
    bool followCurve;
    
    CoroutineData slideData;
    CoroutineData stumbleData;
    
    
    bool pauseCollisionParticlePlaying;
    bool pauseCoinParticlePlaying;
    bool pauseSecondaryCoinParticlePlaying;
    bool pauseGroundParticlePlaying;
    const float COLLIDER_HEIGHT_DO_SLIDE = 0.65f;
    const float COLLIDER_HEIGHT_NORMAL = 2f;
    /// <summary>
    /// Lane spacing used only by ResetValues; ChangeSlots uses the generator's slotDistance
    /// instead.
    /// </summary>
    const float SLOT_DISTANCE = 2.2f;
    
    public void Awake()
    {
        animationController = GetComponent<AIAnimationController>();
    }
    // Use this for initialization
    public void Start ()
    {
        Init();
    }
    
    public void Init()
    {
        
        forwardVelocity = new Vector3(0, 0, gearUpSpeed);
        
        // Deprecated values backwards compatibility.
        if (jumpForce != 0 && jumpHeight == 0)
        {
            Debug.LogError("PlayerController.jumpForce is deprecated. Use jumpHeight instead.");
            jumpHeight = jumpForce;
        }
        
        if (jumpDownwardForce != 0 && gravity == 0)
        {
            Debug.LogError("PlayerController.jumpDownwardForce is deprecated. Use gravity instead.");
            gravity = jumpDownwardForce;
        }
        
        // The body is moved only by this script, so the rigidbody is forced to be kinematic,
        // gravity-free and fully frozen. An error is logged for each setting changed.
        Rigidbody rb = GetComponent <Rigidbody> ();
        if (rb != null)
        {
            if (rb.useGravity)
            {
                Debug.LogError("The rigidbody no longer needs to use gravity. Disabling.");
                rb.useGravity = false;
            }
            
            if (!rb.isKinematic)
            {
                Debug.LogError("The rigidbody should be kinematic. Enabling.");
                rb.isKinematic = true;
            }
            
            if (rb.constraints != (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ))
            {
                Debug.LogError("The rigidbody should freeze all constraints. The PlayerController will take care of the physics.");
                rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            }
        }
        
        // Each mask holds one bit, the layer index shifted, for use as a raycast layer mask.
        platformLayer = 1 << LayerMask.NameToLayer ("Platform");
        floorLayer = 1 << LayerMask.NameToLayer ("Floor");
        wallLayer = 1 << LayerMask.NameToLayer ("Wall");
        obstacleLayer = 1 << LayerMask.NameToLayer ("Obstacle");
        
        thisTransform        = transform;
        capsuleCollider      = GetComponent <CapsuleCollider> ();
        startPosition        = thisTransform.position;
        startRotation        = thisTransform.rotation;
        slideData            = new CoroutineData();
        stumbleData          = new CoroutineData();
        forwardSpeedDelta    = maxForwardSpeed - minForwardSpeed;
        
        // thisTransform and startPosition must be set before this call, because a full reset
        // writes position and rotation through thisTransform.
        ResetValues (false);
        StartGame ();
    }
    
    /// <summary>
    /// A revive keeps lane, position and travelled distance and only records reviveTime. A full
    /// reset puts the body back on the centre lane at the start pose.
    /// </summary>
    public void ResetValues (bool fromRevive)
    {
        jumpSpeed                = 0;
        isJumping                = false;
        isJumpPending            = false;
        isSliding                = false;
        isStumbling              = false;
        onGround                 = true;
        prevHitTransform         = null;
        canUpdatePosition        = true;
        pauseCollisionParticlePlaying     = false;
        jumpLandTime             = Time.time;
        platformObject           = null;
        curveTime                = -1;
        curveMoveDistance        = 0;
        curveDistanceMapIndex    = 0;
        followCurve              = false;
        
        if (!fromRevive)
        {
            currentSlotPosition		= SlotPosition.Center;
            // Centre gives 0 whatever the spacing.
            targetHorizontalPosition = (int) currentSlotPosition * SLOT_DISTANCE;
            totalMoveDistance        = 0;
            turnOffset               = prevTurnOffset = Vector3.zero;
            curveOffset              = Vector3.zero;
            thisTransform.position   = startPosition;
            thisTransform.rotation   = startRotation;
            targetRotation           = startRotation;
            UpdateTargetPosition ();
            reviveTime               = -1;
        }
        else
        {
            reviveTime               = Time.time;
        }
        
        
    }
    
    public void StartGame ()
    {
        enabled = true;
    }
    

    // Update is called once per frame
    public void Update()
    {
        Vector3 move = Vector3.zero;

        float distance = 0f;

        RaycastHit hit;

        // The ray starts rayCastOrigin above the pivot, shifted by the generator's delta, and
        // looks down with unlimited range at platforms only. The floor ray below is tried only
        // when this one misses.
        if (Physics.Raycast(transform.position + rayCastOrigin + infiniteObjectGenerator.delta, -transform.up, out hit, Mathf.Infinity, platformLayer))
        {
            distance = hit.distance;
            PlatformObject info;

            // The PlatformObject lookup runs only when the ray meets a new transform, checking the
            // hit object first and then its parent.
            if (!hit.transform.Equals(prevHitTransform))
            {
                prevHitTransform = hit.transform;

                if ((info = hit.transform.GetComponent<PlatformObject>()) != null ||
                    (info = hit.transform.parent.GetComponent<PlatformObject>()) != null)
                {
                    if (info != platformObject)
                    {
                        platformObject = info;
                    }
                }
            }

            // Handle grounding/landing.
            if (hit.distance <= rayCastOrigin.y + 0.1f + pivotOffset.y)
            {
                // Grounding threshold: with rayCastOrigin.y 1.4 and pivotOffset.y 0, a hit within
                // 1.5 counts, so feet within about 0.1 above the surface, before the delta shift.
                onGround = true;
                if (isJumping)
                {
                    // A jump was just requested, so the body launches this frame instead of
                    // landing, and onGround stays false.
                    if (isJumpPending)
                    {
                        move.y += jumpSpeed;
                        jumpSpeed += gravity * Time.deltaTime;
                        onGround = false;
                    }
                    else
                    {
                        isJumping = false;
                        jumpLandTime = Time.time;
                    }
                }
                else
                {
                    // Not jumping, so y snaps onto the surface plus pivotOffset.
                    Vector3 position = thisTransform.position;
                    position.y = hit.point.y;
                    thisTransform.position = position + pivotOffset;
                }

                // distance -1 marks this frame as grounded so the airborne block below is skipped;
                // skipFrame grants one later frame without forced falling.
                skipFrame = true;
                distance = -1;
            }
        }
        else if (Physics.Raycast(transform.position + Vector3.up, -transform.up, out hit, Mathf.Infinity, floorLayer))
        {
            distance = hit.distance;
        }

        // Airborne case. While jumping, jumpSpeed is integrated, and the pending flag clears on
        // the first frame off the ground so a later grounded frame lands. Without a jump, y moves
        // at the constant gravity speed, -15 units per second by default, except on the frame
        // right after leaving ground.
        if (distance != -1)
        {
            if (isJumping)
            {
                move.y += jumpSpeed;                
                jumpSpeed += gravity * Time.deltaTime;

                if (isJumpPending)
                {
                    isJumpPending = false;
                }
            }
            else if(!skipFrame)
            {
                move.y = gravity;
            }

            // distance stays 0 when neither ray hit, and in that case the cached platform is
            // dropped.
            if (!skipFrame && distance == 0)
            {
                platformObject = null;
            }

            if (skipFrame)
            {
                skipFrame = false;
            }

            onGround = false;
        }

        Vector3 currentPosition = thisTransform.position;

        // Floor clamp: if this frame's step would pass below the hit point, move.y is set to land
        // exactly on it. When neither ray hit, hit holds default values and its point y is 0.
        if (currentPosition.y + move.y * Time.deltaTime < hit.point.y)
        {
            isJumpPending = false;

            Vector3 newPosition = hit.point;
            move.y = (newPosition.y - thisTransform.position.y) / Time.deltaTime;
        }

        // Add in horizontal movement.
        {

            // Set velocity
            float forwardVelocityMagnitude = (targetPosition.x - thisTransform.position.x) * Mathf.Abs(Mathf.Cos(targetRotation.eulerAngles.y * Mathf.Deg2Rad)) / Time.deltaTime;
            // The raw value is the speed that would close the x gap in one frame, scaled by the
            // absolute cosine of yaw, and it is then capped. From x 0 to 2.2 at speed 15 and 0.02
            // s per frame, the raw 110 clamps to 15, moving 0.3 per frame. The final 0.1 gap gives
            // 5, which lands exactly on the lane.
            move.x += Mathf.Clamp(forwardVelocityMagnitude, -horizontalSpeed, horizontalSpeed);

            // Move the object.
            thisTransform.position += move * Time.deltaTime;

        }
	}
    
    /// <summary>
    /// Reads the platform cached by Update: passing true asks about turn flags, false about any
    /// slope. Returns false when no platform is cached.
    /// </summary>
    public bool AbovePlatform (bool aboveTurn)
    {
        if (platformObject != null)
        {
            if (aboveTurn)
            {
                return platformObject.rightTurn || platformObject.leftTurn;
            }
            else
            {
                return platformObject.slope != PlatformSlope.None;
            }
        }
        
        return false;
    }
    
    public void ChangeSlots (bool right)
    {
        // Clamped one-step move: from Right, a right request gives clamp(2) = 1, the same lane, so
        // nothing happens.
        SlotPosition targetSlot = (SlotPosition) Mathf.Clamp((int) currentSlotPosition + ((right) ? 1 : -1), -1, 1);
        
        ChangeSlots (targetSlot);
    }
    
    public void ChangeSlots (SlotPosition targetSlot)
    {

        // A request for the current lane returns before the strafe animation plays.
        if (targetSlot == currentSlotPosition)
        {
            return;
        }
        
        animationController.Strafe((int)currentSlotPosition < (int)targetSlot);
        currentSlotPosition          = targetSlot;
        // Target x is lane index times the generator's spacing; Update then moves toward it at no
        // more than horizontalSpeed.
        targetHorizontalPosition     = (int)currentSlotPosition * infiniteObjectGenerator.slotDistance;
        UpdateTargetPosition ();
    }

    public SlotPosition GetCurrentSlotPosition()
    {
        return currentSlotPosition;
    }

    private void UpdateTargetPosition ()
    {
        // Can we update the target position?
        if (!canUpdatePosition)
        {
            return;
        }
        targetPosition.x = targetHorizontalPosition;
    }

    public void Jump()
    {
        // Refused in the air, while sliding, on a slope, or sooner than repeatedJumpDelay after
        // landing. jumpSpeed is a starting upward speed: with 5 and gravity -15, it reaches zero
        // after about 0.33 s, a rise of about 0.83 units.
        if (jumpHeight > 0 &&
            !InAir() &&
            !isSliding &&
            !AbovePlatform(false) &&
            Time.time - jumpLandTime > repeatedJumpDelay)
        {
            jumpSpeed = jumpHeight;
            // isJumpPending lets the next grounded Update launch the body instead of landing it.
            isJumping = isJumpPending = true;            
        }
    }
    
    public bool InAir ()
    {
        return !onGround;
    }
    
    public bool isSlideGoingOn()
    {
        return isSliding;
    }
    /// <summary>
    /// Returns without sliding when the player should not run and the motor is grounded, when the
    /// game is inactive, or above minHeightForSlide. Otherwise it counts the slide overall and per
    /// lane in DataManager, cancels any jump, shrinks the capsule and starts the timer coroutine.
    /// </summary>
    public void Slide()
    {
        if (!GameManager.instance.shouldPlayerRun && !InAir())
        {
            return;
        }

        if (!GameManager.instance.isGameActive())
        {
            return;
        }

        if (transform.position.y > minHeightForSlide)
        {
            return;
        }
        
        bool validSlide = false;
        if (slideDuration > 0 && !isSliding)
        {
            isSliding = true;
            DataManager.instance.SetSlideCount(DataManager.instance.GetSlideCount() + 1);
            BakerMotor.SlotPosition lane = GetCurrentSlotPosition();
            switch (lane)
            {
                case BakerMotor.SlotPosition.Center:
                    DataManager.instance.SetCentreSlideCount(DataManager.instance.GetCentreSlideCount() + 1);
                    break;
                case BakerMotor.SlotPosition.Left:
                    DataManager.instance.SetLeftSlideCount(DataManager.instance.GetLeftSlideCount() + 1);
                    break;
                case BakerMotor.SlotPosition.Right:
                    DataManager.instance.SetRightSlideCount(DataManager.instance.GetRightSlideCount() + 1);
                    break;

            }           

            // In the air the jump is cancelled, so Update stops integrating jumpSpeed and drops
            // the body at gravity speed.
            if (InAir())
            {
                isJumping = false;
                jumpLandTime = Time.time;
                animationController.TriggerSlide();
            }
            else
            {
                animationController.TriggerSlide();
            }
            // The capsule is cut to 0.65 high, centred at 0.3, until stopSlide restores 2 and 1.
            capsuleCollider.height = COLLIDER_HEIGHT_DO_SLIDE;
            capsuleCollider.center = COLLIDER_CENETR_DO_SLIDE;
            slideData.duration = slideDuration;
            // Started by name, so the string must match the method name.
            StartCoroutine("doSlide");   
        }
    }

    IEnumerator doSlide()
    {

        // StartCoroutine runs this body up to its first yield at once, with the position Slide
        // just checked. So the else branch runs only when y equals minHeightForSlide exactly.
        if (transform.position.y < minHeightForSlide)
        {
            slideData.startTime = Time.time;
            yield return new WaitForSeconds(slideData.duration);

            // isSliding stays true for the whole wait, so BakerAgent skips path checks and further
            // Slide calls are ignored.
            stopSlide(false);
        }
        else
        {
            isSliding = false;
            yield return null;
        }
    }

    private void stopSlide(bool force)
    {
        isSliding = false;
        capsuleCollider.height  = COLLIDER_HEIGHT_NORMAL;
        capsuleCollider.center = COLLIDER_CENETR_NORMAL;
    }
}
