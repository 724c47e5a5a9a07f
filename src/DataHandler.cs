/*
 * Declares the serialized tables behind a DataHandler asset: character prices with add-on unlocks
 * and extra power-up rewards, mystery boxes split by rarity with weighted entries and min-max
 * ranges, add-ons tied to a character and distance, milestone add-on sets and nested probability
 * lists. The types only hold data, and each nested class is Serializable so Unity stores it inside
 * the asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CharacterData
{
    /// <summary>
    /// Unity serializes enum fields as integers, so inserting or reordering members here or in
    /// eAddOns, eMysteryBoxType or eRarity changes what existing assets mean.
    /// </summary>
    public enum eCharacter
    {
        NONE, KRISHNA, KRISHNA_WARRIOR, KRISHNA_MIGHTY, KRISHNA_SUPREME, RADHA
    }
    public eCharacter m_character;
    public int m_price;
    public List<CharacterUnlockandRewards> m_characterUnlockandRewards;
    [System.Serializable]
    public class CharacterUnlockandRewards
    {
        public List<Add_On_Rewards.eAddOns> m_adonsType;
        public List<ExtraRewards> m_extraRewards;
        [System.Serializable]
        public class ExtraRewards
        {
            public PowerUpDataManager.eRewardType m_PowerUp;
            public int extra_time_duration;
            public int Count;
            
        }
    }
}

[CreateAssetMenu()]
public class DataHandler : ScriptableObject
{
    public List<MysteryBoxData> m_MysteryBoxData;
    public List<Add_On_Rewards> m_Add_on_reward;
    public List<CharacterData> m_characterDataList;
    public List<MileStoneRewards> m_MileStoneReward;
    public List<ProbabilityData> m_ProbabilityData;
}
[System.Serializable]
public class MysteryBoxData
{
    public enum eMysteryBoxType
    {
        NONE, MYSTERY_BOX, SUPER_MYSTERY_BOX
    }
    public eMysteryBoxType m_MysteryBoxType;
    public List<MysteryBoxReward> m_MysteryBoxReward;
    [System.Serializable]
    public class MysteryBoxReward
    {
        public enum eRarity
        {
            NONE,COMMON,SPECIAL,RARE
        }
        public eRarity m_Rarity;
        /// <summary>
        /// A plain int per rarity entry; nothing here requires the entries of one box to sum to a
        /// fixed total.
        /// </summary>
        public int m_Probability;
        public List<MysteryBoxRewardData> m_MysteryBoxRewardData;
        [System.Serializable]
        public class MysteryBoxRewardData
        {
            public PowerUpDataManager.eRewardType m_RewardType;
            public MinMaxRange m_MinMax;
            public int m_Value;
        }
    }
    [System.Serializable]
    public class MinMaxRange
    {
        public int Min;
        public int Max;
    }
}
[System.Serializable]
public class Add_On_Rewards
{
    public CharacterData.eCharacter m_Character;
    public Add_On_Rewards.eAddOns m_AddOns;
    public int m_Distance;

    public enum eAddOns
    {
        NONE,CROWN,BRACELET,BOTTOM_PIECE,BOOTS,BELTS,CHEST_PIECE,ANKLET
    }
}
[System.Serializable]
public class MileStoneRewards
{
    /// <summary>
    /// Keyed by a different character enum than Add_On_Rewards and CharacterData, so values are not
    /// interchangeable between these tables.
    /// </summary>
    public LittleKrishnaManager.Character m_Character;
    public List<AdonsData> m_AdonsDataList;
    [System.Serializable]
    public class AdonsData
    {
        public int probability;
        public List<UnlockAdonsData> m_UnlockAdonsDatalist;
    }
    [System.Serializable]
    public class UnlockAdonsData
    {
        public Add_On_Rewards.eAddOns m_adons;
        public int count;
    }
}
[System.Serializable]
public class ProbabilityData
{
    public List<Probability> m_probability;
    [System.Serializable]
    public class Probability
    {
        public List<ProbabilityManager> m_probability;
        [System.Serializable]
        public class ProbabilityManager
        {
            /// <summary>
            /// Reached only through two nested lists, so a value is addressed by an outer and an
            /// inner index.
            /// </summary>
            public int probability;
        }
    }
}
