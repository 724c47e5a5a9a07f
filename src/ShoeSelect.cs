/*
 * Drives one shoe button in the clothing store, with the same flow as the shirt buttons, using
 * "ShoesBought_" PlayerPrefs keys and price slots 22 to 24. A click swaps the character's shoes,
 * deducts the previous shoe's price if it was unowned, records the new price slot, description and
 * applied ID, then recomputes the total and refreshes the sibling glows and the shoes button.
 */
using UnityEngine;

public class ShoeSelect : MonoBehaviour {
	public _ShoeColor shoe_Color ;
	public _ShoeID shoe_ID  ;
	/// <summary>
	/// Written as a side effect of GetShoePrice rather than set directly in OnClick.
	/// </summary>
	public string shoeDes ;
	/// <summary>
	/// Unlike the glow method, this does not return early when the store singleton is absent, and
	/// the price label reads from that singleton.
	/// </summary>
	void OnEnable () {
		if(PlayerPrefs.GetInt("ShoesBought_" + (int)shoe_ID,0) == 0) {
			gameObject.transform.Find("Tick").gameObject.SetActive( false ) ;
		}else{
			gameObject.transform.Find("Tick").gameObject.SetActive( true ) ;
		}
		SetShoePriceOnPriceTag();
		GlowSelectedShoes() ;
	}
	
	void GlowSelectedShoes(){
		if (StoreViewCustomCharacter.instance == null)
			return ;
		int AppliedShoes = StoreViewCustomCharacter.instance.GetCurrentAppliedShoes() ;
		if(AppliedShoes == (int)shoe_ID){
			// The sprite is copied onto the shoes button only when the shoe ID stored under the
			// "CurrentAppliedShoes" PlayerPrefs key is owned. The glow is switched on either way.
			if(PlayerPrefs.GetInt("ShoesBought_" + PlayerPrefs.GetInt("CurrentAppliedShoes",0),0) == 0) {
			}else{
				StoreViewCustomCharacter.instance.shoesButton.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName ;
			}
			gameObject.transform.Find("Glow").gameObject.SetActive( true ) ;
		}else{
			gameObject.transform.Find("Glow").gameObject.SetActive( false ) ;
		}
	}
	
	/// <summary>
	/// Also sets shoeDes for the given ID: ID1 returns 0, ID2 to ID4 read slots 22 to 24, and any
	/// other ID returns 0 and leaves shoeDes unchanged.
	/// </summary>
	int GetShoePrice(int id){
		switch ((_ShoeID)id) {
		case _ShoeID.ID1:
			shoeDes = "Default_Shoes";
			return 0  ;
		case _ShoeID.ID2:
			shoeDes = "Shoes_Blue_Gray";
			return StoreViewCustomCharacter.instance.GetShoePrice(22) ;
		case _ShoeID.ID3:
			shoeDes = "Shoes_Yellow_Maroon";
			return StoreViewCustomCharacter.instance.GetShoePrice(23) ;
		case _ShoeID.ID4:
			shoeDes = "Shoes_Blue_Denim";
			return StoreViewCustomCharacter.instance.GetShoePrice(24) ;
		}
		return 0 ;
	}
	
	int GetShoesCost(){
		int cost = 0 ;
		switch (shoe_ID) {
		case _ShoeID.ID1:
			cost = 0 ;
			break;
		case _ShoeID.ID2:
			cost	= StoreViewCustomCharacter.instance.GetShoePrice(22)  ;
			break;
		case _ShoeID.ID3:
			cost	= StoreViewCustomCharacter.instance.GetShoePrice(23) ;
			break;
		case _ShoeID.ID4:
			cost	= StoreViewCustomCharacter.instance.GetShoePrice(24) ;
			break;
		}
		return cost ;
	}
	
