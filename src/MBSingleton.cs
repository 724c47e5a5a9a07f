/// <summary> A scene's single instance of T, made if the scene has none: Analytics.MonoSingleton under the name the UI scripts use </summary>
public class MBSingleton<T> : Analytics.MonoSingleton<T> where T : UnityEngine.MonoBehaviour
{
}
