/*
 * Shows the banner each time this is enabled during the Republic Day festival, otherwise hides it.
 */
using UnityEngine;

public class BannerDisplay : MonoBehaviour
{
    public GameObject banner;

    void OnEnable()
    {
        if (GameManager.instance.activeFestival == Festival.RepublicDay)
        {
            banner.SetActive(true);
        }
        else
        {
            banner.SetActive(false);
        }
    }
}
