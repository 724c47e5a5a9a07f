/*
 * Whenever the popup is enabled, Yes is rebound to BuyMegaHeadStart and No to DisablePopup.
 */
using UnityEngine;

public class BuyIAPPopUp : MonoBehaviour {

	public GUIClickEventReceiver No_btn;
	public StoreEventListener Yes_btn;
	
	void Start () 
	{
		
	}
	
	void OnEnable () 
	{
		Yes_btn.clickType = StoreEventType.BuyMegaHeadStart;
		
		No_btn.clickType = ClickType.DisablePopup;
	}
}
