/*
 * Hides the assigned screen object every time this component is enabled.
 */
using UnityEngine;


public class HideBuyNaansScreen : MonoBehaviour {

	public GameObject hideBuyNaansScreen;
	void OnEnable () 
	{
		hideBuyNaansScreen.SetActive(false);
	}
	
	void Start () 
	{
		
	}
	void Update ()
	{

	}
}