	void SetShoePriceOnPriceTag(){
		GameObject PriceLabel = gameObject.transform.Find("PriceLabel").gameObject ;
		PriceLabel.transform.Find("Label").GetComponent<UILabel>().text = GetShoesCost().ToString() ;
	}
	void OnClick () {
		iTween.PunchScale(gameObject,new Vector3(1.2f,1.2f,0.0f),0.6f) ;
		StoreViewCustomCharacter.instance.storeClothPriceBG.SetActive( true ) ;
		// Read before SetCurrentShoes replaces the applied ID.
		int previousAppliedShoe = StoreViewCustomCharacter.instance.GetCurrentAppliedShoes() ;
		switch (shoe_Color) {
		case _ShoeColor.Default_Shoes:
			StoreViewCustomCharacter.instance.SetCharacterShoe(0) ;
			break;
		case _ShoeColor.Shoes_1:
			StoreViewCustomCharacter.instance.SetCharacterShoe(1) ;
			break;
		case _ShoeColor.Shoes_2:
			StoreViewCustomCharacter.instance.SetCharacterShoe(2) ;
			break;
		case _ShoeColor.Shoes_3:
			StoreViewCustomCharacter.instance.SetCharacterShoe(3) ;
			break;
		}
		if(PlayerPrefs.GetInt("ShoesBought_" + previousAppliedShoe,0) == 0){
			int cost = GetShoePrice(previousAppliedShoe) ;
			StoreViewCustomCharacter.instance.DeductPrice(cost) ;
		}
		if(PlayerPrefs.GetInt("ShoesBought_" + ((int)shoe_ID),0) == 0){
			switch (shoe_ID) {
			case _ShoeID.ID1:
				StoreViewCustomCharacter.instance.SetSoePrice(-1) ;
				break;
			case _ShoeID.ID2:
				StoreViewCustomCharacter.instance.SetSoePrice(22) ;
				break;
			case _ShoeID.ID3:
				StoreViewCustomCharacter.instance.SetSoePrice(23) ;
				break;
			case _ShoeID.ID4:
				StoreViewCustomCharacter.instance.SetSoePrice(24) ;
				break;
			}
		}else{
			StoreViewCustomCharacter.instance.SetSoePrice(-1) ;
		}
		
		// Called only for its side effect, so that shoeDes describes the clicked shoe before it is
		// passed to SetCurrentShoesDes.
		GetShoePrice((int)shoe_ID) ;
		StoreViewCustomCharacter.instance.SetCurrentShoesDes(shoeDes) ;
		StoreViewCustomCharacter.instance.SetCurrentShoes((int)shoe_ID) ;
		// The parent must carry a ShowSelectedShoes, which resets glow and tick on all sibling
		// shoe buttons.
		transform.parent.gameObject.GetComponent<ShowSelectedShoes>().GlowSelectedShoes();
		StoreViewCustomCharacter.instance.CalculateTotalPrice() ;
		StoreViewCustomCharacter.instance.DisplayOrHidePriceAndBuyButton();
		StoreViewCustomCharacter.instance.shoesButton.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName ;
		UpdateTag();
	}
	
	/// <summary>
	/// Shows the price on the shoes button's "Tag" only for an unowned shoe whose cost is not -1.
	/// </summary>
	void UpdateTag(){
		int value = GetShoesCost();
		if(PlayerPrefs.GetInt("ShoesBought_" + (int)shoe_ID,0) == 0){
			if(value == -1){
				StoreViewCustomCharacter.instance.shoesButton.transform.Find("Tag").gameObject.SetActive(false) ;
			}else{
				StoreViewCustomCharacter.instance.shoesButton.transform.Find("Tag").gameObject.SetActive(true) ;
				StoreViewCustomCharacter.instance.shoesButton.transform.Find("Tag").Find("TagLabel").gameObject.GetComponent<UILabel>().text
				 = value.ToString() ;
			}
		}else{
			StoreViewCustomCharacter.instance.shoesButton.transform.Find("Tag").gameObject.SetActive(false) ;
		}
	}
}
