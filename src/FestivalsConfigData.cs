/*
 * Asset wrapping FestivalSaveData with its festival, matkiData and modakData parts. It is saved
 * through SyncManager to a project path, read from the plugin file of the same name, or parsed
 * from the project file; CreatePMFile and ReloadFromPMFile forward to save and local read.
 */
using ZalreLia;
using System.IO;
using UnityEngine;

[CreateAssetMenu(fileName = "FestivalsConfigData", menuName = "Config/FestivalsConfig", order = 2)]
public class FestivalsConfigData : ScriptableObject
{
    public const string projectFilePath = "Resources\\WelvinorGamesData\\game_variable_api_files\\cdn_files\\FestivalsConfigData.txt";
    public FestivalSaveData data;
    public void SaveData()
    {
        SyncManager.SaveData<FestivalSaveData>(data, projectFilePath, true);
    }

    public void ReadDataFromPlugin()
    {
        string json = PluginsManager.GetFileData("FestivalsConfigData.txt");
        var _data = JsonUtility.FromJson<FestivalSaveData>(json);
        // A null parse result keeps the current data, whereas ReadDataFromLocalFile assigns its
        // result unchecked.
        if (_data != null)
        {
            data = _data;
        }
    }

    public void ReadDataFromLocalFile()
    {
        string filename = Path.Combine(Application.dataPath, projectFilePath);
        StreamReader sr = new StreamReader(filename);
        string dataToJson = sr.ReadToEnd();
        sr.Close();
        data = JsonUtility.FromJson<FestivalSaveData>(dataToJson);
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
public class FestivalSaveData
{
    public Festival festival;
    public MatkiPowerUpData matkiData;
    public ModakCollectibleData modakData;
}
