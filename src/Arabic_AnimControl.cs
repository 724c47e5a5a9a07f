/*
 * Holds a two-slot array of animation clips set in the inspector.
 */
using UnityEngine;

public class Arabic_AnimControl : MonoBehaviour
{
    public AnimationClip[] Arabic_Anim = new AnimationClip[2];

	void Start () 
	{
	}
	
	void Update ()
    {
	
	}

    void OnEnable()
    {
    }
}
