using System;
using UnityEngine;

public enum SoundEffects { ButtonPress, Shambala_Taunt, NarrativeSFX, PortalEntrySfx, ShambalaLaughterSfx }

[Serializable]
public class SoundEffectClips
{
    public SoundEffects soundEffect;
    public AudioClip[] clips;
}

// The game's music and sound effects.
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioSource musicSource;
    public AudioSource sfxSource;
    public AudioClip backgroundMusic_InGame;
    public AudioClip bossFightBG;
    public SoundEffectClips[] soundEffects;

    void Awake()
    {
        instance = this;
    }

    public void playSoundEffect(SoundEffects soundEffect, int index = 0)
    {
        foreach (SoundEffectClips s in soundEffects)
            if (s.soundEffect == soundEffect)
                sfxSource.PlayOneShot(s.clips[index]);
    }

    public void playBackgroundMusic(bool play, AudioClip clip, float volume)
    {
        musicSource.clip = clip;
        musicSource.volume = volume;
        if (play)
            musicSource.Play();
        else
            musicSource.Stop();
    }
}
