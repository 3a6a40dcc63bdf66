// Stand-in for the Unity engine's value types and static services (namespace UnityEngine): vectors,
// colours, time, scene loading, saved settings, the screen, logging, random numbers, cameras and
// the immediate-mode GUI, whose drawing is written out as text lines instead of rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    }

    public struct Vector2
    {
        public float x, y;
    }

    /// <summary>Holds a rotation as its Euler angles.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() => $"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
    }

    /// <summary>Holds only the rotation that GUIUtility.RotateAroundPivot adds, in degrees.</summary>
    public struct Matrix4x4
    {
        public float angle;
    }

    /// <summary>Looks straight down on the x-z plane and sees orthographicSize each way around itself.</summary>
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public Vector3 WorldToViewportPoint(Vector3 position) => new Vector3(
            (position.x - transform.position.x) / (2 * orthographicSize) + 0.5f,
            (position.z - transform.position.z) / (2 * orthographicSize) + 0.5f,
            transform.position.y - position.y);
    }

    public static class GUI
    {
        public static Matrix4x4 matrix;

        public static void DrawTexture(Rect position, Texture2D image) =>
            Console.WriteLine($"draw {image.name} at {position} turned {matrix.angle:0.##}");
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.matrix.angle += angle;
    }

    public static class Screen
    {
        public static int width = 1000, height = 600;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        /// <summary>Kept across scene loads, as in the engine.</summary>
        public static float timeScale = 1;
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Application
    {
        public static string loadedLevelName;

        /// <summary>The scene is loaded at the start of the next frame.</summary>
        public static void LoadLevel(string name) => Engine.pending = name;
    }

    /// <summary>Saved settings, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void Save() { }
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
