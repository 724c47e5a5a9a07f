using UnityEngine;

public class SplashDelay : MonoBehaviour {
	void Awake() {
		ZalreLia.ZalreLiaManager.Initialize();
		ZalreLia.GameBalancing.GameBalancingPlugin.Initialize(ZalreLia.Utilities.DeviceInfoManager.GetLanguage(), false, ZalreLia.ZalreLiaManager.RegisterRGPushNotification);
	}
}
