// Engine stand-in: Object.Instantiate. A GameObject is cloned with its children and components; a script gets a
// copy of its serialized fields, an engine or plug-in component a copy of all its fields; references into the cloned
// hierarchy point at the clones.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyAllFields(original, copy, null);
                Serialization.CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Engine.Build(() =>
            {
                clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyComponent(c, (Component)pair.Value, map);
                Transform t = clone.transform;
                if (parent != null) t.SetParent(parent, worldSpace);
                if (position.HasValue) t.position = position.Value;
                if (rotation.HasValue) t.rotation = rotation.Value;
            }, false);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfFlag = source.activeSelfFlag;
            Transform st = source.transform;
            if (st is RectTransform) go.AddComponent<RectTransform>();
            Transform t = go.transform;
            CopyAllFields(st, t, map);
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.components)
                if (!(c is Transform) && c.Alive) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in st.children)
                CloneTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static void CopyComponent(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
            CopyAllFields(from, to, map);
            Serialization.CopyFields(from, to, map);
        }

        /// <summary>Copies the fields that engine and plug-in classes declare (not the engine's own bookkeeping).</summary>
        static void CopyAllFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                if (t.Assembly != typeof(Object).Assembly) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.DeclaringType == typeof(Transform) && (f.Name == "parentTransform" || f.Name == "children")) continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map != null && map.TryGetValue(o, out Object mapped)) value = mapped;
                    f.SetValue(to, value);
                }
            }
        }
    }
}
