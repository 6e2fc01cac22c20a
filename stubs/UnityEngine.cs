// Stand-in for Unity's UnityEngine core (objects, hierarchy, components, time, input, prefs, values): just what the game scripts and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        internal string objName;
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.objName : objName;
            set
            {
                if (this is Component c) c.gameObject.objName = value;
                else objName = value;
            }
        }

        public static T Instantiate<T>(T original) where T : Object =>
            (T)Engine.Clone(original, Engine.Owner(original).transform.position);

        /// <summary>
        /// The rotation argument is ignored, as transforms here carry no rotation; Unity applies it
        /// to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Engine.Clone(original, position);

        public static void Destroy(Object o)
        {
            if (o != null) Engine.QueueDestroy(o);
        }

        /// <summary>
        /// Any object is marked, child or root, whereas Unity acts only on root objects and warns
        /// otherwise; a marked child here still goes when its root is destroyed.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => Engine.Owner(o).keepOnLoad = true;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        /// <summary>
        /// Plain reference equality: unlike the == operator above and Unity's own Equals, a
        /// destroyed object here is not equal to null.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keepOnLoad;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name) : this(name, null) { }

        internal GameObject(string name, Transform parent)
        {
            objName = name;
            // Every object gets a RectTransform, whereas Unity gives objects outside a UI a plain
            // Transform, so a cast to RectTransform always succeeds here.
            transform = (Transform)Attach(typeof(RectTransform));
            transform.parentT = parent;
            if (parent == null) Engine.roots.Add(this);
            else parent.children.Add(transform);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.HierarchyChanged(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Attach(typeof(T));
            if (!Engine.Building && c is MonoBehaviour mb && activeInHierarchy) Engine.Awake(mb);
            return c;
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.all.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Engine.Output("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }

        public void StopCoroutine(Coroutine co)
        {
            // Unity throws for a null handle; a handle of another behaviour is ignored.
            if (co == null) throw new NullReferenceException("routine is null");
            if (ReferenceEquals(co.owner, this)) Engine.Stop(co);
        }

        public void StopAllCoroutines()
        {
            foreach (var co in Engine.coroutines.ToArray())
                if (ReferenceEquals(co.owner, this)) Engine.Stop(co);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
        internal bool stopped;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Positions only add up along the parents: scale and rotation do not move children.
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentT;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            Detach();
            parentT = p;
            if (p == null) Engine.roots.Add(gameObject);
            else p.children.Add(this);
            if (worldPositionStays) position = world;
            Engine.HierarchyChanged(gameObject, was);
        }

        internal void Detach()
        {
            if (parentT == null) Engine.roots.Remove(gameObject);
            else parentT.children.Remove(this);
            parentT = null;
        }

        public void SetSiblingIndex(int index)
        {
            if (parentT == null) Move(Engine.roots, gameObject, index);
            else Move(parentT.children, this, index);
        }

        static void Move<T>(List<T> list, T item, int index)
        {
            list.Remove(item);
            list.Insert(Math.Clamp(index, 0, list.Count), item);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        /// <summary>
        /// Settable so the host can place the pointer; in Unity this property is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public class Camera : Behaviour
    {
        // The screen is the world, one pixel a unit.
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string filePath;

        // Setting it replaces the values with the file's (none when null or missing).
        public static string FilePath
        {
            get => filePath;
            set
            {
                filePath = value;
                values.Clear();
                if (value == null || !File.Exists(value)) return;
                foreach (var line in File.ReadAllLines(value))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v))
                        values[line.Substring(0, eq)] = v;
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>
        /// Each call rewrites the whole file, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (filePath == null) return;
            var lines = new List<string>();
            foreach (var kv in values) lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
            File.WriteAllLines(filePath, lines);
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>
        /// Never returns max itself, whereas Unity's float overload can.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output(message?.ToString() ?? "Null");
    }

    public static class Resources
    {
        // Data ships as Resources/NAME.json beside the program; any other asset is a blank sprite.
        public static Object Load(string path) => (Object)LoadText(path) ?? new Sprite(path);

        /// <summary>
        /// A sprite request never gives null here, whatever the path, and each call makes a new
        /// Sprite; Unity returns null when no asset exists at the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object =>
            typeof(T) == typeof(Sprite) ? new Sprite(path) as T : Load(path) as T;

        static TextAsset LoadText(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset(path, File.ReadAllText(file)) : null;
        }
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        /// <summary>
        /// Only prints the address; no browser opens.
        /// </summary>
        public static void OpenURL(string url) => Engine.Output("OpenURL: " + url);

        public static void Quit()
        {
            // Only records the request for the host and prints it, whereas Unity closes the
            // player.
            Engine.QuitRequested = true;
            Engine.Output("Application.Quit");
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        internal TextAsset(string name, string text)
        {
            objName = name;
            this.text = text;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { objName = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { objName = name; }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        /// <summary>
        /// Unity's default box is one unit square; this one is 100 by 100.
        /// </summary>
        public Vector2 size = new Vector2(100, 100);
    }

    public class Rigidbody2D : Component { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        bool IsMusic => gameObject.name.Contains("Music");
        static string Name(AudioClip c) => c == null ? "(none)" : c.name;

        /// <summary>
        /// Only prints the clip's name: no sound plays, the volume is ignored and isPlaying stays
        /// as it was.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Engine.Output("Sound: " + Name(clip));

        public void Play()
        {
            // Stays true until Stop, whereas in Unity it turns false once a non-looping clip ends.
            isPlaying = true;
            Engine.Output((IsMusic ? "Music: " : "Sound: ") + Name(clip));
        }

        public void Stop()
        {
            isPlaying = false;
            if (IsMusic) Engine.Output("Music stopped");
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour { }

    public class ParticleSystem : Component
    {
        MinMaxGradient startColorValue;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient startColor
            {
                get => system.startColorValue;
                set => system.startColorValue = value;
            }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1) { }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color blue => new Color(0, 0, 1);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0) { }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        // Approximate, as in Unity; units are pixels here, so a thousandth of one is close enough.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 1e-6f;
        }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }
}
