using System.Collections.Generic;
using UnityEngine;

// The run in MainScene_UI_No_Turns: the player, the villain it chases (the rival AI) and the enemy behind it, the
// track laid under the generator (its obstacles' boxes are triggers, as the runner kit's), the run's panels, camera,
// sound and effects. The menu's Play button (a tap, or a swipe over it) starts the run; swipes then change lane, jump
// and slide; Pause and Resume stop and go on.
public static partial class Scenes
{
    static void Run()
    {
        GameManager gameManager = Object.FindObjectOfType<GameManager>();

        GameObject player = Runner("Player", "Player", 8, 0);
        player.AddComponent<PlayerController>().forwardSpeeds = Speeds();

        GameObject villain = Runner("Villain", "AI", 10, 6);
        AICharacterController ai = villain.AddComponent<AICharacterController>();
        ai.playerAnimation = villain.GetComponent<PlayerAnimation>();
        ai.forwardSpeeds = Speeds();
        ai.horizontalSpeed = 15;
        ai.jumpHeight = 12;
        ai.gravity = -40;
        ai.slideDuration = 0.75f;
        gameManager.enemy = villain.AddComponent<VillainAIController>();
        ParticleSystem trail = Child(villain, "Trail").AddComponent<ParticleSystem>();
        trail.Play();
        villain.AddComponent<EnemyVFXManager>().particleSystems = new[] { trail };

        GameObject chaser = new GameObject("Chaser");
        chaser.transform.position = new Vector3(0, 0, -6);
        chaser.AddComponent<Animator>();
        chaser.AddComponent<AIAnimationController>();
        gameManager.chaser = chaser.AddComponent<AIMotor>();
        Rigidbody body = chaser.GetComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;
        body.constraints = RigidbodyConstraints.FreezeAll;

        GameObject follower = new GameObject("FlyFollower");
        follower.AddComponent<Animator>().enabled = false;
        follower.AddComponent<EnableAnimatorWithDelay>();
        follower.AddComponent<OnFlyEventsReciever>();
        follower.AddComponent<PlayerFlyFollower>().animator = follower.GetComponent<Animator>();

        new GameObject("PowerUpManager").AddComponent<PowerUpManager>();
        GameObject camera = new GameObject("GameCamera");
        camera.AddComponent<Camera>().tag = "MainCamera";
        camera.AddComponent<CameraController>();
        CurvatureController curvature = camera.AddComponent<CurvatureController>();
        curvature.staticCurve = false;
        curvature.curveConfigs = new List<CurveConfig> { Curve("RightTop", 1, 1), Curve("RightBottom", 1, -1), Curve("LeftBottom", -1, -1), Curve("LeftTop", -1, 1) };

        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
        audio.sfxSource = audio.gameObject.AddComponent<AudioSource>();
        audio.soundEffects = new[] { Clips(SoundEffects.ButtonPress), Clips(SoundEffects.Shambala_Taunt), Clips(SoundEffects.NarrativeSFX), Clips(SoundEffects.PortalEntrySfx), Clips(SoundEffects.ShambalaLaughterSfx) };
        GameObject ambience = new GameObject("Ambience");
        ambience.AddComponent<AudioSource>().Play();
        ambience.AddComponent<EnvironmentAudioController>();
        GameObject sky = new GameObject("Sky");
        sky.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Texture"));
        sky.AddComponent<ScrollTexture>().scrollDir = new Vector2(0.02f, 0);

        NarrativeProfile intro = new NarrativeProfile { name = "Intro", voiceOver = SoundEffects.NarrativeSFX };
        SerializableEvent voiceOver = new SerializableEvent { name = "VoiceOver" };
        voiceOver.AddListener(intro.PlayVoiceOver);
        GameObject narrative = new GameObject("Narrative");
        narrative.AddComponent<Animator>();
        narrative.AddComponent<AnimationEventReciever>().events = new[] { voiceOver };

        GameObject menu = new GameObject("MainMenu");
        GameObject hud = new GameObject("HUD");
        GameObject pauseMenu = new GameObject("PauseMenu");
        GameObject play = Button(menu, "Play", () => { menu.SetActive(false); hud.SetActive(true); gameManager.startGame(); });
        play.AddComponent<SwipeControl>();
        Button(hud, "Pause", () => { pauseMenu.SetActive(true); gameManager.pauseGame(true); });
        Button(pauseMenu, "Resume", () => { pauseMenu.SetActive(false); gameManager.pauseGame(false); });
        TopLeftPanel topLeft = Child(hud, "TopLeftPanel").AddComponent<TopLeftPanel>();
        topLeft.distanceLabel = Child(topLeft.gameObject, "Distance").AddComponent<UILabel>();
        topLeft.bossfightExclusions = new[] { topLeft.distanceLabel.gameObject };
        Child(hud, "InGameRightPanel").AddComponent<InGameRightPanel>().hoverBoardButton = Child(hud, "HoverBoard");
        hud.SetActive(false);
        pauseMenu.SetActive(false);

        GameObject ground = Lay("Platform", SlotPosition.Center, 50000, new Vector3(8, 1, 100050), 12, false);
        ground.AddComponent<PlatformObject>();
        Obstacle(ObstacleObject.ObstacleType.JUMP_ONLY, SlotPosition.Center, 150);
        Lay("Taunt", SlotPosition.Center, 180, new Vector3(8, 4, 2), 0, true).AddComponent<TauntTrigger>();
        Obstacle(ObstacleObject.ObstacleType.SLIDE_ONLY, SlotPosition.Center, 220);
        Obstacle(ObstacleObject.ObstacleType.MUST_AVOID, SlotPosition.Center, 280);
        AutoJumpTrigger trampoline = Lay("Trampoline", SlotPosition.Center, 340, new Vector3(8, 0.5f, 2), 0, true).AddComponent<AutoJumpTrigger>();
        trampoline.jumperType = AutoJumperType.Trampoline;
        trampoline.jumpVelocity = 18;
        Portal(StartNodeType.PortalEntry, 420);
        Lay("ClearZone", SlotPosition.Center, 520, new Vector3(8, 4, 4), 0, true).AddComponent<ObstaclesClearTrigger>().gameObject.AddComponent<Rigidbody>().isKinematic = true;
        Obstacle(ObstacleObject.ObstacleType.MUST_AVOID, SlotPosition.Center, 520);
        Portal(StartNodeType.PortalExit, 620);
    }

