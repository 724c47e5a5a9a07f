using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using ZalreLia.GameBalancing;
using ZalreLia.Utilities;

namespace ZalreLia.GameVariables
{
    /// <summary> The game-variable data (server answer or local copy) and its CDN files </summary>
    internal class JsonSchema
    {
        private const string FOLDER_DEFAULT_FILES = "WelvinorGamesData/game_variable_api_files/";

        internal string status;
        internal float gameVariableVersion;
        internal int cohortId;
        internal Dictionary<string, object> gameVariables;
        internal bool newsFeedStatus;
        internal List<CDNFileInfo> files;
        internal List<CDNFileInfo> requiredFiles;
        internal List<CDNFileInfo> nonRequiredFiles;
        internal List<NewsFeed> newsFeedList;

        /// <summary> Required files first; the others start once every required file is in (CDNFileInfo) </summary>
        internal void DownloadFiles()
        {
            StartFilesDownload(GameBalancingPlugin.IsAllRequiredFilesDownload ? nonRequiredFiles : requiredFiles);
        }

        internal void StartFilesDownload(List<CDNFileInfo> filesList)
        {
            if (filesList == null)
                return;
            foreach (CDNFileInfo file in filesList.Where(x => !x.isFileDownloaded))
                RGUnityManager.unityManager.StartCoroutine(file.DownloadFile_Bytes());
        }

        internal void UpdateLocalNewsFeedData(bool shouldDownloadNewsFeedImages)
        {
            if (newsFeedStatus && shouldDownloadNewsFeedImages)
                DownloadNewsFeedImages(false);
        }

        internal void DownloadNewsFeedImages(bool shouldLoadInMemory)
        {
            if (newsFeedList == null)
                return;
            foreach (NewsFeed newsFeed in newsFeedList)
            {
                if (!newsFeed.IsBannerImageDownloaded())
                    RGUnityManager.unityManager.StartCoroutine(newsFeed.DownloadImage(newsFeed.UrlBanner, "banner", shouldLoadInMemory));
                if (!newsFeed.IsThumbnailImageDownloaded())
                    RGUnityManager.unityManager.StartCoroutine(newsFeed.DownloadImage(newsFeed.UrlThumbnail, "thumbnail", shouldLoadInMemory));
                if (!newsFeed.IsPreviewImageDownloaded())
                    RGUnityManager.unityManager.StartCoroutine(newsFeed.DownloadImage(newsFeed.UrlPreview, "preview", shouldLoadInMemory));
            }
        }

        internal void DestroyNewsFeedListImages()
        {
            if (newsFeedList != null)
                newsFeedList.ForEach(x => x.DestroyImages());
        }

        /// <summary> Local path of a downloaded CDN file, else null </summary>
        internal string GetFilePath(string fileName)
        {
            CDNFileInfo file = files == null ? null : files.FirstOrDefault(x => x.name == fileName);
            return file != null && file.isFileDownloaded ? file.GenerateLocalPath() : null;
        }

        internal string GetFileData(string fileName, bool isLocalFileEncrypted)
        {
            string path = GetFilePath(fileName);
            return path == null ? null : Util.ReadFile(path);
        }

        internal byte[] GetFileData_Bytes(string fileName, bool isLocalFileEncrypted)
        {
            string path = GetFilePath(fileName);
            return path == null ? null : Util.ReadFile_Bytes(path);
        }

        internal string GetVariableValue(string variableName)
        {
            object value = Util.GetObjectFromJson(gameVariables, variableName, null);
            return value == null ? null : value as string ?? Json.Serialize(value);
        }

        /// <summary> The default copy of a file, shipped in Resources (Base64 AES text if encrypted) </summary>
        internal static string GetLocalFileData(string fileName, bool isLocalFileEncrypted)
        {
            string data = Util.ReadFileFromResourceFolder(FOLDER_DEFAULT_FILES + Path.GetFileNameWithoutExtension(fileName));
            return isLocalFileEncrypted ? CryptoUtil.DecryptData(data) : data;
        }

        internal static byte[] GetLocalFileData_Byte(string fileName, bool isLocalFileEncrypted)
        {
            TextAsset asset = Resources.Load<TextAsset>(FOLDER_DEFAULT_FILES + Path.GetFileNameWithoutExtension(fileName));
            if (asset == null)
                return null;
            return isLocalFileEncrypted ? CryptoUtil.DecryptBytes(Convert.FromBase64String(asset.text)) : asset.bytes;
        }
    }
}
