/*
 * Fills the free Facebook reward popup with amounts from the "FB_REWARD" virtual item. While the
 * popup is enabled, a bottom banner ad is shown unless ads are removed. Two ways to close it both
 * reset GUIManager's shared static popup state. DisablePopUp hides only this object. OnClick hides
 * whatever GUIManager.PopupObject holds.
 */
using UnityEngine;

using Facebook.Unity;

using ZalreLia.PricingTool;



public class FreeFaceBookRewardy : MonoBehaviour 
{
	public static CurrentPowerUp m_PowerUp = CurrentPowerUp.NONE;
	
	public enum CurrentPowerUp
	{
		NONE = 0,
		SHIELD,
		SPEEDBOOST,
		MAGNET
	};
	
	public UILabel CoinsCurrentCoins;
	public UILabel Revive_btn_CurrentPremiumCoins;
	public UILabel ScoreBooster_freeTokensLabel;

	void Start () 
	{

	}
	
	void OnEnable () 
	{

		Item item = GameManager.instance.virtualItems.GetItem("FB_REWARD");
		
		// Coins shows Price2 and premium coins shows Price1, matching FaceBookLogingGift.
		CoinsCurrentCoins.text = "x"+item.Price2;
		Revive_btn_CurrentPremiumCoins.text = "x"+item.Price1;
		ScoreBooster_freeTokensLabel.text = "x"+item.Extra_1;

		// The banner is shown only when getAdRemoval() returns 0. OnDisable uses the same check to
		// destroy it.
		if(DataManager.instance.getAdRemoval () == 0)
		{
			GameManager.instance.BannerAdPlacement = "Banner_PopUps";
			RGAdmobManager.Instance.ShowAdMobBanner("Banner_PopUps",GoogleMobileAds.Api.AdPosition.Bottom);
		}
	}

	void OnDisable()
	{
		if(DataManager.instance.getAdRemoval () == 0)
		{
			RGAdmobManager.Instance.DestroyBannerAd();
		}
	}

	public void DisablePopUp()
	{
		// Clearing the static reference and flag first lets GUIManager treat no popup as open.
		GUIManager.PopupObject = null;
		GUIManager.ispopupOn = false;
		gameObject.SetActive (false);
	}
	public void OnClick()
	{
		// When no popup is registered, this does nothing. Otherwise the registered object and all
		// of its children are deactivated, and the static state is reset.
		if (	GUIManager.PopupObject != null) {
			InfiniteRunnerStarterPackUtility.ActiveRecursively (GUIManager.PopupObject.transform, false);
				GUIManager.ispopupOn = false;
			GUIManager.PopupObject = null;
		}
	}
}
