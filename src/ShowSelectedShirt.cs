/*
 * Refreshes every shirt button under this object when it is enabled and whenever a ShirtSelect
 * click asks it to. Only the applied shirt glows, and a tick shows each shirt owned according to
 * "ShirtBought_" PlayerPrefs.
 */
using UnityEngine;

public class ShowSelectedShirt : MonoBehaviour {
	void OnEnable () {
		GlowSelectedShirt();
	}
	
	public void GlowSelectedShirt(){
		// Leaves the buttons untouched while the store singleton is absent. Children without a
		// ShirtSelect are skipped.
		if (StoreViewCustomCharacter.instance == null)
			return ;
		int appliedShirt = StoreViewCustomCharacter.instance.GetCurrentAppliedShirt() ;
		for(int i = 0  ; i < transform.childCount ; i ++){
			Transform child = transform.GetChild(i) ;
			ShirtSelect SelectedShirt = child.GetComponent<ShirtSelect>() ;
			if(SelectedShirt != null){
				if(appliedShirt == (int)SelectedShirt.Shirt_ID){
					child.Find("Glow").gameObject.SetActive(true) ;
				}else{
					child.Find("Glow").gameObject.SetActive(false) ;
				}
				
				if(PlayerPrefs.GetInt("ShirtBought_" + (int)SelectedShirt.Shirt_ID,0) == 0) {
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
