/*
 * Holds the scene objects, audio and events for one narrative sequence, set up in the inspector.
 * InitializeProfile resets the transforms to their defaults and sets which objects start visible.
 * The index-based play methods each trigger one element from their arrays, and the audio ones play
 * only while the stored SFX setting is on. SerializableEvent gives a parameterless UnityEvent a
 * name so that event arrays can be labelled.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class NarrativeProfile
{
    public string name;
    public GameObject prefab, opponent;
    public PlayerDummy player;
    public Transform cameraParent;
    public RuntimeAnimatorController runtimeAnimator;
    public Avatar avatar;
    public GameObject loopableObjects; //optional can be null
    public SoundEffects voiceOver;
    public Animation[] additionalAnimations;
    public GameObject[] vfx;
    public SoundEffects[] sfx;
    /// <summary>
    /// Each pair copies world position, rotation and local scale from defaultTransform onto
    /// objectToApply.
    /// </summary>
    public TransformPair[] transformPairs;
    public SerializableEvent[] narrativeEvents;

    /// <summary>
    /// used at start of narative to arrange and in game object
    /// </summary>
    public void InitializeProfile()
    {
        for (int i = 0; i < transformPairs.Length; i++)
        {
            transformPairs[i].objectToApply.position = transformPairs[i].defaultTransform.position;
            transformPairs[i].objectToApply.rotation = transformPairs[i].defaultTransform.rotation;
            transformPairs[i].objectToApply.localScale = transformPairs[i].defaultTransform.localScale;
        }

        if (loopableObjects != null)
        {
            loopableObjects.SetActive(true);
        }
        // The prefab and player start shown, while the opponent stays hidden and every VFX object
        // is off until PlayVFX turns it on.
        prefab.SetActive(true);
        opponent.SetActive(false);
        player.gameObject.SetActive(true);
        for (int i = 0; i < vfx.Length; i++)
        {
            vfx[i].SetActive(false);
        }
    }

    public void PlayNarrativeClimax()
    {
    }

    public void PlayVoiceOver()
    {
        if (DataManager.instance.getSFXState())
        {
            AudioManager.instance.playSoundEffect(voiceOver, 0);
        }
    }

    public void PlayAdditionalAnimations(int i)
    {
        // The index must be within the array, or the call throws.
        additionalAnimations[i].Play();
    }

    public void PlayVFX(int i)
    {
        vfx[i].SetActive(true);

    }

    /// <summary>
    /// used to play a clip from the profile's sfx list
    /// </summary>
    /// <param name="i"></param>
    public void PlaySFX(int i)
    {
        if (DataManager.instance.getSFXState())
        {
            AudioManager.instance.playSoundEffect(sfx[i], 0);
        }
    }

    /// <summary>
    /// used to play a clip from SoundEffect enum cliphank
    /// </summary>
    /// <param name="i"></param>
    public void PlayNarrativeSFX(int i)
    {
        if (DataManager.instance.getSFXState())
        {
            // Here i selects a clip inside the NarrativeSFX group, whereas PlaySFX passes a chosen
            // effect with index 0.
            AudioManager.instance.playSoundEffect(SoundEffects.NarrativeSFX, i);
        }
    }

    public void PlayNarrativeEvent(int i)
    {
        narrativeEvents[i].Invoke();
    }
    /// <summary>
    /// Repeats the transform reset from InitializeProfile without changing any visibility.
    /// </summary>
    public void ApplyTransformPairs()
    {
        for (int i = 0; i < transformPairs.Length; i++)
        {
            transformPairs[i].objectToApply.position = transformPairs[i].defaultTransform.position;
            transformPairs[i].objectToApply.rotation = transformPairs[i].defaultTransform.rotation;
            transformPairs[i].objectToApply.localScale = transformPairs[i].defaultTransform.localScale;
        }
    }
}

[Serializable]
public class SerializableEvent : UnityEvent
{
    public string name;
}
