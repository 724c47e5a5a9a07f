/*
 * Runs the serialized event whose index an animation event passes.
 */
using UnityEngine;

public class AnimationEventReciever : MonoBehaviour{
	public SerializableEvent[] events;

	public void PlayEvent(int i){
		events[i].Invoke();
	}
}
