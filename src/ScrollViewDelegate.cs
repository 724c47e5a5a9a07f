/*
 * When a drag on the parent scroll view ends, reads the centered child's name to pick character 0,
 * 1 or 2, highlights it, and shows either a price or a select/selected label.
 */
using UnityEngine;

public class ScrollViewDelegate : MonoBehaviour {
	private UIScrollView scrollView;
	private UIScrollView.OnDragNotification dragFinished;
	public UILabel price;
	
	void OnEnable(){
		scrollView = NGUITools.FindInParents<UIScrollView>(this.gameObject);
		// The handler is stored in dragFinished so OnDisable removes the same delegate.
		scrollView.onDragFinished += dragFinished = delegate()
		{
			string centerObject=this.GetComponent<UICenterOnChild>().centeredObject.gameObject.name;
			int selected=DataManager.instance.getSelectedCharacter();
			// Names are matched by substring and "2" is tested first; a name with neither digit
			// falls through to character 0.
			if(centerObject.Contains("2")){
				DataManager.instance.SetHighLightedCharacter(2);
				// A cost of -1 shows the select/selected label instead of the customization price.
				if(DataManager.instance.getCharacterCost(2)==-1){
					if(selected==2){
						price.text=PopupTexts.instance.Store_Selected();
					}else{
						price.text=PopupTexts.instance.Store_Select();
					}
				}else{
					price.text=StoreData.instance.customizationData[2].getPrice().ToString();
				}
			}else if(centerObject.Contains("1")){
				DataManager.instance.SetHighLightedCharacter(1);
				if(DataManager.instance.getCharacterCost(1)==-1){
					if(selected==1){
						price.text=PopupTexts.instance.Store_Selected();
					}else{
						price.text=PopupTexts.instance.Store_Select();
					}
				}else{
					price.text=StoreData.instance.customizationData[1].getPrice().ToString();
				}
			}else{
				// Character 0 skips the cost check entirely.
				DataManager.instance.SetHighLightedCharacter(0);
				if(selected==0){
					price.text=PopupTexts.instance.Store_Selected();
				}else{
					price.text=PopupTexts.instance.Store_Select();
				}
			}

		};
	}

	void OnDisable(){
		scrollView.onDragFinished -= dragFinished;
	}
}
