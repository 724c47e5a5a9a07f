/*
 * Builds and switches the friends, global and weekly-or-daily views of a leaderboard panel. On
 * enable it clears the global fetch flag and then does one of two things: for minors it sets the
 * user id to "Me" and builds a single local row, and otherwise it turns on the loading indicator.
 * It then selects the friends tab, and on disable it empties all three grids. UpdateLeaderBoard
 * clears one grid and adds a profile row for each entry in the matching LeaderBoardManager list.
 * The tab handlers swap sprites, label colours and the active objects, and start a fetch when the
 * global flag is unset.
 */
using UnityEngine;

public class LeaderBoardPanel : MonoBehaviour
{
	
	
	
	public static LeaderBoardPanel instance ;
	
	public	GameObject	friendList_Grid ;
	
	public	GameObject	globalList_Grid ;

	public	GameObject	weeklyList_Grid ;

	public	GameObject	friendsDrag ;
	
	public	GameObject	globalDrag ;
	
	public	GameObject	weeklyDrag ;

	public LeaderBoardType activeLeaderBoard ;
	
	public	UIButton	friendsTab_Tex ;
	
	public	UIButton	globalTab_Tex ;
	
	public	UIButton	weeklyTab_Tex ;
	
	public	UILabel		friendsTab_Label ;
	
	public	UILabel		globalTab_Label ;

	public	UILabel		weeklyTab_Label ;

	public	Color		ActiveLabelColor ;
	
	public	Color		InActiveLabelColor ;
	
	public	GameObject	profileObject ;

	public 	const 	string packageName = "com.ralletec.golmaaljunior";

	public 	GameObject 	friendsLeaderboard;
	
	public 	GameObject 	globalLeaderboard;

	public 	GameObject 	weeklyLeaderboard;
		
	// The gap between each profile
	public float offset = 120;
	
	// Images
	public string selectedTabSpriteName = "GrayButton";
	public string normalTabSpriteName = "BlueButton";

	
	void OnEnable()
	{		
		// Resetting this flag makes the first global or weekly tab press after each enable start a
		// new fetch instead of reusing earlier data.
		LeaderBoardManager.instance.GlobalListFetched = false ;
		if(AgeGate.AgeGateManager.IsMinor)
		{
			// Minors get no friend data. Setting the id to "Me" lets the single local row built by
			// UpdateLeaderBoard pass the highlight check there.
			GameManager.instance.m_userID = "Me";
			UpdateLeaderBoard(LeaderBoardType.Friends);
		}
		else
		{
			GUIManager.instance.ShowLeaderboardLoading(true,true) ;
		}
		// Every enable opens on the friends tab, whatever tab was active before the panel closed.
		ShowFacebookLeaderboard();
		
		GameManager.instance.SetEnglishFont();


		// The banner is shown only when getAdRemoval returns 0, and OnDisable uses the same test
		// before destroying it.
		if(DataManager.instance.getAdRemoval()==0)
		{
			GameManager.instance.BannerAdPlacement = "Banner_Leaderboard";
			RGAdmobManager.Instance.ShowAdMobBanner("Banner_Leaderboard", GoogleMobileAds.Api.AdPosition.Bottom);
		}
	}
	
	void OnDisable()
	{
		if(DataManager.instance.getAdRemoval()==0)
		{	
			RGAdmobManager.Instance.DestroyBannerAd();		
		}
		// Fetch state is reset and every row is destroyed, so the next enable starts from empty
		// grids.
		LeaderBoardManager.instance.ResetFetching();
		foreach(Transform g in friendList_Grid.transform)
		{
			Destroy(g.gameObject);
		}
		foreach(Transform g in globalList_Grid.transform)
		{
			Destroy(g.gameObject);
		}
		foreach (Transform g in weeklyList_Grid.transform){
			Destroy(g.gameObject);
		}	

		if(DataManager.instance.getAdRemoval()==0)
		{	
			RGAdmobManager.Instance.DestroyBannerAd();		
		}
	}

