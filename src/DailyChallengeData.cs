/*
 * Asset holding a word list. It can be saved through SyncManager to a project path, read from the
 * plugin file of the same name, or parsed straight from the project file; CreatePMFile and
 * ReloadFromPMFile only forward to the save and the local read.
 */
using System.IO;
using UnityEngine;

[CreateAssetMenu(fileName = "DailyChallengeData", menuName = "Config/DailyChallenge", order = 0)]
public class DailyChallengeData : ScriptableObject
{
    public const string projectFilePath = "Resources\\WelvinorGamesData\\game_variable_api_files\\cdn_files\\DailyChallengeWordData.txt";

    public DailyChallengeWordData data;

    public void SaveData()
    {
        SyncManager.SaveData<DailyChallengeWordData>(data, projectFilePath, true);
    }

    public void ReadDataFromPlugin()
    {
        data = SyncManager.ReadDataFromPlugin<DailyChallengeWordData>("DailyChallengeWordData.txt", false);
    }

    public void ReadDataFromLocalFile()
    {
        // Resolves the path against Application.dataPath; the parsed result replaces data and the
        // raw JSON is logged at error level.
        string filename = Path.Combine(Application.dataPath, projectFilePath);
        StreamReader sr = new StreamReader(filename);
        string dataToJson = sr.ReadToEnd();
        sr.Close();
        data = JsonUtility.FromJson<DailyChallengeWordData>(dataToJson);
        Debug.LogError(dataToJson);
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

[System.Serializable]
public class DailyChallengeWordData
{
    public string[] words;
}
