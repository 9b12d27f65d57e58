// Stand-in for the Unity engine (UnityEngine): time, input, application, device, saved prefs,
// logging, screen, layers and attributes. The host drives them through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>The physics step that AddForce integrates over.</summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) { return Engine.down.Contains(buttonName); }
        public static bool GetKeyDown(string name) { return Engine.down.Contains(name); }
        public static bool GetKeyUp(string name) { return Engine.up.Contains(name); }
    }

    public static class Application
    {
        /// <summary>The level last loaded, set when the load happens at the end of the frame.</summary>
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static void Quit() { Engine.quits++; Debug.Log("Application.Quit"); }
    }

    /// <summary>Device stand-in: a vibration is only counted (Engine.vibrations).</summary>
    public static class Handheld
    {
        public static void Vibrate() { Engine.vibrations++; }
    }

    /// <summary>Kept in memory for the run of the program.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(Convert.ToString(message), false); }
        public static void LogError(object message) { Write("Error: " + message, true); }
        public static void LogException(Exception exception) { Write("Exception: " + exception, true); }

        static void Write(string line, bool error)
        {
            Engine.log.Add(line);
            if (error) Engine.errors.Add(line);
        }
    }

    public static class Screen
    {
        public static int width = 1920;
    }

    [Serializable]
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>Lower orders run first in each pass of the frame.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public readonly int order;
        public DefaultExecutionOrder(int order) { this.order = order; }
    }
}
