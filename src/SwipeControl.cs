/*
 * Turns a quick horizontal touch swipe into a press and click on this object through the UICamera
 * event system. Touch start records time and position and sends a press; touch end, if faster than
 * maxSwipeTime and longer than minSwipeDist, releases the press and clicks once.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour {

	private float fingerStartTime  = 0.0f;

	private Vector2 fingerStartPos = Vector2.zero;

	private bool isSwipe = false;
	private float minSwipeDist  = 50.0f;
	private float maxSwipeTime = 0.5f;

	GameObject go;
	bool mPress;

	void OnEnable() 
	{
		go = gameObject;
	}
	void Update () {
		if (Input.touchCount > 0)
		{
			if (UICamera.inputHasFocus)
			{
				return;
			}
			UICamera.currentTouch = UICamera.controller;

			UICamera.currentScheme = UICamera.ControlScheme.Touch;
			
			UICamera.currentTouch.current = gameObject;
			UICamera.currentTouch.current = null ;

			foreach (Touch touch in Input.touches)
			{
				switch (touch.phase)
				{
					// Record initial touch position.
				case TouchPhase.Began:
					isSwipe = true;
					fingerStartTime = Time.time;
					fingerStartPos = touch.position;
					mPress  = true;
					UICamera.Notify(go, "OnPress", true);
					break;
				case TouchPhase.Moved:
					break;

				// A cancelled touch is never a swipe.
				case TouchPhase.Canceled:
					isSwipe = false;
					break;
					
				// Determine if the touch is a swipe.
				case TouchPhase.Ended:
					
				float gestureTime = Time.time - fingerStartTime;
					float gestureDist = (touch.position - fingerStartPos).magnitude;
					
					// Example: a 0.3 second touch moving 80 pixels passes; one lasting 0.6 seconds
					// or moving 40 pixels sends no release.
					if (isSwipe && gestureTime < maxSwipeTime  && gestureDist > minSwipeDist)
					{
						Vector2 direction = touch.position - fingerStartPos;
						Vector2 swipeType = Vector2.zero;

						// The larger axis wins, so a movement of (120, -40) gives (1, 0); a mostly
						// vertical swipe leaves x at 0 and is ignored below.
						if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
						{
							swipeType = Vector2.right * Mathf.Sign(direction.x);
						}
						else
						{
							swipeType = Vector2.up * Mathf.Sign(direction.y);
						}
						
						if (swipeType.x != 0.0f)
						{
							if (swipeType.x > 0.0f)
							{
								// MOVE RIGHT
								UICamera.Notify(go, "OnPress", false);
								// Only Began sets mPress again, so each press gives at most one
								// click.
								if(mPress){
									UICamera.Notify(go, "OnClick", null);
								mPress = false;}
							}
							else
							{
								// MOVE LEFT
								UICamera.Notify(go, "OnPress", false);
								if(mPress){
									UICamera.Notify(go, "OnClick", null);
									mPress = false;}
							}
						}
					}
					break;
				}
				UICamera.currentTouch.current = null ;
			}
		}
	}

}
