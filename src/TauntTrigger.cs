/*
 * Plays an enemy taunt sound when an object on the "AI" layer enters this trigger, as long as
 * sound effects are enabled.
 */
using UnityEngine;

public class TauntTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("AI"))
        {
			// Only the two listed enemy types taunt. Any other type plays nothing.
			switch (GameManager.instance.enemy.enemyType) {
			case EnemyAIType.Shambala:
				if (DataManager.instance.getSFXState())
					AudioManager.instance.playSoundEffect (SoundEffects.Shambala_Taunt);
				break;
			case EnemyAIType.Johny:
				if (DataManager.instance.getSFXState())
					AudioManager.instance.playSoundEffect (SoundEffects.Shambala_Taunt);
				break;
			}
        }
    }
}
