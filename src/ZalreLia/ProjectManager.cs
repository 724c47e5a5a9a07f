using UnityEngine;

namespace ZalreLia
{
    /// <summary> The SDK's settings asset, Resources/ProjectManager </summary>
    public class ProjectManager : ScriptableObject
    {
        static ProjectManager instance;

        public string gameIdAndroid;
        public string gameIdIOS;
        public string gameIdAmazon;
        public string gameIdTVOS;
        public string gameIdTizen;
        public string androidProjectId;
        public string gameVariableApiUrl;
        public string inboxSystemUrl;
        public string newsFeedPluginUrl;
        public string pushNotificationUrl;
        public string qrCodeUrlDomain;
        public string iapVerificationUrl;
        public string purchaseVerificationUrl;
        public string pricingToolUrl;
        public string gameName;

        /// <summary> Game id of this build's platform </summary>
        public string GameId
        {
            get { return PluginsManager.gameId; }
        }

        public static ProjectManager GetInstance()
        {
            if (instance == null)
                instance = Resources.Load<ProjectManager>("ProjectManager");
            return instance;
        }
    }
}
