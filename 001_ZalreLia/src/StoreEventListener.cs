using UnityEngine;
using ZalreLia.Billing;

public enum StoreEventType
{
    BuyMegaHeadStart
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
        }
    }
}
