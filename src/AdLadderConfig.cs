/*
 * Holds the ad reward ladder as a ScriptableObject and moves it between JSON files and the data
 * field. SaveData and the plugin read go through SyncManager, while ReadDataFromLocalFile parses
 * the project file itself.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[CreateAssetMenu(fileName = "AdLadderConfig", menuName = "Config/AdLadderConfig", order = 0)]
public class AdLadderConfig : ScriptableObject
{
    /// <summary>
    /// Relative to Application.dataPath when read locally.
    /// </summary>
    public const string projectFilePath = @"Resources\SeldeTroData\game_variable_api_files\cdn_files\AdLadderConfig.txt";
    public AdLadderData data;

    public void SaveData()
    {
        SyncManager.SaveData(data, projectFilePath, true);
    }

    /// <summary>
    /// Replaces data with what SyncManager returns for this file name.
    /// </summary>
    public void ReadDataFromPlugin()
    {
        data = SyncManager.ReadDataFromPlugin<AdLadderData>("AdLadderConfig.txt", false);
    }

    /// <summary>
    /// Reads the whole file, parses it with JsonUtility and overwrites data.
    /// </summary>
    public void ReadDataFromLocalFile()
    {
        string fileName = Path.Combine(Application.dataPath, projectFilePath);
        string jsonData;
        using (StreamReader reader = new StreamReader(fileName))
        {
            jsonData = reader.ReadToEnd();
        }
        data = JsonUtility.FromJson<AdLadderData>(jsonData);
        Debug.LogError(jsonData);
    }

    public void CreatePMFile()
    {
        SaveData();
    }

    public void ReloadFromPMFile()
    {
        ReadDataFromLocalFile();
    }
}


/// <summary>
/// Nesting: tiers, then one ladder per reward type, then reward entries with quantities.
/// </summary>
[System.Serializable]
public class AdLadderData
{
    public List<RewardTierData> TierList;
    public RewardInfo CTAlternativeReward;
}

[System.Serializable]
public class RewardTierData
{
    public string TierName;
    public List<RewardListInfo> LadderList;
}

[System.Serializable]
public class RewardListInfo
{
    public RewardType RewardType;
    public List<RewardInfo> RewardsList;
}

[System.Serializable]
public class RewardInfo
{
    public SubRewardType SubRewardType;
    public int RewardQty;
}
