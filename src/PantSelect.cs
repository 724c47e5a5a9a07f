/*
 * Drives one pant button in the character store. On enable it shows a Tick when PlayerPrefs
 * "PantBought_<id>" is nonzero, writes the pant's price on its PriceLabel, and shows Glow if this
 * pant is the one StoreViewCustomCharacter currently applies. A click applies this pant's material
 * and model and deducts the price of the previously applied pant if that pant is unowned. It then
 * registers this pant's price, description and id with the store, recalculates the total, and
 * refreshes the glow, the pants button sprite and its price tag.
 */
using UnityEngine;

public class PantSelect : MonoBehaviour {

	public _Pants Pant_Type;
	public _PantColor Pant_Color;
	public _PantID Pant_ID;
	public string pantDes;
	// Use this for initialization
	void OnEnable(){
		// A missing key reads as 0, meaning not bought.
		if(PlayerPrefs.GetInt("PantBought_"+(int)Pant_ID,0)==0)
		{
		    gameObject.transform.Find("Tick").gameObject.SetActive(false);
		}
		else
		{
		    gameObject.transform.Find("Tick").gameObject.SetActive(true);	
		}
		SetPantPriceOnPriceTag();
		GlowSelectedPant();
	}
	//check whether pant is selected

	private void GlowSelectedPant ()
    {
        // The store singleton may not exist yet when this enables, and then glow is left
        // unchanged.
        if (StoreViewCustomCharacter.instance == null)
            return;

        int pantId = StoreViewCustomCharacter.instance.GetCurrentAppliedPant ();
        if (pantId == (int)Pant_ID) {
            // Copies this button's sprite onto the store's pants button so the category button
            // pictures the applied pant.
            StoreViewCustomCharacter.instance.pantsButton.GetComponent<UISprite> ().spriteName = gameObject.GetComponent<UISprite> ().spriteName;
            gameObject.transform.Find ("Glow").gameObject.SetActive (true);
        } else {
            gameObject.transform.Find ("Glow").gameObject.SetActive (false);
        }
    }

     /// <summary>
     /// Maps ID2..ID9 to store price indices 14..21 (for example ID5 gives GetPantPrice(17)); ID1
     /// and unlisted ids fall through to 0.
     /// </summary>
     private int GetPantPrice (int id)
    {
        switch ((_PantID)id) {
        case _PantID.ID1:   
            break;
        case _PantID.ID2:
            return StoreViewCustomCharacter.instance.GetPantPrice (14);
        case _PantID.ID3:
            return StoreViewCustomCharacter.instance.GetPantPrice (15);
        case _PantID.ID4:
            return StoreViewCustomCharacter.instance.GetPantPrice (16);
        case _PantID.ID5:
            return StoreViewCustomCharacter.instance.GetPantPrice (17);
        case _PantID.ID6:
            return StoreViewCustomCharacter.instance.GetPantPrice (18);
        case _PantID.ID7:
            return StoreViewCustomCharacter.instance.GetPantPrice (19);
        case _PantID.ID8:
            return StoreViewCustomCharacter.instance.GetPantPrice (20);
        case _PantID.ID9:
            return StoreViewCustomCharacter.instance.GetPantPrice (21);
        }
        return 0;
    }

    private void SetPantPriceOnPriceTag ()
    {
        // Needs a PriceLabel child holding a Label child; Transform.Find returns null for a
        // missing child, which throws on .gameObject.
        GameObject priceLabel = gameObject.transform.Find ("PriceLabel").gameObject;
        ((priceLabel.transform.Find ("Label")).gameObject.GetComponent<UILabel> ()).text = GetPantPrice ((int)Pant_ID).ToString (); 
    }

