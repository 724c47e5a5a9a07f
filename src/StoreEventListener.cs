using UnityEngine;
using ZalreLia.Billing;

public enum StoreEventType
{
    BuyMegaHeadStart,
    BuyCloths
}

/// <summary> A store button: its click buys what its event type names </summary>
public class StoreEventListener : MonoBehaviour
{
    public StoreEventType clickType;

    void OnClick()
    {
        switch (clickType)
        {
            case StoreEventType.BuyMegaHeadStart:
                IAPManager.Instance.PurchaseIAPItem(IAPManager.MEGA_HEAD_START, RGPurchaseType.CONSUMABLE);
                break;
            case StoreEventType.BuyCloths:
                BuyCloths(StoreViewCustomCharacter.instance);
                break;
        }
    }

    // The worn clothes not yet bought, for their total in coins (else the buy-more-coins popup); bought, they stay the outfit
    static void BuyCloths(StoreViewCustomCharacter store)
    {
        if (DataManager.instance.GetTotalCoins() < store.totalcost)
        {
            GUIManager.instance.ShowBuyMoreCoinsPopup();
            return;
        }
        DataManager.instance.adjustTotalCoins(-store.totalcost);
        PlayerPrefs.SetInt("ShirtBought_" + store.GetCurrentAppliedShirt(), 1);
        PlayerPrefs.SetInt("PantBought_" + store.GetCurrentAppliedPant(), 1);
        PlayerPrefs.SetInt("ShoesBought_" + store.GetCurrentAppliedShoes(), 1);
        store.enabled = false;
        store.enabled = true;
    }
}
