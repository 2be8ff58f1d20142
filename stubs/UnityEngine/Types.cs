// Stand-in for Unity's engine: values, settings and services that the scripts use. The host
// sets the device's platform, paths and screen through the setters.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Unity's numbers, as the platform goes to the server as an int.
    public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get; set; }
        public static string persistentDataPath { get; set; } = ".";
        public static string streamingAssetsPath { get; set; } = "StreamingAssets";
        public static int targetFrameRate { get; set; } = 30;
    }

    public static class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for as long as the process runs, unlike Unity, which
        /// saves PlayerPrefs to storage so they survive a restart.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static string GetString(string key) { string value; return values.TryGetValue(key, out value) ? value : string.Empty; }

        public static void SetString(string key, string value) { values[key] = value; }

        public static void DeleteKey(string key) { values.Remove(key); }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output with a prefix, so whatever Console output is swapped to
        /// receives it, unlike Unity, which sends these messages to its own log.
        /// </summary>
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) { return Math.Min(Math.Max(value, min), max); }

        public static float Clamp01(float value) { return Math.Min(Math.Max(value, 0f), 1f); }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }

        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color black { get { return new Color(0, 0, 0, 1); } }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
