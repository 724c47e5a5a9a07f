/*
 * Tracks a timed span's start and remaining duration, reducing duration by elapsed game time.
 */
using UnityEngine;


public class CoroutineData
{
	public float startTime;
	public float duration;
	
	public CoroutineData()
	{
		startTime = 0;
		duration = 0;
	}
	
	public void calcuateNewDuration()
	{
		duration = duration -  ( Time.time - startTime);
	}
}
