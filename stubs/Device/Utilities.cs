// Device stand-in: the Java side of the maker's utilities plug-in (com.seldetro.plugins.utilities): Android's runtime
// permissions (PermissionPatch: each missing until the game asks and the player grants it in the system's dialog, kept
// in the device's data folder), the app's settings screen, toasts (written to the log as "Toast: TEXT") and the image
// shown behind Unity's view from the launch.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace Stubs.Device
{
    [JavaClass("com.seldetro.plugins.utilities.PermissionPatch")]
    public class PermissionPatch
    {
        /// <summary>The manifest's optional permission: the microphone, which the audio ad network (Zapr) listens with.</summary>
        const string Optional = "android.permission.RECORD_AUDIO";

        static string GrantedFile { get { return Path.Combine(Application.DataRoot, "granted_permissions.txt"); } }

        /// <summary>The player grants a permission (the system's dialog, or a test's switch for the app's settings screen).</summary>
        public static void Grant(string permission)
        {
            Directory.CreateDirectory(Application.DataRoot);
            File.AppendAllText(GrantedFile, permission + "\n");
        }

        public static bool isPermissionGranted(Activity context, string permission)
        {
            return File.Exists(GrantedFile) && Array.IndexOf(File.ReadAllLines(GrantedFile), permission) >= 0;
        }

        public static bool requestPermissions(Activity context, string[] permissions)
        {
            foreach (string permission in permissions)
                if (!isPermissionGranted(context, permission)) Grant(permission);
            return true;
        }

        public static bool requestOptionalPermissions(Activity context) { return requestPermissions(context, new[] { Optional }); }

        public static void openAppSettings(Activity context) { Debug.Log("Android settings: app info of " + context.getPackageName()); }
    }

    [JavaClass("com.seldetro.plugins.utilities.AndroidDialogUtil")]
    public class AndroidDialogUtil
    {
        public static void showToast(Activity context, string message, int duration, int position) { Debug.Log("Toast: " + message); }
    }

    [JavaClass("com.seldetro.plugins.utilities.UnityBGImage")]
    public class UnityBGImage
    {
        /// <summary>Nothing is drawn on this device, so there is no image to take away.</summary>
        public static void hideAndDestroyImage(Activity context) { }
    }
}
