// Stand-in for Unity's player loop: the host drives frames, scene loads, coroutines, trigger physics, Destroy and Instantiate here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Game time moves by this fixed step every frame, whereas Unity's frame time follows the
        /// real frame rate.
        /// </summary>
        public static float Step = 1f / 30f;
        public static Action<int> SceneBuilder;
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;
        public static bool Building;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> all = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static double clock;
        internal static int? pendingLevel;
        static int frame;
        static List<Action> nextFrame = new List<Action>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Float steps do not add up to exact seconds; this keeps 0.1 s = 3 frames at 30 fps.
        const double Epsilon = 1e-5;

        public static IEnumerable<GameObject> Roots => roots.ToArray();

        public static void NextFrame(Action a) => nextFrame.Add(a);
        public static void KeyDown(KeyCode k) => keysDown.Add(k);

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Step - Epsilon);
            for (int i = 0; i < frames; i++) RunFrame();
        }

        public static void RunFrame()
        {
            frame++;
            var actions = nextFrame;
            nextFrame = new List<Action>();
            foreach (var a in actions) Invoke(a);

            StartNew();
            foreach (var c in all.ToArray())
                if (c is MonoBehaviour mb && mb.started && Runs(mb)) Call(mb, "Update");

            clock += Step * Time.timeScale;
            foreach (var co in coroutines.ToArray())
            {
                if (co.stopped) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) Stop(co);
                else if (co.frame < frame && clock >= co.resumeAt - Epsilon) Advance(co);
            }

            LeanTween.Update(Step * Time.timeScale);
            // Trigger callbacks come here once a frame, after Update, coroutines and tweens,
            // whereas Unity sends them from its fixed-rate physics step, which runs before Update.
            Physics();

            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            // A loaded scene has started before anyone sees it, as in Unity.
            if (pendingLevel is int level)
            {
                pendingLevel = null;
                LoadScene(level);
                StartNew();
            }
            keysDown.Clear();
        }

        static void StartNew()
        {
            foreach (var c in all.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.started && Runs(mb))
                {
                    if (!mb.awoken) Awake(mb);
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        public static void LoadScene(int n)
        {
            foreach (var go in roots.ToArray())
                if (!go.keepOnLoad) DestroyNow(go);
            Output("Scene " + n + " loaded");
            Building = true;
            try { SceneBuilder?.Invoke(n); }
            finally { Building = false; }
            foreach (var c in all.ToArray())
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Awake(mb);
        }

        public static void Reset()
        {
            foreach (var go in roots.ToArray()) DestroyNow(go);
            roots.Clear();
            all.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            nextFrame.Clear();
            touching.Clear();
            keysDown.Clear();
            LeanTween.Clear();
            pendingLevel = null;
            Input.mousePosition = Vector3.zero;
            Time.timeScale = 1;
            clock = 0;
            frame = 0;
            QuitRequested = false;
            Building = false;
        }

        public static GameObject Find(string nameOrPath)
        {
            string[] path = nameOrPath.Split('/');
            foreach (var go in roots.ToArray())
            {
                var found = Find(go.transform, path);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject Find(Transform t, string[] path)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (EndsWith(t, path)) return t.gameObject;
            foreach (var child in t.children.ToArray())
            {
                var found = Find(child, path);
                if (found != null) return found;
            }
            return null;
        }

        // "Customer1/OrderBox" matches an object named OrderBox whose parent is named Customer1.
        static bool EndsWith(Transform t, string[] path)
        {
            for (int i = path.Length - 1; i >= 0; i--, t = t.parentT)
                if (t == null || t.name != path[i]) return false;
            return true;
        }

        // Exceptions from script code are printed and counted, and the engine goes on, as Unity does.
        public static void Invoke(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                string where = (e.StackTrace ?? "").Split('\n')[0].Trim();
                if (where.StartsWith("at ")) where = where.Substring(3);
                Output("Exception: " + e.GetType().Name + ": " + e.Message + " at " + where);
            }
        }

        // Lifecycle methods may be private or on a base class; the most derived declaration wins.
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var m)) methods[key] = m = FindMethod(mb.GetType(), name, args.Length);
            if (m != null) Invoke(() => m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null));
        }

        static MethodInfo FindMethod(Type t, string name, int argCount)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(flags))
                    if (m.Name == name && m.GetParameters().Length == argCount) return m;
            return null;
        }

        internal static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
        }

        static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed) Awake(mb);
            foreach (var child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            // Becoming active only runs Awake for objects not yet awoken; OnEnable and OnDisable
            // are never called here, unlike Unity.
            if (now && !wasActive && !Building) AwakeTree(go);
            if (wasActive && !now) StopInactive();
        }

        internal static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

        // Runs a coroutine to its next yield.
        internal static void Advance(Coroutine co)
        {
            bool more = false;
            Invoke(() => more = co.routine.MoveNext());
            if (!more || co.stopped)
            {
                Stop(co);
                return;
            }
            co.frame = frame;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, a Coroutine
            // handle included, resumes it on the next frame, whereas Unity waits for a yielded
            // coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? clock + w.seconds : 0;
        }

        internal static void Stop(Coroutine co)
        {
            co.stopped = true;
            coroutines.Remove(co);
        }

        static void StopInactive()
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) Stop(co);
        }

        internal static void QueueDestroy(Object o)
        {
            if (!destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                var tree = new List<GameObject>();
                Collect(go, tree);
                foreach (var g in tree)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                go.transform.Detach();
                foreach (var g in tree)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                }
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            all.RemoveAll(c => c.destroyed);
            StopInactive();
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (var child in go.transform.children) Collect(child.gameObject, tree);
        }

        // Trigger pairs: boxes centred on the objects that overlap, one of the two with a Rigidbody2D.
        static void Physics()
        {
            var live = new List<BoxCollider2D>();
            foreach (var c in all)
                if (c is BoxCollider2D box && box.enabled && box.gameObject.activeInHierarchy) live.Add(box);
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject && (HasBody(live[i]) || HasBody(live[j])) && Overlap(live[i], live[j]))
                        now.Add((live[i], live[j]));
            var before = touching;
            touching = now;
            // Exits first, so an object that slides from one box into another ends up "inside".
            foreach (var (a, b) in before)
            {
                if (now.Contains((a, b))) continue;
                Send(a, b, "OnTriggerExit2D");
                Send(b, a, "OnTriggerExit2D");
            }
            foreach (var (a, b) in now)
            {
                if (before.Contains((a, b))) continue;
                Send(a, b, "OnTriggerEnter2D");
                Send(b, a, "OnTriggerEnter2D");
            }
        }

        static bool HasBody(Collider2D c) => c.GetComponent<Rigidbody2D>() != null;

        /// <summary>
        /// Only the two transforms' positions and the box sizes count here; Unity also applies each
        /// box's offset and its object's scale and rotation.
        /// </summary>
        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            return Math.Abs(pa.x - pb.x) < (Math.Abs(a.size.x) + Math.Abs(b.size.x)) / 2
                && Math.Abs(pa.y - pb.y) < (Math.Abs(a.size.y) + Math.Abs(b.size.y)) / 2;
        }

        static void Send(Collider2D to, Collider2D other, string method)
        {
            if (to.gameObject.destroyed) return;
            foreach (var c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, method, other);
        }

        // Instantiate: copies the tree, then the fields, pointing references inside the tree at the copies.
        internal static Object Clone(Object original, Vector3 position)
        {
            var map = new Dictionary<Object, Object>();
            var source = Owner(original);
            var copy = CopyTree(source, null, map);
            copy.objName = source.name + "(Clone)";
            copy.transform.position = position;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (!Building) AwakeTree(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, parent) { active = source.active, tag = source.tag };
            map[source] = go;
            var from = (RectTransform)source.transform;
            var to = (RectTransform)go.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.pivot = from.pivot;
            foreach (var c in source.components)
                if (!(c is Transform)) map[c] = go.Attach(c.GetType());
            foreach (var child in from.children) CopyTree(child.gameObject, to, map);
            return go;
        }

        // Engine components keep all their fields; game scripts only what Unity serialises.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool script = t.Assembly != typeof(Engine).Assembly;
                foreach (var f in t.GetFields(flags))
                {
                    // Copied values that are neither engine objects, arrays nor lists stay shared
                    // with the original, whereas Unity's serialisation gives the copy its own
                    // instances of serialisable classes.
                    if (script && (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.FieldType == typeof(Coroutine))) continue;
                    f.SetValue(to, Translate(f.GetValue(from), map));
                }
            }
        }

        static object Translate(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (v is Events.UnityEvent e) return e.Copy();
            if (v is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Translate(array.GetValue(i), map), i);
                return result;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var result = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in list) result.Add(Translate(item, map));
                return result;
            }
            return v;
        }
    }
}
