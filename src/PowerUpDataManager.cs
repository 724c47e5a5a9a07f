public class PowerUpDataManager
{
    public enum eRewardType
    {
        NONE,
        COINS,
        SHIELD,
        SPEEDBOOST,
        HEADSTART,
        COIN_MAGNET,
        COIN_DOUBLER,
        SCORE_BOOSTER,
        MEGAHEADSTART,
        PREMIUM_CURRENCY,
        CAP,
        MAX
    }
}
