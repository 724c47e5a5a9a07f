// NGUI stand-in: UICamera's event state and Notify, UIButton (runs its onClick delegates on NGUI's OnClick), EventDelegate and NGUITools.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ControlScheme { Mouse, Touch, Controller }

    public class MouseOrTouch
    {
        public GameObject current;
    }

    public static bool inputHasFocus;
    public static MouseOrTouch currentTouch;
    public static MouseOrTouch controller = new MouseOrTouch();
    public static ControlScheme currentScheme;

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public void Execute() { callback(); }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray()) del.Execute();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    string normal = string.Empty;

    /// <summary>The sprite shown at rest; setting it shows it on the button's sprite.</summary>
    public string normalSprite
    {
        get { return normal; }
        set
        {
            normal = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    void OnClick()
    {
        if (isActiveAndEnabled) EventDelegate.Execute(onClick);
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab, parent.transform, false);
        Transform t = go.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go.GetComponentInParent<T>();
    }
}
