using UnityEngine;

public class iPhoneXLayout : MonoBehaviour
{
    public static bool bIsIphoneX = false;

	private void Awake ()
	{
		// Persists across scene loads; the static flag is shared by every instance.
		DontDestroyOnLoad(this.gameObject);
	}

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update () {
	
	}
}
