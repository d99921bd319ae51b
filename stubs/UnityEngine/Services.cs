// Stand-in for the Unity engine: time, input keys, saved settings, sound, the log and quitting.
// There is no sound device: an AudioSource prints a line each time it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only one key can be down in a frame here, the last one pressed, and GetKeyDown(KeyCode.None)
    /// is true on a frame with no key; in Unity each key reports on its own and None is never down.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }

        // At time scale 0 both stand still.
        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = time = 0;
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode pressed;
        public static bool GetKeyDown(KeyCode key) => key == pressed;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) ? (float)v : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        /// <summary>
        /// Save writes nothing in this stub, and the values stay in memory until Engine.Boot clears
        /// them; Unity writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool mute;

        public void Play() =>
            Console.WriteLine($"[sound] {clip?.name} plays: volume {volume:0.00}, pitch {pitch:0.00}{(mute ? ", muted" : "")}");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        // Ends the host's loop.
        public static void Quit() => Engine.QuitRequested = true;
    }
}
