using UnityEngine;

public class SplashDelay : MonoBehaviour {
	void Awake() { ZalreLia.ZalreLiaManager.Initialize(); ZalreLia.ZalreLiaManager.RegisterRGPushNotification(); }
}
