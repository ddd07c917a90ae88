// Stand-in for the Unity engine (written for this project, not Unity's code): values, maths, time,
// input, settings and the window.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);

        /// <summary>Moves at most maxDistanceDelta towards target and lands exactly on it.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float d = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (d <= maxDistanceDelta) return target;
            float k = maxDistanceDelta / d;
            return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Repeat(float t, float length) => Math.Clamp(t - (float)Math.Floor(t / length) * length, 0, length);
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// The result can never equal maxInclusive here, because NextDouble stays below 1, whereas
        /// Unity's float Range can return its maximum.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        public static float time => (float)Host.now;
        public static float deltaTime => Host.Tick;
    }

    public enum KeyCode { Space, Escape }

    /// <summary>Keys are named "space", "escape", "z", "x".</summary>
    public static class Input
    {
        public static bool GetKeyDown(string name) => Host.down.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
        public static bool GetKeyUp(string name) => Host.up.Contains(name);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws here, whereas Unity logs the text Null.
        /// </summary>
        public static void Log(object message) => Host.Print(message.ToString());
    }

    /// <summary>Kept in the file that Host.Launch names, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (var pair in File.ReadAllLines(path).Select(l => l.Split('=')))
                    values[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        /// <summary>
        /// The fullscreen argument is ignored here, and width and height change at once, whereas
        /// Unity applies a resolution switch when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Host.Print($"window {width}x{height}");
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>Marks a static method that Host.Launch runs before the first scene.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
