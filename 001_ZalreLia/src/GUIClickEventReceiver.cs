using UnityEngine;

public enum ClickType
{
    DisablePopup
}

/// <summary> A popup's button: its click does what its click type names </summary>
public class GUIClickEventReceiver : MonoBehaviour
{
    public ClickType clickType;

    void OnClick()
    {
        switch (clickType)
        {
            case ClickType.DisablePopup:
                transform.parent.gameObject.SetActive(false);
                break;
        }
    }
}
