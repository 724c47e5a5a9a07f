/*
 * Defines welcome-back data (a coin amount, a ladder list of rewards and an alternative reward)
 * and a ScriptableObject asset that holds it. The asset can save its data as JSON to a file under
 * Application.dataPath through SyncManager, load it from the plugin's WelcomeBackConfig.txt, or
 * read the local file back. CreatePMFile and ReloadFromPMFile simply call the save and local-read
 * methods.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;


[Serializable]
public class WelcomeBackData
{
    public int RewardCoins;
    public List<RewardListInfo> LadderList;
    public RewardInfo CTAlternativeReward;
}

[CreateAssetMenu(menuName = "Config/WelcomeBackConfig", fileName = "WelcomeBackConfig")]
public class WelcomeBackConfig : ScriptableObject
{

    public const string projectFilePath = @"Resources\SeldeTroData\game_variable_api_files\cdn_files\WelcomeBackConfig.txt";

    public WelcomeBackData data;
    

    
    public void SaveData()
    {
        SyncManager.SaveData(data, projectFilePath, true);
    }

    public void ReadDataFromPlugin()
    {
        data = SyncManager.ReadDataFromPlugin<WelcomeBackData>("WelcomeBackConfig.txt");
    }

    /// <summary>
    /// Reads like SyncManager.ReadDataFromLocalFile, but always logs the raw text through
    /// Debug.LogError.
    /// </summary>
    public void ReadDataFromLocalFile()
    {
        string path = Path.Combine(Application.dataPath, projectFilePath);

        StreamReader reader = new StreamReader(path);
        string fileText = reader.ReadToEnd();

        data = JsonUtility.FromJson<WelcomeBackData>(fileText);
        Debug.LogError(fileText);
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
