using UnityEngine;

/// <summary> The store's products, read from Resources/IAP_Details; billing starts with them </summary>
public class StoreData : MonoBehaviour
{
    public static StoreData instance;

    public IAPData[] iapData = { new IAPData(), new IAPData(), new IAPData() };
    public CustomizationData[] customizationData;
    public UILabel currentCoins;

    void Awake()
    {
        instance = this;
        new XMLReader().ReadIAPXML();
        IAPManager.Initialize();
    }
}
