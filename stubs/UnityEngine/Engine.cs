// Stand-in for the Unity engine (UnityEngine): time, input, the log, the application and its
// levels, PlayerPrefs, Resources and the device's vibration.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float frameDeltaTime;
        internal static bool inFixedStep;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDeltaTime; } }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        internal static bool mouseHeld, mouseWasHeld;

        public static Vector3 mousePosition { get; internal set; }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        /// <summary>
        /// Only button 0 is tracked here, so any other button gives false, whereas Unity also
        /// reports the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWasHeld; }

        internal static void EndFrame()
        {
            buttonsDown.Clear();
            mouseWasHeld = mouseHeld;
        }

        internal static void Clear()
        {
            axes.Clear();
            buttonsDown.Clear();
            mouseHeld = mouseWasHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs a line, whereas Unity makes the device vibrate on handheld platforms.
        /// </summary>
        public static void Vibrate() { Debug.Log("Handheld: vibrate"); }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int level;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; } = true;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = string.Empty;

        public static void Quit() { Debug.Log("Application: quit"); }

        /// <summary>Ends the scene's objects (not DontDestroyOnLoad ones) and builds the level; called
        /// during a frame, the load takes place once the frame ends.</summary>
        public static void LoadLevel(int index) { World.LoadLevel(index); }

        public static void LoadLevel(string name) { World.LoadLevel(World.levels.FindIndex(l => l.Key == name)); }

        /// <summary>Progress rises to 0.9 over frames and holds there until allowSceneActivation.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            var load = new AsyncOperation { level = index };
            World.loads.Add(load);
            return load;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and only in memory, so every value is lost when the process ends,
        /// whereas Unity stores them between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return World.resources.TryGetValue(path, out var asset) ? asset : null; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// NextDouble never reaches 1, so max itself is never returned here, whereas Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f, Deg2Rad = 0.01745329f;
        public static float Abs(float f) { return Math.Abs(f); }
        public static float DeltaAngle(float current, float target)
        {
            float delta = (target - current) % 360f;
            if (delta > 180f) delta -= 360f;
            if (delta < -180f) delta += 360f;
            return delta;
        }
    }
}
