using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts one of the example's scenes as the program does and drives it with the host's
// commands; the engine and the game's static state start afresh.
public abstract class Play
{
    protected Play()
    {
        Engine.Reset();
        PlayerHealth.health = 100;
        PauseTextureontroller.Pause = false;
        WeaponScript.firePressed = WeaponScript.aimPressed = WeaponManager.changePressed = false;
    }

    protected static void Start(string scene) { Host.Start(scene); }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Assert.Equal("", Host.Run(command));
    }

    protected static GameObject Go(string name) { return Host.Find(name); }
    protected static T Get<T>(string name) where T : Component { return Go(name).GetComponent<T>(); }
    protected static bool Active(string name) { return Go(name) != null && Go(name).activeInHierarchy; }
    protected static string TextureOf(string name) { return Go(name).guiTexture.texture.name; }
    protected static string TextOf(string name) { return Go(name).guiText.text; }
    protected static string Playing(string name) { var s = Go(name).animation.playingState; return s == null ? null : s.name; }
    protected static bool Sounds(string name, string clip) { var a = Go(name).audio; return a.clip && a.clip.name == clip && a.isPlaying; }
    protected static bool Logged(string text) { return Engine.Log.Any(line => line.Contains(text)); }
    protected static int Count(string name) { return Engine.Objects.Count(go => go.name == name && go.activeInHierarchy); }
    protected static void Wait(float seconds) { Host.Wait(seconds); }

    // Frames run until the condition holds, for at most the given time.
    protected static bool WaitFor(Func<bool> condition, float seconds = 10)
    {
        for (float t = 0; t < seconds; t += 0.02f)
        {
            if (condition()) return true;
            Engine.Step();
        }
        return condition();
    }
}
