using UnityEngine;

// The main scene's store data and the popup that offers the mega head start for money, opened from the store's button.
public static partial class Scenes
{
    static void Billing()
    {
        new GameObject("StoreData").AddComponent<StoreData>();
        GameObject popup = new GameObject("BuyIAPPopUp");
        BuyIAPPopUp buy = popup.AddComponent<BuyIAPPopUp>();
        buy.Yes_btn = new GameObject("Yes_btn").AddComponent<StoreEventListener>();
        buy.No_btn = new GameObject("No_btn").AddComponent<GUIClickEventReceiver>();
        buy.Yes_btn.transform.parent = buy.No_btn.transform.parent = popup.transform;
        popup.SetActive(false);
        new GameObject("BuyMegaHeadStart_btn").AddComponent<UIButton>().onClick.Add(new EventDelegate(() => popup.SetActive(true)));
    }
}
