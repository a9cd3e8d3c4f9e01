// Stand-in for the game engine's value types and services (UnityEngine), which are not here: maths,
// time, random numbers, saved prefs, the app, the screen, and the components that no physics, sound
// or render engine drives here (they only hold what the scripts set).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float length = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float half = angle * MathF.PI / 360, s = MathF.Sin(half) / length;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        /// <summary>Rotates by z, then x, then y degrees, as the engine does.</summary>
        public static Quaternion Euler(Vector3 euler) =>
            AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(p.x, p.y, p.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color blue => new Color(0, 0, 1);
        public static Color green => new Color(0, 1, 0);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>max is left out; max not above min gives min.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;
        /// <summary>0 to 1, both ends included.</summary>
        public static float value => random.Next(0, (1 << 24) + 1) / (float)(1 << 24);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime => 0.02f;
        /// <summary>
        /// deltaTime here is always 0.02 times timeScale, unlike Unity, where it is the measured
        /// time of the last frame.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, which reports the real window or
        /// display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "engine-stand-in");
        /// <summary>
        /// Always false in this stub, unlike Unity, which gives true when running inside the
        /// Editor.
        /// </summary>
        public static bool isEditor => false;
        public static string identifier = "";

        /// <summary>Set by the host; prefs are read again from the new folder at their next use.</summary>
        public static string persistentDataPath
        {
            get => dataPath;
            set
            {
                dataPath = value;
                Directory.CreateDirectory(value);
                PlayerPrefs.values = null;
            }
        }

        /// <summary>
        /// OpenURL only prints the address and Quit only prints a word. Unity opens the address in
        /// the system's handler and closes the player.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
        public static void Quit() => Console.WriteLine("quit");
    }

    /// <summary>Kept in memory; Save writes them to a file in persistentDataPath, read back at first use.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values => values ??= !System.IO.File.Exists(File)
            ? new Dictionary<string, object>()
            : System.IO.File.ReadAllLines(File).Select(l => l.Split('\t', 3)).ToDictionary(p => p[1],
                p => p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2]);

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File, Values.Select(p =>
                (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, object>();
            System.IO.File.Delete(File);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    /// <summary>No camera draws here; Camera.main is the first active camera.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// No tag is checked here: any camera found counts, unlike Unity, where Camera.main needs
        /// the MainCamera tag.
        /// </summary>
        public static Camera main => FindObjectOfType(typeof(Camera)) as Camera;
    }

    public enum ForceMode { Impulse }

    /// <summary>No physics engine here: these calls do nothing.</summary>
    public static class Physics
    {
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        /// <summary>
        /// AddForce and AddRelativeTorque do nothing in this stub, unlike Unity, where they push
        /// and spin the body in the physics simulation.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) { }
    }

    public class AudioClip : Object { }

    /// <summary>No sound engine here: Play does nothing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
    }

    public enum TextureFormat { RGB24 }

    /// <summary>No renderer here, so ReadPixels leaves the pixels black; EncodeToPNG writes a real PNG.</summary>
    public class Texture2D : Object
    {
        readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var data = new MemoryStream();
            using (var zlib = new ZLibStream(data, CompressionLevel.Fastest, true))
                for (int row = 0; row < height; row++)
                {
                    zlib.WriteByte(0);
                    zlib.Write(pixels, row * width * 3, width * 3);
                }
            var header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            var number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(body);
            BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(body));
            png.Write(number);
        }
    }
}
