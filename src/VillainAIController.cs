using UnityEngine;

public enum EnemyAIType { Shambala, Johny, Putana }

// The villain the player chases: its runs and dodges are its AICharacterController's; a boss fight puts it in battle
// mode in the centre lane, a trampoline makes it jump.
public class VillainAIController : MonoBehaviour
{
    public static bool IsVillainStanding;

    public EnemyAIType enemyType;
    [HideInInspector]
    public bool battleMode;

    public void BattleModeOn()
    {
        battleMode = true;
    }

    public void GoToCenterLane()
    {
        GetComponent<AICharacterController>().changeSlots(SlotPosition.Center);
    }

    public void ForcedJump()
    {
        GetComponent<AICharacterController>().jump(false);
    }
}
