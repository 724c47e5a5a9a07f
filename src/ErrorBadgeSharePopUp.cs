/*
 * Whenever the popup is enabled, it rebinds Yes to badgeShare and No to DisablePopup, overwriting
 * the receivers' earlier click types.
 */
using UnityEngine;

public class ErrorBadgeSharePopUp : MonoBehaviour 
{
	public GUIClickEventReceiver Yes_btn;
	public GUIClickEventReceiver No_btn;
	
	void Start () 
	{
		
	}
	
	void OnEnable () 
	{
		Yes_btn.clickType = ClickType.badgeShare;
		
		No_btn.clickType = ClickType.DisablePopup;
	}

}
