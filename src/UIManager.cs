/*
 * Singleton UI helper that hides the Blacktilt overlay on start, lets callers show it and set its
 * depth, and sizes SecretButton's stretch to the screen aspect.
 */
using UnityEngine;

public class UIManager : MBSingleton<UIManager>
{
    public UISprite Blacktilt;
    public UISprite SecretButton;

	void Start () {

        SetActiveBlackTilt(false);
	}
	
    public void SetActiveBlackTilt(bool active = false)
    {
        Blacktilt.gameObject.SetActive(active);
    }

    public void SetBlackTiltDepth(int depth)
    {
        // Depth 0 puts both the sprite and its panel at 0; any other value goes to the sprite
        // while the panel is fixed at 20.
        if (depth == 0)
        {
            Blacktilt.depth = depth;
            Blacktilt.GetComponent<UIPanel>().depth = depth;

        }else
        {
            Blacktilt.depth = depth;
            Blacktilt.GetComponent<UIPanel>().depth = 20;
        }

    }

    public void SetLevelUpShineImage()
    {
        float yScale = 0.27f;
        // Below aspect 0.6 the size is 0.85 by 0.27. Otherwise it is 0.75 wide and 0.27 times
        // aspect times 9/16 high, so aspect 0.75 gives about 0.114.
        if (Camera.main.aspect < 0.6f)
        {
            SecretButton.GetComponent<UIStretch>().relativeSize = new Vector2(0.85f, yScale);
        }
        else
        {
            SecretButton.GetComponent<UIStretch>().relativeSize = new Vector2(0.75f, yScale * (Camera.main.aspect) * 9f / 16f);
        }
    }

}
