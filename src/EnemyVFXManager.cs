/*
 * Controls an enemy's particle systems and three effect objects, pausing and resuming them through
 * the GameManager pause event subscribed in Start. The revive effect runs a countdown coroutine
 * that counts only unpaused time and replays the effect after reviveEffectDelay seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyVFXManager : MonoBehaviour {

    public ParticleSystem[] particleSystems;
    public GameObject hitEffect;
    public GameObject leviationEffect;
    public GameObject reviveEffect;
    float reviveEffectTimer;
    public float reviveEffectDelay = 5;

    protected void Start()
    {
        GameManager.instance.onPauseGame += GamePaused;
    }

    #region particle system functions

    public void ResumeParticles()
    {
        for (int i = 0; i<particleSystems.Length; i++)
        {
            if (particleSystems[i].isPaused)
            {
                particleSystems[i].Play();
            }
        }

        if (reviveEffectTimer > 0)
        {
            // Stopping and starting by name matches how the coroutine was started; the timer is
            // kept, so the countdown continues where it stopped.
            StopCoroutine("ReviveEffect");
            StartCoroutine("ReviveEffect");
        }
    }

    public void PauseParticles()
    {
        for (int i = 0; i < particleSystems.Length; i++)
        {
            if (particleSystems[i].isPlaying)
            {
                particleSystems[i].Pause(true);
            }
        }
    }

    protected void GamePaused(bool paused)
    {
        if (paused)
        {
            PauseParticles();
        }
        else
        {
            ResumeParticles();
        }
    }

    public void ResetParticles()
    {
        hitEffect.SetActive(false);
        leviationEffect.SetActive(false);
        reviveEffect.SetActive(false);

        for (int i = 0; i < particleSystems.Length; i++)
        {
            particleSystems[i].Stop();
        }

        reviveEffectTimer = 0;

        StopCoroutine("ReviveEffect");
    }

    #endregion

    public void PlayHitEffect(bool play)
    {
        // Setting the opposite state first retriggers an already active effect when play is true;
        // with false it ends inactive.
        hitEffect.SetActive(!play);
        hitEffect.SetActive(play);
    }

    public void PlayLeviationEffect(bool play)
    {
        leviationEffect.SetActive(!play);
        leviationEffect.SetActive(play);
    }

    public void ShowReviveEffect()
	{
        reviveEffect.SetActive(false);
        reviveEffect.SetActive(true);
    }

    public void PlayReviveEffect()
    {
        StopCoroutine("ReviveEffect");
        StartCoroutine("ReviveEffect");
    }

    protected IEnumerator ReviveEffect()
    {
        // Adding one frame at once makes the timer positive, which is how ResumeParticles detects
        // a running countdown.
        reviveEffectTimer += Time.deltaTime;

        while (reviveEffectTimer < reviveEffectDelay)
        {
            if (!GameManager.instance._gamePaused)
            {
                reviveEffectTimer += Time.deltaTime;
            }

            yield return null;
        }

        reviveEffectTimer = 0;
        reviveEffect.SetActive(false);
        reviveEffect.SetActive(true);
    }
}
