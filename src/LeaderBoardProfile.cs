using UnityEngine;

public class LeaderBoardProfile : MonoBehaviour 
{
	// Name of the player
	public UILabel nameLabel;

	//User Score 
	public UILabel scoreLabel;

	// The profile picture
	public UITexture pic;

	//User Rank
	public UILabel rankLabel;

	// Base image of the profile
	public UISprite baseImage;

	// The highlited image
	public UISprite highlightedImage;

	// A medal image of top 3 users
	public UISprite medalImage;
	
	// Text for no player in required pos
	private const string UNREGISTERED_ENTRY = "-";

	// A list of colors for coloring the baseImage
	public Color[] baseColorStlyes;
	
	// Sprite names for medals
	public string[] medalSpriteName;

	// Sprite names for highlighted images.
	public string[] highlightedSpriteNames;

	private bool dontShowMedal;

	void Awake() 
	{
		// Disable highlighted image by default
		highlightedImage.gameObject.SetActive(false);
		
		// Disable medal image by default
		medalImage.gameObject.SetActive(false);
	}

	// set the style according to index :
	public void SetStyle(int i)
	{
		// Indexes 0-4 alternate the first two colors (even 0, odd 1) and higher indexes take the
		// third, so baseColorStlyes needs three entries.
		if(i < 5)
		{
			baseImage.color = baseColorStlyes[i%2];
			if(i < 3)
			{
				// Only InitializeProfile with rank -1 sets this, so it must run before SetStyle to
				// hide the medal; nothing resets it.
				if( dontShowMedal)
				{
					medalImage.gameObject.SetActive(false);
				}
				else
				{
					medalImage.gameObject.SetActive(true);
					// medalSpriteName needs an entry for each index 0-2.
					medalImage.spriteName = medalSpriteName[i];
				}
			}
			else
			{
				medalImage.gameObject.SetActive(false);
			}	
		}
		else
		{
			
			baseImage.color = baseColorStlyes[2];
			medalImage.gameObject.SetActive(false);
		}
	}
	
	// Initialize the profile with the data
	public void InitializeProfile(FBUserData userData)
	{
		
		nameLabel.text = userData.name;
		// A zero score shows as unregistered.
		scoreLabel.text = userData.score == 0 ? UNREGISTERED_ENTRY : userData.score.ToString();
		// For minors the picture is left unchanged.
		if(!userData.IsMinor)
		{
			pic.mainTexture = userData.profile_pic;
		}
		
		if(userData.rank == -1)
		{
			dontShowMedal = true;
			rankLabel.text = UNREGISTERED_ENTRY;
		}
		else
		{
			rankLabel.text = userData.rank.ToString();
		}
	}
	
	// Initialize the profile with the local player's high score
	public void InitializeProfile()
	{
		nameLabel.text = "ME";
		scoreLabel.text = DataManager.instance.getHighScore().ToString();
		rankLabel.text = 1.ToString();
	}
	
	// Enable the highlighted image
	public void EnableHighlightedImage()
	{ 
		highlightedImage.gameObject.SetActive(true);
	}
}
