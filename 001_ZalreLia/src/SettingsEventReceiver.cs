using UnityEngine;

/// <summary> The settings panel's Facebook button: its label, and the label's text when signed out </summary>
public class SettingsEventReceiver : MonoBehaviour
{
    public UILabel fb_Label;
    public string loggedOut;
}
