// Stand-in for the engine's core types (math, time, log, random, screen, application, player
// prefs, resources, audio, animator, physics, screenshots): only the members the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 one = new Vector3(1, 1, 1);
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = new Quaternion { w = 1 };

        /// <summary>Keeps the angles as they are given; nothing is rotated here.</summary>
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { x = euler.x, y = euler.y, z = euler.z, w = 1 }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static readonly Color white = new Color(1, 1, 1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

    /// <summary>Frames of 1/60 s; scaled time stops at timeScale 0.</summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static int frameCount;
        internal static double s_Time, s_Unscaled;
        /// <summary>
        /// Always one sixtieth of a second times timeScale, unlike Unity, where deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        /// <summary>
        /// Prints only the innermost exception's type name and message, while Unity logs the
        /// exception with its stack trace.
        /// </summary>
        public static void LogException(Exception exception) { exception = exception.GetBaseException(); Console.WriteLine("[exception] " + exception.GetType().Name + ": " + exception.Message); }
    }

    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        /// <summary>The top is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) { return maxExclusive <= minInclusive ? minInclusive : s_Random.Next(minInclusive, maxExclusive); }

        /// <summary>The top is included.</summary>
        public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (float)s_Random.NextDouble() * (maxInclusive - minInclusive); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 unless assigned, unlike Unity, which reports the size of the
        /// actual window or display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        public static string version = "1.0";
        /// <summary>
        /// Always true here, unlike Unity, where it is false in the editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        /// <summary>The folder named by GAME_DATA, or GameData under the working folder.</summary>
        public static string persistentDataPath { get { return Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") ?? "GameData"); } }
    }

    public static class Input
    {
        /// <summary>The host taps buttons directly; no mouse is read.</summary>
        public static bool GetMouseButtonDown(int button) { return false; }
    }

    /// <summary>Key/value pairs kept in a file of the data folder, so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null) s_Values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return s_Values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key) { return Values.TryGetValue(key, out string value) ? value : ""; }
        /// <summary>
        /// The value stays in memory until Save or DeleteAll writes the file; unlike Unity, nothing
        /// is written when the program quits.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>Returns what the host registered under a path (prefabs, clips).</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return s_Assets.TryGetValue(path, out Object asset) ? asset as T : null; }

        /// <summary>The components of a type on every object of the loaded scenes, active or not.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            // Only the live list is searched, so registered prefabs are left out, unlike Unity,
            // which also returns loaded assets.
            return GameObject.live.SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        /// <summary>Host side: keeps an asset under a path; a prefab leaves the scene for good.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                foreach (GameObject g in go.Tree())
                {
                    g.asset = true;
                    GameObject.live.Remove(g);
                }
            }
            s_Assets[path] = asset;
        }
    }

    public sealed class Sprite : Object { }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Plays its clip for the clip's length; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        private double m_StartedAt = double.NegativeInfinity;

        public bool isPlaying { get { return clip != null && (loop ? m_StartedAt >= 0 : Time.s_Unscaled - m_StartedAt < clip.length); } }
        public void Play() { m_StartedAt = Time.s_Unscaled; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        private string m_State;

        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        /// <summary>
        /// Only records the state name; unlike Unity, no animation is evaluated and nothing on the
        /// object moves.
        /// </summary>
        public void Play(string stateName) { m_State = stateName; }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 velocity;
    }

    /// <summary>A trigger box: size times the object's scale, centred on the object.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
    }

    /// <summary>Only compiles: there is no Java VM here.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default; }
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank PNG of the screen's size into the data folder.</summary>
        public static void CaptureScreenshot(string filename)
        {
            // The file is written at once, unlike Unity, which writes it after the frame has been
            // rendered.
            string path = Path.Combine(Application.persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (BinaryWriter png = new BinaryWriter(File.Create(path)))
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                byte[] header = new byte[13];
                BigEndian(header, 0, Screen.width);
                BigEndian(header, 4, Screen.height);
                header[8] = 8;
                header[9] = 2;
                Chunk(png, "IHDR", header);
                MemoryStream pixels = new MemoryStream();
                using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                {
                    byte[] row = new byte[1 + Screen.width * 3];
                    for (int y = 0; y < Screen.height; y++) z.Write(row, 0, row.Length);
                }
                Chunk(png, "IDAT", pixels.ToArray());
                Chunk(png, "IEND", new byte[0]);
            }
        }

        private static void Chunk(BinaryWriter png, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            byte[] number = new byte[4];
            BigEndian(number, 0, data.Length);
            png.Write(number);
            png.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            BigEndian(number, 0, (int)~crc);
            png.Write(number);
        }

        private static void BigEndian(byte[] buffer, int offset, int value)
        {
            for (int i = 0; i < 4; i++) buffer[offset + i] = (byte)(value >> (24 - 8 * i));
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1 : 0.9f; } }
    }
}
