using UnityEngine.StandIn;

// The scenes the game loads, as a Unity scene file would hold them: root objects with the project's components and
// the references the Inspector would set. A reference left unassigned gets a blank placeholder (Engine.Build).
public static partial class Scenes
{
    public const string First = "AgeGate";

    public static void Register()
    {
        Engine.RegisterScene(First, FirstScene);
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene(Main, MainScene);
    }
}
