/*
 * Hides its own GameObject a set number of seconds after each enable. Disabling stops the pending
 * timer, so enabling again restarts the full wait.
 */
using UnityEngine;
using System.Collections;

public class ToolTipAnimation : MonoBehaviour
{
    public float time = 2.0f;

    void Start()
    {
    }

    void OnEnable()
    {
        StartCoroutine("StartAnimation");
    }

    void OnDisable()
    {
        StopCoroutine("StartAnimation");
    }

    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }
}
