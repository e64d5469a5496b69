// Stand-in for Unity's engine (UnityEngine), written for this project; it is not Unity's code.
// Time, screen, input, scenes, preferences, logging, attributes and yield instructions.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Static engine services read their state from Engine: time comes from its clock and touches
    /// from its array, while scene loads and quitting become requests that it carries out.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen here is a fixed 1280 by 720, unlike Unity, which reports the real display
        /// size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        public static Touch[] touches { get { return (Touch[])Engine.Touches.Clone(); } }
        public static int touchCount { get { return Engine.Touches.Length; } }
        public static Touch GetTouch(int index) { return Engine.Touches[index]; }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
    }

    // Scene loads happen at the end of the frame.
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name), false); }
        public static void LoadLevel(int index) { Engine.RequestLoad(index, false); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoad(Engine.SceneIndex(levelName), true); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static IEnumerable<KeyValuePair<string, object>> Entries { get { return values; } }
        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        static string Text(object message)
        {
            return message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);
        }
        public static void Log(object message) { Engine.Print(Text(message)); }
        public static void LogWarning(object message) { Engine.Print("Warning: " + Text(message)); }
        public static void LogError(object message) { Engine.Print("Error: " + Text(message)); }
        /// <summary>
        /// DrawRay does nothing here; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
