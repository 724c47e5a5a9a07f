/*
 * On start, shows the text as typed and then as returned by ArabicFixer.Fix in this object's
 * GUIText.
 */
using UnityEngine;
using ArabicSupport;

public class SetArabicTextExample : MonoBehaviour {

	public string text;
	
	void Start () 
	{
		GetComponent<GUIText>().text = 
			"This sentence (wrong display):\n"
			+ text + "\n\n" + "Will appear correctly as:\n" + ArabicSupport.ArabicFixer.Fix(text, false,false);
	}
	
	void Update () 
	{
	}
}
