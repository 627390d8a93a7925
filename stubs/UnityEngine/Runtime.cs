// Stand-in for the Unity engine (not Unity itself): time, input, screen, application, player prefs,
// the log, physics queries and the attributes and enums the scripts use, with Unity's meaning. The
// host feeds input and advances time through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
        public static float time { get { return Engine.time; } }
        /// <summary>
        /// In this stub it equals time and is never reset, whereas Unity counts it from the last
        /// level load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return Engine.time; } }
        public static float realtimeSinceStartup { get { return Engine.realtime; } }
        public static int frameCount { get { return Engine.frameCount; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.deltaPosition = deltaPosition;
            this.phase = phase;
        }

        public int fingerId { get; }
        public Vector2 position { get; }
        public Vector2 deltaPosition { get; }
        public TouchPhase phase { get; }
    }

    public enum KeyCode { None, Escape, S }

    /// <summary>Reads what the host fed for the current frame. Touches also drive the mouse, as on a phone.</summary>
    public static class Input
    {
        public static Touch[] touches { get { return (Touch[])Engine.frameTouches.Clone(); } }
        public static int touchCount { get { return Engine.frameTouches.Length; } }
        public static Touch GetTouch(int index) { return Engine.frameTouches[index]; }
        public static Vector3 mousePosition { get { return Engine.mousePosition; } }
        public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && Engine.mouseDown; }
        public static bool GetKeyDown(KeyCode key) { return Engine.frameKeys.Contains(key); }
        public static bool GetKey(KeyCode key) { return Engine.frameKeys.Contains(key); }
    }

    /// <summary>A 1920 x 1080 phone screen held sideways.</summary>
    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>Always false: the scripts' editor branches give purchases and ads away and must not run.</summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// This stub only logs the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        /// <summary>
        /// This stub only sets QuitRequested and the program keeps running, whereas a Unity player
        /// build quits.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>Kept in memory; Engine.Reset clears it.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
    }

    /// <summary>Writes to the standard error stream.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Physics
    {
        /// <summary>Against the enabled colliders of active objects; the nearest hit wins.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Engine.Raycast(ray, out hitInfo, maxDistance);
        }
    }

    public static class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtIn, layerName); }
    }

    public enum Space { World, Self }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
