/*
 * Refreshes every shoe button under this object on enable and after each ShoeSelect click. It
 * glows only the applied shoe and ticks each shoe owned according to "ShoesBought_" PlayerPrefs.
 */
using UnityEngine;

public class ShowSelectedShoes : MonoBehaviour {
	void OnEnable () {
		GlowSelectedShoes();
	}
	
	public void GlowSelectedShoes(){
		// Reads the store singleton without a null check, unlike the shirt version, and skips
		// children that lack a ShoeSelect.
		int appliedShoes = StoreViewCustomCharacter.instance.GetCurrentAppliedShoes() ;
		for(int i = 0  ; i < transform.childCount ; i ++){
			Transform child = transform.GetChild(i) ;
			ShoeSelect selectedShoe = child.GetComponent<ShoeSelect>() ;
			if(selectedShoe != null){
				if(appliedShoes == (int)selectedShoe.shoe_ID){
					child.Find("Glow").gameObject.SetActive(true) ;
				}else{
					child.Find("Glow").gameObject.SetActive(false) ;
				}
				
				if(PlayerPrefs.GetInt("ShoesBought_" + (int)selectedShoe.shoe_ID,0) == 0) {
					child.Find("Tick").gameObject.SetActive( false ) ;
				}else{
					child.Find("Tick").gameObject.SetActive( true ) ;
				}
				
			}
		}
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
