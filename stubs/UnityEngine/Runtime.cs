// Stands in for Unity's runtime services: time, input set by the host, screen, log, prefs, quitting,
// coroutine waits and asset types.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
    }

    /// <summary>
    /// Only Space exists here, unlike Unity's full list of keys.
    /// </summary>
    public enum KeyCode { Space }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;
        static bool[] held = new bool[3], down = new bool[3];
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static void Press(int button) { held[button] = down[button] = true; }
        public static void Release(int button) { held[button] = false; }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        internal static void EndFrame()
        {
            down = new bool[3];
            keysDown.Clear();
            mouseScrollDelta = Vector2.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed in this stub, unlike Unity, where these values report the
        /// current window.
        /// </summary>
        public const int width = 800;
        public const int height = 600;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs are kept only in memory for the run, unlike Unity, which saves them to disk.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        public static void Quit() { Engine.quit = true; }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class ScriptableObject : Object { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.sceneToLoad = sceneBuildIndex; }
    }
}
