/*
 * Static JSON helpers built on JsonUtility. ReadDataFromPlugin parses the text returned by
 * PluginsManager.GetFileData, ReadDataFromLocalFile parses a file under the project path, and
 * SaveData writes such a file again. showLog echoes the raw JSON through Debug.LogError.
 */
using UnityEngine;
using System.IO;
using ZalreLia;

public class SyncManager {

    public static T ReadDataFromPlugin<T>(string fileName, bool showLog = false) where T : class
    {
        string fileText = PluginsManager.GetFileData(fileName);
        T t = JsonUtility.FromJson<T>(fileText);

        if (showLog)
            Debug.LogError(fileText);

        return t;
    }

    public static T ReadDataFromLocalFile<T>(string projectFilePath, bool showLog = false) where T : class
    {
        // Path.Combine with Application.dataPath makes projectFilePath relative to the Assets
        // folder when running in the editor.
        string path = Path.Combine(Application.dataPath, projectFilePath);

        StreamReader reader = new StreamReader(path);
        string fileText = reader.ReadToEnd();
        reader.Close();

        T t = JsonUtility.FromJson<T>(fileText);

        if (showLog)
            Debug.LogError(fileText);

        return t;
    }

    public static void SaveData<T>(T t, string projectFilePath, bool showLog = false) where T : class
    {
        string saveString = JsonUtility.ToJson(t);

        string path = Path.Combine(Application.dataPath, projectFilePath);

        // Delete the file if it exists.
        if (File.Exists(path))
        {
            Debug.Log(path + " already exists.");
            // An existing file is deleted before File.CreateText writes a new one, so the old
            // contents are fully replaced.
            File.Delete(path);
            RefreshEditorProjectWindow();

        }

        StreamWriter writer = File.CreateText(path);
        writer.WriteLine(saveString);
        writer.Close();

        if (showLog)
            Debug.LogError(saveString);

    }

    public static void RefreshEditorProjectWindow()
    {
    }

    
}