    static GameObject Runner(string name, string tag, int layer, float z)
    {
        GameObject runner = new GameObject(name);
        runner.tag = tag;
        runner.layer = layer;
        runner.transform.position = new Vector3(0, 0, z);
        runner.AddComponent<Animator>();
        runner.AddComponent<PlayerAnimation>();
        CapsuleCollider capsule = runner.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, 0.65f, 0);
        capsule.height = 1.3f;
        Rigidbody body = runner.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;
        return runner;
    }

    static DistanceValueList Speeds()
    {
        return new DistanceValueList { values = new[] { new DistanceValue { distance = 0, value = 17 }, new DistanceValue { distance = 3000, value = 23 } } };
    }

    static CurveConfig Curve(string name, float x, float y)
    {
        return new CurveConfig { name = name, nearCurve = new Vector4(x * 0.002f, y * 0.002f, 0, 0), farCurve = new Vector4(x * 0.001f, y * 0.001f, 0, 0) };
    }

    static SoundEffectClips Clips(SoundEffects effect)
    {
        return new SoundEffectClips { soundEffect = effect, clips = new[] { new AudioClip { name = effect.ToString() } } };
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static GameObject Button(GameObject parent, string name, EventDelegate.Callback onClick)
    {
        GameObject button = Child(parent, name);
        EventDelegate.Set(button.AddComponent<UIButton>().onClick, onClick);
        return button;
    }

    /// <summary>Lays a piece of track as a level does: under the generator, in a lane, this far ahead of the player.</summary>
    public static GameObject Lay(string name, SlotPosition lane, float ahead, Vector3 size, int layer, bool trigger)
    {
        GameObject generator = GameObject.Find("InfiniteObjectGenerator");
        GameObject piece = Child(generator, name);
        piece.layer = layer;
        piece.transform.position = new Vector3((int)lane * generator.GetComponent<InfiniteObjectGenerator>().slotDistance, 0, ahead);
        BoxCollider box = piece.AddComponent<BoxCollider>();
        box.size = size;
        box.center = new Vector3(0, layer == 12 ? -0.5f : size.y / 2, 0);
        box.isTrigger = trigger;
        return piece;
    }

    /// <summary>An obstacle in a lane: a low block to jump, a high bar to slide under, or a wall to go round.</summary>
    public static ObstacleObject Obstacle(ObstacleObject.ObstacleType type, SlotPosition lane, float ahead)
    {
        bool bar = type == ObstacleObject.ObstacleType.SLIDE_ONLY, wall = type == ObstacleObject.ObstacleType.MUST_AVOID;
        GameObject piece = Lay(type.ToString(), lane, ahead, new Vector3(1.6f, bar ? 1.8f : wall ? 3 : 1, 1), 9, true);
        if (bar)
            piece.GetComponent<BoxCollider>().center = new Vector3(0, 2.1f, 0);
        ObstacleObject obstacle = piece.AddComponent<ObstacleObject>();
        obstacle.m_obstacletype = type;
        obstacle.currentslot = lane;
        return obstacle;
    }

    /// <summary>The boss fight's gate: its entry or exit across the track, with obstacles at its sides.</summary>
    public static PortalObject Portal(StartNodeType type, float ahead)
    {
        GameObject gate = Lay(type.ToString(), SlotPosition.Center, ahead, new Vector3(8, 4, 1), 0, true);
        GameObject sides = Child(gate, "SideObstacles");
        foreach (SlotPosition lane in new[] { SlotPosition.Left, SlotPosition.Right })
            Obstacle(ObstacleObject.ObstacleType.MUST_AVOID, lane, ahead + 1).transform.SetParent(sides.transform, true);
        PortalObject portal = gate.AddComponent<PortalObject>();
        portal.portalType = type;
        portal.sideObstacles = sides;
        return portal;
    }
}
