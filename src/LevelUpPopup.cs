/*
 * Shows level-up details and decides what comes next when the player continues. OnEnable fills the
 * labels from the stored progression level. OnClickContinue hides the popup, then either opens the
 * badge unlock screen for the first badge threshold that has been reached but not yet awarded, or
 * shows the LevelUp GUI. OnClick forwards straight to OnClickContinue.
 */
using UnityEngine;

public class LevelUpPopup : MonoBehaviour {

	public UILabel CurrentLevel;
	public UILabel ScoreMultiplier;
	public UILabel RewardAmount;

	void Start () 
	{
	}
	
	void OnEnable () 
	{
		// The displayed level is the stored level plus 2, so a stored value of 3 shows "5".
		CurrentLevel.text = ("" + (DataManager.instance.GetProgressionLevel () + 2));
		// The multiplier uses the same plus-2 value, clamped to 0..30. A stored level of 40 gives
		// 42, which displays as "X30".
		ScoreMultiplier.text = "X" + Mathf.Clamp(DataManager.instance.GetProgressionLevel () + 2,0,30).ToString();
		RewardAmount.text = LevelUpManager.instance.GetBonusCoinsForCurrentLevel ().ToString ();
	}

	public void OnClickContinue()
	{
		Debug.LogError ("OnClickContinue().............!");
		GUIManager.instance.ShowLevelUpPopup (false);

		// Thresholds apply to the stored level plus 1. Because this is an else-if chain, at most
		// one badge is granted per click. At 60 with no badges, bronze is granted now and silver
		// only on a later continue.
		if ((DataManager.instance.GetProgressionLevel () + 1) >= 25 && !DataManager.instance.GetBronzebadge ()) 
		{
			GUIManager.instance.showGUI (GUIState.BadgeUnlock);
			DataManager.instance.SetBronzeBadge (true);
		} 
		else if ((DataManager.instance.GetProgressionLevel () + 1) >= 50 && !DataManager.instance.GetSilverbadge ()) 
		{
			GUIManager.instance.showGUI (GUIState.BadgeUnlock);
			DataManager.instance.SetSilverBadge (true);	
		} 
		else if ((DataManager.instance.GetProgressionLevel () + 1) >= 75 && !DataManager.instance.GetGoldbadge ()) 
		{
			GUIManager.instance.showGUI (GUIState.BadgeUnlock);
			DataManager.instance.SetGoldBadge (true);	
		}
		else if((DataManager.instance.GetProgressionLevel() + 1) >= 100 && !DataManager.instance.GetPlatinumbadge())
		{
			GUIManager.instance.showGUI(GUIState.BadgeUnlock);
			DataManager.instance.SetPlatinumBadge(true);
		}
		else
		{
			// This branch is reached only when no badge was granted on this click.
			GUIManager.instance.TogglePauseMenu (false);
			GUIManager.instance.showGUI (GUIState.LevelUp);
		}
	}

	public void OnClick()
	{
		Debug.Log ("Here in Back key presse............OnClick()..........!");
		OnClickContinue ();
	}
}
