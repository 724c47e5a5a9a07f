// Engine stand-in: Input fed by the host (keys, a tap, a swipe), SceneManager over the registered scene builders,
// and LayerMask over a fixed layer table.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        LeftAlt = 308,
        Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Queue<Action> frames = new Queue<Action>();
        static Touch[] currentTouches = new Touch[0];

        public static bool anyKey { get { return held.Count > 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Parse(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get { return currentTouches; } }
        public static int touchCount { get { return currentTouches.Length; } }
        public static Touch GetTouch(int index) { return currentTouches[index]; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool touchSupported { get { return true; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }

        static KeyCode Parse(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

        /// <summary>Host: a key pressed for one frame and released on the next.</summary>
        public static void QueueKey(KeyCode key)
        {
            frames.Enqueue(() => { held.Add(key); down.Add(key); });
            frames.Enqueue(() => { held.Remove(key); up.Add(key); });
        }

        /// <summary>Host: a press on the screen for one frame (mouse button 0 and one touch), at the given point.</summary>
        public static void QueueTap(Vector2 point)
        {
            frames.Enqueue(() => { mousePosition = point; held.Add(KeyCode.Mouse0); down.Add(KeyCode.Mouse0); SetTouch(point, Vector2.zero, TouchPhase.Began); });
            frames.Enqueue(() => { held.Remove(KeyCode.Mouse0); up.Add(KeyCode.Mouse0); SetTouch(point, Vector2.zero, TouchPhase.Ended); });
        }

        /// <summary>Host: a finger moved across the screen by delta over a few frames.</summary>
        public static void QueueSwipe(Vector2 from, Vector2 delta)
        {
            const int steps = 4;
            frames.Enqueue(() => { mousePosition = from; held.Add(KeyCode.Mouse0); down.Add(KeyCode.Mouse0); SetTouch(from, Vector2.zero, TouchPhase.Began); });
            for (int i = 1; i <= steps; i++)
            {
                Vector2 p = from + delta * i / steps;
                frames.Enqueue(() => { mousePosition = p; SetTouch(p, delta / steps, TouchPhase.Moved); });
            }
            frames.Enqueue(() => { held.Remove(KeyCode.Mouse0); up.Add(KeyCode.Mouse0); SetTouch(from + delta, Vector2.zero, TouchPhase.Ended); });
        }

        /// <summary>Host: whether queued input is still to be played.</summary>
        public static bool Pending { get { return frames.Count > 0; } }

        static void SetTouch(Vector2 p, Vector2 d, TouchPhase phase)
        {
            currentTouches = new[] { new Touch { fingerId = 0, position = p, deltaPosition = d, deltaTime = Time.deltaTime, tapCount = 1, phase = phase } };
        }

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            currentTouches = new Touch[0];
            if (frames.Count > 0) frames.Dequeue()();
        }

        internal static void Reset()
        {
            held.Clear();
            frames.Clear();
            BeginFrame();
        }
    }

    public struct LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Obstacle", "AI", "Floor", "Platform", "Wall", "Coin", "PowerUp" };
        int mask;

        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { mask = intVal }; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < layers.Length ? layers[layer] : string.Empty; }

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get { return name == Engine.ActiveScene; } }
        public int buildIndex { get { return 0; } }
        public bool IsValid() { return !string.IsNullOrEmpty(name); }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadSceneAsync(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.LoadSceneAsync(sceneName); }

        internal static void RaiseSceneLoaded(string name) { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }
    }
}
