using UnityEngine;

/// <summary> The shop's message popup: "fully upgraded" unless its caller writes another message after showing it </summary>
public class FullyUpgradePopUp : MonoBehaviour
{
    public UILabel m_desc;

    void OnEnable()
    {
        m_desc.text = Globals.GetText("Fully_Upgraded");
    }
}
