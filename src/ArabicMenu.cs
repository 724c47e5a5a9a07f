/*
 * Mirrors the menu for Arabic by swapping the store and settings buttons between the left and
 * right parents and the leaderboard and drawer between the top corners, flipping their sprites.
 * EnglishSetting reverses this. Start picks one from the saved language, and Prev_LanguageSelected
 * records which layout is in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArabicMenu : MonoBehaviour
{
    public GameObject Store_GO;
    public GameObject Settings_GO;
    public GameObject MenuDrawer_GO;
    public GameObject LeaderBoard_GO;

    public GameObject Parent_Left;
    public GameObject Parent_Right;
    public GameObject Parent_TopLeft;
    public GameObject Parent_TopRight;

    Vector3 Store_LocalPos;
    Vector3 LeaderBoard_LocalPos;
    /// <summary>
    /// Empty stands for the scene's starting layout, which EnglishSetting treats as already
    /// English.
    /// </summary>
    string Prev_LanguageSelected = string.Empty;

    void Start()
    {
        if (((LanguageSelectionType)DataManager.instance.getLanguage()).ToString() == "Arabic")
            ArabicSetting();
        else
            EnglishSetting();
    }

    void Awake()
    {
        
    }

    void OnEnable()
    {
        // This runs on every enable, so total coins are reassigned each time the menu reappears.
        DataManager.instance.ReAssignTotalCoins();
    }
 
    public void ArabicSetting()
    {
        // The guard keeps a second call from swapping the buttons back.
        if (Prev_LanguageSelected != "Arabic")
        {
            // Store's position is saved before it is overwritten so that Settings can take it, and
            // the two buttons trade places.
            Store_LocalPos = Store_GO.transform.localPosition;
            Store_GO.transform.parent = Parent_Left.transform;
            Store_GO.transform.localPosition = Settings_GO.transform.localPosition;

            Settings_GO.transform.parent = Parent_Right.transform;
            Settings_GO.transform.localPosition = Store_LocalPos;

            if (LeaderBoard_GO != null)
            {
                // The leaderboard takes the drawer's position, then the drawer takes the saved
                // one. If LeaderBoard_GO is null, the drawer gets LeaderBoard_LocalPos's last
                // value, which is zero on first use.
                LeaderBoard_LocalPos = LeaderBoard_GO.transform.localPosition;
                LeaderBoard_GO.transform.parent = Parent_TopLeft.transform;
                LeaderBoard_GO.transform.localPosition = MenuDrawer_GO.transform.localPosition;
                LeaderBoard_GO.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
            }

            MenuDrawer_GO.transform.parent = Parent_TopRight.transform;
            MenuDrawer_GO.transform.localPosition = LeaderBoard_LocalPos;
            MenuDrawer_GO.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;

            Prev_LanguageSelected = "Arabic";
        }
    }

    public void EnglishSetting()
    {
        // This does nothing until an Arabic swap has happened, then reverses it in the same
        // save-then-swap order.
        if (Prev_LanguageSelected != "English" && Prev_LanguageSelected != string.Empty)
        {
            Store_LocalPos = Store_GO.transform.localPosition;
            Store_GO.transform.parent = Parent_Right.transform;
            Store_GO.transform.localPosition = Settings_GO.transform.localPosition;

            Settings_GO.transform.parent = Parent_Left.transform;
            Settings_GO.transform.localPosition = Store_LocalPos;

            if (LeaderBoard_GO != null)
            {
                LeaderBoard_LocalPos = LeaderBoard_GO.transform.localPosition;
                LeaderBoard_GO.transform.parent = Parent_TopRight.transform;
                LeaderBoard_GO.transform.localPosition = MenuDrawer_GO.transform.localPosition;
                LeaderBoard_GO.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
            }

            MenuDrawer_GO.transform.parent = Parent_TopLeft.transform;
            MenuDrawer_GO.transform.localPosition = LeaderBoard_LocalPos;
            MenuDrawer_GO.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;

            Prev_LanguageSelected = "English";
        }
    }
}
