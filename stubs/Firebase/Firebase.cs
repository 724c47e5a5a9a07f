// Firebase stand-in: FirebaseApp (its dependency check answers Available at once) and Analytics, which writes each
// event to the log as "Firebase event: NAME {param=value, ...}".
using System;
using System.Globalization;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public sealed class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        public static DependencyCheck CheckAndFixDependenciesAsync() { return new DependencyCheck(); }
    }

    /// <summary>A completed check; its continuation runs at once on the caller's thread, so the app is ready when Awake returns.</summary>
    public sealed class DependencyCheck : Task<DependencyStatus>
    {
        internal DependencyCheck() : base(() => DependencyStatus.Available) { RunSynchronously(); }

        public new Task ContinueWith(Action<Task<DependencyStatus>> continuationAction)
        {
            continuationAction(this);
            return CompletedTask;
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string text;

        public Parameter(string parameterName, string parameterValue) { text = parameterName + "=" + parameterValue; }
        public Parameter(string parameterName, long parameterValue) { text = parameterName + "=" + parameterValue; }
        public Parameter(string parameterName, double parameterValue) { text = parameterName + "=" + parameterValue.ToString(CultureInfo.InvariantCulture); }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, long parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, double parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("Firebase event: " + name + " {" + string.Join(", ", Array.ConvertAll(parameters, p => p.text)) + "}");
        }
    }
}
