using System;
using UnityEngine;

namespace ZalreLia.Utilities
{
    public static class ZalreLiaLogs
    {
        const string TAG = "ZalreLia: ";

        public static bool DebugLogEnabled = Debug.isDebugBuild;
        public static bool isEditor;

        static string LogFolderPath
        {
            get { return RGUnityManager.GetZalreLiaDataFolderPath() + "/LogFiles/"; }
        }

        public static void Log(string message)
        {
            if (DebugLogEnabled)
                Debug.Log(TAG + message);
        }

        public static void Log(Exception e)
        {
            Log(e.ToString());
        }

        public static void LogImportant(string message)
        {
            Debug.Log(TAG + message);
        }

        public static void LogWarning(string message)
        {
            Debug.LogWarning(TAG + message);
        }

        public static void LogError(string message)
        {
            Debug.LogError(TAG + message);
        }

        public static void LogException(Exception e)
        {
            Debug.LogError(TAG + e);
        }

        /// <summary> Keeps a server answer in the log folder while debug logs are on </summary>
        public static void SaveServerResponse(string name, string data)
        {
            if (DebugLogEnabled)
                Util.WriteFile(LogFolderPath + name + ".txt", data, false);
        }

        public static void DeleteLogFiles()
        {
            Util.DeleteDirectory(LogFolderPath);
        }

        public static void Destroy()
        {
            // Logs go to the console and to files written whole, so nothing is held open.
        }
    }
}
