/*
 * Drives an AI runner by writing its transform directly, with the rigidbody forced kinematic and
 * fully frozen. Each Update casts a ray down onto platform, then floor, layers. It uses the hit to
 * snap to the ground, run the jump arc or fall, and ease x toward the current lane's target. Jump
 * and Slide only set flags and the collider shape; Update and the doSlide coroutine consume them,
 * and stopSlide restores the capsule. The pull-in methods are meant to be called repeatedly: each
 * steps z toward one configured point, clamps it there and raises the matching Action.
 */
using UnityEngine;
using System.Collections;
using System;

// this script controls the movement of the ai character.

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CapsuleCollider))]
public class AIMotor : MonoBehaviour {
    // positions
    public float visiblePoint = 60;
    /// <summary>
    /// z coordinates used as targets by the pull-in methods further down; each method clamps z to
    /// its point once passed.
    /// </summary>
    public float farPoint = 32;
    public float nearPoint = 16;
    public float battlePoint = 24;
    public float deadPoint = 144;
    public float tutorialEndPoint = 224;

    // speeds
    public float slowDownSpeed = 0.2f;    // subtraction this value with every update to get slow zoom out
    /// <summary>
    /// Becomes the z of forwardVelocity in Init. GetAway and ReachTutorialEnd add it once per call,
    /// without frame-time scaling.
    /// </summary>
    public float gearUpSpeed = 0.35f;      // adding this value with every update to get slow zoom in
    /// <summary>
    /// Multiplies the generator's delta in FlyAway.
    /// </summary>
    public float flyAwaySpeed = 4;        // subtraction this value with every update to get fast spike away

    /// <summary>
    /// z target for GetToPanjaPoint.
    /// </summary>
    public float panjaPoint = 12;

    [HideInInspector]
    public DistanceValueList forwardSpeeds;

    /// <summary>
    /// The values -1, 0 and 1 are multiplied by the slot distance to give lane x, and ChangeSlots
    /// clamps to this range.
    /// </summary>
    public enum SlotPosition { Left = -1, Center = 0, Right = 1 };

    /// <summary>
    /// Minimum seconds after the last landing before Jump is accepted again.
    /// </summary>
    public float repeatedJumpDelay;
    public float horizontalSpeed = 15.0f;
    /// <summary>
    /// Used as the initial upward speed, not a height. With 5 and gravity -15, jumpSpeed falls to 0
    /// after 5/15 ≈ 0.33 s.
    /// </summary>
    public float jumpHeight = 5;
    /// <summary>
    /// Added to jumpSpeed each second of a jump. When falling without a jump it is used directly as
    /// the vertical speed.
    /// </summary>
    public float gravity = -15;
    /// <summary>
    /// Seconds doSlide waits before stopSlide; 0 or less disables sliding.
    /// </summary>
    public float slideDuration = 0.75f;

    /// <summary>
    /// Invoked by the pull-in methods when they clamp z to their point; null handlers are skipped.
    /// </summary>
    public Action ReachedMidWay;
    public Action ReachedClose;
    public Action ReachedFar;
    public Action ReachedDeadPoint;
    public Action ReachedTutorialEnd;
    public Action ReachedPanjaPoint;
    public Action ReachedVisibleRange;

    private float jumpForce;
    private float jumpDownwardForce;
    private Vector3 forwardVelocity;

    /// <summary>
    /// Added to the position for the platform ray. Its y also sets how close the hit must be to
    /// count as grounded.
    /// </summary>
    public Vector3 rayCastOrigin = new Vector3(0, 1.4f, 0.2f);
    /// <summary>
    /// World y above which Slide and doSlide refuse to slide.
    /// </summary>
    public float minHeightForSlide = 3;

    private Vector3 COLLIDER_CENETR_DO_SLIDE = new Vector3(0, .3f, 0);
    private const float COLLIDER_HEIGHT_DO_SLIDE = .65f;

    private Vector3 COLLIDER_CENETR_NORMAL = new Vector3(0, 1, 0);
    private const float COLLIDER_HEIGHT_NORMAL = 2.0f;

