/*
 * Whenever the popup is enabled, it rebinds Yes to the facebook click type and No to DisablePopup.
 */
using UnityEngine;

public class ErrorPopUpShare : MonoBehaviour 
{
	public GUIClickEventReceiver Yes_btn;
	public GUIClickEventReceiver No_btn;
	
	void Start () 
	{
		
	}
	
	void OnEnable () 
	{
		Yes_btn.clickType = ClickType.facebook;
		
		No_btn.clickType = ClickType.DisablePopup;
	}
	
}
