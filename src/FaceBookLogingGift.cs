/*
 * Sets up the Facebook login gift popup when it is shown. It binds Cancel to ShowLeaderboard and
 * Close to FreeFaceBookRewardClose_btn, then fills three labels from the "FB_REWARD" virtual item.
 * While the popup is enabled, a bottom banner ad is shown, and it is destroyed on disable, unless
 * ads have been removed.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class FaceBookLogingGift : MonoBehaviour 
{
	public GUIClickEventReceiver Cancel_btn;
	public GUIClickEventReceiver Close_btn;
	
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
		Cancel_btn.clickType = ClickType.ShowLeaderboard;
		Close_btn.clickType = ClickType.FreeFaceBookRewardClose_btn;
		
		// GetItem is called on every enable, so the labels always show the item's current values.
		ZalreLia.PricingTool.Item item = GameManager.instance.virtualItems.GetItem ("FB_REWARD");

		CoinsCurrentCoins.text = "x"+item.Price1;
		Revive_btn_CurrentPremiumCoins.text = "x"+item.Price2;
		ScoreBooster_freeTokensLabel.text = "x"+item.Extra_1;
		
		
		// These assignments run after the ones above, so the coins label shows Price2 and the
		// premium label shows Price1.
		CoinsCurrentCoins.text = "x"+item.Price2;
		Revive_btn_CurrentPremiumCoins.text = "x"+item.Price1;
		ScoreBooster_freeTokensLabel.text = "x"+item.Extra_1;
		
		// The banner is shown only when getAdRemoval() returns 0. Any other value means ads are
		// off.
		if(DataManager.instance.getAdRemoval () == 0)
		{
			GameManager.instance.BannerAdPlacement = "Banner_PopUps";
			RGAdmobManager.Instance.ShowAdMobBanner("Banner_PopUps",AdPosition.Bottom);
		}
	}
	
	void OnDisable()
	{

		// This uses the same check as OnEnable, so a banner is destroyed only in the case where
		// one was shown.
		if(DataManager.instance.getAdRemoval () == 0)
		{
			RGAdmobManager.Instance.DestroyBannerAd();
		}
	}
}
