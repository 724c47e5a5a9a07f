// Engine stand-in: Application (an Android player, never the editor), Time driven by the frame loop, Debug to the
// console, Screen and SystemInfo of a plain phone.
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, tvOS = 31 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>Stand-in setting: the device's data folder; ZALRELIA_DATA, else a folder under the OS temp folder.</summary>
        public static string DataRoot
        {
            get { return dataRoot ?? (dataRoot = Environment.GetEnvironmentVariable("ZALRELIA_DATA") ?? Path.Combine(Path.GetTempPath(), "ZalreLia")); }
            set { dataRoot = value; PlayerPrefs.Reload(); }
        }
        static string dataRoot;

        static string Folder(string name) { string p = Path.Combine(DataRoot, name); Directory.CreateDirectory(p); return p; }

        public static string persistentDataPath { get { return Folder("files"); } }
        public static string temporaryCachePath { get { return Folder("cache"); } }
        public static string dataPath { get { return Folder("data"); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = 30;
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.ralletec.littlekrishnarunner";
        public static string bundleIdentifier { get { return identifier; } }
        public static string productName { get; set; } = "ZalreLia";
        public static string companyName { get; set; } = "Ralletec";
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>Stand-in setting: the device's connection.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        [Obsolete] public static string loadedLevelName { get { return Engine.ActiveScene; } }
        [Obsolete] public static void LoadLevel(string name) { Engine.LoadScene(name); }
        [Obsolete] public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadSceneAsync(name); }

        public static event Action<string> UrlOpened;

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
            UrlOpened?.Invoke(url);
        }

        /// <summary>Raised by Quit; the example ends its run on it.</summary>
        public static event Action Quitting;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Quitting?.Invoke();
        }

        internal static void RaiseLog(string message, string stackTrace, LogType type) { logMessageReceived?.Invoke(message, stackTrace, type); }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return time; } }
        public static float maximumDeltaTime { get; set; } = 0.3333f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        static float levelLoadTime;

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
            frameCount++;
        }

        internal static void OnSceneLoaded() { levelLoadTime = time; }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = levelLoadTime = 0;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        /// <summary>A development build: the SDK logs its steps.</summary>
        public static bool isDebugBuild { get { return true; } }

        /// <summary>Stand-in setting: when false, log lines only reach Application.logMessageReceived.</summary>
        public static bool WriteToConsole = true;

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
        public static void Break() { }

        static readonly object gate = new object();

        static void Write(LogType type, object message)
        {
            string text = message is Exception e ? e.GetType().Name + ": " + e.Message : message == null ? "Null" : message.ToString();
            string stack = message is Exception ex ? ex.StackTrace ?? string.Empty : string.Empty;
            lock (gate)
            {
                if (WriteToConsole) Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
                Application.RaiseLog(text, stack, type);
            }
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static float dpi { get { return 320f; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; } = true;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.DataRoot, "device_id");
                if (!File.Exists(file)) { Directory.CreateDirectory(Application.DataRoot); File.WriteAllText(file, Guid.NewGuid().ToString("N")); }
                return File.ReadAllText(file);
            }
        }
        public static string deviceModel { get { return "StandIn Phone"; } }
        public static string deviceName { get { return "StandIn"; } }
        public static string operatingSystem { get { return "Android OS 9 / API-28"; } }
        public static int systemMemorySize { get { return 3072; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string graphicsDeviceName { get { return "StandIn GPU"; } }
        public static int graphicsMemorySize { get { return 512; } }
    }
}
