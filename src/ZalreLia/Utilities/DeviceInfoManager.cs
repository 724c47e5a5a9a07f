using UnityEngine;

namespace ZalreLia.Utilities
{
    public enum Plateform
    {
        None,
        Android,
        IOS,
        Amazon,
        TVOS_IOS,
        TIZEN,
        TvOS = TVOS_IOS,
        Tizen = TIZEN,
        NotAssigned = None
    }

    public static class DeviceInfoManager
    {
        /// <summary> Language the game has chosen; the device's language if unset </summary>
        public static string language;

        public static Plateform GetPlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return Plateform.Android;
                case RuntimePlatform.IPhonePlayer:
                    return Plateform.IOS;
            }
            return Plateform.None;
        }

        public static string GetBuildVersion()
        {
            return Application.version;
        }

        public static string GetBundleIdentifier()
        {
            return Application.identifier;
        }

        public static string GetDeviceUniqueIdentifier()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        public static string GetLanguage()
        {
            return string.IsNullOrEmpty(language) ? Application.systemLanguage.ToString() : language;
        }
    }
}
