using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// Store view custom character.
/// </summary>
public class StoreViewCustomCharacter : MonoBehaviour
{
	/// <summary>
	/// The instance.
	/// </summary>
	public static StoreViewCustomCharacter instance;
	/// <summary>
	/// The store cloth price background.
	/// </summary>
	public GameObject storeClothPriceBG;
	/// <summary>
	/// The store cloth buy button.
	/// </summary>
	public GameObject storeClothBuyButton;

	public  GameObject _Full_Dress;
	public  GameObject _shoe_;
	public  GameObject[] _Shirt_ = new GameObject[6];
	public  GameObject[] _Pant_ = new GameObject[5];

	public  Material[] _Shirtmaterials = new Material[13];
	public Material[] _Pantmaterials = new Material[11];
	public  Material[] _Shoematerials = new Material[4];
	public static Material Mat_Shirt;
	public static Material Mat_Pant;
	public static Material Mat_Shoe;

	private Animator thisAnimator;
	public GameObject ShirtsGridParent;
	public GameObject PantsGridParent;
	public GameObject ShoesGridParent;



	public GameObject shirtsButton, pantsButton, shoesButton;

	string anim_ShopIdle = "ShopIdle";
	string anim_ShopPant = "ShopPant";
	string anim_ShopShirt = "ShopShirt";
	string anim_ShopShoes1 = "ShopShoes1";
	string anim_ShopShoes2 = "ShopShoes2";
	string anim_ShopShoes3 = "ShopShoes3";
	int currentAppliedShirt;

