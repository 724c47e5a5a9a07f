using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class RunTests : GameTest
{
    static PlayerController Player { get { return PlayerController.instance; } }
    static AICharacterController Rival { get { return GameManager.instance.enemy.GetComponent<AICharacterController>(); } }
    static GameObject Find(string name) { return GameObject.Find(name); }

    static void StartRun()
    {
        Engine.LoadScene(Scenes.Main);
        Program.Tap("Play");
    }

    /// <summary>Runs frames until the condition holds (or the time is up), tracking the highest point of a runner.</summary>
    static float Highest(Transform runner, System.Func<bool> until, float seconds = 10)
    {
        float top = runner.position.y;
        for (float t = 0; t < seconds && !until(); t += Engine.FrameStep)
        {
            Engine.Step();
            top = Mathf.Max(top, runner.position.y);
        }
        return top;
    }

    static bool Passed(Component piece, Component runner) { return piece.transform.position.z < runner.transform.position.z - 1; }

    /// <summary>The rival's obstacles laid in the player's lane: the player's box keeps out of them.</summary>
    static void PlayerOutOfTheWay() { Player.GetComponent<CapsuleCollider>().enabled = false; }

    static ObstacleObject Obstacle(string name) { return Find("InfiniteObjectGenerator").transform.Find(name).GetComponent<ObstacleObject>(); }

    static bool HitAndStopped() { return Engine.RunUntil(() => Shown("RevivePopUp"), 10); }

    [Fact]
    public void AnObstacleStopsTheRunAndNoEndsItWithTheScoreAsHighScore()
    {
        StartRun();
        Assert.True(HitAndStopped());
        Assert.True(Player.bDeathAnimatPlaying);
        Assert.Equal("JUMP_ONLY", GameManager.instance.obstacleName);
        float distance = Player.totalMoveDistance, rival = Rival.GetComponent<Animator>().GetFloat("Speed");
        Rival.GetComponent<Animator>().SetFloat("Speed", 0);
        Engine.Run(1f);
        Assert.Equal(distance, Player.totalMoveDistance);
        Assert.Equal(0, Rival.GetComponent<Animator>().GetFloat("Speed"));

        Tap("RevivePopUp/No_btn");
        int score = DataManager.instance.getScore();
        Assert.InRange(score, 148, 150);
        Assert.Equal(score.ToString(), Text("EndScore"));
        Assert.Equal(score.ToString(), Text("EndHighScore"));
        Assert.Equal(new[] { score, score }, new[] { DataManager.instance.getHighScore(), DataManager.instance.GetUnsubmittedHighScore() });
        Assert.True(Logged("Run_Complete {LevelNum=1, RunNumber=1, CharSelection=0, RunDistance=" + score + ", RevivesUsed=0, LastObstacle=JUMP_ONLY"));

        Tap("MainMenu_btn", "Play");
        Engine.Run(1f);
        Assert.InRange(Player.totalMoveDistance, 17, 25);
        Assert.True(Logged("Run_Start {LevelNum=1, RunNumber=2"));
    }

    [Fact]
    public void ALowerScoreLeavesTheHighScore()
    {
        PlayerPrefs.SetInt("HighScore", 500);
        StartRun();
        Assert.True(HitAndStopped());
        Tap("RevivePopUp/No_btn");
        Assert.Equal("500", Text("EndHighScore"));
        Assert.Equal(new[] { 500, 0 }, new[] { DataManager.instance.getHighScore(), DataManager.instance.GetUnsubmittedHighScore() });
    }

    [Fact]
    public void ReviveWithATokenClearsTheObstacleAndGoesOnWithoutOneOffersMore()
    {
        PlayerPrefs.SetInt("RewardCount_PREMIUM_CURRENCY", 1);
        StartRun();
        Assert.True(HitAndStopped());
        ObstacleObject hit = Obstacle("JUMP_ONLY");
        Tap("RevivePopUp/Yes_btn");
        Assert.Equal(0, DataManager.instance.GetReviveCount());
        Assert.False(hit.gameObject.activeSelf || Player.bDeathAnimatPlaying);
        Assert.True(GameManager.instance.isReviveActive);
        Assert.True(Find("reviveEffect").activeSelf);
        Assert.True(Engine.RunUntil(() => Passed(hit, Player), 1));
        Engine.Run(2f);
        Assert.False(GameManager.instance.isReviveActive);

        Assert.True(HitAndStopped());
        Assert.Equal("SLIDE_ONLY", GameManager.instance.obstacleName);
        Tap("RevivePopUp/Yes_btn");
        Assert.True(Shown("BuyMoreCurrencyPopup") && Shown("RevivePopUp"));
        Tap("RevivePopUp/No_btn");
        Assert.True(Logged("RevivesUsed=1, LastObstacle=SLIDE_ONLY"));
    }

    [Fact]
    public void AJumpClearsTheLowBlockASlideTheHighBarAndNothingTheWall()
    {
        StartRun();
        Assert.True(Engine.RunUntil(() => Obstacle("JUMP_ONLY").transform.position.z < 4, 10));
        Player.jump();
        Assert.True(Engine.RunUntil(() => Obstacle("SLIDE_ONLY").transform.position.z < 5, 5));
        Player.slide();
        Assert.Equal(0.65f, Player.GetComponent<CapsuleCollider>().height);
        Assert.True(Engine.RunUntil(() => Obstacle("MUST_AVOID").transform.position.z < 2.5f, 5));
        Player.jump();

        Assert.True(HitAndStopped());
        Assert.Equal("MUST_AVOID", GameManager.instance.obstacleName);
        Assert.Equal(1.3f, Player.GetComponent<CapsuleCollider>().height);
    }

    [Fact]
    public void PlayRunsAndPauseStopsEverything()
    {
        StartRun();
        Engine.Run(2f);

        Assert.InRange(Player.totalMoveDistance, 33f, 36f);
        Assert.Equal((int)InfiniteObjectGenerator.instance.CurrentMovingDistance + " m", Find("Distance").GetComponent<UILabel>().text);
        Assert.True(Logged("Firebase event: Run_Start {LevelNum=1, RunNumber=1"));

        Program.Tap("Pause");
        float distance = Player.totalMoveDistance;
        ParticleSystem trail = Find("Trail").GetComponent<ParticleSystem>();
        Engine.Run(1f);
        Assert.Equal(distance, Player.totalMoveDistance);
        Assert.False(Rival.enabled);
        Assert.False(Find("Chaser").GetComponent<AIMotor>().enabled);
        Assert.True(trail.isPaused);
        Assert.Equal(0, Find("FlyFollower").GetComponent<Animator>().speed);
        Assert.True(Logged("Firebase event: Run_Pause"));

        Program.Tap("Resume");
        Engine.Run(1f);
        Assert.True(Player.totalMoveDistance > distance + 15);
        Assert.True(Rival.enabled);
        Assert.True(trail.isPlaying);
        Assert.Equal(1, Find("FlyFollower").GetComponent<Animator>().speed);
    }

    [Fact]
    public void RivalJumpsSlidesAndChangesLaneBeforeObstaclesInItsLane()
    {
        StartRun();
        PlayerOutOfTheWay();
        ObstacleObject low = Scenes.Obstacle(ObstacleObject.ObstacleType.JUMP_ONLY, SlotPosition.Center, 30);
        ObstacleObject bar = Scenes.Obstacle(ObstacleObject.ObstacleType.SLIDE_ONLY, SlotPosition.Center, 60);
        ObstacleObject wall = Scenes.Obstacle(ObstacleObject.ObstacleType.MUST_AVOID, SlotPosition.Center, 90);
        CapsuleCollider body = Rival.GetComponent<CapsuleCollider>();

        Assert.True(Highest(Rival.transform, () => Passed(low, Rival)) > 1f);
        float lowest = body.height;
        while (!Passed(bar, Rival))
        {
            Engine.Step();
            lowest = Mathf.Min(lowest, body.height);
        }
        Assert.Equal(0.65f, lowest);
        Assert.True(Engine.RunUntil(() => Passed(wall, Rival), 5));
        Assert.NotEqual(SlotPosition.Center, Rival.currentSlotPosition);
        Assert.Equal(2.2f, Mathf.Abs(Rival.transform.position.x), 2);

        float expected = 17 + 6 * Player.totalMoveDistance / 3000;
        Assert.Equal(expected, Rival.GetComponent<Animator>().GetFloat("Speed"), 3);
    }

    [Fact]
    public void RivalLeavesObstaclesOfOtherLanesAndDodgesEitherWayOverALowBar()
    {
        StartRun();
        PlayerOutOfTheWay();
        ObstacleObject low = Scenes.Obstacle(ObstacleObject.ObstacleType.JUMP_ONLY, SlotPosition.Left, 30);
        ObstacleObject wall = Scenes.Obstacle(ObstacleObject.ObstacleType.MUST_AVOID, SlotPosition.Right, 40);
        Assert.Equal(0f, Highest(Rival.transform, () => Passed(wall, Rival)), 3);
        Assert.Equal(SlotPosition.Center, Rival.currentSlotPosition);
        Assert.Equal(1.3f, Rival.GetComponent<CapsuleCollider>().height);

        ObstacleObject either = Scenes.Obstacle(ObstacleObject.ObstacleType.JUMP_SLIDE, SlotPosition.Center, 30);
        List<string> moves = Rival.GetComponent<Animator>().triggers;
        moves.Clear();
        Engine.RunUntil(() => Passed(either, Rival), 5);
        Assert.Single(moves, m => m == "Jump" || m == "Slide");
        Assert.Equal(SlotPosition.Center, Rival.currentSlotPosition);
    }

    [Fact]
    public void RivalRunsOnPastAColliderAtTheSceneRootThatIsNoObstacle()
    {
        StartRun();
        PlayerOutOfTheWay();
        GameObject sign = new GameObject("Sign");
        sign.transform.position = new Vector3(0, 0, 12);
        sign.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        ObstacleObject low = Scenes.Obstacle(ObstacleObject.ObstacleType.JUMP_ONLY, SlotPosition.Center, 30);
        Assert.True(Highest(Rival.transform, () => Passed(low, Rival)) > 1f);
        Assert.False(Logged("NullReferenceException"));
    }

    [Fact]
    public void JumpPadsThrowRunnersUpAndTriggersClearObstaclesAndTaunt()
    {
        StartRun();
        AutoJumpTrigger pad = Scenes.Lay("Trampoline", SlotPosition.Center, 30, new Vector3(8, 0.5f, 2), 0, true).AddComponent<AutoJumpTrigger>();
        pad.jumperType = AutoJumperType.Trampoline;
        pad.jumpVelocity = 18;
        Assert.True(Highest(Rival.transform, () => Passed(pad, Rival)) > 1f);
        Assert.True(Highest(Player.transform, () => false, 1.5f) > 3.5f);

        Scenes.Lay("Taunt", SlotPosition.Center, 30, new Vector3(8, 4, 2), 0, true).AddComponent<TauntTrigger>();
        AudioSource sfx = AudioManager.instance.sfxSource;
        Assert.True(Engine.RunUntil(() => sfx.lastPlayed != null && sfx.lastPlayed.name == "Shambala_Taunt", 3));

        GameObject zone = Scenes.Lay("ClearZone", SlotPosition.Center, 80, new Vector3(8, 4, 4), 0, true);
        zone.AddComponent<Rigidbody>().isKinematic = true;
        zone.AddComponent<ObstaclesClearTrigger>();
        ObstacleObject under = Scenes.Obstacle(ObstacleObject.ObstacleType.MUST_AVOID, SlotPosition.Left, 80);
        ObstacleObject beyond = Scenes.Obstacle(ObstacleObject.ObstacleType.MUST_AVOID, SlotPosition.Left, 86);
        Engine.Step();
        Assert.False(under.gameObject.activeSelf);
        Assert.True(beyond.gameObject.activeSelf);
    }

    [Fact]
    public void PortalEntryStartsTheBossFightAndTheExitEndsIt()
    {
        StartRun();
        PowerUpManager.instance.activePowerUp = PowerUpTypes.SpeedIncrease;
        Rival.changeSlots(true);
        PortalObject entry = Scenes.Portal(StartNodeType.PortalEntry, 30);
        Scenes.Portal(StartNodeType.PortalExit, 80);
        AudioManager audio = AudioManager.instance;

        Assert.True(Engine.RunUntil(() => !entry.sideObstacles.activeSelf, 3));
        Assert.Equal(PowerUpTypes.None, PowerUpManager.instance.activePowerUp);
        Assert.Null(Find("HoverBoard"));
        Assert.True(Engine.RunUntil(() => Mathf.Abs(Rival.transform.position.x) < 0.01f, 1));

        Assert.True(Engine.RunUntil(() => GameManager.instance.isBossFightActive, 2));
        Assert.Equal(1, GameManager.instance.bossFightCount);
        Assert.Equal(InfiniteObjectGenerator.instance.CurrentMovingDistance, GameManager.instance.bossFightEntryDistance);
        Assert.True(GameManager.instance.enemy.battleMode);
        Assert.NotNull(Find("magicCamera"));
        Assert.Null(Find("Distance"));
        Assert.Same(audio.bossFightBG, audio.musicSource.clip);
        Assert.Equal("PortalEntrySfx", audio.sfxSource.lastPlayed.name);
        Assert.True(Logged("Firebase event: Boss_Fight_Start"));

        Assert.True(Engine.RunUntil(() => !GameManager.instance.isBossFightActive, 4));
        Assert.Null(Find("magicCamera"));
        Assert.NotNull(Find("Distance"));
        Assert.NotNull(Find("HoverBoard"));
        Assert.Same(audio.backgroundMusic_InGame, audio.musicSource.clip);
        Assert.True(Logged("Firebase event: Boss_Fight_End"));
        Assert.True(Logged("BossFightStatus=Success"));
    }

    [Fact]
    public void CompanionCurvatureTexturesAmbienceAndNarrative()
    {
        Engine.LoadScene(Scenes.Main);
        CurvatureController curvature = Object.FindObjectOfType<CurvatureController>();
        curvature.minWaitTime = curvature.maxWaitTime = 0.5f;
        Program.Tap("Play");
        Vector4 near = Shader.GetGlobalVector("_NearCurve");
        Material sky = Find("Sky").GetComponent<Renderer>().material;
        Program.Command("swipe left");
        Engine.Run(1f);

        Transform follower = Find("FlyFollower").transform;
        Assert.Equal(-2.2f, Player.transform.position.x, 3);
        Assert.Equal(Player.transform.position, follower.position);
        Assert.Contains("FlyLeft", follower.GetComponent<Animator>().triggers);
        Assert.NotEqual(near, Shader.GetGlobalVector("_NearCurve"));
        Assert.True(sky.mainTextureOffset.x > 0);
        Assert.True(Find("Ambience").GetComponent<AudioSource>().enabled);

        Find("Narrative").SendMessage("PlayEvent", 0);
        Assert.Equal("NarrativeSFX", AudioManager.instance.sfxSource.lastPlayed.name);

        PlayerPrefs.SetInt("sfx", 0);
        Engine.LoadScene(Scenes.Main);
        Assert.False(Find("Ambience").GetComponent<AudioSource>().enabled);
        Find("Narrative").SendMessage("PlayEvent", 0);
        Assert.Null(AudioManager.instance.sfxSource.lastPlayed);
    }

    [Fact]
    public void CurveTopsGoToTheirBottomAndBottomsShuffleUpAndDown()
    {
        Engine.LoadScene(Scenes.Main);
        CurvatureController curvature = Object.FindObjectOfType<CurvatureController>();
        curvature.minWaitTime = curvature.maxWaitTime = 0.5f;
        Program.Tap("Play");
        PlayerOutOfTheWay();
        List<CurveTypes> seen = new List<CurveTypes> { curvature.activeCurve };
        for (int i = 0; i < 600; i++)
        {
            Engine.Step();
            if (curvature.activeCurve != seen[seen.Count - 1]) seen.Add(curvature.activeCurve);
        }

        List<int> fromRight = new List<int>(), fromLeft = new List<int>();
        for (int i = 0; i + 1 < seen.Count; i++)
        {
            int step = seen[i + 1] - seen[i];
            if (seen[i] == CurveTypes.RightTop || seen[i] == CurveTypes.LeftTop)
                Assert.Equal(seen[i] == CurveTypes.RightTop ? CurveTypes.RightBottom : CurveTypes.LeftBottom, seen[i + 1]);
            else
                (seen[i] == CurveTypes.RightBottom ? fromRight : fromLeft).Add(step);
        }
        Assert.True(fromRight.Count >= 6 && fromLeft.Count >= 6);
        Assert.Equal(0, fromRight.GetRange(0, 6).Sum());
        Assert.Equal(0, fromLeft.GetRange(0, 6).Sum());
    }
}
