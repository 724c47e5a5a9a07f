/*
 * Turns a server response dictionary into app update state. The constructor reads a track id from
 * the plugin settings, compares the device build version with the store version, sets a
 * force-update flag from the game settings, and picks up the release notes. The version check runs
 * before the force-update decision and again before a persisted saved version narrows the
 * version-changed flag, and each check writes both versions to prefs. The two settings
 * dictionaries are static, so each construction replaces what an earlier instance loaded.
 */
namespace ZalreLia.GameUpdate
{
    using System;
    using UnityEngine;
    using ZalreLia.Utilities;
    using System.Collections.Generic;

    [Serializable]
    public class AppStoreData
    {

        private const string PLUGIN_SETTING_KEY = "pluginSetting";
        private const string GAME_SETTING_KEY = "gameSettings";

        internal const string CURRENT_VERSION_KEY = "currentVersion";
        internal const string APPSTORE_VERSION_KEY = "version";
        internal const string FORCE_UPDATE_STATUS_KEY = "isForceUpdate";
        internal const string APPSTORE_TRACK_ID_KEY = "trackId";
        private const string WHATS_NEW_KEY = "whatsNew";

        private string appStoreBuildVersion;
        private string currentBuildVersion;
        private string trackId;

        /// <summary>
        /// Holds the result of the latest CheckBuildVersionUpdate call until
        /// CheckVersionChangeFromPref narrows it; IsAppStoreVersionChanged returns it.
        /// </summary>
        internal bool isVersionChanged;
        private bool isForceUpdateEnable;
        private string whatsNewString;


        /// <summary>
        /// Static, so every instance shares these two dictionaries, and constructing a new
        /// AppStoreData replaces the previous contents.
        /// </summary>
        private static Dictionary<string, object> pluginSettingDictionary;
        private static Dictionary<string, object> gameSettingDictionary;

        public AppStoreData(Dictionary<string, object> appStoreMetaInfoDicationary)
        {
            PrepareDataFromResponseDictionary(appStoreMetaInfoDicationary);
        }

        private void PrepareDataFromResponseDictionary(Dictionary<string, object> appStoreMetaInfoDicationary)
        {
            try
            {
                // On a null response only a log line is written, and all fields keep their
                // defaults: strings null, flags false.
                if (appStoreMetaInfoDicationary != null)
                {
                    // Fresh empty dictionaries let a missing section read as empty instead of
                    // keeping data from an earlier instance.
                    pluginSettingDictionary = new Dictionary<string, object>();
                    gameSettingDictionary = new Dictionary<string, object>();

                    if (appStoreMetaInfoDicationary.ContainsKey(PLUGIN_SETTING_KEY))
                    {
                        ZalreLiaLogs.Log("Plugin Setting Dict Found !! ");
                        pluginSettingDictionary = appStoreMetaInfoDicationary[PLUGIN_SETTING_KEY] as Dictionary<string, object>;

                    }

                    if (appStoreMetaInfoDicationary.ContainsKey(GAME_SETTING_KEY))
                    {
                        ZalreLiaLogs.Log("Game Setting Dict Found !! ");
                        gameSettingDictionary = appStoreMetaInfoDicationary[GAME_SETTING_KEY] as Dictionary<string, object>;
                    }

                    // A missing track id becomes "" rather than null. The value is taken through
                    // ToString, so a numeric id is stored as its text.
                    if (pluginSettingDictionary.ContainsKey(APPSTORE_TRACK_ID_KEY))
                    {
                        trackId = pluginSettingDictionary[APPSTORE_TRACK_ID_KEY].ToString();
                    }
                    else
                    {
                        trackId = "";
                    }

                    // 1. Check update of version.
                    bool isVersionChanged = CheckBuildVersionUpdate(appStoreMetaInfoDicationary);

                    // Force update is on only when the server flag is true and the versions
                    // differ. For example, flag "true" with build 1.1.0 and store 1.2.0 gives
                    // true, while matching versions give false. bool.Parse accepts true or false
                    // in any letter case; any other text throws into the catch and skips the
                    // remaining steps.
                    if (gameSettingDictionary.ContainsKey(FORCE_UPDATE_STATUS_KEY))
                    {
                        bool fetchedForceUpdate = bool.Parse(gameSettingDictionary[FORCE_UPDATE_STATUS_KEY].ToString());
                        ZalreLiaLogs.Log("Force Update Server Status : " + fetchedForceUpdate.ToString());

                        if (fetchedForceUpdate)
                        {
                            if (isVersionChanged)
                            {
                                isForceUpdateEnable = true;
                            }
                            else
                            {
                                isForceUpdateEnable = false;
                            }
                        }
                        else
                        {
                            isForceUpdateEnable = false;
                        }

                    }
                    else
                    {
                        ZalreLiaLogs.Log(" Force Update Key Not Found In Response !!");
                        isForceUpdateEnable = false;
                    }

                    ZalreLiaLogs.Log("Force Update Status Saved : " + isForceUpdateEnable.ToString());

                    // 2. Check Version Changed,  If Changed then add version in pref key. So after one launch it will reset.
                    CheckBuildVersionUpdate(appStoreMetaInfoDicationary);

                    // This runs after the second version check, so it narrows a freshly computed
                    // flag. The force-update decision above used the flag before this narrowing.
                    CheckVersionChangeFromPref();

                    // This reads the static game settings, which by this point hold this
                    // response's section or an empty dictionary.
                    PrepareWhatsNewList(gameSettingDictionary);

                    // 3. Save in preference. So in offline case also we can use the same.
                    RGPlayerPref.Save();

                }
                else
                {
                    ZalreLiaLogs.Log("Empty Dictionary to Create Json");
                }
            }
            catch (Exception e)
            {
                // Exceptions are swallowed and logged only in debug builds. The object keeps
                // whatever fields were set before the throw.
                if (Debug.isDebugBuild)
                {
                    ZalreLiaLogs.Log(" Error in create AppStoreData Object : " + e.Message);
                }
            }

        }

