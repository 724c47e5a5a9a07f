/*
 * Static entry point for game-balancing data, delegating almost all work to GameVariableAPI.
 * Initialize sets the device language and starts GameVariableAPI with the project's game id and
 * API URL. It then stores the current build version under the same RGPlayerPref key that
 * IsBuildVersionChanged compares against. The download-status checks read file-info lists from
 * GameVariableAPI and report true when the list is null or reading it throws.
 * IsAnyRequiredFileChangeOnServer runs the server check as a coroutine on RGUnityManager only
 * after every file is downloaded; otherwise it hands false to the callback at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalreLia.GameVariables;
using ZalreLia.Utilities;
using UnityEngine;

namespace ZalreLia.GameBalancing
{
    public sealed class GameBalancingPlugin
    {
        public static int timeOutFileDownload = 2;
        
        public static Action OnGameBalancingInitializeComplete;
        public static Action OnAllRequiredFilesDownloadComplete;
        internal static bool isAllRequiredFilesDownload;
        public static Action<string> OnFileDownloadComplete;

        /// <summary>
        /// With no stored key the previous version is taken as "-1", so before the first Initialize
        /// this reports a change for any other build string. Once Initialize has run in a session,
        /// it compares against the value just written.
        /// </summary>
        internal static bool IsBuildVersionChanged
        {
            get
            {
                string currentBuildVersion = DeviceInfoManager.GetBuildVersion();
                string previousVersion = !RGPlayerPref.HasKey(
                    "rg_plugin_game_balancing_build_version") ? "-1" : RGPlayerPref.GetString(
                    "rg_plugin_game_balancing_build_version", null);
                return currentBuildVersion != previousVersion;
            }
        }
        
        public static void Initialize(string language, bool shouldDownloadNewsFeedImages, Action callback, bool isNewsFeedsEnabled = false)
        {
            // The callback is added with +=, so repeated Initialize calls accumulate handlers. The
            // combined delegate as it stands at this moment is what GameVariableAPI receives.
            OnGameBalancingInitializeComplete += callback;
            DeviceInfoManager.language = language;
            GameVariableAPI.Initialize(ProjectManager.GetInstance().GameId,
                ProjectManager.GetInstance().gameVariableApiUrl,
                shouldDownloadNewsFeedImages,
                OnGameBalancingInitializeComplete, isNewsFeedsEnabled);

            // The version is written after GameVariableAPI.Initialize has been called, so
            // IsBuildVersionChanged read before this line still compares against the previous
            // build.
            RGPlayerPref.SetString("rg_plugin_game_balancing_build_version", DeviceInfoManager.GetBuildVersion());
        }

        public static bool IsAllRequiredFilesDownload => isAllRequiredFilesDownload;

        public static bool IsAllRequiredFilesDownloadComplete()
        {
            try
            {
                List<CDNFileInfo> fileInfoList = GameVariableAPI.GetAllRequiredFilesInfo();
                if (fileInfoList != null)
                {
                    foreach (var fileInfo in fileInfoList)
                    {
                        ZalreLiaLogs.Log("FileName: " + fileInfo.name + ", isRequiredOnLaunch: " +
                                    fileInfo.isRequiredOnLaunch + ", isFileDownloaded: " + fileInfo.isFileDownloaded);
                    }
                    
                    // A file counts as missing only when it is both required on launch and not yet
                    // downloaded. An empty list therefore yields false, and the method returns
                    // true.
                    bool isAnyRequiredFileMissing = fileInfoList.Any(x => (!x.isFileDownloaded && x.isRequiredOnLaunch));
                    ZalreLiaLogs.Log("GameBalancingPlugin.IsAllRequiredFilesDownloaded()->>Returning: " + !isAnyRequiredFileMissing);
                    
                    return !isAnyRequiredFileMissing;
                }
            }
            catch (Exception e)
            {
                Debug.Log("GameBalancingPlugin.IsAllRequiredFilesDownloaded()->>Exception, Message: " + e.Message);
            }

            // Both a null list and a caught exception end here, so callers proceed as if all
            // required files were present.
            Debug.Log("GameBalancingPlugin.IsAllRequiredFilesDownloaded()->>Returning: true");
            return true;
        }

        public static bool IsAllFilesDownloaded()
        {
            try
            {
                var fileInfoList = GameVariableAPI.GetAllFilesInfo();
                if (fileInfoList != null)
                {
                    // Unlike the required-file check, every listed file counts here, whatever its
                    // isRequiredOnLaunch flag.
                    bool isAnyFileMissing = fileInfoList.Any((x => (!x.isFileDownloaded )));
                    Debug.Log("GameBalancingPlugin.IsAllFilesDownloaded()->>Returning Result: " + !isAnyFileMissing);
                    return !isAnyFileMissing;
                }
            }
            catch (Exception e)
            {
                Debug.Log("GameBalancingPlugin.IsAllFilesDownloaded()->>Exception, Message: " + e.Message);
            }
            
            Debug.Log("GameBalancingPlugin.IsAllFilesDownloaded()->>Returning: true");
            return true;
        }

        public static bool IsFileChangeOnServer(string fileName)
        {
            var fileInfo = GameVariableAPI.GetFileInfo(fileName);
            // A name not found in the file info is logged and reported as unchanged (false).
            if (fileInfo != null)
                return fileInfo.isFileChangedOnServer;
            
            Debug.Log("GameBalancingPlugin.IsAllRequiredFilesDownloaded()->>File not found in JsonSchema, Name:" + fileName);
            return false;
        }
        
        public delegate void OnNewsFeedDownload(List<NewsFeed> newsFeedList, bool isNewsFeedAvail);
        public delegate void OnGameBalancingFilesQueryComplete(bool result);
        public static void IsAnyRequiredFileChangeOnServer(OnGameBalancingFilesQueryComplete callback)
        {
            try
            {
                // Any of these three cases falls through to callback(false): some file is not
                // downloaded, there is no RGUnityManager instance, or an exception is thrown.
                if ((IsAllFilesDownloaded()) && RGUnityManager.unityManager != null)
                { 
                    RGUnityManager.unityManager.StartCoroutine(
                        GameVariableAPI.IsAnyRequiredFileChangeOnServer(ProjectManager.GetInstance().GameId, 
                            ProjectManager.GetInstance().gameVariableApiUrl, callback, false));
                    // On this path the callback is left to the coroutine, so this method does not
                    // invoke it.
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log("GameBalancingPlugin.IsAnyRequiredFileChangeOnServer()->>Exception, Message: " + e.Message);
            }
            
            Debug.Log("GameBalancingPlugin.IsAnyRequiredFileChangeOnServer()->>Returning: false");
            callback.Invoke(false);
        }

        internal static void DownloadNonRequiredFiles()
        {
            GameVariableAPI.DownloadNonRequiredFiles();
        }

        public static string GetVariableValue(string variableName)
        {
            return GameVariableAPI.GetVariableValue(variableName);
        }
        
        /// <summary>
        /// Example: GetVariableValue&lt;int&gt;("x", 5) fetches the raw string for "x" and passes
        /// both it and 5 to Util.ConvertStringTo.
        /// </summary>
        public static ReturnType GetVariableValue<ReturnType>(string variableName, ReturnType defaultValue = default)
        {
            string value = GetVariableValue(variableName);
            return Util.ConvertStringTo(value, defaultValue);
        }

        public static string GetFileData(string fileName)
        {
            // Forwards with isLocalFileEncrypted set to false.
            return GetFileData(fileName, false);
        }
        
        public static byte[] GetFileData_Bytes(string fileName, bool isLocalFileEncrypted = false)
        {
            return GameVariableAPI.GetFileData_Bytes(fileName, isLocalFileEncrypted);
        }
        
        public static string GetFileData(string fileName, bool isLocalFileEncrypted)
        {
            return GameVariableAPI.GetFileData(fileName, isLocalFileEncrypted);
        }
        
        
        public static string GetDefaultFileData(string fileName, bool isLocalFileEncrypted = false)
        {
            // Reads the local copy through JsonSchema instead of going through GameVariableAPI
            // like the other getters.
            return JsonSchema.GetLocalFileData(fileName, isLocalFileEncrypted);
        }
    }
}
