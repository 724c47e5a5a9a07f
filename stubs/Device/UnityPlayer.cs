// Device stand-in: the Java side of Unity's Android player (com.unity3d.player.UnityPlayer) and the activity it holds.
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace Stubs.Device
{
    [JavaClass("com.unity3d.player.UnityPlayer")]
    public class UnityPlayer
    {
        public static Activity currentActivity = new Activity();

        /// <summary>A plug-in's message to a script, as UnityPlayer.UnitySendMessage delivers it.</summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(gameObjectName);
            if (target != null) target.SendMessage(methodName, message);
            else Debug.Log("UnitySendMessage: no GameObject " + gameObjectName);
        }
    }

    /// <summary>The game's activity: its package name and app folders, under the device's data folder.</summary>
    public class Activity
    {
        public string getPackageName() { return Application.identifier; }
        public Activity getApplicationContext() { return this; }
        public JavaFile getFilesDir() { return new JavaFile(Path.Combine(Application.DataRoot, "app", "files")); }
        public JavaFile getCacheDir() { return new JavaFile(Path.Combine(Application.DataRoot, "app", "cache")); }
        public JavaFile getExternalFilesDir(string type) { return new JavaFile(Path.Combine(Application.DataRoot, "sdcard", "Android", "data", getPackageName(), "files")); }
    }

    public class JavaFile
    {
        readonly string path;
        public JavaFile(string path) { this.path = path; Directory.CreateDirectory(path); }
        public string getAbsolutePath() { return path; }
        public string getPath() { return path; }
        public string getParent() { return Path.GetDirectoryName(path); }
        public override string ToString() { return path; }
    }
}
