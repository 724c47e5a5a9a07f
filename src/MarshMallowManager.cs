using UnityEngine;
using ZalreLia.Utilities;

/// <summary> Android's runtime storage permission (since Marshmallow): while it is missing, the popup asks for it </summary>
public class MarshMallowManager : MonoBehaviour
{
    public static MarshMallowManager Instance;
    public static bool hasUserGoneToSettings;

    public MarshmallowPopUp popUp;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        AndroidPermissionUtil.onAllRequiredPermissionGrantedCallback = OnPermissionResult;
        OnPermissionResult(popUp.isPermissionGranted(AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE));
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause && hasUserGoneToSettings)
        {
            hasUserGoneToSettings = false;
            OnPermissionResult(popUp.isPermissionGranted(AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE));
        }
    }

    public void AskMarshmallowPermission()
    {
        AndroidPermissionUtil.AskRequiredPermissions(AndroidPermissionUtil.PERMISSION_WRITE_EXTERNAL_STORAGE);
    }

    void OnPermissionResult(bool granted)
    {
        if (granted)
            popUp.HidePopUp();
        else
            popUp.EnablePopup();
    }
}