        private void PrepareWhatsNewList(Dictionary<string, object> gameSettingDictionary)
        {
            // When the key is absent, whatsNewString stays null, not "".
            if (gameSettingDictionary.ContainsKey(WHATS_NEW_KEY))
            {
                whatsNewString = gameSettingDictionary[WHATS_NEW_KEY].ToString();
            }
        }

        /// <summary>
        /// Check the current build version and server build version, and update isVersionChanged accordingly.
        /// </summary>
        /// <param name="appStoreMetaInfoDicationary">App store meta info dicationary.</param>
        private bool CheckBuildVersionUpdate(Dictionary<string, object> appStoreMetaInfoDicationary)
        {

            // Only the store version is trimmed, and only of spaces and tabs. The comparison below
            // is exact, so "1.2" and "1.2.0" count as different, and a missing store version ("")
            // differs from any non-empty build version.
            currentBuildVersion = DeviceInfoManager.GetBuildVersion();

            if (appStoreMetaInfoDicationary.ContainsKey(APPSTORE_VERSION_KEY))
            {
                appStoreBuildVersion = appStoreMetaInfoDicationary[APPSTORE_VERSION_KEY].ToString();

                char[] charsToTrim = { ' ', '\t' };

                appStoreBuildVersion = appStoreBuildVersion.Trim(charsToTrim);

            }
            else
            {
                appStoreBuildVersion = "";
            }

            ZalreLiaLogs.Log("Current Build Version : " + currentBuildVersion);
            ZalreLiaLogs.Log("App Store Build Version : " + appStoreBuildVersion);

            // Both versions are written to prefs on every call, before the comparison, so the
            // stored values follow the latest response.
            Util.putStringInPref(APPSTORE_VERSION_KEY, appStoreBuildVersion);
            Util.putStringInPref(CURRENT_VERSION_KEY, currentBuildVersion);

            if (currentBuildVersion.Equals(appStoreBuildVersion))
            {
                ZalreLiaLogs.Log("Same Version !!");
                isVersionChanged = false;
            }
            else
            {
                ZalreLiaLogs.Log("Different Version !!");
                isVersionChanged = true;
            }

            return isVersionChanged;
        }

        private void CheckVersionChangeFromPref()
        {
            // The flag stays true only if it was already true and the saved version, "0.0.0" when
            // unset, differs from the store version. For example, with store 1.2.0 and build
            // 1.1.0, a saved 0.0.0 keeps it true, while a saved 1.2.0 turns it false.
            string savedVersion = RGPlayerPref.GetString("GameUpdate_SavedVersion", "0.0.0");

            if (!savedVersion.Equals(AppStoreBuildVersion) && isVersionChanged)
            {
                isVersionChanged = true;
            }
            else
            {
                isVersionChanged = false;
            }
        }

        internal static AppStoreData GetDefaultAppStoreData()
        {
            // Builds a response with empty versions, force update "false", empty release notes and
            // an empty track id, then parses it like a real one. Force update ends up off. Because
            // the store version is "", the version-changed flag is true whenever the build version
            // is non-empty and the saved version isn't "". Parsing also writes the empty store
            // version to prefs and saves them.
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add(CURRENT_VERSION_KEY, "");
            dict.Add(APPSTORE_VERSION_KEY, "");

            string forceUpdateValue = "false";
            string whatsNewValue = "";
            Dictionary<string, object> gameSettingDict = new Dictionary<string, object>();
            gameSettingDict.Add(FORCE_UPDATE_STATUS_KEY, forceUpdateValue);
            gameSettingDict.Add(WHATS_NEW_KEY, whatsNewValue);

            dict.Add(GAME_SETTING_KEY, gameSettingDict);

            string trackIdValue = "";
            Dictionary<string, object> pluginSettingDict = new Dictionary<string, object>();
            pluginSettingDict.Add(APPSTORE_TRACK_ID_KEY, trackIdValue);

            dict.Add(PLUGIN_SETTING_KEY, pluginSettingDict);

            return new AppStoreData(dict);
        }

        public string Print()
        {
            // Builds one summary line, logs it and returns it; null fields appear as empty text.
            string log = " AppStoreBuildVersion : " + appStoreBuildVersion + " , CurrentBuildVersion : " + currentBuildVersion + " , TrackId : " + trackId + " , WhatsNew : " + whatsNewString +
                         " , IsForceUpdateEnable : " + isForceUpdateEnable.ToString() + " , IsVersionChanged : " + isVersionChanged.ToString();

            ZalreLiaLogs.Log(log);
            return log;
        }

        public string AppStoreBuildVersion
        {
            get { return appStoreBuildVersion; }
        }

        public string CurrentBuildVersion
        {
            get { return currentBuildVersion; }
        }

        public string TrackId
        {
            get { return trackId; }
        }


        /// <summary>
        /// Combines the server flag with the raw version difference only; it does not apply the
        /// saved-version check that IsAppStoreVersionChanged reflects.
        /// </summary>
        public bool IsForceUpdateEnable
        {
            get { return isForceUpdateEnable; }
        }

        public bool IsAppStoreVersionChanged
        {
            get { return isVersionChanged; }
        }

        public string WhatsNew
        {
            get { return whatsNewString; }
        }
    }
}
