using ZalreLia.Utilities;

namespace ZalreLia
{
    /// <summary> The image the SDK's Android plug-in shows behind Unity's view from the app's launch </summary>
    public static class UnityBGImageManager
    {
        public static void HideAndDestroyImage()
        {
            AndroidNativeManager.CallStatic("com.seldetro.plugins.utilities.UnityBGImage", "hideAndDestroyImage", AndroidNativeManager.GetContextForAndroid());
        }
    }
}
