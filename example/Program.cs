using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Stubs.Server;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

// The host's part of the game: Unity's place. It starts the server stand-in, builds the scenes the game loads, runs
// frames and reads the player's typed input:
//   tap NAME | tap | key NAME | swipe left|right|up|down | wait SECONDS | screen | quit
public static class Program
{
    public static int Main(string[] args)
    {
        using (GameServer server = GameServer.Start())
        {
            bool quit = false;
            Application.Quitting += () => quit = true;
            Engine.RealTime = true;
            Scenes.Register();
            Engine.LoadScene(Scenes.First);
            Engine.Run(0.5f);
            string line;
            while (!quit && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                string answer = Command(line);
                if (answer.Length > 0) Console.WriteLine(answer);
            }
        }
        return 0;
    }

    /// <summary>Plays one typed command and answers what the host has to say about it.</summary>
    public static string Command(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return string.Empty;
        string arg = words.Length > 1 ? words[1].Trim() : null;
        switch (words[0])
        {
            case "tap":
                if (arg == null) Input.QueueTap(new Vector2(Screen.width / 2f, Screen.height / 2f));
                else if (!Tap(arg)) return "nothing active named " + arg;
                break;
            case "key":
                if (!Enum.TryParse(arg, true, out KeyCode key)) return "no key named " + arg;
                Input.QueueKey(key);
                break;
            case "swipe":
                Vector2 d = arg == "left" ? Vector2.left : arg == "right" ? Vector2.right : arg == "up" ? Vector2.up : Vector2.down;
                Input.QueueSwipe(new Vector2(Screen.width / 2f, Screen.height / 2f), d * Screen.width / 3f);
                break;
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "wait SECONDS: a number of seconds";
                Engine.Run(seconds);
                return string.Empty;
            case "screen":
                return Screenshot();
            default:
                return "commands: tap NAME | tap | key NAME | swipe left|right|up|down | wait SECONDS | screen | quit";
        }
        while (Input.Pending) Engine.Step();
        Engine.Run(0.2f);
        return string.Empty;
    }

    /// <summary>A tap on a named object: the uGUI pointer events (a button's onClick), else NGUI's OnPress and OnClick.</summary>
    public static bool Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null) return false;
        PointerEventData data = new PointerEventData(EventSystem.current) { pointerPress = target, pointerEnter = target };
        if (target.GetComponents<IEventSystemHandler>().Length > 0)
        {
            if (Covered(target)) return true;
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerEnterHandler);
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler);
            Engine.Step();
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler);
            ExecuteEvents.Execute(target, data, ExecuteEvents.pointerExitHandler);
        }
        else
        {
            target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            Engine.Step();
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
        return true;
    }

    /// <summary>uGUI's raycast: a later child of the target's canvas with an active Image of its own is drawn over the target and takes the tap.</summary>
    static bool Covered(GameObject target)
    {
        Transform panel = target.transform;
        while (panel.parent != null && panel.parent.GetComponent<Canvas>() == null) panel = panel.parent;
        for (int i = panel.GetSiblingIndex() + 1; panel.parent != null && i < panel.parent.childCount; i++)
        {
            UnityEngine.UI.Image cover = panel.parent.GetChild(i).GetComponent<UnityEngine.UI.Image>();
            if (cover != null && cover.raycastTarget && cover.gameObject.activeInHierarchy) return true;
        }
        return false;
    }

    /// <summary>The renderer's stand-in: the active objects of the scene, with the texts their labels show.</summary>
    public static string Screenshot()
    {
        List<string> lines = new List<string> { "[" + Engine.ActiveScene + "]" };
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            if (go.transform.parent == null) Describe(go.transform, 0, lines);
        return string.Join(Environment.NewLine, lines);
    }

    static void Describe(Transform t, int depth, List<string> lines)
    {
        if (!t.gameObject.activeInHierarchy) return;
        string text = string.Empty;
        foreach (Component c in t.GetComponents<Component>())
        {
            PropertyInfo p = c.GetType().GetProperty("text", typeof(string));
            if (p != null && !string.IsNullOrEmpty((string)p.GetValue(c))) text += " \"" + p.GetValue(c) + "\"";
        }
        lines.Add(new string(' ', depth * 2) + t.name + text);
        foreach (Transform child in t) Describe(child, depth + 1, lines);
    }
}
