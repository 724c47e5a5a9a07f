using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs the game as a fresh install: an emptied device data folder, no objects, time at zero, the
/// example's scenes registered, and the console lines kept for the test to read.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    readonly Application.LogCallback keep;

    protected GameTest()
    {
        Engine.Reset();
        string root = Path.Combine(Path.GetTempPath(), "ZalreLiaTests", Environment.ProcessId.ToString());
        if (Directory.Exists(root)) Directory.Delete(root, true);
        Application.DataRoot = root;
        Application.version = "1.0";
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Debug.WriteToConsole = false;
        keep = (message, stack, type) => { lock (Log) Log.Add(message); };
        Application.logMessageReceived += keep;
        Scenes.Register();
    }

    protected bool Logged(string text) { lock (Log) return Log.Exists(l => l.Contains(text)); }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= keep;
        Engine.Reset();
    }
}
