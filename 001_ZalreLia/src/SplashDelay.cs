using UnityEngine;

public class SplashDelay : MonoBehaviour {
}
