using UnityEngine;
using UnityEngine.StandIn;

// The scenes the game loads, as a Unity scene file would hold them: root objects with the project's components and
// the references the Inspector would set. A reference left unassigned gets a blank placeholder (Engine.Build).
public static partial class Scenes
{
    public const string First = "Splash";

    public static void Register()
    {
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene(Main, MainScene);
    }

    static void Splash()
    {
        new GameObject("SplashDelay").AddComponent<SplashDelay>();
    }
}
