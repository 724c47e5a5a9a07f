/*
 * Runs the asset bundle lifecycle through static state. It initializes the download plugin,
 * decides whether a priority level's bundles still need downloading or caching, starts that work,
 * and loads assets from cached bundles, falling back to Resources. The download and caching
 * managers report back through handlers wired in AssignCallbacks. Those handlers turn response
 * strings into ABProcessState values for onABProcessStateChanged and into analytics events. The
 * StartDownload entry points store flags that the handlers read later, so they must run before any
 * callback fires. When shouldUseLocal is set, downloads and lookups go to LocalABManager instead.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Linq;
using ZalreLia.DownloadManager;
using ZalreLia.Utilities;
namespace ZalreLia.AssetBundleAPI
{

    /// <summary>
    /// Every member used by the methods here is static, so all callers share one set of flags,
    /// progress and cached metadata per process.
    /// </summary>
    public class ABManager
    {
        /// <summary>
        /// Event name shared by every analytics event the Send*Event methods send; the outcome goes
        /// in the event's second argument.
        /// </summary>
        public const string PELLERIA_EVENT_NAME = "AB_Download";
        /// <summary>
        /// Read by InitiateDownload: when true, a failed download attempt starts the RetryDownload
        /// coroutine. Each StartDownloadInBackground or StartDownloadSync call overwrites it.
        /// </summary>
        public static bool shouldAutoRetry = false;
        /// <summary>
        /// When true, isAnyCachingInProgress returns false without reading metadata.
        /// </summary>
        public static bool isParallelCachingEnabled = true;
        /// <summary>
        /// Last priority passed to a StartDownload entry point. OnDownloadComplete uses this stored
        /// value, not response.priority, when it starts caching after a list or all-files
        /// completion.
        /// </summary>
        internal static int priority = 1;
        /// <summary>
        /// Controls whether the caching start and caching complete notifications are sent through
        /// SelsaTorManager.
        /// </summary>
        internal static bool canShowNotification = false;

        /// <summary>
        /// When true, OnDownloadComplete starts caching as downloads finish. When false,
        /// StartDownload caches itself, but only on the path where the bundles were already
        /// downloaded.
        /// </summary>
        internal static bool canCacheInBackground = true;

        /// <summary>
        /// Single listener for every state change. CallStateChangeFunction logs an error and drops
        /// the state when it is null.
        /// </summary>
        public static Action<ABProcessState, SelsaTorResponse> onABProcessStateChanged;
        /// <summary>
        /// Lazily filled from storage (all priorities) by the first GetAssetBundle or GetResource
        /// call. The methods here do not refresh it after that.
        /// </summary>
        internal static List<ABMetaData> metaDataList;
        /// <summary>
        /// Reset to false at the start of each StartDownload and set true once the priority list or
        /// all files complete.
        /// </summary>
        public static bool isPriorityDownloadComplete;
        /// <summary>
        /// Highest progress reported since the last StartDownload reset. It is also included in
        /// interrupt and resume analytics payloads.
        /// </summary>
        internal static float lastProgress;
        /// <summary>
        /// When true, the StartDownload entry points and the resource loaders use LocalABManager
        /// with localABPath and localABVersion instead of downloaded bundles.
        /// </summary>
        public static bool shouldUseLocal;
        public static string localABPath;
        public static int localABVersion;

        private Dictionary<string, List<string>> abMapDataDict = new Dictionary<string, List<string>>();

        /// <summary>
        /// Uses plain assignment, so each call replaces any handler another caller set. It is
        /// called before initialization, downloading and caching so that progress reports reach
        /// this class.
        /// </summary>
        private static void AssignCallbacks()
        {
            ABDownloadManager.onDownloadStart = OnDownloadStart;
            ABDownloadManager.onDownloadComplete = OnDownloadComplete;
            ABCachingManager.onABCachingStart = OnCachingStart;
            ABCachingManager.onABCachingComplete = OnCachingComplete;
        }

        /// <summary>
        /// Always contacts the server, which also resets the cached-bundle and map dictionaries.
        /// </summary>
        public static void Initialize()
        {
            Initialize(true);
        }

        public static void SetNotificationMessage(string notificationMessage)
        {
            SelsaTorManager.SetNotificationMessage(notificationMessage);
        }

		/// <summary>
		/// With shouldCallServer true, both caching dictionaries are replaced by empty ones, so
		/// earlier cached bundles are no longer found by GetResource or GetAssetBundle.
		/// InitiateDownload passes false to keep them.
		/// </summary>
		internal static void Initialize(bool shouldCallServer)
        {
            if (shouldCallServer)
            {
                ABCachingManager.abChachedFilesDict = new Dictionary<string, AssetBundle>();
                ABCachingManager.abMapFilesDict = new Dictionary<string, HashSet<string>>();
            }
            AssignCallbacks();
            // Elapsed milliseconds are computed by subtraction and logged in seconds; for example
            // 1500 ms is logged as 1.5.
            long startTime = Util.GetMilliSeconds(DateTime.Now);
            var abMetaDataList = ABDownloadManager.Initialize(PluginsManager.gameId, ProjectManager.GetInstance().abPluginUrl, priority, shouldCallServer);
            startTime = Util.GetMilliSeconds(DateTime.Now) - startTime;
            ZalreLiaLogs.LogImportant("Time to initialize AB Plugin (Sec): " + startTime / 1000f);
            // Sets up the main-thread queue that CallStateChangeFunction and the editor branch of
            // OnDownloadComplete post work to.
            if (Util.IsEditor())
            {
                UnityThreadHelper.Initialize();
            }
            ZalreLiaLogs.Log("Initialize()->>Is Initialized Successfully: " + ((abMetaDataList == null) ? "false" : "true"));
            // A null or empty list counts as failure. The listener is invoked directly here, not
            // through CallStateChangeFunction, so even in the editor it runs on the calling
            // thread, and nothing is logged when it is null.
            if (abMetaDataList == null || abMetaDataList.Count <= 0)
            {
                SelsaTorResponse response = new SelsaTorResponse();
                response.isError = true;
                response.priority = priority;
                response.serverResponse = "Error During Initialization";
                ZalreLiaLogs.Log("State Change in DLL: " + ABProcessState.ERROR_DURING_INITIALIZATION.ToString());
                if (onABProcessStateChanged != null)
                {
                    onABProcessStateChanged(ABProcessState.ERROR_DURING_INITIALIZATION, response);
                }
                SendDownloadInterruptEvent("Error During Initialization");
            }
        }

        /// <summary>
        /// Forwards to StartDownloadSync with the same arguments.
        /// </summary>
        static void StartDownload(bool canShowNotification, bool shouldAutoRetry, bool canCacheInBackground = true, int priority = 1)
        {
            StartDownloadSync(canShowNotification, shouldAutoRetry, canCacheInBackground, priority);
            return;
        }

        /// <summary>
        /// Stores the flags the callbacks read later, then loads this priority's stored metadata.
        /// Unlike StartDownloadSync, when nothing is stored it calls Initialize(), which contacts
        /// the server and resets the caching dictionaries, and reads storage again before giving
        /// up.
        /// </summary>
        public static void StartDownloadInBackground(bool canShowNotification, bool shouldAutoRetry, bool canCacheInBackground = true, int priority = 1)
        {
            ZalreLiaLogs.Log("Calling Start Download In Background for priority: " + priority);
            ABManager.canCacheInBackground = canCacheInBackground;
            ABManager.canShowNotification = canShowNotification;
            ABManager.shouldAutoRetry = shouldAutoRetry;
            ABManager.priority = priority;
            // Local mode loads every bundle from localABPath and returns. No download manager call
            // is made and no state callback fires.
            if (shouldUseLocal)
            {
                LocalABManager.LoadAllAssetBundles(localABPath, localABVersion);
                return;
            }

            var abMetaDataList = ABDownloadManager.GetInfoFromLocalStorage(priority);

            if (abMetaDataList == null || abMetaDataList.Count <= 0)
            {
                ZalreLiaLogs.LogError("Dont found local data, now trying Northwind Server for asset bundle info");
                ABManager.Initialize();
                abMetaDataList = ABDownloadManager.GetInfoFromLocalStorage(priority);
            }

            // Still nothing after the server call, so ERROR is reported with priority set and no
            // download is started.
            if (abMetaDataList == null || abMetaDataList.Count <= 0)
            {
                ZalreLiaLogs.LogError("Unable to connect with Northwind Server");
                var response = new SelsaTorResponse
                {
                    isError = true,
                    priority = priority,
                    serverResponse = "Error in Communication to Northwind Server"
                };
                CallStateChangeFunction(ABProcessState.ERROR, response);
                return;
            }

            ABManager.StartDownload(abMetaDataList, priority);
            return;
        }

        /// <summary>
        /// Same as StartDownloadInBackground, except that missing stored metadata is reported as
        /// ERROR at once, without trying the server.
        /// </summary>
        public static void StartDownloadSync(bool canShowNotification, bool shouldAutoRetry, bool canCacheInBackground = true, int priority = 1)
        {
            ZalreLiaLogs.Log("Calling Start Download for priority: " + priority);
            ABManager.canCacheInBackground = canCacheInBackground;
            ABManager.canShowNotification = canShowNotification;
            ABManager.shouldAutoRetry = shouldAutoRetry;
            ABManager.priority = priority;
            if (shouldUseLocal)
            {
                LocalABManager.LoadAllAssetBundles(localABPath, localABVersion);
                return;
            }

            var abMetaDataList = ABDownloadManager.GetInfoFromLocalStorage(priority);

            if (abMetaDataList == null || abMetaDataList.Count <= 0)
            {
                ZalreLiaLogs.LogError("Unable to connect with Northwind Server");
                var response = new SelsaTorResponse
                {
                    isError = true,
                    priority = priority,
                    serverResponse = "Error in Communication to Northwind Server"
                };
                CallStateChangeFunction(ABProcessState.ERROR, response);
                return;
            }

            ABManager.StartDownload(abMetaDataList, priority);
            return;
        }

        /// <summary>
        /// Only forwards the request. The outcome arrives later through OnDownloadComplete as a
        /// "Cancelled by User" response.
        /// </summary>
        public static void CancelDownloadInProgress()
        {
            SelsaTorManager.CancelDownloadInProgress();
        }

        /// <summary>
        /// Resets the download manager's local flags, the priority flag and the progress floor. If
        /// every bundle of the priority is already downloaded, it fetches the AB map files and
        /// calls OnDownloadComplete with a built "Priority List Download Complete" response. That
        /// way the listener sees the same states as after a real download. Otherwise the download
        /// goes through InitiateDownload.
        /// </summary>
        internal static void StartDownload(List<ABMetaData> abMetaDataList,int priority)
        {
            ABDownloadManager.ResetFlagsLocalInfo();
            AssignCallbacks();
            isPriorityDownloadComplete = false;
            lastProgress = 0;

            if (IsAssetBundlesDownloaded(abMetaDataList, priority))
            {
                ZalreLiaLogs.Log("isAssetBundleDownloaded: True");
                SelsaTorResponse response = new SelsaTorResponse();
                response.priority = priority;
                // If map files fail, ERROR is reported only when a listener is assigned. The
                // method returns either way, so caching never starts on this path.
                if (!ABDownloadManager.DownloadAllABMapFile(abMetaDataList))
                {
                    ZalreLiaLogs.Log("Error in Download AB Map files");
                    if (onABProcessStateChanged != null)
                    {
                        response.isError = true;
                        response.priority = priority;
                        response.serverResponse = "Error in Communication to Northwind Server";
                        CallStateChangeFunction(ABProcessState.ERROR, response);
                    }
                    return;
                }
                response.isError = false;
                response.serverResponse = "Priority List Download Complete";
                OnDownloadComplete(response);
                // OnDownloadComplete starts caching only when background caching is on, so it is
                // handled here otherwise. When every file is already cached, completion is
                // reported at once through OnCachingComplete.
                if (!canCacheInBackground)
                {
                    if (ABCachingManager.IsAllABFilesCached(priority))
                    {
                        OnCachingComplete(priority);
                    }
                    else
                    {
                        ABCachingManager.StartCacheForList(abMetaDataList, priority);
                    }
                }
            }
            else
            {
                ZalreLiaLogs.Log("Starting Download");
                InitiateDownload(canShowNotification, priority);
            }
        }

        /// <summary>
        /// Reassigns callbacks first so caching start and complete reach this class, even if no
        /// download ran in this session.
        /// </summary>
        public static void StartCaching(int priority)
        {
            AssignCallbacks();
            ABCachingManager.StartCaching(priority);
        }

        /// <summary>
        /// When the network is up, makes sure stored metadata and a download manager instance
        /// exist. If not, it calls Initialize(false), which contacts the server but keeps the
        /// caching dictionaries. The list is then handed to the download manager with the
        /// notification flag.
        /// </summary>
        static void InitiateDownload( bool canShowNotification,int priority)
        {
            if (Util.IsNetworkAvailable())
            {
                var abMetaDataList = ABDownloadManager.GetInfoFromLocalStorage(priority);
                if (ABDownloadManager.instance == null || abMetaDataList == null || abMetaDataList.Count <= 0)
                {
                    ZalreLiaLogs.Log("Called Initialize during Start Download");
                    ABManager.Initialize(false);
                    abMetaDataList = ABDownloadManager.GetInfoFromLocalStorage(priority);
                }
                if (ABDownloadManager.instance != null && abMetaDataList != null && abMetaDataList.Count > 0)
                {
                    ABDownloadManager.instance.StartDownload(abMetaDataList, priority, canShowNotification);
                    return;
                }
                else if (Application.isEditor)
                {
                    var response = new SelsaTorResponse
                    {
                        isError = true,
                        priority = priority,
                        serverResponse = "No Files To Download"
                    };
                    CallStateChangeFunction(ABProcessState.ERROR, response);
                    return;
                }
            }
            // Reached when offline, or outside the editor when metadata or the manager instance is
            // still missing. Both cases are reported as "Internet is Not Connected".
            SelsaTorResponse _response = new SelsaTorResponse();
            _response.isError = true;
            _response.priority = priority;
            _response.serverResponse = "Internet is Not Connected";
            CallStateChangeFunction(ABProcessState.ERROR, _response);
            if (ABManager.shouldAutoRetry)
            {
                // The coroutine runs on the PluginsManager instance because this static class has
                // no MonoBehaviour to start it.
                PluginsManager._instance.StartCoroutine(RetryDownload(priority));
            }
        }

        /// <summary>
        /// Polls the network every 5 seconds and sends an interrupt event on each offline check. If
        /// the network returns after 12 seconds, the checks at 0, 5 and 10 seconds each send one,
        /// and the check at 15 exits the loop. Then it calls Initialize(), which contacts the
        /// server and resets the caching dictionaries, and retries without notifications.
        /// </summary>
        private static IEnumerator RetryDownload(int priority)
        {
            ZalreLiaLogs.Log("Retrying");
            while (!Util.IsNetworkAvailable())
            {
                SendDownloadInterruptEvent("Retry Download");
                yield return new WaitForSeconds(5f);
            }
            Initialize();
            InitiateDownload(false, priority);
        }

        
        /// <summary>
        /// Keeps reported progress from going down. With lastProgress 0.6, a manager value of 0.4
        /// returns 0.6; a value of 0.7 is stored and returned.
        /// </summary>
        public static float GetProgress()
        {
            float progress = 0;
            progress = ABDownloadManager.GetProgress();
            if(progress < lastProgress)
            {
                return lastProgress;
            }
            lastProgress = progress;
            return progress;
        }
        /// <summary>
        /// Unload(false) frees each bundle but keeps objects already loaded from it. Clearing the
        /// dictionary makes later lookups return null or fall back to Resources until caching fills
        /// it again. abMapFilesDict is left as is.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
            foreach (var item in ABCachingManager.abChachedFilesDict)
            {
                item.Value.Unload(false);
            }
            ABCachingManager.abChachedFilesDict.Clear();
        }

        /// <summary>
        /// Only entries whose priority equals the argument are checked; others pass. Returns true
        /// only if each checked entry reports IsFileCached. A null or empty list gives false.
        /// </summary>
        public static bool IsAssetBundlesUnpacked(int priority)
        {
            var abMetaDataList = ABDownloadManager.GetInfoFromLocalStorage(priority);
           
            if (abMetaDataList == null || abMetaDataList.Count <= 0)
                return false;

            for (int i = 0, listSize= abMetaDataList.Count; i < listSize; i++)
            {
                ABMetaData elem = abMetaDataList[i];
                if (!elem.IsFileCached() && elem.priority == priority)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Filters to the requested priority. Each entry must have its destPath in the
        /// cached-bundle dictionary, and an entry both flagged isErrorInCaching and still in
        /// progress fails the check. If no entries match the priority, the flag stays false and the
        /// result is false.
        /// </summary>
        public static bool IsAssetBundleCached(int priority)
        {
            bool isPrioritiesCached = false;
            var abMetaDataList = ABDownloadManager.GetInfoFromLocalStorage(priority);

            if (abMetaDataList == null)
            {
                return false;
            }
            abMetaDataList = abMetaDataList.Where(x => x.priority == priority).ToList();

            for (int i = 0, listSize = abMetaDataList.Count; i < listSize; i++)
            {
                ZalreLiaLogs.Log("Meta Data: , " + abMetaDataList[i]);
                ZalreLiaLogs.Log("Meta Data: , " + abMetaDataList[i].IsCachingInProgress());
                ZalreLiaLogs.Log("Is Error in Caching: " + abMetaDataList[i].isErrorInCaching);

                if (ABCachingManager.abChachedFilesDict.ContainsKey(abMetaDataList[i].destPath))
                {
                    if (abMetaDataList[i].isErrorInCaching && abMetaDataList[i].IsCachingInProgress())
                    {
                        return false;
                    }
                    else
                    {
                        isPrioritiesCached = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            return isPrioritiesCached;
        }

        /// <summary>
        /// Reads this priority's stored metadata and delegates to the overload below.
        /// </summary>
        public static bool IsAssetBundlesDownloaded(int priority)
        {

            return ABManager.IsAssetBundlesDownloaded(ABDownloadManager.GetInfoFromLocalStorage(priority), priority);
        }

        /// <summary>
        /// A null list falls back to stored metadata, and a null or empty result means not
        /// downloaded. A version change on any entry, whatever its priority, returns false at once.
        /// Entries of this priority that are already cached skip the file checks.
        /// </summary>
        internal static bool IsAssetBundlesDownloaded(List<ABMetaData> abMetaDataList, int priority)
        {
            List<ABMetaData> localABMetaData = null;
            if (abMetaDataList != null)
            {
                localABMetaData = abMetaDataList;
            }
            else
            {
                
                localABMetaData = ABDownloadManager.GetInfoFromLocalStorage(priority);
            }
            if (localABMetaData == null || localABMetaData.Count <= 0)
                return false;

            var count = localABMetaData.Count;
            ZalreLiaLogs.Log("IsAssetBundlesDownloaded()->>Checking AB: List Size: " + count);
            for (int i = 0; i < count; i++)
            {
                ABMetaData elem = localABMetaData[i];
                ZalreLiaLogs.Log("Meta Data: , " + elem);
                if (elem.IsVersionChanged())
                {
                    return false;
                }
                if (elem.priority == priority && !elem.IsFileCached())
                {
                    // Catches a file that is recorded as downloaded but no longer on disk.
                    // shouldDownload is set on that entry object, but it is not written to storage
                    // here.
                    if (!Util.IsFileExist(elem.destPath) && elem.IsFileDownloaded(elem.md5, elem.destPath))
                    {
                        elem.shouldDownload = true;
                        ZalreLiaLogs.Log("File is Not cached and Deleted without caching");
                        return false;
                    }
                    else if (!elem.IsFileDownloaded(elem.md5, elem.destPath) || elem.shouldDownload)
                    {
                        if(elem.priority == priority)
                        {
                            // Logs the partial size on disk against the expected size, to help
                            // diagnose an interrupted download.
                            if(System.IO.File.Exists(elem.destPath))
							{
								System.IO.FileInfo info = new System.IO.FileInfo(elem.destPath);
								ZalreLiaLogs.Log("Downloaded Size: " + info.Length + ", actual size: " + elem.size);
							}
                            return false;
                        }
                    }
                }
            }
            // Reached only when no entry failed a check above.
            ZalreLiaLogs.Log("isAssetBundleDownloaded->>All AB Downloaded, Returning true");
            return true;
        }

        /// <summary>
        /// Passes the manager's response through unchanged as DOWNLOAD_START.
        /// </summary>
        private static void OnDownloadStart(SelsaTorResponse response)
        {
            ZalreLiaLogs.Log("ABManager->OnDownloadStart");
            ZalreLiaLogs.Log("AB State Changed, " + ABProcessState.DOWNLOAD_START);
            ABManager.CallStateChangeFunction(ABProcessState.DOWNLOAD_START, response);
        }

        /// <summary>
        /// Branches on the response string. The metadata entry is looked up by response.destPath,
        /// so it is only found when the response carries a path that matches a stored entry.
        /// </summary>
        private static void OnDownloadComplete(SelsaTorResponse response)
        {
            ZalreLiaLogs.Log("ABManager->OnDownloadComplete->ServerResponse: " + response.ServerResponse);
            var abMetaDataList = ABDownloadManager.GetInfoFromLocalStorage(response.priority);
            ABMetaData metaData = abMetaDataList.Find(x => x.destPath == response.destPath);
            // On error, the entry is saved back to storage and the interrupt event records the
            // original message. Only then is the message replaced with "Network is not reachable"
            // before ERROR is reported, so the listener never sees the original text.
            if (response.isError)
            {
                WriteAbMetaDataToFile(metaData);
                SendDownloadInterruptEvent(response.serverResponse);
                response.serverResponse = "Network is not reachable";
                ABManager.CallStateChangeFunction(ABProcessState.ERROR, response);
            }
            else
            {
                switch (response.ServerResponse)
                {
                    // Starts caching with the stored priority and a fresh read of its metadata,
                    // not the list read above.
                    case "Priority List Download Complete":
                        isPriorityDownloadComplete = true;
                        if (ABManager.canShowNotification)
                        {
                            SelsaTorManager._SendCachingStartNotification();
                        }
                        SendDownloadCompletedEvent("Priority List Download Complete", response.priority);
                        ABManager.CallStateChangeFunction(ABProcessState.DOWNLOAD_COMPLETE_PRIORITY, response);
                        if (ABManager.canCacheInBackground)
                        {
                            ABCachingManager.StartCacheForList(ABDownloadManager.GetInfoFromLocalStorage(ABManager.priority), ABManager.priority);
                        }
                        break;
                    // Reports DOWNLOAD_COMPLETE_ALL before the notification and analytics, whereas
                    // the priority case reports after them. Caching uses the list read for
                    // response.priority but the stored priority.
                    case "All files download successfully":
                        isPriorityDownloadComplete = true;
                        ABManager.CallStateChangeFunction(ABProcessState.DOWNLOAD_COMPLETE_ALL, response);

                        if (ABManager.canShowNotification)
                        {
                            SelsaTorManager._SendCachingStartNotification();
                        }
                        SendDownloadCompletedEvent("All files download successfully", response.priority);
                        if (ABManager.canCacheInBackground)
                        {
                            ABCachingManager.StartCacheForList(abMetaDataList, priority);
                        }
                        break;
                    // User cancellation is reported to the listener as ERROR with the response
                    // unchanged.
                    case "Cancelled by User":
                        ZalreLiaLogs.Log(response.ServerResponse);
                        ABManager.CallStateChangeFunction(ABProcessState.ERROR, response);
                        SendDownloadInterruptEvent("Cancelled By User from Notification");
                        break;
                    // Per-file completion. In the editor, this file's AB map is downloaded and
                    // caching is queued to the main thread. Outside the editor, caching starts
                    // directly on the current thread and no map file is downloaded here.
                    case "File Download Complete":
                        ABManager.CallStateChangeFunction(ABProcessState.DOWNLOAD_COMPLETE_FILE, response);
                        if (Util.IsEditor())
                        {
                            ABDownloadManager.DownloadABMapFile(abMetaDataList, response);
                            if (ABManager.canCacheInBackground)
                            {
                                UnityThreadHelper.QueueOnMainThread(() =>
                                {
                                    ABCachingManager.StartCaching(abMetaDataList, response, priority);
                                });
                            }
                        }
                        else
                        {
                            if (ABManager.canCacheInBackground)
                            {
                                ABCachingManager.StartCaching(abMetaDataList, response, priority);
                            }
                        }
                        break;
                    // Any unrecognised response string is reported as ERROR.
                    default:
                        ABManager.CallStateChangeFunction(ABProcessState.ERROR, response);
                        break;
                }
            }
        }

        /// <summary>
        /// The response carries only the priority; isError keeps its default.
        /// </summary>
        internal static void OnCachingStart(int priority)
        {
            ZalreLiaLogs.Log("AB State Changed, " + ABProcessState.CACHING_START);
            var response = new SelsaTorResponse();
            response.priority = priority;
            ABManager.CallStateChangeFunction(ABProcessState.CACHING_START, response);
        }

        /// <summary>
        /// Processes the priority's AB map files before reporting. The result is an error if any
        /// entry in the loaded list has isErrorInCaching; only a fully successful pass sends
        /// CACHING_COMPLETE and the analytics event.
        /// </summary>
        internal static void OnCachingComplete(int priority)
        {
            if (ABManager.canShowNotification)
            {
                SelsaTorManager._SendCachingCompleteNotification();
            }
            var abMetaDataList = ABDownloadManager.GetInfoFromLocalStorage(priority);
            ABCachingManager.processABMapFiles(abMetaDataList, priority);

            var response = new SelsaTorResponse();
            response.priority = priority;
            response.isError = abMetaDataList.Any(x=>x.isErrorInCaching);
            if (response.isError)
            {
                response.serverResponse = "Error in Caching";
                ABManager.CallStateChangeFunction(ABProcessState.ERROR, response);
            }
            else
            {
                ABManager.CallStateChangeFunction(ABProcessState.CACHING_COMPLETE, response);
                SendCachingCompleteEvent();
            }
        }

        /// <summary>
        /// Merges the given entries by name into the full stored list and saves it to
        /// pathABInfoData. Stored [A, B] merged with [B', C] gives [A, B', C]. If nothing is
        /// stored, the given list is saved as it is. A null argument saves nothing.
        /// </summary>
        internal static void WriteAbMetaDataToFile(List<ABMetaData> abMetaDataList)
        {

            if (abMetaDataList == null)
            {
                ZalreLiaLogs.LogError("WriteAbMetaDataToFile()->>abMetaDataList List is Null, not saving anything");
                return;
            }
            var localABMetaDataList = ABDownloadManager.GetInfoFromLocalStorage();
            if(localABMetaDataList == null)
            {
				ZalreLiaLogs.LogError("WriteAbMetaDataToFile()->>Local List is Null");
                localABMetaDataList = abMetaDataList;
            }
            else
            {
                foreach (var metadata in abMetaDataList)
                {
                    // Names are the merge key, so two stored entries with the same name can only
                    // have the first one replaced.
                    var index = localABMetaDataList.FindIndex(x => x.name == metadata.name);
                    if(index >= 0)
                    {
                        localABMetaDataList[index] = metadata;
                    }
                    else
                    {
                        localABMetaDataList.Add(metadata);
                    }
                }
            }
            
            if (localABMetaDataList != null)
            {
                bool didSave = Util.WriteObjectToStorage(localABMetaDataList, ABDownloadManager.pathABInfoData);
                ZalreLiaLogs.Log("WriteAbMetaDataToFile()->> " + didSave + ", Size: " + localABMetaDataList.Count);
            }
            else
            {
                ZalreLiaLogs.Log("WriteAbMetaDataToFile()->> Cannot save because list is null");
            }
        }

        /// <summary>
        /// Wraps one entry in a list so it goes through the same merge.
        /// </summary>
        internal static void WriteAbMetaDataToFile(ABMetaData metaData)
        {
            WriteAbMetaDataToFile(new List<ABMetaData> { metaData });
        }

        /// <summary>
        /// Reads storage on every call and returns the first entry whose name matches exactly;
        /// returns null when there is none.
        /// </summary>
        public static string GetDestPath(string fileName)
        {
            var abMetaDataList = ABDownloadManager.GetInfoFromLocalStorage();
            foreach (var elem in abMetaDataList)
            {
                if (elem.name.Equals(fileName))
                {
                    return elem.destPath;
                }
            }
            return null;
        }
        #region common
        /// <summary>
        /// The attempt counter is stored in the "rg_downloader_retry" preference. It is written
        /// through Util.putIntInPref and read through RGPlayerPref.
        /// </summary>
        static void IncreaseAttemptNo()
        {
            Util.putIntInPref("rg_downloader_retry", GetAttemptValue() + 1);
        }

        private static int GetAttemptValue()
        {
            return RGPlayerPref.GetInt("rg_downloader_retry", 0);
        }

        /// <summary>
        /// Sets the stored attempt counter back to zero.
        /// </summary>
        static void ResetAttemptValue()
        {
            Util.putIntInPref("rg_downloader_retry", 0);
        }

        #endregion

        #region API functions

        /// <summary>
        /// Loads an Asset from asset bundle
        /// The loaded asset may be an asset bundle (AssetBundle.LoadAsset) or a game object (GameObject.Instantiate)
        /// </summary>
        /// <param name="name"> Name of Asset contaning in asset bundle package/param>
        /// <returns>Requested asset or null if not in asset bundle contains or package not downloaded yet</returns>
        public static UnityEngine.Object LoadResource(string name)
        {
            // Looks in cached bundles first, or in local bundles in local mode. Resources.Load by
            // the same name is used when nothing is found.
            UnityEngine.Object obj = null;
            
            if (shouldUseLocal)
            {
                obj = LocalABManager.GetResource(name, null);
            }
            else
            {
                obj = GetResource(name, null);
            }
            if (obj == null)
            {
                return Resources.Load(name);
            }
            return obj;
            
        }

        /// <summary>
        /// Loads an Asset from asset bundle
        /// The loaded asset may be an asset bundle (AssetBundle.LoadAsset) or a game object (GameObject.Instantiate)
        /// </summary>
        /// <param name="name"> Name of Asset contaning in asset bundle package/param>
        /// <returns>Requested asset or null if not in asset bundle contains or package not downloaded yet</returns>
        public static UnityEngine.Object LoadResource(string name, System.Type type)
        {
            // Same lookup as the untyped overload, with the type passed to both the bundle load
            // and the Resources fallback.
            ZalreLiaLogs.Log("LoadResources->>Name: " + name + ", Type: " + ((type != null) ? type.ToString(): "null"));
            UnityEngine.Object ab = null;
            
            if (shouldUseLocal)
            {
                ab = LocalABManager.GetResource(name, type);
            }
            else
            {
                ab = GetResource(name, type);
            }
            if (ab == null)
            {
                ZalreLiaLogs.Log("Not Found in Server Asset Bundle, Searching in Local Resources, Name: " + name);
                return Resources.Load(name, type);
            }
            return ab;
        }

        /// <summary>
        /// DEPRECATED
        /// </summary>
        public static UnityEngine.Object LoadResource(string path, UnityEngine.AssetBundle ab, System.Type type)
        {
            // The bundle argument is ignored; lookup goes through the usual search by path and
            // type.
            return LoadResource(path, type);
        }
        /// <summary>
        /// Loads a asset bundle by name
        /// </summary>
        /// <param name="name">Name of Asset bundle</param>
        /// <returns></returns>
        public static UnityEngine.AssetBundle GetAssetBundle(string name)
        {
            // The map dictionary lists asset names per bundle path and is matched by substring, so
            // "Tree" also matches "TreeLarge". The bundle must then contain the exact name. The
            // first bundle that passes both checks is returned.
            if (metaDataList == null)
            {
                metaDataList = ABDownloadManager.GetInfoFromLocalStorage();
            }

            if (metaDataList == null || metaDataList.Count <= 0)
            {
                ZalreLiaLogs.Log("ABmanager->>GetResource->>ABMetaDataList is Null");
                return null;
            }

            List<ABMetaData> abMetaDataList = metaDataList;
            Dictionary<string, HashSet<string>> _abMapFilesDict = ABCachingManager.abMapFilesDict;
            int listSize = abMetaDataList.Count;
            for (int i = 0; i < listSize; i++)
            {
                ABMetaData elem = abMetaDataList[i];
                if (_abMapFilesDict.ContainsKey(elem.destPath))
                {
                    if (_abMapFilesDict[elem.destPath].Any(x => x.Contains(name)))
                    {
                        ZalreLiaLogs.Log(name + " found  in Asset file: " + elem.fileName);
                        UnityEngine.AssetBundle ab = null;
                        // A bundle listed in the map but missing from the cached dictionary is
                        // skipped without a log, and the search moves on.
                        if (ABCachingManager.abChachedFilesDict.ContainsKey(elem.destPath))
                        {
                            ab = ABCachingManager.abChachedFilesDict[elem.destPath];
                            if (ab != null && ab.Contains(name))
                            {
                                return ab;
                            }
                            else
                            {
                                ZalreLiaLogs.Log("No Asset found of name in file, " + elem.fileName);
                                continue;
                            }
                        }
                    }
                }
            }
            ZalreLiaLogs.Log("No Asset bundle file for name, " + name);
            return null;
        }


        /// <summary>
        /// Loads an AnimationClip from Asset Bundle
        /// </summary>
        /// <param name="path"></param>
        /// <param name="clipname"></param>
        /// <returns></returns>
        
        public static AnimationClip LoadAnimClipFromAssetBunddle(string path, string clipname)
        {
            // Loads the named GameObject from bundles or Resources, then takes the clip from its
            // Animation component. A missing object, component or clip all lead to the logged
            // error and a null result.
            GameObject fileObject = null;

            if (shouldUseLocal)
            {
                fileObject = (LocalABManager.GetResource(path, typeof(UnityEngine.GameObject)) as GameObject);
            }
            else
            {
                fileObject = (GetResource(path, typeof(UnityEngine.GameObject)) as GameObject);
            }
            AnimationClip result = null;
            if (fileObject == null)
            {
                fileObject = (Resources.Load(path) as GameObject);
            }
            if (fileObject != null && fileObject.GetComponent<Animation>() != null)
            {
                result = fileObject.GetComponent<Animation>().GetClip(clipname);
            }
            if (result == null)
            {
                Debug.LogError("=====clip is nullobj name :  " + path + " clipname " + clipname);
            }
            return result;
        }

        #endregion

        #region Common API
        /// <summary>
        /// Same search as GetAssetBundle, but returns the asset loaded from the matching bundle
        /// through PluginsManager with the requested type, instead of the bundle itself.
        /// </summary>
        private static UnityEngine.Object GetResource(string name, System.Type type)
        {
            if (metaDataList == null)
            {
                metaDataList = ABDownloadManager.GetInfoFromLocalStorage();
            }

            if (metaDataList == null || metaDataList.Count <= 0)
            {
                ZalreLiaLogs.Log("ABmanager->>GetResource->>ABMetaDataList is Null");
                return null;
            }

            List<ABMetaData> abMetaDataList = metaDataList;
            Dictionary<string, HashSet<string>> _abMapFilesDict = ABCachingManager.abMapFilesDict;
            int listSize = abMetaDataList.Count;
            for (int i = 0; i < listSize; i++)
            {
                ABMetaData elem = abMetaDataList[i];
                if (_abMapFilesDict.ContainsKey(elem.destPath))
                {
                    if (_abMapFilesDict[elem.destPath].Any(x => x.Contains(name)))
                    {
                        ZalreLiaLogs.Log(name + " found  in Asset file: " + elem.fileName);
                        AssetBundle ab = null;
                        if (ABCachingManager.abChachedFilesDict.ContainsKey(elem.destPath))
                        {
                            ab = ABCachingManager.abChachedFilesDict[elem.destPath];
                            if (ab != null && ab.Contains(name))
                            {
                                return PluginsManager._instance.LoadAssetBundle(ab, name, type);
                            }
                            else
                            {
                                ZalreLiaLogs.Log("No Asset found of name in file, " + elem.fileName);
                                continue;
                            }
                        }
                    }
                }
            }
            ZalreLiaLogs.Log("ABmanager->>GetResource->>Not Exist in AssetBundle, Returning from Resource folder");
            return null;
        }
        #endregion Common API

        #region Callback And Analytics
        /// <summary>
        /// In the editor the call is queued through UnityThreadHelper, so the listener runs later
        /// on the main thread. Elsewhere it runs at once on whatever thread called this method. A
        /// null listener drops the state after logging.
        /// </summary>
        public static void CallStateChangeFunction(ABProcessState state, SelsaTorResponse response)
        {
            if (onABProcessStateChanged == null)
            {
                ZalreLiaLogs.LogError("onABProcessStateChanged is Null, Please assign Callback function");
                return;
            }
            if (Util.IsEditor())
            {
                UnityThreadHelper.QueueOnMainThread(() =>
                {
                    ZalreLiaLogs.Log("State Change in DLL: " + state.ToString());
                    onABProcessStateChanged(state, response);
                });
            }
            else
            {
                onABProcessStateChanged(state, response);
            }
        }
        #endregion

        #region Caching

        /// <summary>
        /// With parallel caching enabled this always returns false. Otherwise it returns true as
        /// soon as any stored entry reports caching in progress.
        /// </summary>
        internal static bool isAnyCachingInProgress()
        {
            ZalreLiaLogs.Log("isAnyCachingInProgress()->>isParallelCachingEnabled: " + ABManager.isParallelCachingEnabled);
            if (isParallelCachingEnabled)
            {
                return false;
            }

            var abMetaDataList = ABDownloadManager.GetInfoFromLocalStorage();
            if (abMetaDataList != null)
            {
                foreach (var metaData in abMetaDataList)
                {
                    if (metaData.IsCachingInProgress())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
        #region Analytics
        /// <summary>
        /// Tears down the download manager script.
        /// </summary>
        public static void Destroy()
        {
            ABDownloadManager.DestroyScript();
        }

        internal static void SendStartEvent()
        {
            PluginsManager.SendAnalyticsEvent(PELLERIA_EVENT_NAME, "Start");
        }

        /// <summary>
        /// Payload is "Interrupted;&lt;type&gt;;&lt;lastProgress&gt;", for example
        /// "Interrupted;Retry Download;0.35".
        /// </summary>
        internal static void SendDownloadInterruptEvent(string interruptType)
        {
            PluginsManager.SendAnalyticsEvent(PELLERIA_EVENT_NAME, "Interrupted;" + interruptType + ";" + lastProgress);
        }

        /// <summary>
        /// Sends the current attempt number and then increments it, so the first resume reports 0
        /// and the next reports 1.
        /// </summary>
        internal static void SendDownloadResumeEvent()
        {
            PluginsManager.SendAnalyticsEvent(PELLERIA_EVENT_NAME, "Resume;" + GetAttemptValue() + ";" + lastProgress);
            IncreaseAttemptNo();
        }

        /// <summary>
        /// Payload is "Completed;&lt;attempts&gt;;&lt;message&gt;;&lt;priority&gt;", using the
        /// attempt count at completion time.
        /// </summary>
        internal static void SendDownloadCompletedEvent(string message, int priority)
        {
            PluginsManager.SendAnalyticsEvent(PELLERIA_EVENT_NAME, "Completed;" + GetAttemptValue() + ";" + message + ";" + priority);
        }

        internal static void SendCachingCompleteEvent()
        {
            PluginsManager.SendAnalyticsEvent(PELLERIA_EVENT_NAME, "Caching Completed");
        }
        #endregion
    }
}
