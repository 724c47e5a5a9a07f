/*
 * Asks for Android storage permission through a popup. Start hides the background. EnablePopup
 * shows it, and if writing external storage is not yet granted, it reveals the first child, wires
 * Yes to AskPermission and sets the text. AskPermission hides that child and hands the request to
 * MarshMallowManager. No quits the app.
 */
using UnityEngine;
using ZalreLia.Utilities;
using ArabicSupport;


public class MarshmallowPopUp : MonoBehaviour 
{
	public UILabel Popup_Desc;
	public UIButton Yes_btn;
	public UILabel Yesbtn_label;
	public GameObject m_bg;
	
	void Start () 
	{
		m_bg.SetActive (false);
	}
	
	public bool isPermissionGranted(string permission)
	{
		ZalreLiaLogs.Log ("### isPermissionGranted");
		// This calls a static Java method through AndroidNativeManager, passing the Android
		// context and the permission string, and returns its boolean result.
		bool isGranted = AndroidNativeManager.CallStatic<bool> ("com.seldetro.plugins.utilities.PermissionPatch", "isPermissionGranted", new object[]{AndroidNativeManager.GetContextForAndroid (), permission});
		ZalreLiaLogs.Log ("### isPermissionGranted" + isGranted);
		return isGranted;
	}
	
	
	public void EnablePopup()
	{
		m_bg.SetActive (true);

		// Each key is seeded to 0 only when absent, so existing stored values are never
		// overwritten.
		if (!PlayerPrefs.HasKey ("LocationGranted")) {

			PlayerPrefs.SetInt ("LocationGranted", 0);
		}

		if (!PlayerPrefs.HasKey ("ExternalGranted")) {

			PlayerPrefs.SetInt ("ExternalGranted", 0);
		}

		if (!isPermissionGranted (AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE)) 
		{

			gameObject.transform.GetChild (0).gameObject.SetActive (true);
			
			// EventDelegate.Set replaces any delegates already on onClick, so repeated calls never
			// stack duplicate handlers.
			EventDelegate.Set (Yes_btn.onClick, AskPermission);
			
			Yesbtn_label.text = "Ok";
			
			Popup_Desc.text = "To play Little Krishna we need to access the following - \nSTORAGE: For saving game data & progression.";
		}		
	}
	
	
	public void GoToAppSettings()
	{
		// The flag is set before settings open, so MarshMallowManager can tell that the user left
		// for settings.
		MarshMallowManager.hasUserGoneToSettings = true;
		AndroidPermissionUtil.OpenAppSettings ();
	}
	
	
	public void AskPermission()
	{		
		// The child is hidden before the request, so the popup content is no longer showing while
		// the system dialog is up.
		gameObject.transform.GetChild (0).gameObject.SetActive (false);
		
		MarshMallowManager.Instance.AskMarshmallowPermission ();
	}

	public void OnNobtnClick()
	{
		Application.Quit ();
	}

	public void HidePopUp()
	{
		// This deactivates this object and all of its children.
		InfiniteRunnerStarterPackUtility.ActiveRecursively (transform, false);
	}
}