    /// <summary>
    /// Only ResetValues uses this, and there the Center slot makes the result 0; ChangeSlots uses
    /// the generator's slotDistance.
    /// </summary>
    private const float SLOT_DISTANCE = 2.2f;

    private float totalMoveDistance;
    private SlotPosition currentSlotPosition;
    private Quaternion targetRotation;
    private Vector3 targetPosition;
    private float targetHorizontalPosition;
    /// <summary>
    /// When false, UpdateTargetPosition ignores lane changes, though the chosen slot is still
    /// stored.
    /// </summary>
    private bool canUpdatePosition;
    private float minForwardSpeed;
    private float maxForwardSpeed;
    private float forwardSpeedDelta;
    private float jumpSpeed;
    private bool isJumping;
    /// <summary>
    /// True from Jump until the first Update that is not grounded on a platform, so the grounded
    /// check doesn't end the jump at take-off.
    /// </summary>
    private bool isJumpPending;
    private bool isSliding;
    private bool isStumbling;
    private float turnRequestTime;
    private bool turnRightRequest;
    private float turnTime;
    /// <summary>
    /// Time of the last landing or reset, compared with repeatedJumpDelay in Jump.
    /// </summary>
    private float jumpLandTime;
    public bool onGround;
    /// <summary>
    /// Set while grounded on a platform. It stops gravity from being applied on the first
    /// ungrounded frame after.
    /// </summary>
    private bool skipFrame;
    /// <summary>
    /// Lets the platform lookup run only when the ray hits a different transform.
    /// </summary>
    private Transform prevHitTransform;
    private float reviveTime;
    /// <summary>
    /// Layer bit masks built in Init for the raycasts.
    /// </summary>
    private int platformLayer;
    private int floorLayer;
    private int wallLayer;
    private int obstacleLayer;
    private Transform thisTransform;
    private CapsuleCollider capsuleCollider;
    private InfiniteObjectGenerator infiniteObjectGenerator;
    private PowerUpManager powerUpManager;
    private Vector3 startPosition;
    private Quaternion startRotation;
    private Vector3 turnOffset;
    private Vector3 curveOffset;
    private Vector3 prevTurnOffset;
    /// <summary>
    /// Platform under the character, read by AbovePlatform. It is cleared when neither ray hits.
    /// </summary>
    private PlatformObject platformObject;
    private float curveMoveDistance;
    private float curveTime;
    private int curveDistanceMapIndex;
    private bool followCurve;
    private GameManager gameManager;
    private AIAnimationController animationController;
    private CoroutineData slideData;
    private CoroutineData stumbleData;
    private bool pauseCollisionParticlePlaying;
    private bool pauseCoinParticlePlaying;
    private bool pauseSecondaryCoinParticlePlaying;
    private bool pauseGroundParticlePlaying;
    public Vector3 pivotOffset; // This is the offset from the character's pivot to its center.

    /// <summary>
    /// Fetched here so Init, which runs from Start, and later calls to ChangeSlots, Jump and Slide
    /// find the animation controller.
    /// </summary>
    public void Awake()
    {
        animationController = GetComponent<AIAnimationController>();
    }

    public void Start()
    {
        Init();
    }

    /// <summary>
    /// Startup order matters. The singletons must already exist, and the start pose is captured
    /// before ResetValues(false) moves the character back to it.
    /// </summary>
    public void Init()
    {
        // Fixed here, so later changes to gearUpSpeed have no effect until Init runs again.
        forwardVelocity = new Vector3(0, 0, gearUpSpeed);
        // Check for deprecated variable assignments.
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

        // initial state check
        Rigidbody rigidbody = GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            if (rigidbody.useGravity)
            {
                Debug.LogError("The rigidbody no longer needs to use gravity. Disabling.");
                rigidbody.useGravity = false;
            }
            if (!rigidbody.isKinematic)
            {
                Debug.LogError("The rigidbody should be kinematic. Enabling.");
                rigidbody.isKinematic = true;
            }
            if (rigidbody.constraints != (RigidbodyConstraints.FreezeRotationX |
                RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ |
                RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY |
                RigidbodyConstraints.FreezePositionZ))
            {
                Debug.LogError("The rigidbody should freeze all constraints. " +
                    "The PlayerController will take care of the physics.");
                rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY |
                    RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX |
                    RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
            }
        }

