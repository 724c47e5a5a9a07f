using UnityEngine;

public class SplashDelay : MonoBehaviour {
	// The SDK has its game variables and files (the server's, else its saved copy): the main scene may read them.
	public static bool bGameDataLoaded;

	void Awake() {
		ZalreLia.ZalreLiaManager.Initialize();
		ZalreLia.GameBalancing.GameBalancingPlugin.Initialize(ZalreLia.Utilities.DeviceInfoManager.GetLanguage(), false, () => {
			bGameDataLoaded = true;
			ZalreLia.ZalreLiaManager.RegisterRGPushNotification();
		});
	}
}
