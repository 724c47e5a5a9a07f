/*
 * Whenever the popup is enabled, Yes is rebound to ShowLeaderboard and No to DisablePopup, and the
 * description is reset to a fixed Facebook login failure message.
 */
using UnityEngine;

public class ErrorPopUp : MonoBehaviour 
{

	public GUIClickEventReceiver Yes_btn;
	public GUIClickEventReceiver No_btn;

	public UILabel m_Description;


	void Start () 
	{
		
	}
	
	void OnEnable () 
	{
		Yes_btn.clickType = ClickType.ShowLeaderboard;
		
		No_btn.clickType = ClickType.DisablePopup;

		m_Description.text = "Facebook login failed";
	}

}
