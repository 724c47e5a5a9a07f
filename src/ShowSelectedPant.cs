/*
 * Keeps the glow and owned tick of each pant button under this object in step with the store's
 * applied pant and the "PantBought_" PlayerPrefs keys. The lifecycle methods are empty, so the
 * glow only changes when GlowSelectedPant is called.
 */
using UnityEngine;

public class ShowSelectedPant : MonoBehaviour {
	void OnEnable () {
		
	}
	
	/// <summary>
	/// Skips children without a PantSelect; each child that has one needs "Glow" and "Tick"
	/// children.
	/// </summary>
	public void GlowSelectedPant(){
		int AppliedPant = StoreViewCustomCharacter.instance.GetCurrentAppliedPant() ;
		for(int i = 0  ; i < transform.childCount ; i ++){
			Transform child = transform.GetChild(i) ;
			PantSelect SelectedPant = child.GetComponent<PantSelect>() ;
			if(SelectedPant != null){
				if(AppliedPant == (int)SelectedPant.Pant_ID){
					child.Find("Glow").gameObject.SetActive(true) ;
				}else{
					child.Find("Glow").gameObject.SetActive(false) ;
				}
				
				if(PlayerPrefs.GetInt("PantBought_" + (int)SelectedPant.Pant_ID,0) == 0) {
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
