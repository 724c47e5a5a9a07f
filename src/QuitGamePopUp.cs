/*
 * Sets up the quit confirmation popup. It binds Yes to QuitGame and No to MainmenupopupNo, and
 * shows a "Banner_GameExit" bottom banner while the popup is enabled.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class QuitGamePopUp : MonoBehaviour 
{
	public GUIClickEventReceiver Yes_btn;
	public GUIClickEventReceiver No_btn;
	
	void Start () 
	{
		
	}
	
	void OnEnable () 
	{
		Yes_btn.clickType = ClickType.QuitGame;
		
		No_btn.clickType = ClickType.MainmenupopupNo;

		// The banner appears only when getAdRemoval() returns 0. OnDisable destroys it under the
		// same condition.
		if(DataManager.instance.getAdRemoval () == 0)
		{

			GameManager.instance.BannerAdPlacement = "Banner_GameExit";
			RGAdmobManager.Instance.ShowAdMobBanner("Banner_GameExit",AdPosition.Bottom);
		}

	}
	
	void OnDisable()
	{
		if(DataManager.instance.getAdRemoval () == 0)
		{
			RGAdmobManager.Instance.DestroyBannerAd();
		}
	}
}
