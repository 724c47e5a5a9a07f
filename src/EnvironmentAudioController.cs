/*
 * Enables the object's AudioSource on each enable only if the saved SFX setting is on, pauses it
 * while the application is paused and unpauses it afterward.
 */
using UnityEngine;

public class EnvironmentAudioController : MonoBehaviour 
{

	AudioSource audioSource;

	// Use this for initialization
	void Awake () 
	{
		audioSource = GetComponent<AudioSource> ();
	}
	
	void OnEnable() 
	{
		if(DataManager.instance.getSFXState())
			audioSource.enabled = true;

		else
			audioSource.enabled = false;
	}

	public void OnApplicationPause(bool pause)
    {
        if(pause)
        {
			if(audioSource.isPlaying)
            	audioSource.Pause();
        }
        else
        {
            audioSource.UnPause();
        }
    }
}
