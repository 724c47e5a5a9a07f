// Engine stand-in: what Unity's serializer does for a script's fields — empty arrays, lists and strings and new
// [Serializable] objects instead of nulls, Instantiate's deep copy, JsonUtility's choice of fields — and the scene's
// blank placeholders for Inspector references left unassigned.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine.StandIn
{
    public static class Serialization
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (IsSerialized(f)) yield return f;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType()) && !t.GetElementType().IsArray;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine") return true;
            return !t.IsGenericType && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsCustomClass(Type t) { return t.IsClass && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)); }

        /// <summary>What Unity's serializer leaves in a new script: no null arrays, lists, strings or [Serializable] objects.</summary>
        public static void InitDefaults(object obj) { InitDefaults(obj, 0); }

        static void InitDefaults(object obj, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                object value = f.GetValue(obj);
                if (value == null) value = NewDefault(f.FieldType, depth);
                else if (IsCustomClass(f.FieldType) && value.GetType() == f.FieldType) InitDefaults(value, depth + 1);
                if (value != null) f.SetValue(obj, value);
            }
        }

        static object NewDefault(Type t, int depth)
        {
            if (t == typeof(string)) return string.Empty;
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (typeof(Object).IsAssignableFrom(t) || depth >= 7) return null;
            if (t.IsClass && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            object value = Activator.CreateInstance(t, true);
            if (IsCustomClass(t)) InitDefaults(value, depth + 1);
            return value;
        }

        /// <summary>The scene's part: an Inspector reference left unassigned (other than a [HideInInspector] one) gets a
        /// blank placeholder of its type, named after the field; a GameObject placeholder starts inactive.</summary>
        public static void FillSceneReferences(Component owner) { FillSceneReferences(owner, owner, 0); }

        static void FillSceneReferences(Component owner, object obj, int depth)
        {
            if (depth > 3) return;
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector), true)) continue;
                object value = f.GetValue(obj);
                if (value is Object o ? o == null : value == null)
                {
                    Object placeholder = Placeholder(owner, f.FieldType, f.Name);
                    if (placeholder != null) f.SetValue(obj, placeholder);
                }
                else if (value != null && IsCustomClass(f.FieldType)) FillSceneReferences(owner, value, depth + 1);
                else if (value is IList list && !(value is Array a && a.Length == 0))
                    foreach (object item in list)
                        if (item != null && IsCustomClass(item.GetType())) FillSceneReferences(owner, item, depth + 1);
            }
        }

        static Object Placeholder(Component owner, Type type, string name)
        {
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Object)) return null;
            if (type == typeof(GameObject))
            {
                GameObject go = new GameObject(name);
                go.transform.SetParent(owner.transform, false);
                go.SetActive(false);
                return go;
            }
            if (type == typeof(Transform) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name);
                go.transform.SetParent(owner.transform, false);
                return go.AddComponent(type);
            }
            Object asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        /// <summary>Instantiate's copy of a script's serialized fields: arrays, lists and [Serializable] objects copied,
        /// references into the copied hierarchy pointed at their copies.</summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > 7) return value;
            if (value is Object o) return map != null && map.TryGetValue(o, out Object copy) ? copy : o;
            Type t = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (!IsCustomClass(t) || value is string || t.IsValueType) return value;
            object clone = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in SerializedFields(t)) f.SetValue(clone, CopyValue(f.GetValue(value), map, depth + 1));
            return clone;
        }

        internal class UnityContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                foreach (FieldInfo f in SerializedFields(objectType))
                    if (!typeof(Object).IsAssignableFrom(f.FieldType)) members.Add(f);
                if (objectType.Assembly == typeof(Object).Assembly)
                    foreach (FieldInfo f in objectType.GetFields(BindingFlags.Instance | BindingFlags.Public)) members.Add(f);
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }
    }
}
