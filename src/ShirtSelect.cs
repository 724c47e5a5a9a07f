/*
 * Drives one shirt button in a character clothing store, using the shared StoreViewCustomCharacter
 * singleton for prices, materials, totals and the applied-shirt state. When enabled, the button
 * shows its owned tick, its price label and a glow if it is the applied shirt. A click puts the
 * shirt on the character, removes the price of the previous shirt from the running total if that
 * shirt was not owned, records this shirt's price slot and ID, and recomputes the total. It then
 * refreshes every sibling's glow through the parent ShowSelectedShirt and updates the price tag on
 * the store's shirts button.
 */
using UnityEngine;

public class ShirtSelect : MonoBehaviour {
	/// <summary>
	/// Picks the shirt model index that OnClick passes to SetCharacterShirt, from 0 to 5.
	/// </summary>
	public _Shirts Shirt_Type ;
	/// <summary>
	/// Picks the material index that OnClick passes to SetShirtMaterial, from 0 to 12, along with
	/// the text written to shirtDes.
	/// </summary>
	public _ShirtColor Shirt_Color ;
	/// <summary>
	/// Numeric ID used in the "ShirtBought_" PlayerPrefs key, compared against the store's applied
	/// shirt, and mapped to a price slot.
	/// </summary>
	public _ShirtID Shirt_ID  ;
	/// <summary>
	/// Overwritten on every click before being handed to SetCurrentShirtDes, so any value set in
	/// the inspector is replaced.
	/// </summary>
	public string  shirtDes ;
	/// <summary>
	/// Does nothing while the store singleton is absent; otherwise it needs child objects named
	/// "Tick", "Glow" and "PriceLabel/Label".
	/// </summary>
	void OnEnable () {
		if (StoreViewCustomCharacter.instance == null)
			return ;
		// A missing key reads as 0, meaning not owned, and any nonzero value counts as owned.
		if(PlayerPrefs.GetInt("ShirtBought_" + (int)Shirt_ID,0) == 0) {
			gameObject.transform.Find("Tick").gameObject.SetActive( false ) ;
		}else{
			gameObject.transform.Find("Tick").gameObject.SetActive( true ) ;
		}
		SetShirtPriceOnPriceTag();
		GlowSelectedShirt() ;
	}
	
	/// <summary>
	/// Besides the glow, the applied shirt copies its own sprite name onto the store's shirts
	/// button so that button shows the current shirt.
	/// </summary>
	void GlowSelectedShirt(){
		if (StoreViewCustomCharacter.instance == null)
			return ;
		if(PlayerPrefs.GetInt("ShirtBought_" + (int)Shirt_ID,0) == 0) {
			gameObject.transform.Find("Tick").gameObject.SetActive( false ) ;
		}else{
			gameObject.transform.Find("Tick").gameObject.SetActive( true ) ;
		}
		int AppliedShirt = StoreViewCustomCharacter.instance.GetCurrentAppliedShirt() ;
		if(AppliedShirt == (int)Shirt_ID){
			StoreViewCustomCharacter.instance.shirtsButton.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName ;
			gameObject.transform.Find("Glow").gameObject.SetActive( true ) ;
		}else{
			gameObject.transform.Find("Glow").gameObject.SetActive( false ) ;
		}
	}
	/// <summary>
	/// ID1 costs 0, and ID2, ID3 and ID4 all read price slot 4. ID5 to ID13 read the slot that
	/// matches their number, for example ID7 reads slot 7. An ID with no case keeps -1, which
	/// UpdateTag treats as having no tag.
	/// </summary>
	int GetShirtsPrice(){
		int cost = -1 ;
		switch (Shirt_ID) {
		case _ShirtID.ID1:
			cost = 0 ;
			break;
		case _ShirtID.ID2:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(4)  ;
			break;
		case _ShirtID.ID3:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(4) ;
			break;
		case _ShirtID.ID4:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(4) ;
			break;
		case _ShirtID.ID5:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(5) ;
			break;
		case _ShirtID.ID6:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(6) ;
			break;
		case _ShirtID.ID7:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(7) ;
			break;
		case _ShirtID.ID8:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(8) ;
			break;
		case _ShirtID.ID9:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(9) ;
			break;
		case _ShirtID.ID10:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(10) ;
			break;
		case _ShirtID.ID11:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(11) ;
			break;
		case _ShirtID.ID12:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(12) ;
			break;
		case _ShirtID.ID13:
			cost	= StoreViewCustomCharacter.instance.GetShirtPrice(13) ;
			break;
		}
		return cost ;
	}
	
	void SetShirtPriceOnPriceTag(){
		// The label shows the raw integer from GetShirtsPrice, for example "0" for ID1.
		GameObject PriceLabel = gameObject.transform.Find("PriceLabel").gameObject ;
		PriceLabel.transform.Find("Label").GetComponent<UILabel>().text = GetShirtsPrice().ToString() ;
	}
	
