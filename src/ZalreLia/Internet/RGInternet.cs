using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using UnityEngine;
using ZalreLia.Utilities;

namespace ZalreLia.Internet
{
    /// <summary> Internet reachability and server time, through an RGInternetThread configured from Resources/rg_internet_check_config </summary>
    public class RGInternet : MonoBehaviour
    {
        static RGInternet instance;
        RGInternetThread internetThread;

        public static RGInternet Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject obj = new GameObject("RGInternet");
                    DontDestroyOnLoad(obj);
                    instance = obj.AddComponent<RGInternet>();
                }
                return instance;
            }
        }

        void Awake()
        {
            string configJson = Util.ReadFileFromResourceFolder(Path.GetFileNameWithoutExtension(RGInternetConfigData.fileName));
            internetThread = new RGInternetThread(string.IsNullOrEmpty(configJson) ? RGInternetConfigData.GetDefaultData()
                : JsonConvert.DeserializeObject<RGInternetConfigData>(configJson));
        }

        public bool IsInternetMonitoringInProgress
        {
            get { return internetThread.IsThreadRunning; }
        }

        public void InitializeInternetMonitoring()
        {
            internetThread.StartInternetMonitorThread();
        }

        public void StopInternetMonitoringThread()
        {
            if (IsInternetMonitoringInProgress)
                internetThread.StopInternetMonitorThread();
        }

        public void TerminateInternetMonitoring()
        {
            StopInternetMonitoringThread();
            Destroy(gameObject);
        }

        public bool IsInternetConnected
        {
            get { return internetThread.IsInternetConnected; }
        }

        /// <summary> Server time as last read by the monitoring thread </summary>
        public long CurrentRealTimeMillis
        {
            get { return internetThread.CurrentMillis; }
        }

        /// <summary> Asks the time servers on a worker thread; the callback runs there, with 0 if none answered </summary>
        public void GetCurrentTimeMillisFromServer(Action<long> callback)
        {
            Thread thread = new Thread(() =>
            {
                int statusCode;
                internetThread.GetCurrentMillis(callback, out statusCode);
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
