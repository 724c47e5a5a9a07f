using UnityEngine;

public class GUIManager : MonoBehaviour
{
    public static GUIManager instance;

    public UILabel storeClothPriceTag;
    [HideInInspector]
    public bool shouldGetBackToClothsStore;

    void Awake()
    {
        instance = this;
    }
}