	public void UpdateLeaderBoard(LeaderBoardType leaderBoardType)
	{
		// The loading indicator is hidden before the rows are built, including when the list turns
		// out to be empty.
		GUIManager.instance.ShowLeaderboardLoading(false,true) ;
		GameObject curObject = null;
		GameObject objectToInstantiate = null;
		System.Collections.Generic.List<FBUserData> currentFbUserList = null;
		switch(leaderBoardType)
		{ 
			// Daily and Weekly share the weekly grid and weeklyUserDataList. Which of the two is
			// meant is shown only by the tab label set in ShowFacebookLeaderboard.
			case LeaderBoardType.Daily:
			case LeaderBoardType.Weekly:
				foreach(Transform g in weeklyList_Grid.transform)
				{
					Destroy(g.gameObject);
				}	
				objectToInstantiate =  weeklyList_Grid;
				currentFbUserList = LeaderBoardManager.instance.weeklyUserDataList;
				break;
				
			case LeaderBoardType.Global :
				
				foreach(Transform g in globalList_Grid.transform)
				{
					Destroy(g.gameObject);
				}	
				
				objectToInstantiate =  globalList_Grid;
				currentFbUserList = LeaderBoardManager.instance.globalUserDataList;
				break;
				

			case LeaderBoardType.Friends :
				
				foreach(Transform g in friendList_Grid.transform)
				{
					Destroy(g.gameObject);
				}	
				
				objectToInstantiate =  friendList_Grid;
				currentFbUserList = LeaderBoardManager.FacebookFriendDataList;
				break;
		}
		
		

		// For a minor on the friends board, one row is built from the local high score at the grid
		// origin with style 0, and currentFbUserList is not read.
		if(AgeGate.AgeGateManager.IsMinor && leaderBoardType == LeaderBoardType.Friends)
		{
			curObject = NGUITools.AddChild(friendList_Grid, profileObject ) ;
			curObject.transform.localPosition = Vector3.zero ;
			LeaderBoardProfile profile = curObject.GetComponent<LeaderBoardProfile>();
			profile.InitializeProfile();
			profile.SetStyle(0);
			if(GameManager.instance.m_userID == "Me")
				profile.EnableHighlightedImage();			
		}
		else
		{
			// Each entry gets one row and one analytics event carrying its 1-based position, so a
			// list of 10 sends positions "1" to "10".
			for (int i = 0; i < currentFbUserList.Count; i++)
			{

				switch (leaderBoardType)
				{
				case LeaderBoardType.Daily:
					curObject = NGUITools.AddChild (weeklyList_Grid, profileObject);
					RGAnalyticsManager.SendEvent_LittleSingham ("Leaderboards", "Daily", (i + 1).ToString (), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
					break;
				case LeaderBoardType.Weekly:
					curObject = NGUITools.AddChild (weeklyList_Grid, profileObject);
					RGAnalyticsManager.SendEvent_LittleSingham ("Leaderboards", "Weekly", (i + 1).ToString (), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
					break;
				case LeaderBoardType.Global:
					curObject = NGUITools.AddChild (globalList_Grid, profileObject);
					RGAnalyticsManager.SendEvent_LittleSingham ("Leaderboards", "Global", (i + 1).ToString (), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
					break;
				case LeaderBoardType.Friends:
					curObject = NGUITools.AddChild (friendList_Grid, profileObject);
					RGAnalyticsManager.SendEvent_LittleSingham ("Leaderboards", "Friends", (i + 1).ToString (), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
					break;
				}
				// Rows stack downward by offset. With the default of 120, the third row (i = 2)
				// sits at y = -240.
				curObject.transform.localPosition = new Vector3 (0, -i * offset, 0);
				LeaderBoardProfile profile = curObject.GetComponent<LeaderBoardProfile> ();
				profile.InitializeProfile (currentFbUserList [i]);
				// In LeaderBoardProfile, rows 0 to 4 alternate between the first two base colours
				// and rows 5 and later use the third. Rows 0 to 2 show a medal unless their rank
				// was -1.
				profile.SetStyle (i);
				// Only rows whose id equals the current user id are highlighted. No match means no
				// highlight, and duplicates each get one.
				if (GameManager.instance.m_userID == currentFbUserList [i].id)
					profile.EnableHighlightedImage ();
				}
		}	
	}
	
	/// <summary>
	/// Waits 0.1 seconds, then enables the Animation component on this object.
	/// </summary>
	System.Collections.IEnumerator EnableAnimation()
	{
		yield return new WaitForSeconds(0.1f);
		GetComponent<Animation>().enabled = true;
	}
	
	
	public void ShowFacebookLeaderboard()
	{
		// A DailyLeaderBoard value of 0 labels the shared tab "Weekly", and any other value labels
		// it "Daily". The text is passed through Globals.GetText.
		if(GameManager.instance.DailyLeaderBoard == 0)
		{
			weeklyTab_Label.text = Globals.GetText("Weekly");
		}
		else
		{
			weeklyTab_Label.text = Globals.GetText("Daily");
		}
		GUIManager.instance.ShowLeaderboardLoading(false,true) ;

		// The friends tab gets the selected sprite, and the other two get the normal sprite with
		// no flip. Exactly one drag area and one list object stay active.
		friendsTab_Tex.normalSprite = selectedTabSpriteName ;
		
		friendsTab_Tex.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing ;
		
		globalTab_Tex.normalSprite = normalTabSpriteName ;
			
		globalTab_Tex.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing ;

		weeklyTab_Tex.normalSprite = normalTabSpriteName ;
		
		weeklyTab_Tex.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing ;
		
		friendsTab_Label.color = ActiveLabelColor ;
		
		globalTab_Label.color = InActiveLabelColor ;

		weeklyTab_Label.color = InActiveLabelColor ;

		
		friendsDrag.SetActive(true);
		
		globalDrag.SetActive(false);

		weeklyDrag.SetActive(false);


		friendsLeaderboard.SetActive(true);
		
		globalLeaderboard.SetActive(false);	

		weeklyLeaderboard.SetActive(false);	


		// The loading panel's animation is stopped once the friends view is in place.
		GUIManager.instance.loadingPanel.GetComponent<Animation>().enabled = false;
	}
	
	public void ShowGlobalLeaderboard()
	{
	
		// Same layout as the friends view, but with the global tab selected. The loading panel
		// animation is left as it was.
		friendsTab_Tex.normalSprite = normalTabSpriteName;
		
		
		friendsTab_Tex.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
		
		globalTab_Tex.normalSprite = selectedTabSpriteName;
			
		globalTab_Tex.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;

		weeklyTab_Tex.normalSprite = normalTabSpriteName ;
		
		weeklyTab_Tex.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing ;

		globalTab_Label.color = ActiveLabelColor;
		
		friendsTab_Label.color = InActiveLabelColor;

		weeklyTab_Label.color = InActiveLabelColor;

		friendsDrag.SetActive(false);
		
		globalDrag.SetActive(true);
		
		weeklyDrag.SetActive(false);


		friendsLeaderboard.SetActive(false);
		
		globalLeaderboard.SetActive(true);	

		weeklyLeaderboard.SetActive(false);	

	}


	public void ShowWeeklyLeaderboard()
	{
		
		// The weekly tab is selected and its drag area and list are activated, after which the
		// loading animation is stopped.
		friendsTab_Tex.normalSprite = normalTabSpriteName;
		
		
		friendsTab_Tex.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
		
		globalTab_Tex.normalSprite = normalTabSpriteName ;
		
		globalTab_Tex.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing ;

		
		weeklyTab_Tex.normalSprite = selectedTabSpriteName ;
		
		weeklyTab_Tex.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing ;
		
		globalTab_Label.color = InActiveLabelColor;
		
		friendsTab_Label.color = InActiveLabelColor;
		
		weeklyTab_Label.color = ActiveLabelColor;
		
		friendsDrag.SetActive(false);
		
		globalDrag.SetActive(false);
		
		weeklyDrag.SetActive(true);


		friendsLeaderboard.SetActive(false);
		
		globalLeaderboard.SetActive(false);	
		
		weeklyLeaderboard.SetActive(true);	


		GUIManager.instance.loadingPanel.GetComponent<Animation>().enabled = false;
	}
	
	public void FacebookLeaderboardTab()
	{
		// The loading indicator turned on here is hidden again inside ShowFacebookLeaderboard.
		// Existing friend rows are kept and not rebuilt.
		GUIManager.instance.ShowLeaderboardLoading(true,true) ;

		if(DataManager.instance.getSFXState())
		{
			AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress, 0);
		}
		ShowFacebookLeaderboard();
	}
	
	public void GlobalLeaderboardTab()
	{
		
		GUIManager.instance.ShowLeaderboardLoading(true,false) ;

		if(DataManager.instance.getSFXState())
		{
			AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress, 0);
		}	
		// When data is already fetched, loading is hidden and the view switches at once. Otherwise
		// the view switches with loading still shown while GetFacebookData(true) runs.
		if(LeaderBoardManager.instance.GlobalListFetched)
		{
			GUIManager.instance.ShowLeaderboardLoading(false,true) ;
			ShowGlobalLeaderboard();
		}
		else
		{				
			ShowGlobalLeaderboard();
			// The coroutine is started on this component, so it stops if the panel's GameObject is
			// deactivated.
			StartCoroutine(LeaderBoardManager.instance.GetFacebookData(true));
		}
	}

		public void WeeklyLeaderboardTab()
	{
		
		GUIManager.instance.ShowLeaderboardLoading(true,false) ;
		
		if(DataManager.instance.getSFXState())
		{
			AudioManager.instance.playSoundEffect(SoundEffects.ButtonPress, 0);
		}	
		// The weekly tab checks the same GlobalListFetched flag as the global tab, so one flag
		// decides whether either tab starts GetFacebookData(true).
		if(LeaderBoardManager.instance.GlobalListFetched)
		{
			GUIManager.instance.ShowLeaderboardLoading(false,true) ;
			ShowWeeklyLeaderboard();
		}
		else
		{				
			ShowWeeklyLeaderboard();
			StartCoroutine(LeaderBoardManager.instance.GetFacebookData(true));
		}
	}
}
