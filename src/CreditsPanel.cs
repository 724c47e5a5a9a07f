/*
 * Every frame, the credits scroll view is sprung toward this object's position, clamped
 * vertically.
 */
using UnityEngine;


public class CreditsPanel : MonoBehaviour
{
	public GUIClickEventReceiver Backbutton;
	public UILabel _Content;
	public UIScrollView _ScrollView;

	string m_Context = string.Empty;

	float m_topScrollValue = -258f;
	float m_bottomScrollValue = -3300f;

	void OnEnable()
	{
		this.gameObject.GetComponent<GUIClickEventReceiver> ().clickType = ClickType.Settings;
		Backbutton.clickType = ClickType.BackFromAbout;
	}

	void AutoScroll()
	{
		Vector3 newCenterPosition = _ScrollView.transform.worldToLocalMatrix.MultiplyPoint3x4(this.transform.position);
		newCenterPosition.x = 0f;
		// This keeps the target y between -3300 and -258 in scroll-view local space, and x is held
		// at 0.
		newCenterPosition.y = Mathf.Clamp(newCenterPosition.y,m_bottomScrollValue,m_topScrollValue);
		SpringPanel.Begin(_ScrollView.gameObject,-newCenterPosition ,0.4f);
	}

	void Update()
	{
		this.AutoScroll();
	}
}
