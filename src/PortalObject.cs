/*
 * Switches the run into or out of a boss fight as the player and the enemy pass this portal. Each
 * frame while the player is running, Update compares the player's and the enemy's z positions with
 * the portal's own. A one-time block fires for each of them, guarded by two flags. Entry portals
 * start the fight and exit portals end it. OnEnable re-arms the flags and side obstacles so the
 * object can be reused, and deactivate is ignored until the player has crossed.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(AppearanceProbability))]
[RequireComponent(typeof(CollidableAppearanceRules))]
public class PortalObject : ObstacleObject
{

    /// <summary>
    /// Obstacles beside the portal. They are hidden once the enemy crosses and reactivated
    /// recursively on each enable.
    /// </summary>
    public GameObject sideObstacles;
    /// <summary>
    /// Selects which branch of Update runs. Regular does nothing.
    /// </summary>
    public StartNodeType portalType;
    /// <summary>
    /// One-shot latches so each crossing block fires only once per activation. OnEnable resets
    /// them.
    /// </summary>
    bool playerEntered = false, enemyEntered = false;

    public PortalObject()
    {
    }

    /// <summary>
    /// Checks whether the player has entered the portal of perspective to
    /// enable new obstacles to spawn
    /// </summary>
    void Update()
    {
        // Nothing is checked while the player is not running, so a crossing is only detected once
        // running resumes.
        if (GameManager.instance.shouldPlayerRun)
            switch (portalType)
            {
                case StartNodeType.Regular:
                    {
                        break;
                    }
                case StartNodeType.PortalEntry:
                    // Crossing means the player's z is strictly greater than the portal's. For
                    // example, a player at 101 and a portal at 100 gives 1 > 0, which starts the
                    // fight.
                    if (PlayerController.instance.transform.position.z - transform.position.z > 0 && !playerEntered)
                    {
                        playerEntered = true;
                        GameManager.instance.isBossFightActive = true;
                        PlayerController.instance.ShowTransition();
                        CameraController.instance.SwitchMagicCamera(true);
                        if (DataManager.instance.getMusicState())
                            AudioManager.instance.playBackgroundMusic(true, AudioManager.instance.bossFightBG, 0.3f);

                        if (GameManager.instance.enemy.enemyType == EnemyAIType.Putana && DataManager.instance.getSFXState())
                            AudioManager.instance.playSoundEffect(SoundEffects.ShambalaLaughterSfx);

                        if (DataManager.instance.getSFXState())
                            AudioManager.instance.playSoundEffect(SoundEffects.PortalEntrySfx);
                        GameManager.instance.enemy.BattleModeOn();
                        // This increments once per entry because of the playerEntered latch.
                        GameManager.instance.bossFightCount++;
                        GameManager.instance.bossFightEntryDistance = InfiniteObjectGenerator.instance.CurrentMovingDistance;
                        TopLeftPanel.instance.EnableBossfightExclusions(false);
                        FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Boss_Fight_Start();
                    }
                    // The enemy check is independent of the player check, so both can fire in the
                    // same frame and in either order.
                    if (GameManager.instance.enemy.transform.position.z - transform.position.z > 0 && !enemyEntered)
                    {
                        enemyEntered = true;
                        // Hoverboard and power-ups are shut off before the enemy moves to the
                        // center lane.
                        InGameRightPanel.instance.ForceDisableHoverBoard();
                        PowerUpManager.instance.StopPowerUps();
                        PowerUpManager.instance.StopSpecialPowerUps();
                        GameManager.instance.enemy.GoToCenterLane(); // Shambala goes to center lane
                        sideObstacles.SetActive(false);
                    }
                    break;

                case StartNodeType.PortalExit:

                    if (PlayerController.instance.transform.position.z - transform.position.z > 0 && !playerEntered)
                    {
                        playerEntered = true;
                        // Crossing the exit clears portalOpen and the boss-fight flags, then
                        // restores the normal camera, power-ups and music. The analytics event
                        // always reports Success here.
                        InfiniteObjectGenerator.instance.portalOpen = false;
                        GameManager.instance.isBossFightActive = false;
                        TopLeftPanel.instance.isPanjaAttackActive = false;
                        TopLeftPanel.instance.EnableBossfightExclusions(true);
                        PlayerController.instance.ShowTransition();
                        CameraController.instance.SwitchMagicCamera(false);
                        InGameRightPanel.instance.enablePowerUps();
                        if (DataManager.instance.getMusicState())
                            AudioManager.instance.playBackgroundMusic(true, AudioManager.instance.backgroundMusic_InGame, 0.3f);
                        FirebaseAnalyticsManager.SharedInstance.SendAnalyticsEvent_Boss_Fight_End(A_BossFightStatus.Success);
                    }

                    if (GameManager.instance.enemy.transform.position.z - transform.position.z > 0 && !enemyEntered)
                    {
                        enemyEntered = true;
                        // When the enemy passes the exit, the fill bar is hidden.
                        TopLeftPanel.instance.panjaFillBar.gameObject.SetActive(false);
                        sideObstacles.SetActive(false);
                    }
                    break;
            }

    }

    void OnEnable()
    {
        //All obstacles in side can be re-enabled upon activation
        InfiniteRunnerStarterPackUtility.ActiveRecursively(sideObstacles.transform, true);
        playerEntered = false;
        enemyEntered = false;
    }

    /// <summary>
    /// Deactivate the portal Object only if the player has entered. Otherwise the game will freeze when player 
    /// crosses the portal 
    /// </summary>
    public override void deactivate()
    {
        // Until the player crosses, this is a no-op and the portal stays active.
        if (playerEntered)
            base.deactivate();
    }
}
