using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Stubs.Server;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs the game as a fresh install: an emptied device data folder, no objects, time at zero, the
/// example's scenes registered, and the console lines kept for the test to read.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    readonly Application.LogCallback keep;

    protected GameTest()
    {
        NewProcess();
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

    /// <summary>The SDK's game-variable, pref and pricing state, the age gate's, Facebook's, the splash's and the welcome back's, as a new process has it (strings, numbers and nulls).</summary>
    static readonly Dictionary<FieldInfo, object> fresh = new Dictionary<FieldInfo, object>();

    static GameTest()
    {
        foreach (Type t in new[] { typeof(ZalreLia.GameVariables.GameVariableAPI), typeof(ZalreLia.GameBalancing.GameBalancingPlugin), typeof(ZalreLia.Utilities.RGPlayerPref), typeof(AgeGate.AgeGateManager),
            typeof(Facebook.Unity.FB), typeof(FacebookSDKManager), typeof(SplashDelay), typeof(WelcomeBackPanel), typeof(GameManager).Assembly.GetType("ZalreLia.PricingTool.PricingToolManager") })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) fresh[f] = f.GetValue(null);
    }

    /// <summary>Objects, time and that state as a new process has them; the device's files stay.</summary>
    protected static void NewProcess()
    {
        Engine.Reset();
        foreach (KeyValuePair<FieldInfo, object> f in fresh) f.Key.SetValue(null, f.Value);
    }

    protected bool Logged(string text) { lock (Log) return Log.Exists(l => l.Contains(text)); }

    /// <summary>The player's taps, each on an active object of that name.</summary>
    protected static void Tap(params string[] names)
    {
        foreach (string name in names) Assert.Equal(string.Empty, Program.Command("tap " + name));
    }

    /// <summary>Points the server at a fresh copy of its data files, for the test to change; answers the copy's folder.</summary>
    protected static string CopyServerData(GameServer server)
    {
        string copy = Path.Combine(Application.DataRoot, "server");
        if (Directory.Exists(copy)) Directory.Delete(copy, true);
        Directory.CreateDirectory(copy);
        foreach (string file in Directory.GetFiles(server.DataFolder)) File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
        server.DataFolder = copy;
        return copy;
    }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }

    protected static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= keep;
        Engine.Reset();
    }
}
