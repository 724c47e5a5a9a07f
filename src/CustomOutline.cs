using UnityEngine.UI;

/// <summary> The outline effect of the licence screen's button labels </summary>
public class CustomOutline : Outline
{
}
