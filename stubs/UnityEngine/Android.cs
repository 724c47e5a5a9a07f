// Engine stand-in: AndroidJavaClass and AndroidJavaObject. A Java class is answered by the C# class in stubs/Device/
// marked with its Java name; a call that nothing there answers is logged and returns the default.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    /// <summary>Marks a device stand-in class as the Java class of that name: its public methods answer the Java calls.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class JavaClassAttribute : Attribute
    {
        public readonly string Name;
        public JavaClassAttribute(string name) { Name = name; }
    }

    static class JavaBridge
    {
        static Dictionary<string, Type> classes;

        internal static Type Find(string javaName)
        {
            if (classes == null)
            {
                classes = new Dictionary<string, Type>();
                foreach (Type t in typeof(JavaBridge).Assembly.GetTypes())
                    foreach (JavaClassAttribute a in t.GetCustomAttributes(typeof(JavaClassAttribute), false)) classes[a.Name] = t;
            }
            classes.TryGetValue(javaName, out Type found);
            return found;
        }

        internal static object Call(Type type, object target, string javaName, string method, object[] args)
        {
            MethodInfo m = null;
            if (type != null)
                foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance)))
                    if (candidate.Name == method && candidate.GetParameters().Length == args.Length) m = candidate;
            if (m == null)
            {
                Debug.Log("AndroidJavaObject: no answer on this device for " + javaName + "." + method);
                return null;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] converted = new object[args.Length];
            for (int i = 0; i < args.Length; i++) converted[i] = Convert(args[i], ps[i].ParameterType);
            try
            {
                return m.Invoke(target, converted);
            }
            catch (TargetInvocationException e)
            {
                throw new AndroidJavaException(e.InnerException.Message);
            }
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is AndroidJavaObject o && type.IsInstanceOfType(o.target)) return o.target;
            return System.Convert.ChangeType(value, type);
        }

        internal static T Result<T>(object value)
        {
            if (value == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
            return (T)Convert(value, typeof(T));
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.StandIn;

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly object target;
        internal readonly string className;
        internal readonly Type type;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            type = JavaBridge.Find(className);
            if (type != null && !type.IsAbstract) target = Activator.CreateInstance(type, args);
        }

        internal AndroidJavaObject(object target)
        {
            this.target = target;
            type = target.GetType();
            className = type.Name;
        }

        protected AndroidJavaObject(string className, bool isClass)
        {
            this.className = className;
            type = JavaBridge.Find(className);
        }

        public void Call(string methodName, params object[] args) { JavaBridge.Call(type, target, className, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return JavaBridge.Result<T>(JavaBridge.Call(type, target, className, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { JavaBridge.Call(type, null, className, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return JavaBridge.Result<T>(JavaBridge.Call(type, null, className, methodName, args)); }

        public T Get<T>(string fieldName) { return JavaBridge.Result<T>(Field(fieldName, false)?.GetValue(target)); }
        public void Set<T>(string fieldName, T val) { Field(fieldName, false)?.SetValue(target, val); }
        public T GetStatic<T>(string fieldName) { return JavaBridge.Result<T>(Field(fieldName, true)?.GetValue(null)); }
        public void SetStatic<T>(string fieldName, T val) { Field(fieldName, true)?.SetValue(null, val); }

        FieldInfo Field(string name, bool isStatic)
        {
            FieldInfo f = type?.GetField(name, BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance));
            if (f == null) Debug.Log("AndroidJavaObject: no field on this device for " + className + "." + name);
            return f;
        }

        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public IntPtr GetRawClass() { return IntPtr.Zero; }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    public static class AndroidJNIHelper
    {
        public static bool debug { get; set; }
    }
}
