using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Character
{
	public CharacterType type;
	public int ReqCharToken;
	public UnlockingMethod unlockBy;
	public int UnlockAmount;
	public int Weightage;
	public bool comingSoon;
    public string ProductId;
	public PowerUpTypes LinkedPowerup;
	public int PowerupFrequency;

	private bool m_bIsUnlocked = false;
    public bool UnlockByIAP
    {
        get
        {
            return unlockBy == UnlockingMethod.IAP;
        }
    }

    public bool bIsUnlocked
	{
		get
		{
			if(!m_bIsUnlocked)
			{
				if (ReqCharToken == 0 || UnlockAmount == 0 || CollectedTokens >= ReqCharToken || unlockBy == UnlockingMethod.NONE)
				{
					CharacterManager.instance.SetCharacterUnlocked(type);
					m_bIsUnlocked = true;
					return m_bIsUnlocked;
				}
				return m_bIsUnlocked;
			}
			return m_bIsUnlocked;
		}
		set
		{
			m_bIsUnlocked = value;
		}
	}

	public int CollectedTokens { get; set; }
}

[CreateAssetMenu(fileName = "CharacterInfoData", menuName = "Little Singham/CharacterInfoData", order = 2)]
public class CharacterInfoData : ScriptableObject
{
	#region Public Variables

	public List<Character> CharacterInfoList = new List<Character>();
	public int CharTokenValueInGold = 10;

	#endregion

	#region Editor Functions

	[ContextMenu("Save to Json",false,0)]
	private void SaveJson()
	{
		string path = AssetPath + "/CharacterInfoData.txt";

		string json = JsonUtility.ToJson(this);

		using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create))
		{
			using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs))
			{
				writer.Write(json);
			}
		}
	}

	string AssetPath = "Assets/Resources/WelvinorGamesData/game_variable_api_files/cdn_files/";



	#endregion
}
