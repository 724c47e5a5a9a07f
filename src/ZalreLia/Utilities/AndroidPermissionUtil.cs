using System;

namespace ZalreLia.Utilities
{
    /// <summary> Android's runtime permissions, asked through the SDK's utilities plug-in </summary>
    public static class AndroidPermissionUtil
    {
        private const string CLASS_PERMISSION_PATCH = "com.seldetro.plugins.utilities.PermissionPatch";
        public const string PERMISSION_WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";

        /// <summary> Hears whether the required permissions were all granted </summary>
        public static Action<bool> onAllRequiredPermissionGrantedCallback;

        /// <summary> Asks the permissions the game can't run without </summary>
        public static void AskRequiredPermissions(params string[] permissions)
        {
            bool granted = AndroidNativeManager.CallStatic<bool>(CLASS_PERMISSION_PATCH, "requestPermissions", AndroidNativeManager.GetContextForAndroid(), permissions);
            if (onAllRequiredPermissionGrantedCallback != null)
                onAllRequiredPermissionGrantedCallback(granted);
        }

        /// <summary> Asks the optional permissions of the app's manifest, those the ad SDKs use </summary>
        public static void AskOnlyOptionalPermissions(Action<bool> callback)
        {
            bool granted = AndroidNativeManager.CallStatic<bool>(CLASS_PERMISSION_PATCH, "requestOptionalPermissions", AndroidNativeManager.GetContextForAndroid());
            if (callback != null)
                callback(granted);
        }

        public static void OpenAppSettings()
        {
            AndroidNativeManager.CallStatic(CLASS_PERMISSION_PATCH, "openAppSettings", AndroidNativeManager.GetContextForAndroid());
        }
    }
}
