/*
 * Decides when to ask the platform's app store for this app's published version, fetches and
 * parses the store response, and hands the result as an AppStoreData to one caller-supplied
 * callback. CheckForGameUpdate resets the shared static state and calls CheckUpdateOnTimeInterval.
 * That method uses player prefs (last request time, update interval, retry count) to decide
 * whether to start a request, then reprocesses any cached store response. A request runs as a
 * coroutine; WaitForRequest routes the reply by matching its URL against the stored request
 * strings. ProcessAppStoreData loads the config dictionaries before a platform parser extracts the
 * version. The static flag skipSavedDataCallback tells the fallback "last saved data" callback
 * whether to fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using ZalreLia.Utilities;
using UnityEngine;

namespace ZalreLia.GameUpdate
{
    internal class GameUpdateController
    {
        private const string GAME_UPDATE_FOLDER = "/GameUpdate/";

        private const string KEY_GAME_UPDATE_CONFIG = "game_update_data.txt";

        /// <summary>
        /// Evaluated once, when the class is first used; this folder holds the cached raw store
        /// response and the serialized AppStoreData.
        /// </summary>
        private static string GAME_UPDATE_FOLDER_PATH =
            PluginsManager.GetZalreLiaDataFolderPath() + "/GameUpdate/";

        private const string PATH_GAME_BALANCING_DEFAULT_JSON = "/Resources/SeldeTroData/game_variable_api_files/";

        private const string folderDefaultCDNFilesPath =
            "SeldeTroData/game_variable_api_files/cdn_files/";

        private const string SAVED_APPSTORE_DATA_FILE = "saved_appstore_data.txt";
        private const string ANDROID_APP_AVAILIBLE_DATA_FILE = "android_app_available_data.txt";
        private const string APPSTORE_DATA_FILE = "appstore_data.txt";

        private const string ANDROID_CDN_FOLDER = "cdn_files_android";
        private const string IOS_CDN_FOLDER = "cdn_files_ios";
        private const string AMAZON_CDN_FOLDER = "cdn_files_amazon";
        private const string TVOS_CDN_FOLDER = "cdn_files_tvos";
        private const string TIZEN_CDN_FOLDER = "cdn_files_tizen";
        private const string DEFAULT_CDN_FOLDER = "cdn_files";

        /// <summary>
        /// Developer override config; on iOS and tvOS PrepareGameUpdateConfigDictionary reads it
        /// first, ahead of every other config source.
        /// </summary>
        private static string DEV_FILE_PATH = PluginsManager.GetZalreLiaDataFolderPath() + "/" + KEY_GAME_UPDATE_CONFIG;
        private static string SAVED_APPSTORE_DATA_FILE_PATH = GAME_UPDATE_FOLDER_PATH + "/" + SAVED_APPSTORE_DATA_FILE;

        private static string ANDROID_APP_AVAILIBLE_DATA_FILE_PATH =
            GAME_UPDATE_FOLDER_PATH + "/" + ANDROID_APP_AVAILIBLE_DATA_FILE;

        private static string APPSTORE_DATA_FILE_PATH = GAME_UPDATE_FOLDER_PATH + "/" + APPSTORE_DATA_FILE;

        /// <summary>
        /// Starts at the generic cdn_files folder. PrepareGameUpdateFilePath replaces it with a
        /// platform folder for the five listed platforms; any other platform keeps this value.
        /// </summary>
        private static string DEFAULT_FILE_PATH = Application.dataPath + PATH_GAME_BALANCING_DEFAULT_JSON + DEFAULT_CDN_FOLDER;


        private const string PLUGIN_SETTING_KEY = "pluginSetting";
        private const string GAME_SETTING_KEY = "gameSettings";
        private const string SDK_ENABLE_KEY = "isSDKEnable";

        private const string ANDROID_APP_CHECK_KEY = "androidAppCheckKey";
        private const string ANDROID_APP_VERSION_REGX_KEY = "androidAppVersionRegex";
        private const string AMAZONE_APP_VERSION_REGX_KEY = "amazonAppVersionRegex";

        private const string UPDATE_INTERVAL_KEY = "updateInterval";
        private const string RETRY_FREQUENCY_KEY = "retryFrequency";

        private const string IOS_STORE_RESULTS_KEY = "iosStoreResults";
        private const string IOS_STORE_VERSION_KEY = "iosStoreVersion";
        private const string IOS_STORE_TRACK_KEY = "iosStoreTrack";

        private const string IOS_APP_STORE_DATA_KEY ="iosStoreData";
        private const string AMAZON_APP_STORE_DATA_KEY = "amazonStoreData";

        private const string KEY_BUILD_VERSION = "game_build_version";
        
        /// <summary>
        /// Base store addresses; each request string is built by appending the bundle identifier
        /// (and, for iOS, a country parameter).
        /// </summary>
        private static string android_app_check_url = "https://play.google.com/store/search?q=";
        private static string android_appstore_url = "https://play.google.com/store/apps/details?id=";
        private static string ios_appstore_url = "https://itunes.apple.com/lookup?bundleId=";
        private static string amazon_appstore_url = "https://www.amazon.com/gp/mas/dl/android?p=";

        /// <summary>
        /// Each holds the exact URL of the last request of its kind. WaitForRequest compares the
        /// finished request's URL with these to decide how to handle the body, so they must be set
        /// before the request starts.
        /// </summary>
        private static string android_app_available_request;
        private static string android_appstore_request;
        private static string ios_appstore_request;
        private static string amazon_appstore_request;
        private static string packageName;

        /// <summary>
        /// Count of failed requests in the current interval, persisted under the pref key
        /// "FrequnceCount" (spelled as in the code); requests stop once it reaches retryFrequency.
        /// </summary>
        private static int frequencyCount = 0;
        private static int retryFrequency = 4;

        /// <summary>
        /// Hours between store checks; read from prefs on each check and rewritten from the
        /// config's updateInterval.
        /// </summary>
        private static float updateInterval = 1f;
        
        /// <summary>
        /// The last AppStoreData built or sent. CheckForGameUpdate returns it, the fallback
        /// callback passes it, and OpenAppStore reads its track id.
        /// </summary>
        private static AppStoreData savedAppStoreData = null;
        private static bool isFrequencyCountEnable = false;
        private static bool isNewRequest = false;

        /// <summary>
        /// When true, SendLastSavedAppStoreDataCallback does nothing. It is set true once a request
        /// is started or a fresh result is sent. Paths that give up on the network set it false
        /// just before calling that method.
        /// </summary>
        private static bool skipSavedDataCallback = false;
        
        /// <summary>
        /// "null" is a string sentinel compared in MakeIOSAppStoreDataRequest, not a null
        /// reference.
        /// </summary>
        private static string deviceCurrentCountry = "null";

        private const string SAVE_TIME_KEY = "savedTime";
        /// <summary>
        /// Whole parsed config plus a "version" entry added by the parsers; the other two are its
        /// pluginSetting and gameSettings sections.
        /// </summary>
        private static  Dictionary<string, object> appStoreMetaInfoDicationary;
        private static  Dictionary<string, object> pluginSettingDictionary;
        private static  Dictionary<string, object> gameSettingDictionary;
        
        
        /// <summary>
        /// Embedded last-resort config, used when every other source yields null or empty text. Its
        /// gameSettings set isSDKEnable to "false", so with only this config the parsers stop at
        /// CheckGameUpdateSDKEnable and the fallback callback is sent instead of a version.
        /// </summary>
        private static string offlineDefaultConfigData = "{\"pluginSetting\":{\"androidAppCheckKey\":\"data-docid=\",\"androidAppVersionRegex\":\"<div class=\\\"content\\\" itemprop=\\\"softwareVersion\\\"[^>]*?>(.*?)</div>\",\"iosStoreResults\":\"results\",\"iosStoreVersion\":\"version\",\"iosStoreTrack\":\"trackId\",\"amazonAppVersionRegex\":\"<li><strong>Version:</strong>(.*?)</li>\",\"updateInterval\":6,\"retryFrequency\":3},\"gameSettings\":{\"isSDKEnable\":\"false\",\"isForceUpdate\":\"false\",\"whatsNew\":\"Bug Fixes\"}}";

        /// <summary>
        /// Caller-supplied config path and raw config text from CheckForGameUpdate, tried third and
        /// fourth as config sources.
        /// </summary>
        private static string LOCAL_FILE_PATH;
        private static string LOCAL_GAME_UPDATE_CONFIG_DATA;
        private const int DEFAULT_UPDATE_TIME_INTERVAL = 1;


        public static GameUpdateManager.OnGameUpdateDataReceived onGameUpdateDataReceived;

        /// <summary>
        /// Starts a check with fresh, empty dictionaries, so GetForceUpdateStatus returns false
        /// until a config has been loaded. The return value is whatever savedAppStoreData holds
        /// when the synchronous part finishes; a network result arrives later through the callback.
        /// </summary>
        internal static AppStoreData CheckForGameUpdate(GameUpdateManager.OnGameUpdateDataReceived callback = null,
            string filePath = null,string data = null)
        {
            skipSavedDataCallback = false;
            appStoreMetaInfoDicationary = new Dictionary<string, object>();
            pluginSettingDictionary = new Dictionary<string, object>();
            gameSettingDictionary = new Dictionary<string, object>();
            onGameUpdateDataReceived = callback;
            LOCAL_FILE_PATH = filePath;
            LOCAL_GAME_UPDATE_CONFIG_DATA = data;
            return CheckUpdateOnTimeInterval();
        }

        private static AppStoreData CheckUpdateOnTimeInterval()
        {
            // Formatted with the invariant culture so the same string can be saved at the
            // new-request step and parsed back later. On a first run the pref is missing, so its
            // default equals this string and the difference is zero.
            var currentTimeString = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            var str_prefsTime = RGPlayerPref.GetString(SAVE_TIME_KEY, currentTimeString);

            ZalreLiaLogs.Log(" Current Time string : " + currentTimeString);
            ZalreLiaLogs.Log(" Saved Time string: " + str_prefsTime);

            DateTime current_date;
            if (currentTimeString != null)
            {
                current_date = DateTime.ParseExact(currentTimeString, "MM/dd/yyyy HH:mm:ss",
                    CultureInfo.InvariantCulture);
            }
            else
            {
                current_date = DateTime.Now;
            }

            DateTime prefsTime;
            if (str_prefsTime != null)
                prefsTime = Convert.ToDateTime(str_prefsTime, CultureInfo.InvariantCulture);
            else
                prefsTime = DateTime.Now;
            TimeSpan ts = current_date.Subtract(prefsTime);
            ZalreLiaLogs.Log(" Time Difference : " + ts.ToString());

            // Defaults to 1 hour when no config has yet stored an interval.
            updateInterval = RGPlayerPref.GetFloat("UpdateInterval", DEFAULT_UPDATE_TIME_INTERVAL);
            ZalreLiaLogs.Log(" Update Time Interval : " + updateInterval + " Hours");

            ZalreLiaLogs.Log(" Time Difference : " + ts.Seconds);
            // The counters reset when this is the first run (zero difference) or the interval has
            // passed. Example: updateInterval 6 gives a threshold of 21600 seconds; a last request
            // 7 hours ago gives 25200, which is at least 21600, so the counters reset.
            if (ts.TotalSeconds == 0 || ts.TotalSeconds >= (updateInterval * 3600f) || skipSavedDataCallback == true)
            {
                // Starting a new window clears the failure count and re-enables counting; both are
                // written to prefs because the next lines read the values back from there.
                frequencyCount = 0;
                isNewRequest = true;
                Util.putIntInPref("FrequnceCount", frequencyCount);
                Util.putIntInPref("FrequencyCountEnable", 1);
            }

            // Read from prefs so that failures and a successful response recorded by
            // WaitForRequest in earlier sessions govern checks made inside the interval.
            frequencyCount = RGPlayerPref.GetInt("FrequnceCount", 0);
            isFrequencyCountEnable = Convert.ToBoolean(RGPlayerPref.GetInt("FrequencyCountEnable", 1));

            ZalreLiaLogs.Log("isFrequencyCountEnable : " + isFrequencyCountEnable);
            retryFrequency = RGPlayerPref.GetInt("RetryFrequency", 3);

            // A request is made while counting is enabled and fewer than retryFrequency failures
            // are recorded, or whenever GameUpdateManager reports a new build. Example with
            // retryFrequency 3: after three failures the count is 3, 3 < 3 fails, and no request
            // goes out until the interval passes. After a success, FrequencyCountEnable is 0, so
            // requests also stop.
            if ((isFrequencyCountEnable && frequencyCount < retryFrequency) 
                || GameUpdateManager.IsBuildVersionUpdated())
                isNewRequest = true;
            else
                isNewRequest = false;

            if (isNewRequest)
            {
                ZalreLiaLogs.Log("New Request !!");
                // The interval is measured from the last request attempt, because the time is
                // saved only here.
                Util.putStringInPref(SAVE_TIME_KEY, currentTimeString);
                // Set before starting the download so the fallback callback at the end of this
                // method stays silent while the request is pending. If there is no network,
                // MakeWWWRequest resets the flag and sends the fallback at once.
                skipSavedDataCallback = true;
                DownloadAppStoreData();
            }
            ZalreLiaLogs.Log("Saved Data Request !!");
            // The last downloaded store response is reparsed on every check. This reloads the
            // config and may itself send a callback, even while a new request is still in flight.
            var text = Util.ReadFile(APPSTORE_DATA_FILE_PATH);
            if (text != null)
            {
                ZalreLiaLogs.Log("Saved App Store Data Found !!");
                ProcessAppStoreData(text);
            }

            // Fires only if no request was started and processing the cached data sent nothing.
            // The returned object may be null or left over from an earlier check.
            SendLastSavedAppStoreDataCallback();
            return savedAppStoreData;
        }

        /// <summary>
        /// Takes the first non-empty config source in this order: the device-side developer file,
        /// PluginsManager.GetFileData, LOCAL_FILE_PATH, LOCAL_GAME_UPDATE_CONFIG_DATA, the bundled
        /// platform file, then offlineDefaultConfigData. It then persists updateInterval and
        /// retryFrequency for the next CheckUpdateOnTimeInterval.
        /// </summary>
        private static void PrepareGameUpdateConfigDictionary()
        {
            ZalreLiaLogs.Log("Fetching Force Update File Data");

            string gameUpdateConfigData = "";
            // Must run before the bundled-file fallback below so DEFAULT_FILE_PATH points at the
            // current platform's folder.
            PrepareGameUpdateFilePath();

            if (DeviceInfoManager.GetPlatform() == Plateform.Android ||
                DeviceInfoManager.GetPlatform() == Plateform.Amazon)
            {
                gameUpdateConfigData = Util.ReadFromExternalStorage_Android(KEY_GAME_UPDATE_CONFIG);

                ZalreLiaLogs.Log("Dev Testing : game_update_data.txt file must be at SD-Card root !! ");
            }
            else if (DeviceInfoManager.GetPlatform() == Plateform.IOS
                     || DeviceInfoManager.GetPlatform() == Plateform.TVOS)
            {
                gameUpdateConfigData = Util.ReadFile(DEV_FILE_PATH);
                ZalreLiaLogs.Log("Dev Testing : game_update_data.txt file must be at " + DEV_FILE_PATH + " !!");
            }
            else if (DeviceInfoManager.GetPlatform() == Plateform.Tizen)
            {
                ZalreLiaLogs.Log("Do Nothing, For Tizen");
            }

            if (gameUpdateConfigData == null || gameUpdateConfigData.Length <= 0)
                gameUpdateConfigData = PluginsManager.GetFileData(KEY_GAME_UPDATE_CONFIG);

           

            if (gameUpdateConfigData == null || gameUpdateConfigData.Length <= 0)
            {
                if (LOCAL_FILE_PATH != null)
                    gameUpdateConfigData = Util.ReadFile(LOCAL_FILE_PATH);
            }

            if (gameUpdateConfigData == null || gameUpdateConfigData.Length <= 0)
            {
                if (LOCAL_GAME_UPDATE_CONFIG_DATA != null)
                {
                    gameUpdateConfigData = LOCAL_GAME_UPDATE_CONFIG_DATA;
                }
            }
            
            if (gameUpdateConfigData == null || gameUpdateConfigData.Length <= 0)
            {
                if (DEFAULT_FILE_PATH != null)
                    gameUpdateConfigData = Util.ReadFile(DEFAULT_FILE_PATH + "/" + KEY_GAME_UPDATE_CONFIG);
            }

            if (gameUpdateConfigData == null || gameUpdateConfigData.Length <= 0)
                   gameUpdateConfigData = offlineDefaultConfigData;


            // The embedded default is non-empty, so this branch is always taken.
            if (gameUpdateConfigData != null && gameUpdateConfigData.Length > 0)
            {
                // Replaces the whole dictionary, which drops any "version" added earlier; the
                // parsers therefore add the version only after this call. If a section is missing,
                // its dictionary keeps its previous contents, and `as` gives null when the section
                // is not an object.
                appStoreMetaInfoDicationary =
                    (Dictionary<string, object>)Json.Deserialize(gameUpdateConfigData);

                ZalreLiaLogs.Log(" Game Update Config Data : " + gameUpdateConfigData);
                if (appStoreMetaInfoDicationary.ContainsKey(PLUGIN_SETTING_KEY))
                    pluginSettingDictionary = appStoreMetaInfoDicationary[PLUGIN_SETTING_KEY] as Dictionary<string, object>;

                if (appStoreMetaInfoDicationary.ContainsKey(GAME_SETTING_KEY))
                    gameSettingDictionary = appStoreMetaInfoDicationary[GAME_SETTING_KEY] as Dictionary<string, object>;
                
                
            }
           

            // The interval is in hours and is converted with Convert.ToInt32, so a fractional
            // value is rounded to a whole number of hours.
            if (pluginSettingDictionary.ContainsKey(UPDATE_INTERVAL_KEY))
                updateInterval = Convert.ToInt32(pluginSettingDictionary[UPDATE_INTERVAL_KEY]);

            // Written even when the key is absent, keeping the value already in memory.
            Util.putFloatInPref("UpdateInterval", updateInterval);
            ZalreLiaLogs.Log(" Server Config Update Time Interval : " + updateInterval + " Hours");

            if (pluginSettingDictionary.ContainsKey(RETRY_FREQUENCY_KEY))
                retryFrequency = Convert.ToInt32(pluginSettingDictionary[RETRY_FREQUENCY_KEY]);

            Util.putIntInPref("RetryFrequency", retryFrequency);
            ZalreLiaLogs.Log(" Server Config Frequency Count : " + frequencyCount);
        }

        /// <summary>
        /// Reads isForceUpdate from the gameSettings of the most recently loaded config. bool.Parse
        /// accepts "true" or "false" in any letter case and throws on any other text; a missing key
        /// yields false.
        /// </summary>
        internal static bool GetForceUpdateStatus()
        {
            if (gameSettingDictionary.ContainsKey("isForceUpdate"))
                return bool.Parse(gameSettingDictionary["isForceUpdate"].ToString());
            else
                ZalreLiaLogs.Log(" Force Update Key is not Available !!");

            return false;
        }

        private static void PrepareGameUpdateFilePath()
        {
            if (DeviceInfoManager.GetPlatform() == Plateform.Android)
                DEFAULT_FILE_PATH = Application.dataPath + PATH_GAME_BALANCING_DEFAULT_JSON + ANDROID_CDN_FOLDER;
            else if (DeviceInfoManager.GetPlatform() == Plateform.IOS)
                DEFAULT_FILE_PATH = Application.dataPath + PATH_GAME_BALANCING_DEFAULT_JSON + IOS_CDN_FOLDER;
            else if (DeviceInfoManager.GetPlatform() == Plateform.Amazon)
                DEFAULT_FILE_PATH = Application.dataPath + PATH_GAME_BALANCING_DEFAULT_JSON + AMAZON_CDN_FOLDER;
            else if (DeviceInfoManager.GetPlatform() == Plateform.TVOS)
                DEFAULT_FILE_PATH = Application.dataPath + PATH_GAME_BALANCING_DEFAULT_JSON + TVOS_CDN_FOLDER;
            else if (DeviceInfoManager.GetPlatform() == Plateform.Tizen)
                DEFAULT_FILE_PATH = Application.dataPath + PATH_GAME_BALANCING_DEFAULT_JSON + TIZEN_CDN_FOLDER;
        }

        /// <summary>
        /// Sends savedAppStoreData, which may be null, and then clears the callback, so the
        /// fallback reaches a caller at most once. The flag is raised before invoking, so later
        /// calls in the same check return early.
        /// </summary>
        private static void SendLastSavedAppStoreDataCallback()
        {
            if (skipSavedDataCallback)
                return;
            if (savedAppStoreData != null)
                ZalreLiaLogs.Log(" AppstoreData Last Saved Object : " + savedAppStoreData.Print());

            if (onGameUpdateDataReceived != null)
            {
                ZalreLiaLogs.Log(" SendLastSavedAppStoreDataCallback : ");
                skipSavedDataCallback = true;
                onGameUpdateDataReceived(savedAppStoreData);
                onGameUpdateDataReceived = null;
            }
            else
            {
                ZalreLiaLogs.Log("Callback Method : NULL !!");
            }
        }

        /// <summary>
        /// Stores and persists the default AppStoreData, then invokes the callback without clearing
        /// it.
        /// </summary>
        private static void SendDefaultCallback()
        {
            savedAppStoreData = AppStoreData.GetDefaultAppStoreData();
            Util.WriteObjectToStorage(savedAppStoreData, SAVED_APPSTORE_DATA_FILE_PATH);

            if (onGameUpdateDataReceived != null)
            {
                skipSavedDataCallback = true;
                onGameUpdateDataReceived(savedAppStoreData);
            }
            else
            {
                ZalreLiaLogs.Log("Callback Method : NULL !!");
            }
        }

        /// <summary>
        /// Builds the result from the config dictionary plus the "version" the parser just added,
        /// and persists it. Callers set skipSavedDataCallback afterwards; the callback itself is
        /// not cleared.
        /// </summary>
        private static void SendCurrentStateCallback()
        {
            savedAppStoreData = new AppStoreData(appStoreMetaInfoDicationary);
            Util.WriteObjectToStorage(savedAppStoreData, SAVED_APPSTORE_DATA_FILE_PATH);

            ZalreLiaLogs.Log("Current AppStore Data : " + savedAppStoreData.Print());

            if (onGameUpdateDataReceived != null)
            {
                ZalreLiaLogs.Log(" SendCurrentStateCallback : ");
                onGameUpdateDataReceived(savedAppStoreData);
            }
            else
            {
                ZalreLiaLogs.Log("Callback Method : NULL !!");
            }
        }

        private static void SendNullCallback()
        {
            if (onGameUpdateDataReceived != null)
                onGameUpdateDataReceived(null);

            else
                ZalreLiaLogs.Log("Callback Method : NULL !!");
        }

        /// <summary>
        /// Android first searches the store to confirm the app is listed; only that reply triggers
        /// the details-page request. tvOS uses the same lookup as iOS. Other platforms start no
        /// request.
        /// </summary>
        private static void DownloadAppStoreData()
        {
            packageName = DeviceInfoManager.GetBundleIdentifier();

            if (DeviceInfoManager.GetPlatform() == Plateform.Android)
                MakeAndroidAppAvailbleRequest();
            else if (DeviceInfoManager.GetPlatform() == Plateform.IOS)
                MakeIOSAppStoreDataRequest();
            else if (DeviceInfoManager.GetPlatform() == Plateform.Amazon)
                MakeAmazonAppStoreRequest();
            else if (DeviceInfoManager.GetPlatform() == Plateform.TVOS)
                MakeIOSAppStoreDataRequest();
        }

        private static void MakeAndroidAppAvailbleRequest()
        {
            android_app_available_request = android_app_check_url + packageName;
            MakeWWWRequest(android_app_available_request);
        }

        private static void MakeAndroidAppStoreDataRequest()
        {
            android_appstore_request = android_appstore_url + packageName;
            MakeWWWRequest(android_appstore_request);
        }

        private static void MakeIOSAppStoreDataRequest()
        {
            deviceCurrentCountry = DeviceInfoManager.GetDeviceCurrentCountry();
            if (deviceCurrentCountry == "null")
            {
                // A missing country falls back to "US" so the lookup always carries a country
                // parameter.
                deviceCurrentCountry = "US";
            }
            ios_appstore_request = ios_appstore_url + packageName + "&country=" + deviceCurrentCountry;
            MakeWWWRequest(ios_appstore_request);
        }

        private static void MakeAmazonAppStoreRequest()
        {
            amazon_appstore_request = amazon_appstore_url + packageName;
            MakeWWWRequest(amazon_appstore_request);
        }

        /// <summary>
        /// Without network, the fallback callback is sent synchronously, still inside
        /// CheckUpdateOnTimeInterval, before the cached data is processed. The coroutine is hosted
        /// on PluginsManager._instance, so that object must exist.
        /// </summary>
        private static void MakeWWWRequest(string url)
        {
            if (Util.IsNetworkAvailable())
            {
                var www = new WWW(url);
                ZalreLiaLogs.Log(" Game Update URL Request: " + url);
                PluginsManager._instance.StartCoroutine(WaitForRequest(www));
            }
            else
            {
                ZalreLiaLogs.Log("Network Not Available !!");
                skipSavedDataCallback = false;
                SendLastSavedAppStoreDataCallback();
            }
        }

        private static IEnumerator WaitForRequest(WWW www)
        {
            // Suspends the coroutine until the WWW download finishes.
            yield return www;
            if (www.error == null)
            {
                // A successful reply disables counting, so later checks inside the same interval
                // do not go back to the network.
                Util.putIntInPref("FrequencyCountEnable", 0);
                // Routing relies on the response URL matching one of the stored request strings
                // exactly; an unmatched URL is only logged.
                if (www.url == android_app_available_request)
                {
                    ZalreLiaLogs.Log("Android App Availibility Data Received !! ");

                    HandleAndroidAppAvailibity(www.text);
                }
                else if (www.url == android_appstore_request)
                {
                    ZalreLiaLogs.Log("Android App Store Data Received !! ");
                    ProcessAppStoreData(www.text);
                }
                else if (www.url == ios_appstore_request)
                {
                    ZalreLiaLogs.Log("Itunes App Store Data Received !! ");
                    ProcessAppStoreData(www.text);
                }
                else if (www.url == amazon_appstore_request)
                {
                    ZalreLiaLogs.Log("Amazon App Store Data Received !! ");
                    ProcessAppStoreData(www.text);
                }
                else
                {
                    ZalreLiaLogs.Log("WWW URL Not Found !! : " + www.url);
                }
            }
            else
            {
                ZalreLiaLogs.Log("WWW Error: " + www.error);
                // Records the failure in memory and prefs so later checks in this interval stop
                // retrying once retryFrequency is reached.
                isFrequencyCountEnable = true;
                frequencyCount++;
                Util.putIntInPref("FrequnceCount", frequencyCount);
                Util.putIntInPref("FrequencyCountEnable", 1);

                // The fallback is sent only when the loaded config has an isForceUpdate key, which
                // requires an earlier config load in this check.
                if (gameSettingDictionary.ContainsKey("isForceUpdate"))
                {
                    skipSavedDataCallback = false;
                    SendLastSavedAppStoreDataCallback();
                }
            }
        }

        /// <summary>
        /// Acts as a gate for every parser. An absent or "false" isSDKEnable sends the fallback
        /// callback and returns false, and the caller then does nothing more; bool.Parse throws on
        /// any value other than true or false.
        /// </summary>
        private static bool CheckGameUpdateSDKEnable()
        {
            bool isSDKEnable = false;
            if (gameSettingDictionary.ContainsKey(SDK_ENABLE_KEY))
                isSDKEnable = bool.Parse(gameSettingDictionary[SDK_ENABLE_KEY].ToString());

            if (isSDKEnable)
            {
                ZalreLiaLogs.Log("#### SDK Enabled ####");
                return true;
            }

            ZalreLiaLogs.Log("#### SDK Not Enabled ####");
            skipSavedDataCallback = false;
            SendLastSavedAppStoreDataCallback();
            return false;
        }

        private static void HandleAndroidAppAvailibity(string data)
        {
            // Example: package com.example.game gives the search text
            // data-docid="com.example.game", which must appear literally in the search page.
            var checkText = "data-docid=\"" + packageName + "\"";

            ZalreLiaLogs.Log("Find App By Check Value : " + checkText + " in response");

            if (data.Contains(checkText))
            {
                ZalreLiaLogs.Log("App Found On Play Store !!");
                // The details-page reply matches android_appstore_request in WaitForRequest and
                // goes to ProcessAppStoreData.
                MakeAndroidAppStoreDataRequest();
            }
            else
            {
                ZalreLiaLogs.Log("App Not Found !!");
                skipSavedDataCallback = false;
                SendLastSavedAppStoreDataCallback();
            }
        }

        private static void ProcessAppStoreData(string data)
        {
            // Loads the config first, because the parsers read their regexes, JSON key names and
            // the SDK flag from these dictionaries. Tizen uses the Amazon regex parser.
            PrepareGameUpdateConfigDictionary();

            if (DeviceInfoManager.GetPlatform() == Plateform.Android)
                PrepareAndroidAppStoreVersion(data);
            else if (DeviceInfoManager.GetPlatform() == Plateform.IOS)
                PrepareIOSAppStoreVersion(data);
            else if (DeviceInfoManager.GetPlatform() == Plateform.Amazon)
                PrepareAmazonAppStoreVersion(data);
            else if (DeviceInfoManager.GetPlatform() == Plateform.TVOS)
                PrepareIOSAppStoreVersion(data);
            else if (DeviceInfoManager.GetPlatform() == Plateform.Tizen)
                PrepareAmazonAppStoreVersion(data);
        }

        private static void PrepareAndroidAppStoreVersion(string data)
        {
            // Caches the raw response so the next CheckUpdateOnTimeInterval can reparse it without
            // the network; this runs even when the SDK flag is off.
            Util.WriteFile(APPSTORE_DATA_FILE_PATH, data, false);

            if (CheckGameUpdateSDKEnable())
            {
                if (pluginSettingDictionary.ContainsKey(ANDROID_APP_VERSION_REGX_KEY))
                {
                    var regxText = pluginSettingDictionary[ANDROID_APP_VERSION_REGX_KEY].ToString();
                    ZalreLiaLogs.Log("Find Version Using REGX : " + regxText + " in response");
                    if (regxText != null)
                    {
                        // Capture group 1 of the configured pattern is taken as the version; the
                        // pattern must define that group, or an empty version is sent.
                        var match = Regex.Match(data, regxText);
                        var outputVersion = "";

                        if (match.Success)
                        {
                            outputVersion = match.Groups[1].Value;
                            
                            // Add throws if the key exists; the dictionary was just rebuilt from
                            // config, so this holds as long as the config has no top-level
                            // "version".
                            appStoreMetaInfoDicationary.Add("version", outputVersion);
                            ZalreLiaLogs.Log("Version Found : " + outputVersion);
                            SendCurrentStateCallback();
                            skipSavedDataCallback = true;
                            return;
                        }
                    }
                }
                
                // Reached when the regex key is missing or nothing matches; the caller then gets
                // the last saved data.
                skipSavedDataCallback = false;
                SendLastSavedAppStoreDataCallback();
            }
        }

        /// <summary>
        /// Parses the lookup JSON. Result, version and track-id key names come from pluginSetting,
        /// and the first element of the results array is used. Any exception, such as an empty
        /// results list, a non-list value, a missing track key or a duplicate trackId, is caught
        /// and turns into the fallback callback.
        /// </summary>
        private static void PrepareIOSAppStoreVersion(string data)
        {
            Util.WriteFile(APPSTORE_DATA_FILE_PATH, data, false);

            Dictionary<string, object> appstoreDataDict = new Dictionary<string, object>();

            if (CheckGameUpdateSDKEnable())
            {
                try
                {
                    appstoreDataDict =
                        (Dictionary<string, object>) Json.Deserialize(data);

                    if (pluginSettingDictionary.ContainsKey(IOS_STORE_RESULTS_KEY)
                        && pluginSettingDictionary.ContainsKey(IOS_STORE_VERSION_KEY)
                        && pluginSettingDictionary.ContainsKey(IOS_STORE_TRACK_KEY))
                    {
                        var iosStoreResultsKey = pluginSettingDictionary[IOS_STORE_RESULTS_KEY].ToString();
                        var iosStoreVersionKey = pluginSettingDictionary[IOS_STORE_VERSION_KEY].ToString();
                        var iosStoreTrackKey = pluginSettingDictionary[IOS_STORE_TRACK_KEY].ToString();

                        if (appstoreDataDict.ContainsKey(iosStoreResultsKey))
                        {
                            var iosAppStoreData = (appstoreDataDict[iosStoreResultsKey] as List<object>)[0] as Dictionary<string, object>;
                            if (iosAppStoreData.ContainsKey(iosStoreVersionKey))
                            {
                                var outputVersion = iosAppStoreData[iosStoreVersionKey].ToString();
                                appStoreMetaInfoDicationary.Add("version", outputVersion);
                                ZalreLiaLogs.Log("Version Found : " + outputVersion);

                                var iosStoreTrackId = iosAppStoreData[iosStoreTrackKey].ToString();
                                // Stores the track id in the plugin settings and writes them back
                                // into the config dictionary that SendCurrentStateCallback builds
                                // the AppStoreData from.
                                pluginSettingDictionary.Add("trackId",iosStoreTrackId);
                                appStoreMetaInfoDicationary[PLUGIN_SETTING_KEY] = pluginSettingDictionary;
                                
                                ZalreLiaLogs.Log(" App Track Id : " + iosStoreTrackId);
                                
                                SendCurrentStateCallback();
                                // Raised after sending so that any later fallback call in this
                                // check stays silent.
                                skipSavedDataCallback = true;
                                return;
                            }
                        }
                    }
                    
                    skipSavedDataCallback = false;
                    SendLastSavedAppStoreDataCallback();
                }
                catch (Exception e)
                {
                    ZalreLiaLogs.Log(e.ToString());
                    skipSavedDataCallback = false;
                    SendLastSavedAppStoreDataCallback();
                }
            }
        }

        private static void PrepareAmazonAppStoreVersion(string data)
        {
            // Same flow as the Android parser, using the amazonAppVersionRegex pattern; group 1 is
            // the version.
            Util.WriteFile(APPSTORE_DATA_FILE_PATH, data, false);

            if (CheckGameUpdateSDKEnable())
            {
                if (pluginSettingDictionary.ContainsKey(AMAZONE_APP_VERSION_REGX_KEY))
                {
                    var regxText = pluginSettingDictionary[AMAZONE_APP_VERSION_REGX_KEY].ToString();
                    ZalreLiaLogs.Log("Find Version Using REGX : " + regxText + " in response");
                    if (regxText != null)
                    {
                        
                        var match = Regex.Match(
                            data, regxText);
                        var outputVersion = "";

                        if (match.Success)
                        {
                            outputVersion = match.Groups[1].Value;
                            appStoreMetaInfoDicationary.Add("version", outputVersion);
                            ZalreLiaLogs.Log("Version Found : " + outputVersion);
                            SendCurrentStateCallback();
                            skipSavedDataCallback = true;
                            return;
                        }
                    }
                }
                
                skipSavedDataCallback = false;
                SendLastSavedAppStoreDataCallback();
            }
            
        }

        /// <summary>
        /// Rebuilds savedAppStoreData from the current config, clears isVersionChanged, records
        /// AppStoreBuildVersion in the pref "GameUpdate_SavedVersion" and persists the object.
        /// </summary>
        internal static void UpdateVersionChangeState()
        {
            savedAppStoreData = new AppStoreData(appStoreMetaInfoDicationary);
            savedAppStoreData.isVersionChanged = false;

            var appVersion = savedAppStoreData.AppStoreBuildVersion;
            Util.putStringInPref("GameUpdate_SavedVersion",appVersion);

            Util.WriteObjectToStorage(savedAppStoreData, SAVED_APPSTORE_DATA_FILE_PATH);
            ZalreLiaLogs.Log("Updated AppStore Data : " + savedAppStoreData.Print());
        }

        /// <summary>
        /// Builds a store URL for the current platform and opens it; exceptions are logged, not
        /// thrown.
        /// </summary>
        internal static void OpenAppStore()
        {
            try
            {
                var url_string = "";
                if (Plateform.Android == DeviceInfoManager.GetPlatform())
                    url_string = "market://details?id=";

                if (Plateform.IOS == DeviceInfoManager.GetPlatform()
                    || Plateform.TVOS == DeviceInfoManager.GetPlatform())
                {
                    // The iOS and tvOS URL needs the track id from savedAppStoreData, so it opens
                    // only after a result has been built or loaded; it returns early to skip the
                    // bundle-identifier URL below.
                    if (savedAppStoreData != null)
                    {
                        var track_id = savedAppStoreData.TrackId;
                        url_string = "itms-apps://itunes.apple.com/us/app/pages/id" + track_id + "?mt=8";
                        Application.OpenURL(url_string);
                        return;
                    }
                }

                if (Plateform.Amazon == DeviceInfoManager.GetPlatform())
                    url_string = "amzn://apps/android?p=";
                
                else
                    ZalreLiaLogs.Log("Not Supportted to Current Platform !!");

                // Android and Amazon URLs end with the bundle identifier as the app id.
                Application.OpenURL(url_string + DeviceInfoManager.GetBundleIdentifier());
            }
            catch (Exception e)
            {
                ZalreLiaLogs.Log(e.ToString());
            }
        }
    }
}
