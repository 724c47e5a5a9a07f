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
		Character Ci = CharacterManager.instance.GetCharacterData(CollectedCharToken);

		if(CharacterManager.instance.IsCharacterUnlocked(CollectedCharToken)) // unlocked
		{
			title.text = CharacterManager.GetCharacterName(CollectedCharToken);
			titleDesc.text = "CHARACTER UNLOCKED";
			progress.value = 1f;
			progressLabel.text = Ci.ReqCharToken+"/"+Ci.ReqCharToken;
		}
		else
		{
			int LeftToCollect = (Ci.ReqCharToken - Ci.CollectedTokens);
			title.text = CharacterManager.GetCharacterName(CollectedCharToken);
			titleDesc.text = string.Format(Globals.GetText("Characters_To_Unlock"),LeftToCollect,CharacterManager.GetCharacterName(CollectedCharToken));
			progress.value = (float)Ci.CollectedTokens/(float)Ci.ReqCharToken;
			progressLabel.text = Ci.CollectedTokens+"/"+Ci.ReqCharToken;
		}
	}

	private void SetCharImage()
	{
		for(int i=0;i<characterImages.Length;i++)
			characterImages[i].SetActive(false);
		
		characterImages[(int)CollectedCharToken].SetActive(true);
	}
}
