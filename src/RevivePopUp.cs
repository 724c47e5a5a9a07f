/*
 * Whenever the popup is enabled, it rebinds Yes to ReviveYes and No to ReviveNo.
 */
using UnityEngine;

public class RevivePopUp : MonoBehaviour 
{
	public GUIClickEventReceiver Yes_btn;
	public GUIClickEventReceiver No_btn;

	void OnEnable () 
	{
		Yes_btn.clickType = ClickType.ReviveYes;
		
		No_btn.clickType = ClickType.ReviveNo;
	}
}
