/*
 * Each time this panel is enabled, it greys out the like button and hides its first child if the
 * stored like flag equals 1.
 */
using UnityEngine;

public class FreeCoins : MonoBehaviour
{
    public UILabel totalNaans;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        // The default of 0 means that, when no flag is stored, the button stays as it is.
        if (PlayerPrefs.GetInt("IsFacebookLiked", 0) == 1)
        {
            GUIManager.instance.facebookLikeUsButton.GetComponent<UISprite>().spriteName = "button_facebook_disable";
            GUIManager.instance.facebookLikeUsButton.transform.GetChild(0).gameObject.SetActive(false);
        }

    }

    void Update()
    {
    }
}