	/// <summary>
	/// Uses the same slot mapping as GetShirtsPrice but takes any numeric ID and returns 0 for ID1
	/// or an unmatched ID. OnClick uses it to price the previously applied shirt.
	/// </summary>
	int GetShirtPrice(int id){
		switch ((_ShirtID)id) {
		case _ShirtID.ID1:
			break;
		case _ShirtID.ID2:
			return StoreViewCustomCharacter.instance.GetShirtPrice(4) ;
		case _ShirtID.ID3:
			return StoreViewCustomCharacter.instance.GetShirtPrice(4) ;
		case _ShirtID.ID4:
			return StoreViewCustomCharacter.instance.GetShirtPrice(4) ;
		case _ShirtID.ID5:
			return StoreViewCustomCharacter.instance.GetShirtPrice(5) ;
		case _ShirtID.ID6:
			return StoreViewCustomCharacter.instance.GetShirtPrice(6) ;
		case _ShirtID.ID7:
			return StoreViewCustomCharacter.instance.GetShirtPrice(7) ;
		case _ShirtID.ID8:
			return StoreViewCustomCharacter.instance.GetShirtPrice(8) ;
		case _ShirtID.ID9:
			return StoreViewCustomCharacter.instance.GetShirtPrice(9) ;
		case _ShirtID.ID10:
			return StoreViewCustomCharacter.instance.GetShirtPrice(10) ;
		case _ShirtID.ID11:
			return StoreViewCustomCharacter.instance.GetShirtPrice(11) ;
		case _ShirtID.ID12:
			return StoreViewCustomCharacter.instance.GetShirtPrice(12) ;
		case _ShirtID.ID13:
			return StoreViewCustomCharacter.instance.GetShirtPrice(13) ;
		}
		return 0 ;
	}
	
