using System;
using UnityEngine;

public enum SlotPosition { Left = -1, Center = 0, Right = 1 }

public enum AutoJumperType { JumpPad, Trampoline }

public enum GameOverType { Obstacle }

// The runner (runner kit): while the game is active it runs forward at the speed its distance gives, the track coming
// to it; a swipe changes lane, jumps or slides (its collider lowered); a jump pad throws it up; an obstacle that its
// collider meets stops the run.
public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;

    public DistanceValueList forwardSpeeds;
    public float horizontalSpeed = 15f;
    public float jumpHeight = 12f;
    public float gravity = -40f;
    public float slideDuration = 0.75f;
    public float minSwipeDistance = 50f;
    public GameObject transitionEffect;

    [HideInInspector]
    public float totalMoveDistance;
    [HideInInspector]
    public bool bDeathAnimatPlaying;

    public event Action<bool> FlyStrafe;

    PlayerAnimation playerAnimation;
    CapsuleCollider capsuleCollider;
    float standingHeight;
    Vector3 standingCenter;
    SlotPosition currentSlot;
    float verticalSpeed;
    float slideEndTime;
    bool inAir, sliding;
    Vector2 touchStart;
    int platformLayer;

    void Awake()
    {
        instance = this;
        playerAnimation = GetComponent<PlayerAnimation>();
        playerAnimation.init();
        capsuleCollider = GetComponent<CapsuleCollider>();
        standingHeight = capsuleCollider.height;
        standingCenter = capsuleCollider.center;
        forwardSpeeds.init();
        platformLayer = 1 << LayerMask.NameToLayer("Platform");
    }

    void Start()
    {
        GameManager.instance.onPauseGame += gamePaused;
    }

    void OnDestroy()
    {
        GameManager.instance.onPauseGame -= gamePaused;
    }

    void gamePaused(bool paused)
    {
        enabled = !paused;
    }

    void Update()
    {
        bool running = GameManager.instance.isGameActive() && GameManager.instance.shouldPlayerRun;
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
                touchStart = touch.position;
            else if (touch.phase == TouchPhase.Ended && running)
                swiped(touch.position - touchStart);
        }
        if (!running)
            return;

        float step = forwardSpeeds.getValue(totalMoveDistance, name) * Time.deltaTime;
        totalMoveDistance += step;
        InfiniteObjectGenerator.instance.moveObjects(transform.forward * step);

        Vector3 position = transform.position;
        position.x = Mathf.MoveTowards(position.x, (int)currentSlot * InfiniteObjectGenerator.instance.slotDistance, horizontalSpeed * Time.deltaTime);
        verticalSpeed += gravity * Time.deltaTime;
        position.y += verticalSpeed * Time.deltaTime;
        RaycastHit hit;
        if (Physics.Raycast(transform.position + Vector3.up, Vector3.down, out hit, Mathf.Infinity, platformLayer) && position.y <= hit.point.y)
        {
            position.y = hit.point.y;
            verticalSpeed = 0;
            if (inAir)
            {
                inAir = false;
                playerAnimation.run();
            }
        }
        transform.position = position;

        if (sliding && Time.time >= slideEndTime)
        {
            stand();
            playerAnimation.run();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        ObstacleObject obstacle = other.GetComponent<ObstacleObject>();
        if (obstacle != null && obstacle.m_obstacletype != ObstacleObject.ObstacleType.NONE && obstacle.m_obstacletype != ObstacleObject.ObstacleType.NO_OBSTACLE
            && !bDeathAnimatPlaying && GameManager.instance.isGameActive())
            GameManager.instance.obstacleCollision(obstacle);
    }

    void swiped(Vector2 swipe)
    {
        if (swipe.magnitude < minSwipeDistance)
            return;
        if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
            changeSlots(swipe.x > 0);
        else if (swipe.y > 0)
            jump();
        else
            slide();
    }

    public void changeSlots(bool right)
    {
        SlotPosition target = (SlotPosition)Mathf.Clamp((int)currentSlot + (right ? 1 : -1), -1, 1);
        if (target == currentSlot)
            return;
        currentSlot = target;
        if (inAir)
            playerAnimation.Flystrafe(right);
        else
            playerAnimation.strafe(right);
        if (FlyStrafe != null)
            FlyStrafe(right);
    }

    public void jump()
    {
        if (!inAir)
            AutoJump(sliding, jumpHeight, AutoJumperType.JumpPad);
    }

    public void slide()
    {
        sliding = true;
        slideEndTime = Time.time + slideDuration;
        capsuleCollider.height = standingHeight / 2;
        capsuleCollider.center = standingCenter / 2;
        playerAnimation.slide();
    }

    void stand()
    {
        sliding = false;
        capsuleCollider.height = standingHeight;
        capsuleCollider.center = standingCenter;
    }

    public void AutoJump(bool fromSlide, float jumpVelocity, AutoJumperType jumperType)
    {
        verticalSpeed = jumpVelocity;
        inAir = true;
        stand();
        if (fromSlide)
            playerAnimation.JumpFromSlide();
        else
            playerAnimation.Jump();
    }

    public void ShowTransition()
    {
        transitionEffect.SetActive(false);
        transitionEffect.SetActive(true);
    }
}