	void OnClick(){
		
		iTween.PunchScale(gameObject,new Vector3(1.2f,1.2f,0),0.6f);
        // Read before SetCurrentAppliedPant below, so it still names the previous pant whose price
        // must be deducted.
        int currentAppliedPant = StoreViewCustomCharacter.instance.GetCurrentAppliedPant ();
		StoreViewCustomCharacter.instance.storeClothPriceBG.SetActive(true);
		// Pant_Color picks material index 0..10; the Nappy cases leave pantDes as it already was.
		switch(Pant_Color)
		{
			//DEFAULT PANT COLORS
			case _PantColor.Default_Pant_1://Material  
					StoreViewCustomCharacter.instance.SetPantMaterial(0);
					pantDes = "Default_Pant_DarkBlue";
					break;
			case _PantColor.Default_Pant_2://Material  
					StoreViewCustomCharacter.instance.SetPantMaterial(1);
					pantDes = "Default_Pant_Green";
					break;
			case _PantColor.Default_Pant_3://Material  
					StoreViewCustomCharacter.instance.SetPantMaterial(2);
					pantDes = "Default_Pant_LightBlue";
					break;
			//TRADITIONAL PANT COLORS
			case _PantColor.TraditionaPant_1://Material  
					StoreViewCustomCharacter.instance.SetPantMaterial(3);
					pantDes = "Full_Pant_Green";
					break;
			//THREEFORTH PANT COLORS
			case _PantColor.Three_Forth_1://Material  
					StoreViewCustomCharacter.instance.SetPantMaterial(4);
					pantDes = "ThreeFourth_Blue_Jeans";
					break;
			case _PantColor.Three_Forth_2://Material  
					StoreViewCustomCharacter.instance.SetPantMaterial(5);
					pantDes = "ThreeFourth_Green";
					break;
			case _PantColor.Three_Forth_3://Material  
					StoreViewCustomCharacter.instance.SetPantMaterial(6);
					pantDes = "ThreeFourth_Cream";
					break;
			//HALFPANT
			case _PantColor.Half_Pant_1://Material  
					StoreViewCustomCharacter.instance.SetPantMaterial(7);
					pantDes = "HalfPant_Red";
				break;
			case _PantColor.Half_Pant_2://Material  
					StoreViewCustomCharacter.instance.SetPantMaterial(8);
					pantDes = "HalfPant_Yellow";
					break;
			//NAPPY
			case _PantColor.Nappy_1://Material  
					StoreViewCustomCharacter.instance.SetPantMaterial(9);
					break;
			case _PantColor.Nappy_2://Material  
					StoreViewCustomCharacter.instance.SetPantMaterial(10);
					break;
		}
		
		// Pant_Type picks pant model index 0..4, independently of the material chosen above.
		switch(Pant_Type)
		{
			case _Pants.Default_Pant:
			      StoreViewCustomCharacter.instance.SetCharacterPant(0);
                  break;
            case _Pants.Traditional_Pant:
			      StoreViewCustomCharacter.instance.SetCharacterPant(1);
                  break;
            case _Pants.Three_Forth:
			      StoreViewCustomCharacter.instance.SetCharacterPant(2);
                  break;
            case _Pants.Half_Pant:
			      StoreViewCustomCharacter.instance.SetCharacterPant(3);
                  break;
            case _Pants.Nappy:
			      StoreViewCustomCharacter.instance.SetCharacterPant(4);
                  break;
		}
		//pants end
        if (PlayerPrefs.GetInt ("PantBought_" + currentAppliedPant, 0) == 0) {
            int oldPrice = GetPantPrice (currentAppliedPant);
            StoreViewCustomCharacter.instance.DeductPrice (oldPrice);
        }

		int newPrice = -1;
        // Unowned pants register price indices 14..21, the same ones GetPantPrice uses; ID1 and
        // owned pants pass -1.
        if (PlayerPrefs.GetInt ("PantBought_" + (int)Pant_ID, 0) == 0) {
            switch (Pant_ID) {
            case _PantID.ID1:    
				newPrice = StoreViewCustomCharacter.instance.SetPantPrice (-1);
				break;
            case _PantID.ID2:
				newPrice = StoreViewCustomCharacter.instance.SetPantPrice (14);
				break;
            case _PantID.ID3:
				newPrice = StoreViewCustomCharacter.instance.SetPantPrice (15);
				break;
            case _PantID.ID4:
				newPrice = StoreViewCustomCharacter.instance.SetPantPrice (16);
				break;
            case _PantID.ID5:
				newPrice = StoreViewCustomCharacter.instance.SetPantPrice (17);
				break;
            case _PantID.ID6:
				newPrice = StoreViewCustomCharacter.instance.SetPantPrice (18);
				break;
            case _PantID.ID7:
				newPrice = StoreViewCustomCharacter.instance.SetPantPrice (19);
				break;
            case _PantID.ID8:
				newPrice = StoreViewCustomCharacter.instance.SetPantPrice (20);
				break;
            case _PantID.ID9:
				newPrice = StoreViewCustomCharacter.instance.SetPantPrice (21);
				break;
            }

        } else
            newPrice = StoreViewCustomCharacter.instance.SetPantPrice (-1);

        //set pant description 
        StoreViewCustomCharacter.instance.SetCurrentPantDes (pantDes);
        // The applied id is updated only after both price steps, which depend on the old value.
        StoreViewCustomCharacter.instance.SetCurrentAppliedPant ((int)Pant_ID);

        //calculate total price
        StoreViewCustomCharacter.instance.CalculateTotalPrice ();

        //glow selected pant
        this.transform.parent.gameObject.GetComponent<ShowSelectedPant> ().GlowSelectedPant ();             
		// Runs after CalculateTotalPrice so it sees the new total.
		StoreViewCustomCharacter.instance.DisplayOrHidePriceAndBuyButton ();
        StoreViewCustomCharacter.instance.pantsButton.GetComponent<UISprite>().spriteName= gameObject.GetComponent<UISprite>().spriteName;
        //to refill the tag - revert the tag
        UpdateTag ();
	}

    /// <summary>
    /// Shows the pants button's Tag with this pant's price while the pant is unowned. It hides the
    /// Tag when the pant is owned or the price is -1.
    /// </summary>
    private void UpdateTag ()
    {
        // set tag to show the old price
        int price = GetPantPrice ((int)Pant_ID);
        if (PlayerPrefs.GetInt ("PantBought_" + ((int)(Pant_ID)), 0) == 0) {
            // GetPantPrice's local fallback is 0, so -1 can only come from the store's own
            // GetPantPrice.
            if (price == -1) {
                //this means default character 
                StoreViewCustomCharacter.instance.pantsButton.transform.Find ("Tag").gameObject.SetActive (false);
            } else {
                //update tag
                StoreViewCustomCharacter.instance.pantsButton.transform.Find ("Tag").gameObject.SetActive (true);
                // Expects the pants button to have a Tag child holding a TagLabel child.
                StoreViewCustomCharacter.instance.pantsButton.transform.Find ("Tag").Find ("TagLabel").GetComponent<UILabel> ().text = price.ToString ();
            }
        } else {
            //already bought the character - turn off the tag
            StoreViewCustomCharacter.instance.pantsButton.transform.Find ("Tag").gameObject.SetActive (false);
        }
    }
}
