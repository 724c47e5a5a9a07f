/*
 * Mirrors a set of NGUI widgets for right-to-left layout and undoes it again.
 * ArabicPositionSetting negates each object's local x, flips sprites and textures horizontally and
 * right-aligns labels. EnglishPositionSetting reverses those steps. Prv_Lang records which layout
 * is applied, so each setting takes effect once per switch and is not applied twice in a row.
 * Because the English setting requires Prv_Lang to be non-empty, it does nothing until the Arabic
 * layout has been applied at least once.
 */
using UnityEngine;

public class arabicBackBtn : MonoBehaviour {
	
	public GameObject[] Game_Objects;
	/// <summary>
	/// This starts empty, which both methods treat as the authored, unmirrored layout.
	/// </summary>
	string Prv_Lang = string.Empty;
	Vector3 local_position;
	
	void Start1()
	{
		if(((LanguageSelectionType)DataManager.instance.getLanguage()).ToString() == "Arabic")
		{
			ArabicPositionSetting();
		}
		else
		{
			EnglishPositionSetting();
		}
		
	 
		
	}
	
	void OnEnable1()
	{
		// Acts only when the saved language differs from the recorded layout.
		if(Prv_Lang != ((LanguageSelectionType)DataManager.instance.getLanguage()).ToString())
		{
			if(Prv_Lang != "Arabic")
			{
					ArabicPositionSetting();
			}
			else
			{
				// Prv_Lang is "Arabic" inside this branch, so this test always passes and the
				// widgets are mirrored back.
				if(Prv_Lang != "English" && Prv_Lang != string.Empty )
				{
					EnglishPositionSetting();
				}
			}
		}
	}
	
	
	public void ArabicPositionSetting()
	{
		DebugUtils.Log("ArabicPositionSetting", 0, DebugCategory.ALL);
		if(Prv_Lang != "Arabic")
		{
			
			for(int i=0;i<Game_Objects.Length;i++)
			{
				// Each matching component negates x once more, so an object carrying both a
				// UISprite and a UILabel goes 120 to -120 and back to 120.
				if(Game_Objects[i].GetComponent<UISprite>() != null)
				{
					Game_Objects[i].GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally ;
					// The x position is negated about the parent's origin: 150 becomes -150.
					// local_position is a reused Vector3 field, and since it is a struct,
					// assigning it copies the values into the transform.
					local_position.x = Game_Objects[i].transform.localPosition.x * -1 ;
					local_position.y = Game_Objects[i].transform.localPosition.y;
					local_position.z = Game_Objects[i].transform.localPosition.z;
					Game_Objects[i].transform.localPosition = local_position;
				}
				
				if(Game_Objects[i].GetComponent<UILabel>() != null)
				{
					 
					Game_Objects[i].GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;
					local_position.x = Game_Objects[i].transform.localPosition.x * -1 ;
					local_position.y = Game_Objects[i].transform.localPosition.y;
					local_position.z = Game_Objects[i].transform.localPosition.z;
					Game_Objects[i].transform.localPosition = local_position;
				}
				
				if(Game_Objects[i].GetComponent<UITexture>() != null)
				{
					Game_Objects[i].GetComponent<UITexture>().flip = UIBasicSprite.Flip.Horizontally;
					local_position.x = Game_Objects[i].transform.localPosition.x * -1 ;
					local_position.y = Game_Objects[i].transform.localPosition.y;
					local_position.z = Game_Objects[i].transform.localPosition.z;
					Game_Objects[i].transform.localPosition = local_position;
				}

				
			}
			
			// Recording the layout here blocks a second call from mirroring the widgets back.
			Prv_Lang = "Arabic";
		}
	}
	
	public void EnglishPositionSetting()
	{
		DebugUtils.Log("EnglishPositionSetting", 0, DebugCategory.ALL);
		
			
		// Unmirrors only after the Arabic layout has been applied, because an empty Prv_Lang means
		// nothing is flipped yet.
		if(Prv_Lang != "English" && Prv_Lang != string.Empty )
		{
			
			for(int i=0;i<Game_Objects.Length;i++)
			{
				if(Game_Objects[i].GetComponent<UISprite>() != null)
				{
					 
					local_position.x = Game_Objects[i].transform.localPosition.x * -1 ;
					local_position.y = Game_Objects[i].transform.localPosition.y;
					local_position.z = Game_Objects[i].transform.localPosition.z;
					Game_Objects[i].transform.localPosition = local_position;
 					Game_Objects[i].GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing ;
				}
				
				if(Game_Objects[i].GetComponent<UILabel>() != null)
				{
					 
					local_position.x = Game_Objects[i].transform.localPosition.x * -1 ;
					local_position.y = Game_Objects[i].transform.localPosition.y;
					local_position.z = Game_Objects[i].transform.localPosition.z;
					Game_Objects[i].transform.localPosition = local_position;

					Game_Objects[i].GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
				}
				
				if(Game_Objects[i].GetComponent<UITexture>() != null)
				{
 					 
					Game_Objects[i].GetComponent<UITexture>().flip = UIBasicSprite.Flip.Nothing;
					local_position.x = Game_Objects[i].transform.localPosition.x * -1 ;
					local_position.y = Game_Objects[i].transform.localPosition.y;
					local_position.z = Game_Objects[i].transform.localPosition.z;
					Game_Objects[i].transform.localPosition = local_position;
				}

				
			}
			
			// After this, the next ArabicPositionSetting call is allowed to mirror again.
			Prv_Lang = "English";
		}
	}
}
