using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZalreLia.Utilities
{
    /// <summary> Runs actions handed over from any thread in the next frame, on Unity's main thread </summary>
    public class RGUnityMainThreadHelper : MonoBehaviour
    {
        static RGUnityMainThreadHelper instance;
        static readonly Queue<Action> actions = new Queue<Action>();

        public static void CreateInstance()
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("RGUnityMainThreadHelper");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<RGUnityMainThreadHelper>();
            }
        }

        public static void ExecuteActionOnMainThread(Action action)
        {
            lock (actions)
            {
                actions.Enqueue(action);
            }
        }

        void Update()
        {
            while (true)
            {
                Action action;
                lock (actions)
                {
                    if (actions.Count == 0)
                        return;
                    action = actions.Dequeue();
                }
                action();
            }
        }
    }
}
