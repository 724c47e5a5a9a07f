using System;
using Newtonsoft.Json;

namespace ZalreLia.Utilities
{
    /// <summary> Debug switches read from ZalreLiaConfig.txt, e.g. {"IsLogEnabled": true, "zalreliadatabackup": false, "stagingserver": false} </summary>
    public class RGDebugConfigData
    {
        public bool IsLogEnabled;
        public bool zalreliadatabackup;
        public bool stagingserver;

        public static RGDebugConfigData ParseJsonData(string jsonData)
        {
            if (string.IsNullOrEmpty(jsonData))
                return null;
            try
            {
                return JsonConvert.DeserializeObject<RGDebugConfigData>(jsonData);
            }
            catch (Exception e)
            {
                ZalreLiaLogs.LogImportant("RGDebugConfigData.ParseJsonData()->>" + e.Message);
            }
            return null;
        }

        public bool ShouldBackupZalreLiaPrefData()
        {
            return zalreliadatabackup;
        }

        public void SetStagingUrls()
        {
            if (!stagingserver)
                return;
            PluginsManager.isStagingServerOn = true;
            ProjectManager projectManager = ProjectManager.GetInstance();
            projectManager.gameVariableApiUrl = "http://staging.gamesbackend.example/rgamesapi/getGameVariable/";
            projectManager.inboxSystemUrl = "http://staging.gamesbackend.example/rgamesapi/getRewardList";
        }
    }
}
