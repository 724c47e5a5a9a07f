// NGUI stand-in: panels and scrolling. Scrolling moves the panel's transform and shifts its clipOffset back by as
// much, so the clip centre stays where it was; a scroll view's rest position is localPosition + clipOffset.
using UnityEngine;

public class UIPanel : UIRect
{
    public int depth { get; set; }
    public Vector2 clipOffset { get; set; }

    internal Vector3 clipCentre { get { return transform.TransformPoint(clipOffset); } }

    internal void MoveTo(Vector3 position)
    {
        Vector3 offset = position - transform.localPosition;
        transform.localPosition = position;
        clipOffset -= new Vector2(offset.x, offset.y);
    }
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onDragFinished;

    public void ResetPosition()
    {
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null) spring.enabled = false;
        UIPanel panel = GetComponent<UIPanel>();
        panel.MoveTo(transform.localPosition + (Vector3)panel.clipOffset);
    }
}

[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 position = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
        if ((position - target).sqrMagnitude < 0.01f)
        {
            position = target;
            enabled = false;
        }
        GetComponent<UIPanel>().MoveTo(position);
    }
}

/// <summary>Its centred object is the active child nearest the centre of the panel it scrolls in.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject
    {
        get
        {
            Vector3 centre = NGUITools.FindInParents<UIPanel>(gameObject).clipCentre;
            GameObject nearest = null;
            float best = float.MaxValue;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeInHierarchy) continue;
                float d = (child.position - centre).sqrMagnitude;
                if (d < best)
                {
                    best = d;
                    nearest = child.gameObject;
                }
            }
            return nearest;
        }
    }
}

/// <summary>Lays out its active children in cells on Start and on Reposition, maxPerLine to a line (0: one line).</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void Start() { Reposition(); }

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            if (arrangement == Arrangement.Vertical) { int s = x; x = y; y = s; }
            child.localPosition = new Vector3(cellWidth * x, cellHeight * -y, child.localPosition.z);
            i++;
        }
    }
}
