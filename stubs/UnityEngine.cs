// Stand-in for the Unity engine (UnityEngine), which cannot be had here: only the members that the
// scripts in src/ call, plus the internal state that the example reads to play Unity's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        // Destroys waiting for their game time, due at the end of a frame.
        internal static List<KeyValuePair<GameObject, float>> later = new List<KeyValuePair<GameObject, float>>();

        /// <summary>
        /// Only a GameObject can be destroyed here, since the cast throws for a component, while
        /// Unity also destroys components. With no delay the object goes at once, whereas Unity
        /// destroys it after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0f)
                later.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.time + t));
            else
                GameObject.objects.Remove((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public override string ToString() { return name; }

        // Calls a script's message (Awake, Start, Update, OnGUI) or coroutine method when it has one.
        internal static object Send(object target, string method)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m == null ? null : m.Invoke(target, null);
        }
    }

    public class GameObject : Object
    {
        // Every object of the loaded scenes, active or not.
        internal static List<GameObject> objects = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            objects.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeSelf)
                Send(c, "Awake");
            return c;
        }

        public static GameObject Find(string name) { return objects.Find(o => o.activeSelf && o.name == name); }

        public static GameObject FindWithTag(string tag) { return objects.Find(o => o.activeSelf && o.tag == tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return objects.FindAll(o => o.activeSelf && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        // Running coroutines with the game time at which each resumes.
        internal List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

        public void StartCoroutine(string methodName) { Resume((IEnumerator)Send(this, methodName)); }

        internal void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0f : wait.seconds)));
            }
        }

        public static void print(object message) { Console.WriteLine(message); }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public bool mute;
        public bool playOnAwake = true;
        public AudioClip clip;

        /// <summary>
        /// Prints a line instead of playing sound, even when mute is set.
        /// </summary>
        public void Play() { Console.WriteLine("play " + gameObject.name + (clip == null ? "" : " " + clip.name)); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        // Scaled game time, moved on by each frame.
        public static float time { get; internal set; }
    }

    public static class Mathf
    {
        public static int Max(int a, int b) { return Math.Max(a, b); }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        // The level to load at the end of the frame: a build index or a scene name.
        internal static object next;
        internal static bool quit;

        public static void LoadLevel(int index) { next = index; }

        public static void LoadLevel(string name) { next = name; }

        public static void Quit()
        {
            Console.WriteLine("quit");
            quit = true;
        }

        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }

    public static class PlayerPrefs
    {
        internal static SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        /// <summary>
        /// Only ints are stored, and only in memory, so nothing outlives the process, unlike
        /// Unity's saved prefs.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void DeleteAll() { values.Clear(); }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        // The key that is down in this frame.
        internal static KeyCode down;

        public static bool GetKeyDown(KeyCode key) { return key == down; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 800 here, whereas Unity gives the real window width.
        /// </summary>
        public static int width { get { return 800; } }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixels(Color[] colors) { pixels = colors; }

        // Mixes the four texels around (u, v), with the edges clamped.
        public Color GetPixelBilinear(float u, float v)
        {
            float x = Math.Clamp(u * width - 0.5f, 0f, width - 1), y = Math.Clamp(v * height - 0.5f, 0f, height - 1);
            int x0 = (int)x, y0 = (int)y, x1 = Math.Min(x0 + 1, width - 1), y1 = Math.Min(y0 + 1, height - 1);
            Color bottom = Lerp(pixels[y0 * width + x0], pixels[y0 * width + x1], x - x0);
            Color top = Lerp(pixels[y1 * width + x0], pixels[y1 * width + x1], x - x0);
            return Lerp(bottom, top, y - y0);
        }

        static Color Lerp(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        // What OnGUI drew in the last frame.
        internal static List<string> drawn = new List<string>();

        /// <summary>
        /// Records a line instead of drawing.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { drawn.Add(image + " " + position + " " + color); }
    }
}
