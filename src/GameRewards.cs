using UnityEngine;

// Declared in the order of the CDN configs' numbers
public enum SubRewardType
{
    COINS,
    PREMIUM_CURRENCY,
    POWERUP_SHIELD,
    POWERUP_SPEEDBOOST,
    POWERUP_COIN_MAGNET,
    POWERUP_COIN_DOUBLER,
    POWERUP_SCORE_BOOSTER,
    BOOSTER_HEADSTART,
    BOOSTER_MEGAHEADSTART,
    CHARACTER_TOKEN,
    MYSTERYBOX
}

public enum RewardType
{
    NONE,
    POWERUP
}

/// <summary> Hands the player the rewards of the ad screens: coins, premium currency and safe boxes through DataManager, character tokens and other items in PlayerPrefs </summary>
public class GameRewards
{
    public static readonly GameRewards Instance = new GameRewards();

    static readonly string[] RewardNames = { "Coins", "Tokens", "Shields", "Speed Boosts", "Coin Magnets", "Coin Doublers", "Score Boosters", "Head Starts", "Mega Head Starts", "Character Tokens", "Safe Boxes" };

    public PowerUpDataManager.eRewardType GetGameRewardType(SubRewardType type)
    {
        switch (type)
        {
            case SubRewardType.COINS: return PowerUpDataManager.eRewardType.COINS;
            case SubRewardType.PREMIUM_CURRENCY: return PowerUpDataManager.eRewardType.PREMIUM_CURRENCY;
            case SubRewardType.POWERUP_SHIELD: return PowerUpDataManager.eRewardType.SHIELD;
            case SubRewardType.POWERUP_SPEEDBOOST: return PowerUpDataManager.eRewardType.SPEEDBOOST;
            case SubRewardType.POWERUP_COIN_MAGNET: return PowerUpDataManager.eRewardType.COIN_MAGNET;
            case SubRewardType.POWERUP_COIN_DOUBLER: return PowerUpDataManager.eRewardType.COIN_DOUBLER;
            case SubRewardType.POWERUP_SCORE_BOOSTER: return PowerUpDataManager.eRewardType.SCORE_BOOSTER;
            case SubRewardType.BOOSTER_HEADSTART: return PowerUpDataManager.eRewardType.HEADSTART;
            case SubRewardType.BOOSTER_MEGAHEADSTART: return PowerUpDataManager.eRewardType.MEGAHEADSTART;
            case SubRewardType.CHARACTER_TOKEN: return PowerUpDataManager.eRewardType.CAP;
            default: return PowerUpDataManager.eRewardType.NONE;
        }
    }

    public void ReleaseReward(SubRewardType type, int quantity)
    {
        if (type == SubRewardType.COINS)
            DataManager.instance.adjustTotalCoins(quantity);
        else if (type == SubRewardType.PREMIUM_CURRENCY)
            DataManager.instance.adjustReviveCount(quantity);
        else if (type == SubRewardType.MYSTERYBOX)
            ReleaseMysteryBoxReward(quantity);
        else if (type == SubRewardType.CHARACTER_TOKEN)
            ReleaseReward(CharacterManager.instance.GetNextCharacterToken(), quantity);
        else
            AddToPref("RewardCount_" + GetGameRewardType(type), quantity);
    }

    public void ReleaseReward(CharacterType character, int quantity)
    {
        AddToPref("CharacterTokens_" + character, quantity);
    }

    public void ReleaseMysteryBoxReward(int quantity)
    {
        DataManager.instance.SetNumOfMysteryBoxCollected(DataManager.instance.GetNumOfMysteryBoxCollected() + quantity);
    }

    public string GetRewardText(SubRewardType type, int quantity)
    {
        return "Congratulations !! You got " + quantity + " " + RewardNames[(int)type];
    }

    void AddToPref(string key, int quantity)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + quantity);
    }
}
