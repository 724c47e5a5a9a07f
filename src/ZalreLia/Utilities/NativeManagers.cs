using System.Runtime.InteropServices;
using UnityEngine;

namespace ZalreLia.Utilities
{
    public enum DialogButton
    {
        NONE,
        POSITIVE,
        NEGATIVE,
        NEUTRAL
    }

    /// <summary> Calls into the Java side of the SDK's Android plug-ins </summary>
    public static class AndroidNativeManager
    {
        static AndroidJavaObject context;

        public static AndroidJavaObject GetContextForAndroid()
        {
            if (context == null)
                context = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            return context;
        }

        public static void CallStatic(string className, string methodName, params object[] args)
        {
            using (AndroidJavaClass javaClass = new AndroidJavaClass(className))
                javaClass.CallStatic(methodName, args);
        }

        public static T CallStatic<T>(string className, string methodName, params object[] args)
        {
            using (AndroidJavaClass javaClass = new AndroidJavaClass(className))
                return javaClass.CallStatic<T>(methodName, args);
        }

        /// <summary> The app's internal files folder </summary>
        public static string GetAppDataDir()
        {
            return GetContextForAndroid().Call<AndroidJavaObject>("getFilesDir").Call<string>("getAbsolutePath");
        }

        /// <summary> The app's folder on external storage </summary>
        public static string GetExternalStoragePath()
        {
            return GetContextForAndroid().Call<AndroidJavaObject>("getExternalFilesDir", (string)null).Call<string>("getAbsolutePath");
        }
    }

    public static class RGAndroidNativeManager
    {
        /// <summary> Takes the activity on the main thread, where Java objects must first be reached </summary>
        public static void Initilize()
        {
            if (Application.platform == RuntimePlatform.Android)
                AndroidNativeManager.GetContextForAndroid();
        }
    }

    public static class IOSNativeManager
    {
        [DllImport("__Internal")]
        public static extern string _GetPersistentDataPath();
    }

    public static class RGIOSNativeManager
    {
        public static void Initialize()
        {
            // The iOS plug-in has nothing to set up in an Android build.
        }
    }

    public static class RGNativeLogs
    {
        public static void Initialize()
        {
            // The Java plug-ins log through the SDK's own switch (ZalreLiaLogs); nothing to hand them here.
        }
    }

    public static class DeviceInfoAndroid
    {
        public static void Initialize()
        {
            // Device facts come from the engine (SystemInfo, Application); nothing to read ahead from Java.
        }
    }
}
