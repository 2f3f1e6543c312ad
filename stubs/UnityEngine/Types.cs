// Stand-in for the Unity engine's value types and static services that the scripts call:
// Vector3, Quaternion, Color, Time, Random, Mathf, PlayerPrefs (in memory), Debug, Application,
// AudioListener, WaitForSeconds and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1f, 1f, 1f); } }

        public override string ToString() { return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
    }

    public static class Time
    {
        /// <summary>
        /// Plain fields that stay put unless set; in Unity, time and deltaTime are read-only and
        /// advance each frame.
        /// </summary>
        public static float time, deltaTime, timeScale = 1f;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }

        public static float Range(float min, float max) { return min + (max - min) * generator.Next(1000001) / 1000000f; }
    }

    public static class Mathf
    {
        public static float Max(params float[] values)
        {
            // An empty call throws here; Unity returns 0.
            float max = values[0];
            foreach (float v in values)
                max = Math.Max(max, v);
            return max;
        }

        public static float Min(float a, float b) { return Math.Min(a, b); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only, whereas Unity writes the values to persistent storage.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static void DeleteAll() { values.Clear(); }

        public static int GetInt(string key, int defaultValue = 0) { return values.ContainsKey(key) ? (int)values[key] : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.ContainsKey(key) ? (float)values[key] : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.ContainsKey(key) ? (string)values[key] : defaultValue; }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine(message); }
        public static void LogException(Exception exception) { Console.WriteLine(exception); }
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }

        public static void Quit() { Engine.quit = true; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class HideInInspector : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Takes one type; Unity's attribute accepts up to three.
        /// </summary>
        public Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}
