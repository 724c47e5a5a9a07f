using UnityEngine;
using ZalreLia.PricingTool;

/// <summary> The store's Facebook gift: claimed once, its amounts those of the pricing tool's FB_REWARD item </summary>
public class StorePanel : MonoBehaviour
{
    public static StorePanel instance;

    void Awake()
    {
        instance = this;
    }

    public bool IsFBClaimed()
    {
        return PlayerPrefs.GetInt("FBRewardClaimed", 0) == 1;
    }

    public void ClaimFBReward()
    {
        Item item = GameManager.instance.virtualItems.GetItem("FB_REWARD");
        GameRewards.Instance.ReleaseReward(SubRewardType.COINS, item.Price2);
        GameRewards.Instance.ReleaseReward(SubRewardType.PREMIUM_CURRENCY, item.Price1);
        GameRewards.Instance.ReleaseReward(SubRewardType.POWERUP_SCORE_BOOSTER, item.Extra_1);
        PlayerPrefs.SetInt("FBRewardClaimed", 1);
    }
}