        infiniteObjectGenerator = InfiniteObjectGenerator.instance;
        powerUpManager = PowerUpManager.instance;
        gameManager = GameManager.instance;

        platformLayer = 1 << LayerMask.NameToLayer("Platform");
        floorLayer = 1 << LayerMask.NameToLayer("Floor");
        wallLayer = 1 << LayerMask.NameToLayer("Wall");
        obstacleLayer = 1 << LayerMask.NameToLayer("Obstacle");

        thisTransform = transform;
        capsuleCollider = GetComponent<CapsuleCollider>();
        startPosition = thisTransform.position;
        startRotation = thisTransform.rotation;

        slideData = new CoroutineData();
        stumbleData = new CoroutineData();

        forwardSpeedDelta = maxForwardSpeed - minForwardSpeed;

        ResetValues(false);
        StartGame();
    }

    /// <summary>
    /// A revive keeps the lane, moved distance and position and only records reviveTime. A full
    /// reset returns to the start pose in the Center lane.
    /// </summary>
    public void ResetValues(bool fromRevive)
    {
        jumpSpeed = 0;
        isJumping = false;
        isJumpPending = false;
        isSliding = false;
        isStumbling = false;
        onGround = true;
        prevHitTransform = null;
        canUpdatePosition = true;
        pauseCollisionParticlePlaying = false;
        // Starting the landing clock now means repeatedJumpDelay also applies right after a reset.
        jumpLandTime = Time.time;
        platformObject = null;

        curveTime = -1;
        curveMoveDistance = 0;
        curveDistanceMapIndex = 0;
        followCurve = false;

        if (!fromRevive)
        {
            currentSlotPosition = SlotPosition.Center;
            // Center is 0, so the target x is 0.
            targetHorizontalPosition = (float)currentSlotPosition * SLOT_DISTANCE;
            totalMoveDistance = 0;

            turnOffset = prevTurnOffset = Vector3.zero;
            curveOffset = Vector3.zero;

            transform.position = startPosition;
            transform.rotation = startRotation;
            targetRotation = startRotation;

            UpdateTargetPosition();
            reviveTime = -1;
        }
        else
        {
            reviveTime = Time.time;
            
        }
    }

    /// <summary>
    /// Each call adds GamePaused to onPauseGame, and Init calls this once.
    /// </summary>
    public void StartGame()
    {
        enabled = true;        
        gameManager.onPauseGame += GamePaused;
    }

    public void Update()
    {
        Vector3 moveDisplacement = Vector3.zero;
        float groundDistance = 0;

        RaycastHit hit;
        // The ray starts at position + rayCastOrigin + the generator's delta and points along
        // -transform.up. It only hits the Platform layer.
        if (Physics.Raycast(transform.position + rayCastOrigin + infiniteObjectGenerator.delta, -transform.up, out hit, Mathf.Infinity, platformLayer))
        {
            groundDistance = hit.distance;

            PlatformObject currentPltObj = null;

            // player position logic
            // do something when the ground/platform has changed
            if (!hit.transform.Equals(prevHitTransform))
            {
                prevHitTransform = hit.transform;

                // check if the transform has a platform object
                if ((currentPltObj = hit.transform.GetComponent<PlatformObject>()) != null || (currentPltObj = hit.transform.parent.GetComponent<PlatformObject>()) != null)
                {
                    if (currentPltObj != platformObject)
                    {
                        platformObject = currentPltObj;
                    }
                }
            }

            // jump logic
            if (hit.distance <= rayCastOrigin.y + .1f + pivotOffset.y)
            {
                onGround = true;

                if (isJumping)
                {
                    // Still on take-off: keep rising and report airborne. Otherwise a jump that
                    // touches down here ends and records the landing time.
                    if (isJumpPending)
                    {
                        moveDisplacement.y += jumpSpeed;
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
                    // Not jumping, so snap y to the surface plus pivotOffset.
                    Vector3 position = thisTransform.position;
                    position.y = hit.point.y;
                    thisTransform.position = position + pivotOffset;
                }

                skipFrame = true;
                // -1 marks a platform-grounded frame and skips the airborne block below.
                groundDistance = -1;
            }
        }
        else if (Physics.Raycast(transform.position + Vector3.up, -transform.up, out hit, Mathf.Infinity, floorLayer))
        {
            groundDistance = hit.distance;
        }

        // Runs after a floor hit, or after no hit, where groundDistance stays 0.
        if (groundDistance != -1)
        {
            if (isJumping)
            {
                moveDisplacement.y += jumpSpeed;
                jumpSpeed += gravity * Time.deltaTime;
                // The first airborne frame clears the pending flag, so the next grounded contact
                // counts as a landing.
                if (isJumpPending)
                {
                    isJumpPending = false;
                }
            }
            else if (!skipFrame)
            {
                // Falling uses gravity as a constant vertical speed, doubled under SpeedIncrease:
                // -15 gives -15 units/s, or -30.
                moveDisplacement.y = gravity * (PowerUpManager.instance.activePowerUp != PowerUpTypes.SpeedIncrease ? 1 : 2);
            }

            // A distance of 0 here means neither ray hit, so the stored platform is dropped.
            if (!skipFrame && groundDistance == 0)
            {
                platformObject = null;
            }

            if (skipFrame)
            {
                skipFrame = false;
            }

            onGround = false;
        }

            
        // If this frame's step would go below the hit point, the vertical speed is cut so y lands
        // exactly on it and any pending jump is cancelled.
        if (thisTransform.position.y + moveDisplacement.y * Time.deltaTime < hit.point.y)
        {
            isJumpPending = false;
            moveDisplacement.y = (hit.point.y - thisTransform.position.y) / Time.deltaTime;
        }

        // horizontal movement
        float distensXToMove = (targetPosition.x - thisTransform.position.x) * Mathf.Abs(Mathf.Cos(targetRotation.eulerAngles.y * Mathf.Deg2Rad));

        // Speed that closes the gap in one frame, clamped to ±horizontalSpeed. With a gap of 2.2
        // and dt 0.02 that is 110, clamped to 15, so the move is 0.3.
        moveDisplacement.x += Mathf.Clamp(distensXToMove / Time.deltaTime, -horizontalSpeed, horizontalSpeed);

        thisTransform.position += moveDisplacement * Time.deltaTime;
    }

    /// <summary>
    /// aboveTurn picks the turn flags rather than the slope check. With no platform underfoot it
    /// returns false.
    /// </summary>
    public bool AbovePlatform(bool aboveTurn)
    {
        if (platformObject != null)
        {
            if (aboveTurn)
                return platformObject.rightTurn || platformObject.leftTurn;
            else
                return platformObject.slope != PlatformSlope.None;
        }
        return false;
    }

    /// <summary>
    /// Moves one step and clamps to -1..1. Right from Right gives 2, clamped to 1, which equals the
    /// current slot, so the overload returns.
    /// </summary>
    public void ChangeSlots(bool right)
    {
        SlotPosition targetSlot = (SlotPosition)Mathf.Clamp((int)currentSlotPosition + (right ? 1 : -1), -1, 1);
        ChangeSlots(targetSlot);
    }

    public void ChangeSlots(SlotPosition targetSlot)
    {
        if (targetSlot == currentSlotPosition)
        {
            return;
        }

        // true means a strafe to the right, since the target slot is higher.
        animationController.Strafe((int)currentSlotPosition < (int)targetSlot);

        currentSlotPosition = targetSlot;
        targetHorizontalPosition = (float)currentSlotPosition * infiniteObjectGenerator.slotDistance;

        UpdateTargetPosition();
    }

    public SlotPosition GetCurrentSlotPosition()
    {
        return currentSlotPosition;
    }

    private void UpdateTargetPosition()
    {
        if (!canUpdatePosition)
        {
            return;
        }

        targetPosition.x = targetHorizontalPosition;
    }

    /// <summary>
    /// Needs a positive jumpHeight, ground contact, no slide and the repeat delay elapsed.
    /// </summary>
    public void Jump()
    {
        if (jumpHeight > 0 && !InAir() && !isSliding && Time.time - jumpLandTime > repeatedJumpDelay)
        {
            jumpSpeed = jumpHeight;
            isJumping = isJumpPending = true;
            animationController.Jump();
        }
    }

    public bool InAir()
    {
        return !onGround;
    }

    public bool isSlideGoingOn()
    {
        return isSliding;
    }

    public void Slide()
    {
        // player can only slide during running or at air.
        if (!GameManager.instance.shouldPlayerRun && !InAir())
        {
            return;
        }

        if (!GameManager.instance.isGameActive())
        {
            return;
        }

        if(transform.position.y > minHeightForSlide){//Allow sliding only near to ground
            return;
        }

        // A call during an ongoing slide is ignored.
        if (slideDuration > 0 && !isSliding)
        {
            isSliding = true;

            // Counts every slide, plus one counter for the lane it happens in.
            DataManager.instance.SetSlideCount(DataManager.instance.GetSlideCount() + 1);
            AIMotor.SlotPosition slotPosition = GetCurrentSlotPosition();

            switch (slotPosition) {
                case AIMotor.SlotPosition.Center:
                    DataManager.instance.SetCentreSlideCount(DataManager.instance.GetCentreSlideCount() + 1);
                    break;
                case AIMotor.SlotPosition.Left:
                    DataManager.instance.SetLeftSlideCount(DataManager.instance.GetLeftSlideCount() + 1);
                    break;
                case AIMotor.SlotPosition.Right:
                    DataManager.instance.SetRightSlideCount(DataManager.instance.GetRightSlideCount() + 1);
                    break;
            }
            
            // In the air, ending the jump stops the jumpSpeed arc. Update then falls at the
            // gravity rate, and the repeat-jump delay restarts.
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

            // Shrinks the capsule for the slide; stopSlide restores the normal shape.
            capsuleCollider.height = COLLIDER_HEIGHT_DO_SLIDE;
            capsuleCollider.center = COLLIDER_CENETR_DO_SLIDE;
            slideData.duration = slideDuration;

            // Started by name, so the string must match the coroutine's method name.
            StartCoroutine("doSlide");
        }
    }

    /// <summary>
    /// Checks the height again. Above minHeightForSlide it only clears isSliding; otherwise it
    /// waits the duration and calls stopSlide(false).
    /// </summary>
    IEnumerator doSlide(){
        if(transform.position.y < minHeightForSlide){
            slideData.startTime = Time.time;
            yield return new WaitForSeconds(slideData.duration);
            if (enabled && GameManager.instance.isGameActive())
            {
            }

            stopSlide(false);
        }
        else{
            isSliding = false;
            yield return null;
        }
    }

    /// <summary>
    /// isSliding is cleared first. If the game is not active the method returns early, so the
    /// capsule keeps its slide shape.
    /// </summary>
    private void stopSlide(bool force)
    {
        isSliding = false;

        if (!gameManager.isGameActive())
        {
            return;
        }

        if (force && gameManager.isGameActive() && !GameManager.instance.isReviveActive)
        {
        }

        capsuleCollider.height = COLLIDER_HEIGHT_NORMAL;
        capsuleCollider.center = COLLIDER_CENETR_NORMAL;

    }
    
    public void GameOver(GameOverType gameOverType)
    {
    }

    /// <summary>
    /// A disabled component gets no Update calls, so movement stops while paused.
    /// </summary>
    private void GamePaused(bool paused)
    {
        enabled = !paused;
    }

    #region Character Pull In Mechanism

    /// <summary>
    /// Called repeatedly, each call moving by delta × slowDownSpeed. A step that takes z from 16.1
    /// to 15.9 is clamped to 16 and fires ReachedClose, and later calls return at the equality
    /// check.
    /// </summary>
    public void GetClose()
    {
        Vector3 position = transform.position;

        if (position.z == nearPoint)
        {
            return;
        }
        else
        {
            transform.position -= InfiniteObjectGenerator.instance.delta * slowDownSpeed;

            if (transform.position.z < nearPoint)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, nearPoint);

                if (ReachedClose != null)
                {
                    ReachedClose();
                }
            }
        }
    }

    /// <summary>
    /// Adds a fixed step per call. With gearUpSpeed 0.35, going from z 16 to 32 takes 46 calls; the
    /// last one reaches 32.1, which is clamped to 32 and fires ReachedFar.
    /// </summary>
    public void GetAway()
    {
        Vector3 position = transform.position;

        if (position.z == farPoint)
        {
            return;
        }
        else
        {
            transform.position += forwardVelocity;

            if (transform.position.z > farPoint)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, farPoint);

                if (ReachedFar != null)
                {
                    ReachedFar();
                }
            }
        }
    }

    /// <summary>
    /// Steps by delta × flyAwaySpeed and fires ReachedDeadPoint once z passes deadPoint.
    /// </summary>
    public void FlyAway()
    {
        Vector3 position = transform.position;

        if (position.z == deadPoint)
        {
            return;
        }
        else
        {
            transform.position += InfiniteObjectGenerator.instance.delta * flyAwaySpeed;

            if (transform.position.z > deadPoint)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, deadPoint);
                
                if (ReachedDeadPoint != null)
                {
                    ReachedDeadPoint();
                }
            }
        }
    }

    /// <summary>
    /// Like GetClose but uses the full delta per call, and raises the same ReachedClose.
    /// </summary>
    public void Stand()
    {
        Vector3 position = transform.position;

        if (position.z == nearPoint)
        {
            return;
        }
        else
        {
            transform.position -= InfiniteObjectGenerator.instance.delta;

            if (transform.position.z < nearPoint)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, nearPoint);

                if (ReachedClose != null)
                {
                    ReachedClose();
                }
            }
        }
    }

    /// <summary>
    /// Uses &lt;=, so a step that lands exactly on visiblePoint still fires ReachedVisibleRange.
    /// </summary>
    public void LyingDead()
    {
        Vector3 position = transform.position;

        if (position.z == visiblePoint)
        {
            return;
        }
        else
        {
            transform.position -= InfiniteObjectGenerator.instance.delta;

            if (transform.position.z <= visiblePoint)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, visiblePoint);

                if (ReachedVisibleRange != null)
                {
                    ReachedVisibleRange();
                }
            }
        }
    }

    /// <summary>
    /// Same stepping as GetClose, toward battlePoint, firing ReachedMidWay.
    /// </summary>
    public void ReachMidway()
    {
        Vector3 position = transform.position;

        if (position.z == battlePoint)
        {
            return;
        }
        else
        {
            transform.position -= InfiniteObjectGenerator.instance.delta * slowDownSpeed;

            if (transform.position.z < battlePoint)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, battlePoint);

                if (ReachedMidWay != null)
                {
                    ReachedMidWay();
                }
            }
        }
    }

    /// <summary>
    /// Uses the fixed forwardVelocity step and &gt;=, so landing exactly on tutorialEndPoint also
    /// fires.
    /// </summary>
    public void ReachTutorialEnd()
    {
        Vector3 position = transform.position;

        if (position.z == tutorialEndPoint)
        {
            return;
        }
        else
        {
            transform.position += forwardVelocity;

            if (transform.position.z >= tutorialEndPoint)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, tutorialEndPoint);

                if (ReachedTutorialEnd != null)
                {
                    ReachedTutorialEnd();
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Steps by the full delta toward panjaPoint and fires ReachedPanjaPoint once z passes it.
    /// </summary>
    internal void GetToPanjaPoint()
    {
        Vector3 position = transform.position;

        if (position.z == panjaPoint)
        {
            return;
        }
        else
        {
            transform.position -= InfiniteObjectGenerator.instance.delta;

            if (transform.position.z < panjaPoint)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, panjaPoint);

                if (ReachedPanjaPoint != null)
                {
                    ReachedPanjaPoint();
                }
            }
        }
    }
}
