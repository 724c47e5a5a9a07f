/*
 * Switches the weekly challenge panel between a Players tab and a Winners tab. Each tab's
 * coroutine waits until SocialManager reports parsing done and pictures loaded, then toggles the
 * two list objects and tab sprites and asks the matching list to build its rows. While the panel
 * is enabled, the three reference fonts point at the Arabic font; OnDisable sets them back
 * according to the saved language. Every tab switch and every disable first destroys the rows held
 * in both lists' static dictionaries.
 */
using UnityEngine;
using System.Collections;

public class WeeklyChallengeTabEventListener : MonoBehaviour {

	public static WeeklyChallengeTabEventListener instance;
	
	
	public GameObject PlayersList;
	public GameObject WinnersList;
	
	public UIButton PlayersTab;
	public UIButton WinnersTab;
	
	public UIScrollView ScrollView;
	
	void Start () 
	{
	 
	
	}
	
	
	
	void OnEnable () 
	{
		// The panel renders with the Arabic font while it is open, whatever language is chosen.
		GameManager.instance.referenceFont_GearedSlab.replacement = GameManager.instance.arabicFont;
		GameManager.instance.referenceFont_KirvyBold.replacement = GameManager.instance.arabicFont;
		GameManager.instance.referenceFont_KirvyLight.replacement = GameManager.instance.arabicFont;
		ScrollView.ResetPosition();
		
		// Opening the panel always lands on the Players tab.
		SetPlayersTab();
		
		PlayersTab.GetComponent<UISprite>().spriteName = "tab_selected";
		WinnersTab.GetComponent<UISprite>().spriteName = "tab_unselected";
 
	}
	
	 void Awake()
	{
		instance = this;
	}
	
	public void SetPlayersTab()
	{
		Destroydata();
		ScrollView.ResetPosition();
		// The coroutine continues over later frames, so the reset after it fires before the rows
		// exist; the coroutine resets the view again once its wait ends.
		StartCoroutine(LoadingPlayersTabSelected());
		ScrollView.ResetPosition();
	}
	
	public void SetWinnersTab()
	{
		Destroydata();
		ScrollView.ResetPosition();
		StartCoroutine(LoadingWinnersTabSelected());
		ScrollView.ResetPosition();
	}
		
		
	public IEnumerator LoadingPlayersTabSelected()
	{
		GUIManager.instance.ShowLoadingPanel(true);
		// Polls once per frame until both the picture flag and the parsing flag are true.
		while(SocialManager.instance.PlayerPicsLoaded_WC == false || SocialManager.instance.isWeeklyChallengeParsingDone == false)
		{
			// Once parsing is done with zero players, no pictures will arrive, so the picture flag
			// is forced true to end the wait; the flag stays true on SocialManager afterwards.
			if(SocialManager.instance.isWeeklyChallengeParsingDone == true && FacebookUserData.playersCount_WC == 0)
			{
				SocialManager.instance.PlayerPicsLoaded_WC = true;
			}
			 yield return null ;
		}
		
		ScrollView.ResetPosition();
		PlayersList.transform.ActiveRecursively(true);
		WinnersList.transform.ActiveRecursively(false);
		ScrollView.ResetPosition();
		
		
		PlayersTab.GetComponent<UISprite>().spriteName = "tab_selected";
		WinnersTab.GetComponent<UISprite>().spriteName = "tab_unselected";
		// The list is activated before this call because ShowPlayersList starts a coroutine, which
		// Unity does not allow on an inactive object.
		PlayersList.GetComponent<WeeklyChallengePlayersList>().ShowPlayersList();
		GUIManager.instance.ShowLoadingPanel(false);
	}

	
	public IEnumerator LoadingWinnersTabSelected()
	{
		GUIManager.instance.ShowLoadingPanel(true);
		while(SocialManager.instance.WinnerPicsLoaded_WC == false  || SocialManager.instance.isWeeklyChallengeParsingDone == false)
		{
			// This mirrors the players case: zero winners after parsing would otherwise keep the
			// loop waiting for pictures that never come.
			if(SocialManager.instance.isWeeklyChallengeParsingDone == true && FacebookUserData.WinnersCount_WC == 0)
			{
				SocialManager.instance.WinnerPicsLoaded_WC = true;
			}
			 yield return null ;
		}
		
		ScrollView.ResetPosition();
		PlayersList.transform.ActiveRecursively(false);
		WinnersList.transform.ActiveRecursively(true);
		ScrollView.ResetPosition();
		
		PlayersTab.GetComponent<UISprite>().spriteName = "tab_unselected";
		WinnersTab.GetComponent<UISprite>().spriteName = "tab_selected";
		WinnersTab.GetComponent<UIButton>().normalSprite = "tab_selected";
		WinnersList.GetComponent<WeeklyChallengeWinnersList>().ShowWinnersList();
		GUIManager.instance.ShowLoadingPanel(false);
	}

	void OnDisable()
	{
		Destroydata();
		ScrollView.ResetPosition();
		
		//Arabic Setting
	 	if(((LanguageSelectionType)DataManager.instance.getLanguage()).ToString() != "Arabic")
		{
			GameManager.instance.referenceFont_GearedSlab.replacement = GameManager.instance.font_GearedSlab;
			GameManager.instance.referenceFont_KirvyBold.replacement = GameManager.instance.font_KirvyBold;
			GameManager.instance.referenceFont_KirvyLight.replacement = GameManager.instance.font_KirvyLight;
		}
		else
		{
			GameManager.instance.referenceFont_GearedSlab.replacement = GameManager.instance.arabicFont;
			GameManager.instance.referenceFont_KirvyBold.replacement = GameManager.instance.arabicFont;
			GameManager.instance.referenceFont_KirvyLight.replacement = GameManager.instance.arabicFont;
		}
	}
	
	void Destroydata()
	{
		// Both builders add keys from 0 to Count - 1, so indexing by i reaches every row; the
		// dictionaries are cleared afterwards so the next build starts empty.
		for(int i=0;i<WeeklyChallengePlayersList.players_Dic.Count;i++)
		{
			Destroy(WeeklyChallengePlayersList.players_Dic[i]);
		}
		
		for(int i=0;i<WeeklyChallengeWinnersList.winners_Dic.Count;i++)
		{
			Destroy(WeeklyChallengeWinnersList.winners_Dic[i]);
		}
 		WeeklyChallengePlayersList.players_Dic.Clear();
		WeeklyChallengeWinnersList.winners_Dic.Clear();
	}
}
