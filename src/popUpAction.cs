/*
 * Handles a yes/no popup. Yes copies this instance's _clikListener into the static _Click and then
 * hides both No_Go and the popup; No only hides the popup. Objects are shown and hidden through
 * InfiniteRunnerStarterPackUtility.ActiveRecursively, and null references are skipped.
 */
using UnityEngine;

public class popUpAction : MonoBehaviour {
	public static popUpAction instance;

	public GameObject popup_GO;

	public GameObject Yes_Btn_Go;

	public GameObject No_Go;
	public ClickType _clikListener;
	public static ClickType _Click;


	void activateObject(GameObject obj,bool activate)
	{
		     
		        if(obj != null)
        		{
             
				InfiniteRunnerStarterPackUtility.ActiveRecursively(obj.transform, activate);
		         
        		}
 
    	}

	public void Yes_btn()
	{
		// _Click is static, so it holds whichever popup's choice was confirmed with Yes most
		// recently, shared across all instances.
		_Click = _clikListener;
		activateObject(No_Go,false);
		activateObject(popup_GO,false);
 	}

	public void No_btn()
	{
		activateObject(popup_GO,false);
 	}
 

	void Awake () {
		instance = this;
	}


		 
	 
}
