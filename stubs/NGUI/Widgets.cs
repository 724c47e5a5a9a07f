// NGUI stand-in: the widgets (labels, sprites, textures, progress bars, fonts, stretch). They keep the values set on them and draw nothing.
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public abstract class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1f;
}

public class UIWidget : UIRect
{
    public Color color { get; set; } = Color.white;
    public int depth { get; set; }
    public override float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
}

public abstract class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }
    public Flip flip { get; set; }
    public float fillAmount { get; set; } = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName { get; set; } = string.Empty;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
}

public class UI2DSprite : UIBasicSprite { }

public class UILabel : UIWidget
{
    public string text { get; set; } = string.Empty;
    public NGUIText.Alignment alignment { get; set; }
}

public class UIFont : MonoBehaviour
{
    public UIFont replacement { get; set; }
}

public class UIProgressBar : MonoBehaviour
{
    float current;
    public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
    public float alpha { get; set; } = 1f;
}

public class UIStretch : MonoBehaviour
{
    public Vector2 relativeSize { get; set; } = Vector2.one;
}
