// Engine stand-in: the stand-in's own host API (not Unity's). It keeps the live objects, calls the Unity messages by
// reflection, runs coroutines and Invoke, destroys at the end of a frame, loads scenes through registered builders
// and runs frames at a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<CoroutineRunner> coroutines = new List<CoroutineRunner>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();
        static List<Component> building;
        static string pendingScene;
        static AsyncOperation pendingSceneOperation;
        static bool inFrame;

        /// <summary>The fixed frame step, in seconds.</summary>
        public static float FrameStep = 1f / 30f;

        /// <summary>When set, each frame waits for its step of wall-clock time, as a player's device does; else frames
        /// run as fast as they can.</summary>
        public static bool RealTime;
        static readonly System.Diagnostics.Stopwatch wall = System.Diagnostics.Stopwatch.StartNew();
        static double lastFrame;

        public static string ActiveScene { get; private set; } = string.Empty;

        public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

        public static bool HasScene(string name) { return sceneBuilders.ContainsKey(name); }

        /// <summary>Loads a scene now, or at the end of the current frame when called from the game's code.</summary>
        public static void LoadScene(string name)
        {
            if (!sceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = name;
            if (!inFrame) FinishPendingLoad();
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            if (!sceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                op.Complete();
                return op;
            }
            op.sceneName = name;
            op.progress = 0.9f;
            pendingSceneOperation = op;
            return op;
        }

        static void FinishPendingLoad()
        {
            if (pendingSceneOperation != null && pendingSceneOperation.allowSceneActivation && pendingScene == null)
            {
                pendingScene = pendingSceneOperation.sceneName;
                pendingSceneOperation.Complete();
                pendingSceneOperation = null;
            }
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.persistent && !go.isAsset) DestroyNow(go);
            ActiveScene = name;
            Time.OnSceneLoaded();
            Build(sceneBuilders[name]);
            SceneManager.RaiseSceneLoaded(name);
        }

        /// <summary>Runs a builder as a scene would load: objects created inside get their Inspector defaults first,
        /// and their Awake and OnEnable only once the whole builder has run.</summary>
        public static void Build(Action builder) { Build(builder, true); }

        internal static void Build(Action builder, bool placeholders)
        {
            List<Component> outer = building;
            building = new List<Component>();
            List<Component> created = building;
            try
            {
                builder();
                if (placeholders) foreach (Component c in created.ToArray()) Serialization.FillSceneReferences(c);
            }
            finally
            {
                building = outer;
            }
            foreach (Component c in created)
                if (c is MonoBehaviour mb && c.Alive && c.go.activeInHierarchy) Activate(mb);
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameStep));
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Runs frames until the condition holds or the seconds of game time have passed; answers the condition.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds && !condition(); t += FrameStep) Step();
            return condition();
        }

        public static void Step()
        {
            if (RealTime)
            {
                double wait = lastFrame + FrameStep - wall.Elapsed.TotalSeconds;
                if (wait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
                lastFrame = wall.Elapsed.TotalSeconds;
            }
            inFrame = true;
            try
            {
                Time.Advance(FrameStep);
                Input.BeginFrame();
                foreach (MonoBehaviour mb in Behaviours())
                    if (!mb.started && mb.isActiveAndEnabled)
                    {
                        mb.started = true;
                        Message(mb, "Start", null);
                    }
                foreach (MonoBehaviour mb in Behaviours())
                    if (mb.started && mb.isActiveAndEnabled) Message(mb, "Update", null);
                RunInvocations();
                ResumeCoroutines(false);
                foreach (MonoBehaviour mb in Behaviours())
                    if (mb.started && mb.isActiveAndEnabled) Message(mb, "LateUpdate", null);
                Physics.CheckTriggers();
                ResumeCoroutines(true);
                RunDestroyQueue();
                FinishPendingLoad();
            }
            finally
            {
                inFrame = false;
            }
        }

        /// <summary>Sends OnApplicationPause to every live behaviour, as the device does when the app goes to the background and back.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours()) Message(mb, "OnApplicationPause", paused);
        }

        /// <summary>Destroys every object, coroutine and timer, and resets time: a fresh process for the next run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invocations.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            pendingSceneOperation = null;
            ActiveScene = string.Empty;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.Alive && !go.isAsset) yield return go;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.Alive && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && c.Alive) all.Add(mb);
            return all;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            Component c;
            if (type == typeof(RectTransform))
            {
                if (go.transform is RectTransform rt) return rt;
                c = ReplaceTransform(go);
            }
            else
            {
                c = (Component)NewScript(type);
                c.go = go;
                go.components.Add(c);
                Serialization.InitDefaults(c);
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            if (building != null) building.Add(c);
            else if (c is MonoBehaviour mb && go.activeInHierarchy) Activate(mb);
            return c;
        }

        /// <summary>A script without a parameterless constructor is made as Unity makes it: only its base classes' constructors run.</summary>
        static object NewScript(Type type)
        {
            Type t = type;
            while (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) t = t.BaseType;
            if (t == type) return Activator.CreateInstance(type, true);
            object script = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(script, null);
            return script;
        }

        static RectTransform ReplaceTransform(GameObject go)
        {
            Transform old = go.transform;
            RectTransform rt = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rt.go = go;
            rt.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            foreach (Transform child in old.children) { child.parentTransform = rt; rt.children.Add(child); }
            go.components[0] = rt;
            typeof(GameObject).GetField("transformComponent", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(go, rt);
            old.destroyed = true;
            return rt;
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfFlag == value) return;
            bool was = go.activeInHierarchy;
            go.activeSelfFlag = value;
            HierarchyChanged(go, was);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (building != null) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) ActivateTree(go);
            else if (!now && wasActive) DeactivateTree(go);
        }

        static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && c.Alive) Activate(mb);
            foreach (Transform child in go.transform.children.ToArray()) ActivateTree(child.gameObject);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && c.Alive) Deactivate(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake", null);
            }
            if (mb.enabledFlag && !mb.onEnableCalled && mb.Alive && mb.go.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Message(mb, "OnEnable", null);
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            StopCoroutines(mb, c => true);
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Message(mb, "OnDisable", null);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabledFlag == value) return;
            b.enabledFlag = value;
            if (!(b is MonoBehaviour mb) || b.go == null || !b.go.activeInHierarchy || building != null) return;
            if (value) Activate(mb);
            else if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Message(mb, "OnDisable", null);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj.destroyPending) return;
            obj.destroyPending = true;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            if (!inFrame && delay <= 0) RunDestroyQueue();
        }

        static void RunDestroyQueue()
        {
            foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
                if (entry.Value <= Time.time)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) DeactivateTree(go);
                DestroyTree(go);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.go.activeInHierarchy) Deactivate(mb);
                    if (mb.awoken) Message(mb, "OnDestroy", null);
                }
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken) Message(mb, "OnDestroy", null);
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
            invocations.RemoveAll(i => i.owner.go == go);
            coroutines.RemoveAll(r => r.owner.go == go);
        }

        /// <summary>Calls a Unity message on one behaviour; an exception is logged, as the engine does, and the frame goes on.</summary>
        internal static void Message(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            object result = Invoke(mb, m, arg);
            if (result is IEnumerator routine) StartCoroutine(mb, routine, name);
        }

        internal static object Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            return Invoke(mb, m, arg);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                return m.Invoke(mb, ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (messageCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0)) found = m;
            messageCache[key] = found;
            return found;
        }

        internal static void SendMessage(GameObject go, string name, object value, bool requireReceiver)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && c.Alive && FindMethod(mb.GetType(), name) != null)
                {
                    received = true;
                    Message(mb, name, value);
                }
            if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            CoroutineRunner runner = new CoroutineRunner(owner, routine, methodName);
            coroutines.Add(runner);
            runner.MoveNext();
            return runner;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<CoroutineRunner> which)
        {
            foreach (CoroutineRunner r in coroutines.ToArray())
                if (r.owner == owner && which(r))
                {
                    r.Finish();
                    coroutines.Remove(r);
                }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (CoroutineRunner r in coroutines.ToArray())
            {
                if (r.isDone || !r.owner.Alive) { coroutines.Remove(r); continue; }
                if (r.Ready(endOfFrame)) r.MoveNext();
                if (r.isDone) coroutines.Remove(r);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invocations.Exists(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvocations()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.time > Time.time || !invocations.Contains(i)) continue;
                if (i.repeat > 0) i.time += i.repeat;
                else invocations.Remove(i);
                if (i.owner.Alive && i.owner.go.activeInHierarchy) Call(i.owner, i.method, null);
            }
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }
    }
}
