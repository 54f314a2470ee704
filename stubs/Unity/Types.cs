// Stand-in for the engine's plain types and services that src/ calls: vectors, colours, logging, time,
// the application, random numbers, stored preferences, audio, canvases, sprites, video and the
// serialisation attributes; and anchors for the engine namespaces src/ names in its usings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static event Action quitting;

        /// <summary>
        /// Only logs and raises quitting, and the process goes on running, where a built Unity
        /// player would close.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // Kept between starts, as the engine keeps them: one "key=value" line each in a file in the user's
    // local application data folder, read at first use and written on each SetInt.
    public static class PlayerPrefs
    {
        static readonly string file = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game", "PlayerPrefs.txt");
        static Dictionary<string, int> ints;

        static Dictionary<string, int> Ints()
        {
            if (ints != null) return ints;
            ints = new Dictionary<string, int>();
            if (System.IO.File.Exists(file))
                foreach (string line in System.IO.File.ReadAllLines(file))
                {
                    int at = line.LastIndexOf('=');
                    if (at > 0 && int.TryParse(line.Substring(at + 1), out int v)) ints[line.Substring(0, at)] = v;
                }
            return ints;
        }

        static void Save()
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            var lines = new List<string>();
            foreach (var pair in ints) lines.Add(pair.Key + "=" + pair.Value);
            System.IO.File.WriteAllLines(file, lines);
        }

        public static int GetInt(string key, int defaultValue = 0) => Ints().TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Ints()[key] = value; Save(); }
        public static void DeleteAll() { ints = new Dictionary<string, int>(); if (System.IO.File.Exists(file)) System.IO.File.Delete(file); }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Only logs the clip's name; no sound is played.
        /// </summary>
        public void Play() => Debug.Log("AudioSource.Play " + clip?.name);
    }

    [AttributeUsage(AttributeTargets.All)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url;
        public void Play() => Debug.Log("VideoPlayer.Play " + url);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (var call in calls.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
