// Stand-in for UnityEngine's value types and small services (vectors, colours, Mathf, Random, Time,
// Screen, Input, Camera, Debug, Animator, audio, Resources, PlayerPrefs, scenes, events, the event
// system). A plain replacement written from the game scripts' calls; nothing is drawn or heard:
// what plays or is logged goes to Engine.log, which the start prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public void Normalize() { var m = magnitude; if (m > 1e-5f) this = this / m; else this = zero; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
        public static Vector2 MoveTowards(Vector2 from, Vector2 to, float maxStep) => Vector3.MoveTowards(from, to, maxStep);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0);
        public static Vector3 right => new Vector3(1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static Vector3 MoveTowards(Vector3 from, Vector3 to, float maxStep)
        {
            var d = to - from;
            var m = d.magnitude;
            return m <= maxStep || m == 0 ? to : from + d / m * maxStep;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        /// <summary>
        /// Unity clamps each channel to 0..1 and rounds before scaling. This stub truncates and
        /// does not clamp, so 0.5 becomes 127 here but 128 in Unity.
        /// </summary>
        public static implicit operator Color32(Color c) => new Color32((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255));
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Abs(float f) => Math.Abs(f);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>
        /// Unity's float Range can return max. NextDouble stays below 1, so this stub never returns
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log("debug: " + message);
        public static void LogError(object message) => Engine.Log("error: " + message);
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    /// <summary>The mouse as the start sets it: held button 0, released this frame, position in pixels.</summary>
    public static class Input
    {
        public static bool held, released;
        public static Vector3 mousePosition;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Engine.objects.Where(g => !g.dead && g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Orthographic: the screen's height spans twice orthographicSize around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public class AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    /// <summary>Keeps the state last played; no clips or transitions.</summary>
    public class Animator : Behaviour
    {
        public string state = "";
        /// <summary>
        /// Layer and normalizedTime are ignored, and the new state shows at once. Unity applies
        /// Play at the animator's next update, so state info read in the same frame still shows the
        /// old state there.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(state);
    }

    public class AudioClip : Object { }
    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true, isPlaying;
        public float volume = 1, pitch = 1;

        string Name(AudioClip c) => c == null ? "(none)" : c.name;
        public void Play() { isPlaying = true; Engine.Log($"sound: play {Name(clip)}{(loop ? " (loop)" : "")}{(mute ? " (muted)" : "")}"); }
        public void Stop() { isPlaying = false; Engine.Log("sound: stop " + Name(clip)); }
        /// <summary>
        /// volumeScale is ignored here, unlike Unity, which scales the clip's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) => Engine.Log($"sound: {Name(c)}{(mute ? " (muted)" : "")}");
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
        /// <summary>A folder that exists; the tests point it elsewhere.</summary>
        public static string persistentDataPath { get => Directory.CreateDirectory(path).FullName; set => path = value; }
    }

    /// <summary>Reads from the Resources folder beside the build output: text files as TextAsset, audio files as AudioClip.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
            if (file == null) return null;
            var name = Path.GetFileNameWithoutExtension(file);
            return Path.GetExtension(file) == ".wav" ? new AudioClip { name = name } : new TextAsset { name = name, text = File.ReadAllText(file) };
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    /// <summary>Kept in a file under Application.persistentDataPath, so values outlive the program.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, int> values;
        static string File_ => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, int> Values()
        {
            if (loadedFrom != File_)
            {
                loadedFrom = File_;
                values = File.Exists(File_) ? File.ReadAllLines(File_).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key) => Values().TryGetValue(key, out var v) ? v : 0;

        /// <summary>
        /// Each set rewrites the whole file at once, while Unity keeps changes in memory until Save
        /// or quit. The file also follows persistentDataPath, which Unity's storage does not.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            File.WriteAllLines(File_, values.Select(p => p.Key + "\t" + p.Value));
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T>(T arg0);
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        /// <summary>Not a Unity member: the start sets it when the pointer is over the UI.</summary>
        public static bool pointerOverUI;
        public bool IsPointerOverGameObject() => pointerOverUI;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Not a Unity member: the start's scene builder, run again by LoadScene.</summary>
        public static Action builder;
        internal static bool pending;
        /// <summary>
        /// Always gives build index 0, unlike Unity, which gives the loaded scene's index.
        /// </summary>
        public static Scene GetActiveScene() => new Scene();
        public static void LoadScene(int sceneBuildIndex) => pending = true;
    }
}
