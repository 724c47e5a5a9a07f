/*
 * Turns the Animator on at the end of the frame the object is enabled and off as soon as it is
 * disabled; disabling also stops the pending coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnableAnimatorWithDelay : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnEnable()
    {
        StartCoroutine(EnableAnimator());
    }

    IEnumerator EnableAnimator() 
    {
        yield return new WaitForEndOfFrame();
        transform.GetComponent<Animator>().enabled = true;
    }

    

    void OnDisable() 
    {
        transform.GetComponent<Animator>().enabled = false;    
    }
}
