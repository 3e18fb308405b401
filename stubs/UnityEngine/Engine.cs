// Stand-in for the Unity engine's player loop. Engine is the host-facing part: the start and the
// tests call Step to run one frame (Starts, Updates, coroutines and invokes, 2D contacts,
// end-of-frame waits, deferred destroys, scene loads). Everything here is engine, not game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static int frame;

        /// <summary>Exceptions thrown by game code during messages, as Unity logs and survives them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt;
            Time.time += dt;

            foreach (Action a in Take(nextFrame)) Guard(a);

            foreach (Behaviour b in AllBehaviours())
            {
                if (b.isOn && !b.started && !b.destroyed)
                {
                    b.started = true;
                    object r = Call(b, "Start", null);
                    if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
                }
            }
            foreach (Behaviour b in AllBehaviours())
                if (b.isOn && b.started && !b.destroyed) Call(b, "Update", null);

            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.lastFrame < frame && !(c.wait is WaitForEndOfFrame) && c.Ready()) Resume(c);
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.at > Time.time + 1e-6f) continue;
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method, null);
            }

            // Contacts are simulated once per Step, after Update and the coroutines. Unity steps
            // 2D physics on its fixed timestep before Update, which can be several times or not at
            // all in a frame.
            Physics2D.Simulate();

            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.wait is WaitForEndOfFrame) Resume(c);
            coroutines.RemoveAll(c => c.done);

            Input.EndFrame();
            while (pendingDestroy.Count > 0)
                foreach (Object o in Take(pendingDestroy)) DestroyNow(o);
            SceneManager.LoadPending();
        }

        /// <summary>Destroys every object, kept ones included, and forgets pending work.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            nextFrame.Clear();
        }

        static List<T> Take<T>(List<T> list)
        {
            List<T> copy = new List<T>(list);
            list.Clear();
            return copy;
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Errors.Add(e);
            Debug.LogError(e.ToString());
        }

        static List<Behaviour> AllBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Behaviour b) list.Add(b);
            return list;
        }

        #region messages
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
                }
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message by name on a component, whatever its access, as Unity does.</summary>
        internal static object Call(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }
        #endregion

        #region lifecycle
        /// <summary>Awake and OnEnable of a component whose object is active in the hierarchy.</summary>
        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.go.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is Behaviour) Call(c, "Awake", null);
            }
            if (c is Behaviour b && b.enabled && !b.isOn && !b.destroyed && b.go.activeInHierarchy)
            {
                b.isOn = true;
                Call(b, "OnEnable", null);
            }
        }

        /// <summary>OnDisable; coroutines stop only when the object goes inactive, not when the component is disabled.</summary>
        static void Sleep(Behaviour b)
        {
            if (!b.go.activeInH || b.destroyed)
                foreach (Coroutine c in coroutines) if (c.owner == b) c.done = true;
            if (!b.isOn) return;
            b.isOn = false;
            Call(b, "OnDisable", null);
        }

        internal static void RefreshEnabled(Behaviour b)
        {
            if (b.enabled) Wake(b);
            else Sleep(b);
        }

        internal static void RefreshActive(GameObject go)
        {
            Transform p = go.transform.parent;
            bool now = go.active && (p == null || p.gameObject.activeInH);
            if (now == go.activeInH) return;
            go.activeInH = now;
            if (now)
            {
                foreach (Component c in go.components.ToArray()) Wake(c);
            }
            else
            {
                foreach (Component c in go.components.ToArray()) if (c is Behaviour b) Sleep(b);
            }
            foreach (Transform child in go.transform.children.ToArray()) RefreshActive(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                // As in Unity, the whole hierarchy gets OnDisable while it is still intact.
                SleepAll(go);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.transform.SetParent(null, false);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is Transform) DestroyNow(c.gameObject);
                else
                {
                    DestroyComponent(c);
                    c.go.components.Remove(c);
                }
            }
            else o.destroyed = true;
        }

        static void SleepAll(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is Behaviour b) Sleep(b);
            foreach (Transform child in go.transform.children.ToArray()) SleepAll(child.gameObject);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                Sleep(b);
                if (b.awoken) Call(b, "OnDestroy", null);
            }
            c.destroyed = true;
            foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
        }
        #endregion

        #region coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            c.lastFrame = frame;
            c.wait = null;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { c.done = true; return; }
            object y = c.routine.Current;
            if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            if (y is IEnumerator inner) y = c.owner.StartCoroutine(inner);
            c.wait = y;
        }
        #endregion

        #region instantiate
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.activeInH = false;
            RefreshActive(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            copy.activeInH = false;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentT = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            return copy;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Jagged arrays such as int[][] and lists of lists pass this check by recursion,
            // though Unity serializes neither.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map)
        {
            if (v == null) return Empty(type);
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Array a)
            {
                Type et = t.GetElementType();
                Array n = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), et, map), i);
                return n;
            }
            if (v is IList list)
            {
                Type et = t.GetGenericArguments()[0];
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in list) n.Add(CopyValue(e, et, map));
                return n;
            }
            // Unity stops serializing nested serializable classes after ten levels. This copy
            // follows fields with no depth limit.
            object copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
            CopyFields(v, copy, map);
            return copy;
        }

        /// <summary>As Unity deserializes: strings "", lists and arrays empty, serializable classes made.</summary>
        static object Empty(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (typeof(Object).IsAssignableFrom(type)) return null;
            return Activator.CreateInstance(type, true);
        }

        internal static void FillSerialized(object c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
                if (!f.FieldType.IsValueType && f.GetValue(c) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
                    f.SetValue(c, Empty(f.FieldType));
        }
        #endregion
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeAt;
        internal int lastFrame;
        internal bool done;

        internal bool Ready()
        {
            if (!owner) { done = true; return false; }
            switch (wait)
            {
                case WaitForSeconds _: return Time.time + 1e-6f >= resumeAt;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public virtual bool isDone => done;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>Host setting: where the log goes (the console by default).</summary>
        public static System.IO.TextWriter Output = Console.Out;
        public static void Log(object message) => Output?.WriteLine(message);
        public static void LogWarning(object message) => Output?.WriteLine("Warning: " + message);
        public static void LogError(object message) => Output?.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>Host settings: the project's Assets folder and its StreamingAssets folder.</summary>
        public static string dataPath { get; set; } = "Assets";
        public static string streamingAssetsPath { get; set; } = "Assets/StreamingAssets";
        /// <summary>Set by Quit; the start's loop ends on it.</summary>
        public static bool HasQuit { get; set; }
        /// <summary>
        /// Quit only sets HasQuit here. In a Unity player it shuts the application down.
        /// </summary>
        public static void Quit() { HasQuit = true; }
    }

    public static class SystemInfo
    {
        /// <summary>Host setting: the device id the game logs in with.</summary>
        public static string deviceUniqueIdentifier { get; set; } = Environment.MachineName;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920, whereas Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; }
    }

    /// <summary>100 screen pixels to one world unit, screen centre at the world origin.</summary>
    public sealed class Camera
    {
        /// <summary>
        /// Camera.main always gives this one fixed camera, with the fixed pixel mapping below.
        /// Unity returns the first enabled camera tagged MainCamera, or null if there is none.
        /// </summary>
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Screen.width / 2f) / 100f, (p.y - Screen.height / 2f) / 100f, p.z);
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 100f + Screen.width / 2f, p.y * 100f + Screen.height / 2f, p.z);
    }

    public static class PlayerPrefs
    {
        /// <summary>Host setting: the file the preferences are kept in.</summary>
        public static string FilePath = "playerprefs.txt";
        static Dictionary<string, int> Load()
        {
            Dictionary<string, int> d = new Dictionary<string, int>();
            if (System.IO.File.Exists(FilePath))
                foreach (string line in System.IO.File.ReadAllLines(FilePath))
                {
                    int i = line.LastIndexOf('=');
                    if (i > 0 && int.TryParse(line.Substring(i + 1), out int v)) d[line.Substring(0, i)] = v;
                }
            return d;
        }
        public static bool HasKey(string key) => Load().ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Load().TryGetValue(key, out int v) ? v : defaultValue;
        /// <summary>
        /// Every call reads and rewrites the whole file, so each value is on disk at once. Unity
        /// keeps preferences in memory until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> d = Load();
            d[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> p in d) lines.Add(p.Key + "=" + p.Value);
            System.IO.File.WriteAllLines(FilePath, lines);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Host setting: the builder of each scene by build index.</summary>
        public static readonly Dictionary<int, Action> Builders = new Dictionary<int, Action>();
        static readonly List<(int, AsyncOperation)> pending = new List<(int, AsyncOperation)>();

        /// <summary>
        /// Nothing loads until the end of the current Step, which then builds the whole scene in
        /// one go and sets isDone. Unity loads over later frames.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            pending.Add((sceneBuildIndex, op));
            return op;
        }

        /// <summary>Destroys the roots not kept by DontDestroyOnLoad and builds the scene.</summary>
        internal static void LoadPending()
        {
            while (pending.Count > 0)
            {
                (int index, AsyncOperation op) = pending[0];
                pending.RemoveAt(0);
                foreach (GameObject go in Engine.objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.keep) Engine.DestroyNow(go);
                // A build index with no builder throws KeyNotFoundException out of Step. Unity
                // logs an error for a scene not in the build settings and gives null from
                // LoadSceneAsync.
                Builders[index]();
                op.done = true;
            }
        }
    }
}
