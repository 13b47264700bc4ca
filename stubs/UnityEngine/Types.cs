// Stand-in for the game engine's value types and static services (UnityEngine): vectors, colours,
// time, chance, saved values, the log, the application, input and the camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color white => new Color(1, 1, 1);
        public override string ToString() => r + "," + g + "," + b + "," + a;
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        // The top value is left out.
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        /// <summary>
        /// Unlike Unity, whose float Range may return max itself, this stub never does, since
        /// NextDouble stays below 1.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    /// <summary>Saved values, kept for the whole run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static IReadOnlyDictionary<string, object> All => values;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);

        public static void LogError(object message)
        {
            Engine.Errors++;
            Engine.Out.WriteLine("error: " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only writes a line; Unity opens the address in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Out.WriteLine("open address: " + url);

        /// <summary>
        /// Unity closes the player; this stub only logs and sets Engine.QuitRequested.
        /// </summary>
        public static void Quit()
        {
            Engine.Out.WriteLine("quit");
            Engine.QuitRequested = true;
        }

        public static void LoadLevel(int index) => Engine.RequestScene(index);
    }

    public enum KeyCode
    {
        Escape
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => Engine.heldKeys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.pressedKeys.Contains(key);

        /// <summary>The touches on the screen, as a device reports them.</summary>
        public static void SetTouches(params Touch[] current) => touches = current;
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;

        /// <summary>
        /// Returns the first enabled camera on an active object, with no check of the MainCamera
        /// tag that Unity requires.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var b in Engine.behaviours)
                    if (b is Camera c && c.enabled && c.gameObject.activeInHierarchy) return c;
                return null;
            }
        }

        // Screen and world share one plane here.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
