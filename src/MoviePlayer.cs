/*
 * Shows a storyboard while the next scene loads in the background with activation held back. After
 * two seconds the bg animation plays and the next button appears. A click then shows a spinning
 * loading sprite and releases the scene once SplashDelay.bGameDataLoaded is true. If
 * StoryBoardShown is already 1, the release happens without waiting for a click.
 */
using UnityEngine;
using System.Collections;

public class MoviePlayer : MonoBehaviour {
	
	public UI2DSprite bg;
	
	public UISprite loadingPanelNaan;
	public UISprite nextButton;
		
	AsyncOperation async;
	bool bStoryBoardFinished;
	// Use this for initialization
	void Start () {
		loadingPanelNaan.alpha = 0;
		nextButton.alpha = 0;
		
		// With activation off, the scene finishes loading but does not switch until GotoNextLevel
		// sets it true.
		async=Application.LoadLevelAsync("MainScene_UI_No_Turns");
		async.allowSceneActivation = false;
		StartCoroutine(StartStoryboard(2.0f));
		bStoryBoardFinished = false;
		// Returning players skip the click, and the storyboard still runs meanwhile.
		if(PlayerPrefs.GetInt("StoryBoardShown") == 1)
			StartCoroutine(GotoNextLevel());
	}
	
    private IEnumerator StartStoryboard(float duration)
    {
        yield return new WaitForSeconds(duration);
		if(bg != null)
		{
			bg.GetComponent<Animation>().Play();
		}
		bStoryBoardFinished = true;
		nextButton.alpha = 1;
    }
	
	// Update is called once per frame
	public void Update () {

		if(Input.GetMouseButtonDown(0) && bStoryBoardFinished)
		{
			loadingPanelNaan.alpha = 1;
			// Clearing the flag makes later clicks ignored, so only one pair of coroutines starts.
			bStoryBoardFinished = false;
			
			StartCoroutine(RotateCoin());
			
			StartCoroutine(GotoNextLevel());
		}
	}
	
	private IEnumerator GotoNextLevel()
	{
		yield return new WaitForSeconds(0.2f);
		yield return new WaitUntil(() => SplashDelay.bGameDataLoaded);
		PlayerPrefs.SetInt("StoryBoardShown", 1);
		async.allowSceneActivation = true;
	}
	
	private IEnumerator RotateCoin()
	{
		while (true)
		{
			// Turns 20 degrees every frame, so speed depends on frame rate (1200 degrees per
			// second at 60 fps), and the loop never ends on its own.
			loadingPanelNaan.transform.Rotate(Vector3.up, 20.0f);
			yield return null;
		}
	}
}