	int currentAppliedPant;
	int originalPant;
	int originalShirt;
	int originalPantMatNum;
	int originalShirtMatNum;
	int originalShoeMatNum;
	int currentAppliedShoe;
	bool isOriginalFullCostume;
	public int totalcost; // price calculator
	int Shirtcost;
	int Pantcost;
	int shoecost;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		instance = this;
		thisAnimator = GetComponent<Animator>();
		PlayerPrefs.SetInt ("ShirtBought_" + 0, 1);
		PlayerPrefs.SetInt ("PantBought_" + 0, 1);
		PlayerPrefs.SetInt ("ShoesBought_" + 0, 1);
	}
	/// <summary>
	/// Updates the glow on selected.
	/// </summary>
	public void UpdateGlowOnSelected()
	{
		ShirtsGridParent.GetComponent<ShowSelectedShirt>().GlowSelectedShirt();
		PantsGridParent.GetComponent<ShowSelectedPant>().GlowSelectedPant();
		ShoesGridParent.GetComponent<ShowSelectedShoes>().GlowSelectedShoes();
		
	}	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
	
		originalPant = 0;
		originalShirt = 0;
		originalPantMatNum = 0;
		storeClothPriceBG.SetActive (false);
		storeClothBuyButton.SetActive (false);

		if (gameObject.activeSelf)
		StartCoroutine (playOnce(anim_ShopIdle));



		currentAppliedPant = GetCurrentAppliedPant ();

		originalPant = PlayerPrefs.GetInt ("PantNum", 0);
		originalPantMatNum = PlayerPrefs.GetInt ("PantMatNum", 0);

		currentAppliedShirt = GetCurrentAppliedShirt ();


		originalShirtMatNum = PlayerPrefs.GetInt ("ShirtMatNum", 0);
		originalShirt = PlayerPrefs.GetInt ("ShirtNum", 0);




		currentAppliedShoe = GetCurrentAppliedShoes ();
		originalShoeMatNum = PlayerPrefs.GetInt ("ShoeMatNum", 0);




		ResetConstimeCosts ();

		StartCoroutine (ApplySavedOutfit());




		DisplayOrHidePriceAndBuyButton ();

		GUIManager.instance.shouldGetBackToClothsStore = false;

		StoreViewCustomCharacter.instance.shirtsButton.transform.Find("Tag").gameObject.SetActive (false);
		StoreViewCustomCharacter.instance.pantsButton.transform.Find("Tag").gameObject.SetActive (false);
		StoreViewCustomCharacter.instance.shoesButton.transform.Find("Tag").gameObject.SetActive (false);


	}

	/// <summary>
	/// Puts the saved outfit back on the character a frame later.
	/// </summary>
	IEnumerator ApplySavedOutfit()
	{

		yield return null;

		Mat_Shirt =_Shirtmaterials [PlayerPrefs.GetInt ("ShirtMatNum", 0)];
		Mat_Pant =_Pantmaterials [PlayerPrefs.GetInt ("PantMatNum", 0)];
		Mat_Shoe =_Shoematerials [PlayerPrefs.GetInt ("ShoeMatNum", 0)];
		SetCharacterPant (PlayerPrefs.GetInt ("PantNum", 0));
		SetCharacterShirt (PlayerPrefs.GetInt ("ShirtNum", 0));
		SetCharacterShoe (PlayerPrefs.GetInt ("ShoeMatNum", 0));
		


	

		
		

	}
	/// <summary>
	/// Sets the original costume.
	/// </summary>
	public void SetOriginalCostume()
	{
		SetPantMaterial (originalPantMatNum);
		SetCharacterPant (originalPant);
		SetCurrentAppliedPant(currentAppliedPant);



		SetShirtMaterial(originalShirtMatNum);
		SetCharacterShirt(originalShirt);
		SetCurrentAppliedShirt (currentAppliedShirt);


		SetCharacterShoe (originalShoeMatNum);
		SetCurrentShoes (currentAppliedShoe);



		
	}
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{

	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		if (gameObject.activeSelf)
		StartCoroutine (playOnce(anim_ShopIdle));
	}
	/// <summary>
	/// Plaies the once.
	/// </summary>
	/// <returns>The once.</returns>
	/// <param name="eventName">Event name.</param>
	public IEnumerator playOnce(string eventName){
		thisAnimator.SetBool (eventName, true);
		yield return null;
		thisAnimator.SetBool (eventName, false);

	}
	/// <summary>
	/// Sets the mat first time.
	/// </summary>
	public void SetMatFirstTime()
	{
		
		Mat_Shirt =_Shirtmaterials [PlayerPrefs.GetInt ("ShirtMatNum", 0)];
		Mat_Pant =_Pantmaterials [PlayerPrefs.GetInt ("PantMatNum", 0)];
		Mat_Shoe =_Shoematerials [PlayerPrefs.GetInt ("ShoeMatNum", 0)];
	}
	/// <summary>
	/// Sets the character shirt.
	/// </summary>
	/// <param name="j">The shirt index.</param>
	public void SetCharacterShirt(int j)
	{
		if (gameObject.activeSelf)
		StartCoroutine (playOnce(anim_ShopShirt));
		for(int a=0;a<_Shirt_.Length;a++)
		{
			_Shirt_[a].SetActive(false);
		}
		if (j != -1) {
			PlayerPrefs.SetInt ("ShirtNum", j);
			_Shirt_ [j].SetActive (true);
			_Shirt_ [j].GetComponent<Renderer>().material.mainTexture=  _Shirtmaterials [PlayerPrefs.GetInt ("ShirtMatNum", 0)].mainTexture;
		} 
		instance.SetIsFullCostumeSelected(false);
	}

	/// <summary>
	/// Gets the character shirt.
	/// </summary>
	public void GetCharacterShirt()
	{
		for(int a=0;a<_Shirt_.Length;a++)
		{
			_Shirt_[a].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("ShirtNum", 0) != -1) {
			_Shirt_ [PlayerPrefs.GetInt ("ShirtNum", 0)].SetActive (true);
			_Shirt_ [PlayerPrefs.GetInt ("ShirtNum", 0)].GetComponent<Renderer> ().material.mainTexture = _Shirtmaterials [PlayerPrefs.GetInt ("ShirtMatNum", 0)].mainTexture;
		} 

	}
	/// <summary>
	/// Sets the shirt material.
	/// </summary>
	/// <param name="j">The material index.</param>
	public void SetShirtMaterial(int j)
	{
		
		PlayerPrefs.SetInt ("ShirtMatNum", j);
		Mat_Shirt =_Shirtmaterials [j];

	
		
	}
	/// <summary>
	/// Sets the pant material.
	/// </summary>
	/// <param name="j">The material index.</param>
	public void SetPantMaterial(int j)
	{
	
		PlayerPrefs.SetInt ("PantMatNum", j);
		Mat_Pant =_Pantmaterials [j];
	

	}
	/// <summary>
	/// Sets the character pant.
	/// </summary>
	/// <param name="j">The pant index.</param>
	public void SetCharacterPant(int j)
	{
		if (gameObject.activeSelf)
		StartCoroutine (playOnce(anim_ShopPant));
		for(int a=0;a<5;a++)
		{
	
			_Pant_[a].SetActive(false);
		}
		if (j != -1) {
			PlayerPrefs.SetInt ("PantNum", j);
			_Pant_ [j].SetActive (true);
			_Pant_ [j].GetComponent<Renderer> ().material.mainTexture = _Pantmaterials [PlayerPrefs.GetInt ("PantMatNum", 0)].mainTexture;
		} 
		instance.SetIsFullCostumeSelected(false);
	}
	/// <summary>
	/// Gets the character pant.
	/// </summary>
	public void GetCharacterPant()
	{
		for(int a=0;a<5;a++)
		{
			
			_Pant_[a].SetActive(false);
		}
		if (PlayerPrefs.GetInt ("PantNum", 0) != -1) {
			_Pant_ [PlayerPrefs.GetInt ("PantNum", 0)].SetActive (true);
			_Pant_ [PlayerPrefs.GetInt ("PantNum", 0)].GetComponent<Renderer> ().material.mainTexture = _Pantmaterials [PlayerPrefs.GetInt ("PantMatNum", 0)].mainTexture;
		} 
	}
	/// <summary>
	/// Sets the character shoe.
	/// </summary>
	/// <param name="j">The shoe material index.</param>
	public void SetCharacterShoe (int j)
	{

		if (gameObject.activeSelf)
		{
		int randomNum=UnityEngine.Random.Range (1, 100);
		
			if(randomNum<33)
			{
			StartCoroutine (playOnce (anim_ShopShoes1));
			}else
			if(randomNum<66)
			{
			StartCoroutine (playOnce (anim_ShopShoes2));
			}else
			{
			StartCoroutine (playOnce (anim_ShopShoes3));
			}
		}
		_shoe_.GetComponent<Renderer> ().material.mainTexture = _Shoematerials [j].mainTexture;
		PlayerPrefs.SetInt ("ShoeMatNum", j);

		
	}
	/// <summary>
	/// Gets the character shoe.
	/// </summary>
	public void GetCharacterShoe ()
	{
		
		_shoe_.GetComponent<Renderer> ().material.mainTexture = _Shoematerials [PlayerPrefs.GetInt ("ShoeMatNum", 0)].mainTexture;

	
	}
	/// <summary>
	/// Gets a value indicating whether this <see cref="StoreViewCustomCharacter"/> is full selected.
	/// </summary>
	/// <value><c>true</c> if is full selected; otherwise, <c>false</c>.</value>
	public bool GetIsFullCostumeSelected()
	{
	
		return false;
	}
	/// <summary>
	/// Sets a value indicating whether this <see cref="StoreViewCustomCharacter"/> is full costume selected.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SetIsFullCostumeSelected(bool flag)
	{
		PlayerPrefs.SetInt ("isFullCoustumeSelected", 0);
		
	}
	/// <summary>
	/// Gets the current applied shoes.
	/// </summary>
	/// <returns>The current applied shoes.</returns>
	public int GetCurrentAppliedShoes()
	{
		return PlayerPrefs.GetInt ("CurrentAppliedShoes", 0);
	}
	/// <summary>
	/// Sets the current shoes.
	/// </summary>
	/// <param name="shoeId">Shoe identifier.</param>
	public void SetCurrentShoes(int shoeId)
	{
		PlayerPrefs.SetInt ("CurrentAppliedShoes", shoeId);
	}
	/// <summary>
	/// Gets the current applied pant.
	/// </summary>
	/// <returns>The current applied pant.</returns>
	public int GetCurrentAppliedPant()
	{
		return PlayerPrefs.GetInt ("CurrentAppliedPant", 0);

	}

	/// <summary>
	/// Sets the current applied pant.
	/// </summary>
	/// <param name="pantId">Pant identifier.</param>
	public void SetCurrentAppliedPant(int pantId)
	{
		PlayerPrefs.SetInt ("CurrentAppliedPant", pantId);
		
	}
	/// <summary>
	/// Gets the current applied shirt.
	/// </summary>
	/// <returns>The current applied shirt.</returns>
	public int GetCurrentAppliedShirt()
	{
	
	
		return PlayerPrefs.GetInt ("CurrentAppliedShirt", 0);
	}
	/// <summary>
	/// Sets the current shoes des.
	/// </summary>
	/// <param name="des">Des.</param>
	public void SetCurrentShoesDes (string des)
	{
		PlayerPrefs.SetString ("CurrentShoestDes", des);
	}
	/// <summary>
	/// Sets the current pant des.
	/// </summary>
	/// <param name="des">Des.</param>
	public void SetCurrentPantDes (string des)
	{
		PlayerPrefs.SetString ("CurrentPantDes", des);
	}
	/// <summary>
	/// Sets the current shirt des.
	/// </summary>
	/// <param name="des">Des.</param>
	public void SetCurrentShirtDes (string des)
	{
		PlayerPrefs.SetString ("CurrentShirtDes", des);
	}

	/// <summary>
	/// Sets the current applied shirt.
	/// </summary>
	/// <param name="shirtId">Shirt identifier.</param>
	public void SetCurrentAppliedShirt(int shirtId)
	{
		PlayerPrefs.SetInt ("CurrentAppliedShirt", shirtId);

	}

	/// <summary>
	/// Calculates the total price.
	/// </summary>
	public void CalculateTotalPrice ()
	{

		totalcost =Shirtcost+  Pantcost+shoecost;
			GUIManager.instance.storeClothPriceTag.text = totalcost.ToString ();
	}
	/// <summary>
	/// Resets the constime costs.
	/// </summary>
	public void ResetConstimeCosts ()
	{
		totalcost = 0;
		Shirtcost = 0;
		Pantcost = 0;
		shoecost = 0;
		StoreViewCustomCharacter.instance.shirtsButton.transform.Find ("Tag").gameObject.SetActive (false);
		StoreViewCustomCharacter.instance.pantsButton.transform.Find ("Tag").gameObject.SetActive (false);
		StoreViewCustomCharacter.instance.shoesButton.transform.Find ("Tag").gameObject.SetActive (false);

	
	}
	/// <summary>
	/// Sets the shirt price.
	/// </summary>
	/// <returns>The shirt price.</returns>
	/// <param name="ID">Identifier.</param>
	public int SetShirtPrice(int ID)
	{
		if (ID == -1) {
			Shirtcost = 0;
		} else {
			Shirtcost = StoreData.instance.customizationData [ID-1].getPrice();
		}
		CalculateTotalPrice ();
		return Shirtcost;

	}
	/// <summary>
	/// Gets the shirt price.
	/// </summary>
	/// <returns>The shirt price.</returns>
	/// <param name="ID">Identifier.</param>
	public int GetShirtPrice(int ID)
	{

		return StoreData.instance.customizationData [ID-1].getPrice();
		
	}
	/// <summary>
	/// Gets the pant price.
	/// </summary>
	/// <returns>The pant price.</returns>
	/// <param name="ID">Identifier.</param>
	public int GetPantPrice(int ID)
	{
		
		return StoreData.instance.customizationData [ID-1].getPrice();
		
	}
	/// <summary>
	/// Deducts the price.
	/// </summary>
	/// <param name="price">Price.</param>
	public void DeductPrice (int price)
	{
		totalcost -=price ;

			GUIManager.instance.storeClothPriceTag.text = totalcost.ToString ();

	}
	/// <summary>
	/// Sets the pant price.
	/// </summary>
	/// <returns>The pant price.</returns>
	/// <param name="ID">Identifier.</param>
	public int SetPantPrice(int ID)
	{
		if (ID == -1) {
			Pantcost = 0;
		} else {
			Pantcost = StoreData.instance.customizationData [ID-1].getPrice();
		}
		CalculateTotalPrice ();
		return Pantcost;

	}
	/// <summary>
	/// Sets the soe price.
	/// </summary>
	/// <returns>The soe price.</returns>
	/// <param name="ID">Identifier.</param>
	public int SetSoePrice(int ID)
	{
		if (ID == -1) {
			shoecost = 0;
		} else {
			shoecost = StoreData.instance.customizationData [ID-1].getPrice();
		}
		CalculateTotalPrice ();
		return shoecost;

	}
	/// <summary>
	/// Gets the shoe price.
	/// </summary>
	/// <returns>The shoe price.</returns>
	/// <param name="ID">Identifier.</param>
	public int GetShoePrice(int ID)
	{
		
		return StoreData.instance.customizationData [ID-1].getPrice();
		
	}
	/// <summary>
	/// Displaies the or hide price and buy button.
	/// </summary>
	public void DisplayOrHidePriceAndBuyButton()
	{
		int currentShirt = GetCurrentAppliedShirt ();
		int currentPant = GetCurrentAppliedPant ();
		int currentShoe = GetCurrentAppliedShoes ();

		if (PlayerPrefs.GetInt ("ShirtBought_" + currentShirt, 0) == 1 && PlayerPrefs.GetInt ("PantBought_" + currentPant, 0) == 1 && PlayerPrefs.GetInt ("ShoesBought_" + currentShoe, 0) == 1) {
			storeClothPriceBG.SetActive (false);
			storeClothBuyButton.SetActive (false);
		} else {
			storeClothPriceBG.SetActive (true);
			storeClothBuyButton.SetActive (true);
		}

	}
}
