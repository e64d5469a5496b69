/*
 * Drives a game built by Scenes from typed commands. Start registers the scenes on its first call
 * and loads one. Run parses a command line, acts on the named object and returns text to print.
 * Wait, Load, Touch and Run feed Engine.Step frames of 0.02 seconds. Describe and Show read state
 * back, and Show formats every value that Describe and the prefs command print.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// The host's part: passes typed input and time to the engine and reads back what is there.
public static class Host
{
    /// <summary>
    /// Every Engine.Step call here passes this one frame length, so one second of Wait is 50 steps.
    /// </summary>
    const float Frame = 0.02f;
    static bool registered;

    public static void Start(string scene)
    {
        // The flag lets Scenes.Register run on the first Start only; later calls go straight to
        // Load.
        if (!registered) Scenes.Register();
        registered = true;
        Load(scene);
    }

    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        // Two frames run after the load, so Run's first command meets a scene that has already
        // been stepped.
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    // An active object of that name, else an inactive one.
    public static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(go => go.name == name);
    }

    public static void Wait(float seconds)
    {
        // The step count is the nearest whole number of frames: 1 second gives 50 steps and 0.5
        // gives 25. Zero or negative time runs none, and the loop stops early once
        // Engine.QuitRequested is set.
        for (int i = (int)Math.Round(seconds / Frame); i > 0 && !Engine.QuitRequested; i--) Engine.Step(Frame);
    }

    public static string Run(string line)
    {
        // Runs of spaces collapse, so "click  Fire" and "click Fire" are the same command; only
        // spaces separate words.
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string command = words[0];
        // gui and prefs take no object name, so they are handled before the two-word check.
        if (command == "gui") return string.Join("\n", Engine.GuiDraws);
        if (command == "prefs") return string.Join("\n", PlayerPrefs.Entries.Select(e => e.Key + " = " + Show(e.Value)));
        if (words.Length < 2) return "unknown command: " + line;
        // wait and load take a plain argument rather than an object, so they return before Find.
        // The number is read with the invariant culture, so 0.5 works and 0,5 does not.
        if (command == "wait") { Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return ""; }
        if (command == "load") { Load(words[1]); return ""; }
        var go = Find(words[1]);
        if (go == null) return "no object named " + words[1];
        // Commands that change state break out to the single frame below. show and touch return
        // directly; touch has already run its own frames.
        switch (command)
        {
            case "show": return Describe(go);
            case "click": Engine.Click(go); break;
            case "touch": return Touch(go);
            // send needs a method name. A fourth word becomes one argument through Argument, and
            // later words are ignored. A send with no method name falls to default.
            case "send" when words.Length >= 3:
                go.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
                break;
            case "move" when words.Length == 5:
                go.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            default: return "unknown command: " + line;
        }
        Engine.Step(Frame);
        return "";
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static object Argument(string word)
    {
        int i;
        float f;
        bool b;
        // The order of tries decides the type: "3" becomes an int, "3.5" a float, "True" or
        // "false" a bool, and anything else stays a string.
        if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (bool.TryParse(word, out b)) return b;
        return word;
    }

    // A finger rests on the middle of the object's GUITexture, lifts, and one more frame runs.
    static string Touch(GameObject go)
    {
        var gui = go.guiTexture;
        if (gui == null) return go.name + " has no GUITexture";
        Vector3 p = go.transform.position;
        // This is the middle of the inset in pixels. With the 80-pixel square from Scenes.Gui, x
        // .9 on a screen 1000 pixels wide gives 900 - 40 + 40 = 900.
        var at = new Vector2(p.x * Screen.width + gui.pixelInset.x + gui.pixelInset.width / 2,
            p.y * Screen.height + gui.pixelInset.y + gui.pixelInset.height / 2);
        foreach (var phase in new[] { TouchPhase.Stationary, TouchPhase.Ended })
        {
            Engine.Touches = new[] { new Touch(at, phase) };
            Engine.Step(Frame);
        }
        Engine.Touches = new Touch[0];
        Engine.Step(Frame);
        return "";
    }

    static string Describe(GameObject go)
    {
        // There are three states: active in the hierarchy, switched on itself but under an
        // inactive parent, or switched off.
        var lines = new[] { go.name + ": " + (go.activeInHierarchy ? "active" : go.activeSelf ? "active, under an inactive parent" : "inactive")
            + ", tag " + go.tag + ", at " + go.transform.position }.ToList();
        var gui = go.guiTexture;
        if (gui != null) lines.Add("  texture " + Show(gui.texture) + (gui.enabled ? "" : " (hidden)") + ", color " + gui.color);
        if (go.guiText != null) lines.Add("  text " + Show(go.guiText.text));
        var audio = go.audio;
        if (audio != null)
            lines.Add("  audio " + Show(audio.clip) + (audio.isPlaying ? " playing" : " stopped")
                + (audio.oneShots > 0 ? ", " + audio.oneShots + " one-shots, last " + Show(audio.lastOneShot) : ""));
        var renderer = go.renderer;
        if (renderer != null)
            lines.Add("  material " + Show(renderer.material)
                + (renderer is SpriteRenderer ? ", sprite " + Show(((SpriteRenderer)renderer).sprite) : ""));
        var animation = go.animation;
        if (animation != null)
            lines.Add("  animation " + (animation.playingState == null ? "none playing" : animation.playingState.name + " playing"));
        foreach (var b in go.GetComponents<MonoBehaviour>())
        {
            // Only public fields declared in the behaviour's own assembly are listed, which drops
            // those inherited from engine types. Constants are left out and static fields are
            // marked.
            var fields = b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(f => f.DeclaringType.Assembly == b.GetType().Assembly && !f.IsLiteral)
                .Select(f => (f.IsStatic ? "static " : "") + f.Name + "=" + Show(f.GetValue(b)));
            lines.Add("  " + b.GetType().Name + (b.enabled ? "" : " (disabled)") + ": " + string.Join(", ", fields));
        }
        return string.Join("\n", lines);
    }

    static string Show(object value)
    {
        var obj = value as Object;
        // A UnityEngine.Object reference goes through its bool conversion, so one that converts to
        // false prints as null, like a missing reference.
        if (obj is object) return obj ? obj.name : "null";
        // Strings are tested before IEnumerable because a string is also a sequence of characters
        // and would otherwise print as a bracketed list.
        if (value is string) return "\"" + value + "\"";
        if (value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Show)) + "]";
        // Formattable values use the invariant culture, so the output does not change with the
        // machine's locale.
        if (value is IFormattable) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
        return value == null ? "null" : value.ToString();
    }
}
