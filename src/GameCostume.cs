/*
 * Shows the character's shirt, pants and shoe meshes from choices saved in PlayerPrefs and the
 * materials shared by StoreViewCustomCharacter. SetCharacterCostume hides every shirt and pant
 * variant. If the applied item is not marked bought, it resets that slot to item 0 through the
 * store. It then activates the saved index and copies the store material's texture onto it. A
 * selected full costume leaves shirts and pants hidden, while shoes are set in both cases.
 */
using UnityEngine;

public class GameCostume : MonoBehaviour {

	
	/// <summary>
	/// Only Shirt_Type is hidden in the Inspector; Pant_Type and Shoe_Type remain editable there.
	/// </summary>
	[HideInInspector]
	public GameObject[] Shirt_Type = new GameObject[6];
	public GameObject[] Pant_Type = new GameObject[5];
	public GameObject[] Shoe_Type = new GameObject[1];
	
    void Start()
    {
        Initilize();
    }
    void OnEnable()
    {
    }
    void Awake()
    {
        Initilize();
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void Initilize()
    {
    }
    public void SetCharacterCostume()
    {
		if(!StoreViewCustomCharacter.instance.GetIsFullCostumeSelected())
        {
			//================================================ SHIRT =================================
			for (int i = 0; i < 6; i++)
			{
				Shirt_Type[i].SetActive(false);
			}
			
			// The key is built from the applied index, e.g. applied shirt 3 reads "ShirtBought_3";
			// a missing key counts as unbought.
			if(PlayerPrefs.GetInt("ShirtBought_" + PlayerPrefs.GetInt("CurrentAppliedShirt"), 0) == 0)
			{
				PlayerPrefs.SetInt("ShirtNum",0);
				StoreViewCustomCharacter.instance.SetCharacterShirt(0);
				StoreViewCustomCharacter.instance.SetShirtMaterial(0);
				StoreViewCustomCharacter.instance.SetCurrentAppliedShirt(0);
			}
			
			// A ShirtNum of -1 leaves every shirt hidden; any other value must lie within 0–5.
			if(PlayerPrefs.GetInt("ShirtNum",0) != -1)
			{
				Shirt_Type[PlayerPrefs.GetInt("ShirtNum", 0 )].SetActive(true);
			    Shirt_Type[PlayerPrefs.GetInt("ShirtNum", 0)].GetComponent<Renderer>().material.mainTexture = StoreViewCustomCharacter.Mat_Shirt.mainTexture;
			}

			//================================================ PANT =================================
			for (int i = 0; i < 5; i++)
			{
				Pant_Type[i].SetActive(false);
			}
			
			if(PlayerPrefs.GetInt("PantBought_" + PlayerPrefs.GetInt("CurrentAppliedPant"), 0) == 0)
			{
				PlayerPrefs.SetInt("PantNum",0);
				StoreViewCustomCharacter.instance.SetCharacterPant(0);
				StoreViewCustomCharacter.instance.SetPantMaterial(0);
				StoreViewCustomCharacter.instance.SetCurrentAppliedPant(0);
			}
			
			if(PlayerPrefs.GetInt("PantNum",0) != -1)
			{
				Pant_Type[PlayerPrefs.GetInt("PantNum", 0 )].SetActive(true);
			    Pant_Type[PlayerPrefs.GetInt("PantNum", 0)].GetComponent<Renderer>().material.mainTexture = StoreViewCustomCharacter.Mat_Pant.mainTexture;
			}
		}
       else  
        {
             for (int i = 0; i < 6; i++)
				Shirt_Type[i].SetActive(false);
			for (int i = 0; i < 5; i++)
				Pant_Type[i].SetActive(false);


        }
		//================================================ SHOE =================================
		
		
		if(PlayerPrefs.GetInt("ShoesBought_" + PlayerPrefs.GetInt("CurrentAppliedShoes"), 0) == 0)
		{
			StoreViewCustomCharacter.instance.SetCharacterShoe(0);
			StoreViewCustomCharacter.instance.SetCurrentShoes(0);
			// ShoeMatNum picks the shoe material, defaulting to index 0 when unset.
			StoreViewCustomCharacter.Mat_Shoe = StoreViewCustomCharacter.instance._Shoematerials[PlayerPrefs.GetInt("ShoeMatNum")];
		}
		
	
        Shoe_Type[0].SetActive(true);
        Shoe_Type[0].GetComponent<Renderer>().material.mainTexture = StoreViewCustomCharacter.Mat_Shoe.mainTexture;
		

    }

}
