using UnityEngine;

public class HUDPanel : MonoBehaviour
{
    public UILabel coinsLabel;

    public void Updatelabels()
    {
        coinsLabel.text = DataManager.instance.GetTotalCoins().ToString();
    }
}
