/*
 * Plain data holder for one progression level's required star count and bonus coin amount, each
 * set and read through a method pair.
 */
using UnityEngine;

public class LevelUp
{
    private int numberOfStarsRequired;
    private int bonusCoins;

    public void SetNumberOfStars(int stars)
    {
        numberOfStarsRequired = stars;
    }

    public void SetBonusCoins(int coins)
    {
        bonusCoins = coins;
    }

    public int GetNumberOfStars()
    {
        return numberOfStarsRequired;
    }

    public int GetBonusCoins()
    {
        return bonusCoins;
    }
}