	void OnClick () {
		// Bounce animation as click feedback; it does not affect the selection logic.
		iTween.PunchScale(gameObject,new Vector3(1.2f,1.2f,0.0f),0.6f) ;
		StoreViewCustomCharacter.instance.storeClothPriceBG.SetActive( true ) ;
		// Must be read before SetCurrentAppliedShirt below overwrites the applied ID.
		int previousAppliedShirt = StoreViewCustomCharacter.instance.GetCurrentAppliedShirt() ;
		switch (Shirt_Color) {
		case _ShirtColor.Default_Shirt_1:
			StoreViewCustomCharacter.instance.SetShirtMaterial(0) ;
			shirtDes = "Default_Shirt_Blue"  ;
			break;
		case _ShirtColor.Default_Shirt_2:
			StoreViewCustomCharacter.instance.SetShirtMaterial(1) ;
			shirtDes = "Default_Shirt_Yellow" ;
			break;
		case _ShirtColor.Default_Shirt_3:
			StoreViewCustomCharacter.instance.SetShirtMaterial(2) ;
			shirtDes = "Default_Shirt_red" ;
			break;
		case _ShirtColor.Half_Shirt_1:
			StoreViewCustomCharacter.instance.SetShirtMaterial(3) ;
			shirtDes = "Half_Shirt_Blue"  ;
			break;
		case _ShirtColor.Half_Shirt_3:
			StoreViewCustomCharacter.instance.SetShirtMaterial(4) ;
			shirtDes = "Half_Shirt_Yellow_White" ;
			break;
		case _ShirtColor.T_Shirt_2:
			StoreViewCustomCharacter.instance.SetShirtMaterial(5) ;
			shirtDes = "T_Shirt_Orange_White"  ;
			break;
		case _ShirtColor.T_Shirt_3:
			StoreViewCustomCharacter.instance.SetShirtMaterial(6) ;
			shirtDes = "T_Shirt_Blue_White_Checks" ;
			break;
		case _ShirtColor.Jacket_1:
			StoreViewCustomCharacter.instance.SetShirtMaterial(7) ;
			shirtDes = "Jacket_Orange"  ;
			break;
		case _ShirtColor.Jacket_2:
			StoreViewCustomCharacter.instance.SetShirtMaterial(8) ;
			shirtDes = "Jacket_Blue_Jeans" ;
			break;
		case _ShirtColor.Jacket_3:
			StoreViewCustomCharacter.instance.SetShirtMaterial(9) ;
			shirtDes = "Jacket_Blue"  ;
			break;
		case _ShirtColor.Banyan_3:
			StoreViewCustomCharacter.instance.SetShirtMaterial(10) ;
			shirtDes = "Banian_Blue"  ;
			break;
		case _ShirtColor.Shirt_1:
			StoreViewCustomCharacter.instance.SetShirtMaterial(11) ;
			shirtDes = "TraditionalShirt_Green" ;
			break;
		case _ShirtColor.Shirt_2:
			StoreViewCustomCharacter.instance.SetShirtMaterial(12) ;
			shirtDes = "TraditionalShirt_Blue"  ;
			break;
		}
		switch (Shirt_Type) {
		case _Shirts.Default_Shirt:
			StoreViewCustomCharacter.instance.SetCharacterShirt(0) ;
			break;
		case _Shirts.Half_Shirt:
			StoreViewCustomCharacter.instance.SetCharacterShirt(1) ;
			break;
		case _Shirts.T_Shirt:
			StoreViewCustomCharacter.instance.SetCharacterShirt(2) ;
			break;
		case _Shirts.Jacket:
			StoreViewCustomCharacter.instance.SetCharacterShirt(3) ;
			break;
		case _Shirts.Banyan:
			StoreViewCustomCharacter.instance.SetCharacterShirt(4) ;
			break;
		case _Shirts.Tradtional_Shirt:
			StoreViewCustomCharacter.instance.SetCharacterShirt(5) ;
			break;
		}
		// Only an unowned previous shirt had its price counted, so only that price is passed to
		// DeductPrice. For example, if the previous shirt is an unowned ID5, DeductPrice receives
		// the price from slot 5. An owned previous shirt deducts nothing.
		if(PlayerPrefs.GetInt("ShirtBought_" + previousAppliedShirt,0) == 0){
			int cost = GetShirtPrice(previousAppliedShirt) ;
			StoreViewCustomCharacter.instance.DeductPrice(cost) ;
		}
		// An unowned shirt records its price slot, using the same mapping as GetShirtsPrice. ID1
		// and any owned shirt record -1.
		if(PlayerPrefs.GetInt("ShirtBought_" + (int)Shirt_ID,0) == 0){
			switch (Shirt_ID) {
			case _ShirtID.ID1:
				StoreViewCustomCharacter.instance.SetShirtPrice(-1) ;
				break;
			case _ShirtID.ID2:
				StoreViewCustomCharacter.instance.SetShirtPrice(4) ;
				break;
			case _ShirtID.ID3:
				StoreViewCustomCharacter.instance.SetShirtPrice(4) ;
				break;
			case _ShirtID.ID4:
				StoreViewCustomCharacter.instance.SetShirtPrice(4) ;
				break;
			case _ShirtID.ID5:
				StoreViewCustomCharacter.instance.SetShirtPrice(5) ;
				break;
			case _ShirtID.ID6:
				StoreViewCustomCharacter.instance.SetShirtPrice(6) ;
				break;
			case _ShirtID.ID7:
				StoreViewCustomCharacter.instance.SetShirtPrice(7) ;
				break;
			case _ShirtID.ID8:
				StoreViewCustomCharacter.instance.SetShirtPrice(8) ;
				break;
			case _ShirtID.ID9:
				StoreViewCustomCharacter.instance.SetShirtPrice(9) ;
				break;
			case _ShirtID.ID10:
				StoreViewCustomCharacter.instance.SetShirtPrice(10) ;
				break;
			case _ShirtID.ID11:
				StoreViewCustomCharacter.instance.SetShirtPrice(11) ;
				break;
			case _ShirtID.ID12:
				StoreViewCustomCharacter.instance.SetShirtPrice(12) ;
				break;
			case _ShirtID.ID13:
				StoreViewCustomCharacter.instance.SetShirtPrice(13) ;
				break;
			}
		}else{
			StoreViewCustomCharacter.instance.SetShirtPrice(-1) ;
		}
		StoreViewCustomCharacter.instance.SetCurrentShirtDes(shirtDes)  ;
		// The new applied ID and price slot are both set before CalculateTotalPrice, so the total
		// reflects this click.
		StoreViewCustomCharacter.instance.SetCurrentAppliedShirt((int)Shirt_ID) ;
		StoreViewCustomCharacter.instance.CalculateTotalPrice() ;
		// The parent must carry a ShowSelectedShirt. It resets glow and tick on every sibling,
		// which switches off the glow of the shirt selected before.
		transform.parent.gameObject.GetComponent<ShowSelectedShirt>().GlowSelectedShirt();
		StoreViewCustomCharacter.instance.DisplayOrHidePriceAndBuyButton();
		StoreViewCustomCharacter.instance.shirtsButton.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName ;

		UpdateTag();
	}
	
	/// <summary>
	/// The shirts button's "Tag" is shown with the price only when this shirt is unowned and its
	/// price is not -1. It is hidden in every other case.
	/// </summary>
	void UpdateTag(){
		int value = GetShirtsPrice();
		if(PlayerPrefs.GetInt("ShirtBought_" + (int)Shirt_ID,0) == 0){
			if(value == -1){
				StoreViewCustomCharacter.instance.shirtsButton.transform.Find("Tag").gameObject.SetActive(false) ;
			}else{
				StoreViewCustomCharacter.instance.shirtsButton.transform.Find("Tag").gameObject.SetActive(true) ;
				StoreViewCustomCharacter.instance.shirtsButton.transform.Find("Tag").Find("TagLabel").GetComponent<UILabel>().text = value.ToString() ;
			}
		}else{
			StoreViewCustomCharacter.instance.shirtsButton.transform.Find("Tag").gameObject.SetActive(false) ;
		}
	}
}
