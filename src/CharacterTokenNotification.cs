/*
 * When this object is enabled, it fills a notification for the character whose token was
 * collected, read from the static CollectedCharToken, which must be set before the object is
 * enabled. It shows that character's image, name and unlock progress from the CharacterManager
 * data.
 */
using UnityEngine;

public class CharacterTokenNotification : MonoBehaviour 
{
	public UILabel title,titleDesc;
	public UIProgressBar progress;
	public UILabel progressLabel;

	public GameObject[] characterImages;
	public static CharacterType CollectedCharToken; // what character token did we collect 
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnEnable()
	{
		UpdateNotification ();
	}

	void UpdateNotification()
	{
		SetCharImage();
		Character character = CharacterManager.instance.GetCharacterData(CollectedCharToken);

		if(CharacterManager.instance.IsCharacterUnlocked(CollectedCharToken)) // unlocked
		{
			title.text = CharacterManager.GetCharacterName(CollectedCharToken);
			titleDesc.text = "CHARACTER UNLOCKED";
			// Once unlocked, the bar is full and the label reads "required/required", whatever the
			// collected count is.
			progress.value = 1f;
			progressLabel.text = character.ReqCharToken+"/"+character.ReqCharToken;
		}
		else
		{
			// For example, with ReqCharToken 10 and CollectedTokens 4, this gives 6 left, a bar
			// value of 0.4 and the label "4/10".
			int LeftToCollect = (character.ReqCharToken - character.CollectedTokens);
			title.text = CharacterManager.GetCharacterName(CollectedCharToken);
			titleDesc.text = string.Format(Globals.GetText("Characters_To_Unlock"),LeftToCollect,CharacterManager.GetCharacterName(CollectedCharToken));
			progress.value = (float)character.CollectedTokens/(float)character.ReqCharToken;
			progressLabel.text = character.CollectedTokens+"/"+character.ReqCharToken;
		}
	}

	private void SetCharImage()
	{
		for(int i=0;i<characterImages.Length;i++)
			characterImages[i].SetActive(false);
		
		// The enum value is used as the index, so the array must list images in CharacterType
		// order.
		characterImages[(int)CollectedCharToken].SetActive(true);
	}
}
