// Stand-in for the Unity engine: objects, components, behaviours and their messages, coroutines,
// scenes, resources and player prefs, run by a frame loop that a host program drives (Engine).
// There is no renderer and no physics; contacts come from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string m_Name = "";

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A destroyed object tests false and equals null, as in Unity.
        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = Engine.Clone(source);
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        // The object goes at the end of the frame, or once t seconds of game time have passed.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj))
                return;
            Engine.pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // Marks the root of the hierarchy for keeping, whatever object is passed; Unity
            // accepts only a root object and warns for any other.
            go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.all)
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    T found = go.GetComponent<T>();
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keep;
        private bool m_Active = true;

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.buildingAsset;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!isAsset)
                Engine.all.Add(this);
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        public bool activeInHierarchy
        {
            get { return m_Active && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal void SetActiveQuiet(bool value)
        {
            m_Active = value;
        }

        public void SetActive(bool value)
        {
            if (m_Active == value)
                return;
            m_Active = value;
            // No OnEnable or OnDisable is sent on either change, while Unity calls them.
            if (value)
                Engine.Wake(this);
            else
                Engine.StopInactiveRoutines();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T)
                    return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            // Behaviours added while a scene or prefab is built wake once the builder is done.
            if (!Engine.building)
                Engine.Wake(this);
            return c;
        }

        // Finds an active object by name.
        public static GameObject Find(string name)
        {
            return Engine.all.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }

        // Calls the method on every behaviour of an active object that has it.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
                return;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                MethodInfo m = Engine.FindMethod(b.GetType(), methodName);
                // A method found on no behaviour is skipped without a word, whereas Unity's
                // default options log an error when nothing receives the message.
                if (m != null)
                    Engine.Call(b, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform m_Parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            // The world position is the sum of the parents' local positions; parent scale and
            // rotation, which Unity applies, play no part here.
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        // Keeps the world position, as Unity does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (m_Parent != null)
                m_Parent.children.Remove(this);
            m_Parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            position = world;
            if (gameObject.activeInHierarchy)
                Engine.Wake(gameObject);
            else
                Engine.StopInactiveRoutines();
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Follows a child path such as "a/b"; inactive children are found too.
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends no OnEnable or OnDisable as in Unity, though Start, the
        /// update messages and contacts skip disabled behaviours.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this, routine = routine };
            if (c.Advance())
                Engine.routines.Add(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        private int m_Frame;
        private double m_Time;
        private double m_Realtime;

        // Runs to the next yield; false once the routine has ended.
        internal bool Advance()
        {
            if (!Engine.Guard(() => routine.MoveNext(), false))
                return false;
            m_Frame = Time.frameCount;
            m_Time = Time.now;
            m_Realtime = Time.real;
            // Only these two waits hold the routine back; any other yielded value, another
            // Coroutine included, resumes it the next frame, where Unity would wait for that
            // coroutine to finish.
            WaitForSeconds scaled = routine.Current as WaitForSeconds;
            WaitForSecondsRealtime real = routine.Current as WaitForSecondsRealtime;
            if (scaled != null)
                m_Time += scaled.seconds;
            if (real != null)
                m_Realtime += real.seconds;
            return true;
        }

        internal bool Ready
        {
            get { return Time.frameCount > m_Frame && Time.now >= m_Time - 1e-6 && Time.real >= m_Realtime - 1e-6; }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    // Kept as doubles inside, so that long runs do not drift.
    public static class Time
    {
        internal static double now;
        internal static double real;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;

        public static float time
        {
            get { return (float)now; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)real; }
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
        H,
        V,
    }

    // Set by the host for the next frame.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static float horizontal;
        public static int touchCount { get; set; }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            // The host's value comes back as set, with none of Unity's smoothing, and any other
            // axis gives 0 where Unity throws for an axis not set up.
            return axisName == "Horizontal" ? horizontal : 0f;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            // Only raises the flag for the host to read; Unity's Quit ends the player.
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.WriteLog(message == null ? "Null" : message.ToString());
        }
    }

    // Kept in memory; the host may load them from a file and save them to it.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            strings.Remove(key);
            ints[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            ints.Remove(key);
            strings[key] = value;
        }

        public static void DeleteAll()
        {
            strings.Clear();
            ints.Clear();
        }

        // One line a key: key, tab, "i" or "s", tab, value.
        public static void Load(string file)
        {
            DeleteAll();
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] cells = line.Split('\t');
                if (cells.Length != 3)
                    continue;
                if (cells[1] == "i")
                    SetInt(cells[0], int.Parse(cells[2]));
                else
                    SetString(cells[0], cells[2]);
            }
        }

        public static void Save(string file)
        {
            File.WriteAllLines(file, ints.Select(p => p.Key + "\ti\t" + p.Value)
                .Concat(strings.Select(p => p.Key + "\ts\t" + p.Value)));
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // Prefabs come from the host's builders, text assets from the Resources folder beside the
        // program; sprites and clips are blank placeholders named by their path.
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Any path gives a sprite or clip, so a wrong name never yields null here as it would
            // in Unity.
            if (systemTypeInstance == typeof(Sprite))
                return new Sprite { name = path };
            if (systemTypeInstance == typeof(AudioClip))
                return new AudioClip { name = path };
            Object asset;
            if (!Engine.assets.TryGetValue(path, out asset))
            {
                Func<GameObject> builder;
                if (Engine.Prefabs.TryGetValue(path, out builder))
                    asset = Engine.MakeAsset(builder);
                else
                    asset = LoadText(path);
                Engine.assets[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        static TextAsset LoadText(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// The host's side of the engine: it registers the builders of scenes and prefabs, runs frames
    /// of 0.02 s and reports contacts.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        // Exceptions thrown by the scripts' messages; like Unity, the engine logs them and goes on.
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static TextWriter Log = Console.Out;
        public static int ActiveScene { get; private set; }

        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static bool building;
        internal static bool buildingAsset;
        internal static int pendingScene = -1;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static string lastLine;
        private static int lastCount;

        public static IEnumerable<GameObject> Roots
        {
            get { return all.Where(g => !g.destroyed && g.transform.parent == null).ToList(); }
        }

        // Every object made by the builder is a prefab asset: it never wakes or runs.
        public static GameObject MakeAsset(Func<GameObject> builder)
        {
            bool was = buildingAsset;
            buildingAsset = true;
            try
            {
                return builder();
            }
            finally
            {
                buildingAsset = was;
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in all.ToList())
                Kill(go);
            all.Clear();
            routines.Clear();
            pendingDestroy.Clear();
            assets.Clear();
            Scenes.Clear();
            Prefabs.Clear();
            Exceptions.Clear();
            Input.keysDown.Clear();
            Input.horizontal = 0;
            Input.touchCount = 0;
            Time.timeScale = 1;
            Time.now = Time.real = Time.deltaTime = 0;
            Time.frameCount = 0;
            Application.quitRequested = false;
            SceneManager.Clear();
            pendingScene = -1;
            lastLine = null;
        }

        /// <summary>
        /// One frame: the scene load asked for in the last frame, Start, FixedUpdate (not while
        /// time is stopped), Update, coroutines, LateUpdate, then the destroys.
        /// </summary>
        public static void Step()
        {
            if (pendingScene >= 0)
                LoadScene();
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.now += (double)FrameTime * Time.timeScale;
            // Real time also moves a fixed 0.02 s a frame, whatever the timeScale, instead of
            // following the wall clock as Unity's realtimeSinceStartup does.
            Time.real += FrameTime;

            foreach (MonoBehaviour b in Running(false))
            {
                if (b.started || !Runs(b))
                    continue;
                b.started = true;
                MethodInfo start = FindMethod(b.GetType(), "Start");
                IEnumerator routine = start == null ? null : Call(b, start, null) as IEnumerator;
                if (routine != null)
                    b.StartCoroutine(routine);
            }
            // Only the Start pass starts behaviours, so one list serves the three passes below.
            List<MonoBehaviour> started = Running(true);
            // One FixedUpdate a frame while time runs at all; Unity runs it once per fixed step of
            // game time, so at a timeScale of 0.5 it would come every other 0.02 s frame.
            if (Time.timeScale > 0)
                Send(started, "FixedUpdate");
            Send(started, "Update");
            foreach (Coroutine c in routines.ToList())
            {
                if (!routines.Contains(c) || !c.Ready)
                    continue;
                if (!Runs(c.owner, false) || !c.Advance())
                    routines.Remove(c);
            }
            Send(started, "LateUpdate");
            Input.keysDown.Clear();

            foreach (KeyValuePair<Object, double> p in pendingDestroy.ToList())
            {
                if (p.Value > Time.now + 1e-6)
                    continue;
                pendingDestroy.Remove(p);
                GameObject go = p.Key as GameObject;
                if (go != null)
                    Kill(go);
                else
                    p.Key.destroyed = true;
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
                Step();
        }

        // A contact between a and b: each side's behaviours get the message about the other.
        public static void Contact(GameObject a, GameObject b, string message)
        {
            bool trigger = message.StartsWith("OnTrigger");
            Deliver(a, message, trigger ? (object)b.GetComponent<Collider2D>() : new Collision2D { collider = b.GetComponent<Collider2D>() });
            Deliver(b, message, trigger ? (object)a.GetComponent<Collider2D>() : new Collision2D { collider = a.GetComponent<Collider2D>() });
        }

        public static void FlushLog()
        {
            if (lastLine != null)
                Log.WriteLine(lastCount > 1 ? lastLine + " (x" + lastCount + ")" : lastLine);
            lastLine = null;
        }

        internal static void WriteLog(string line)
        {
            // A repeated line is only counted, and the held line is written once a different line
            // or FlushLog comes, whereas Unity's Debug.Log writes each call at once.
            if (line == lastLine)
            {
                lastCount++;
                return;
            }
            FlushLog();
            lastLine = line;
            lastCount = 1;
        }

        static void Deliver(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = FindMethod(b.GetType(), message);
                // Disabled behaviours miss contact messages here, while Unity sends collision and
                // trigger messages to disabled behaviours as well.
                if (m != null && Runs(b))
                    Call(b, m, new[] { argument });
            }
        }

        static void LoadScene()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject root in Roots)
                if (!root.keep)
                    Kill(root);
            // An index with no builder throws KeyNotFoundException out of Step to the host, unlike
            // Unity, which logs an error for a scene not in the build.
            Action builder = Scenes[index];
            building = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            ActiveScene = index;
            foreach (GameObject root in Roots)
                Wake(root);
            SceneManager.Loaded(index);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (Transform child in go.transform.children.ToList())
                Kill(child.gameObject);
            // No OnDisable or OnDestroy reaches the behaviours being removed, though Unity calls
            // them.
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            all.Remove(go);
            routines.RemoveAll(r => r.owner.gameObject == go);
        }

        // Awake for every behaviour under go that is active and has not woken yet.
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                if (b.awoken)
                    continue;
                b.awoken = true;
                MethodInfo awake = FindMethod(b.GetType(), "Awake");
                if (awake != null)
                    Call(b, awake, null);
            }
            foreach (Transform child in go.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static void StopInactiveRoutines()
        {
            routines.RemoveAll(r => !Runs(r.owner, false));
        }

        static bool Runs(MonoBehaviour b, bool needEnabled = true)
        {
            return !b.destroyed && b.awoken && b.gameObject.activeInHierarchy && (b.enabled || !needEnabled);
        }

        static List<MonoBehaviour> Running(bool startedOnly)
        {
            return all.SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => !startedOnly || b.started).ToList();
        }

        static void Send(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                MethodInfo m = FindMethod(b.GetType(), message);
                if (m != null && Runs(b))
                    Call(b, m, null);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            return Guard(() => m.Invoke(b, args), null);
        }

        public static T Guard<T>(Func<T> action, T fallback)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Exceptions.Add(inner);
                WriteLog(inner.GetType().Name + ": " + inner.Message);
                return fallback;
            }
        }

        // Copies a hierarchy as Instantiate does: references inside it point at the copies.
        internal static GameObject Clone(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            building = wasBuilding;
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.SetActiveQuiet(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform))
                    map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                // Every instance field is copied, private ones included, where Unity's Instantiate
                // copies only serialized fields; UnityEvent fields keep the copy's own fresh
                // instance.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Events.UnityEventBase)
                        continue;
                    f.SetValue(to, Remap(value, map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if (obj != null)
                return map.ContainsKey(obj) ? map[obj] : obj;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(list.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // The scene loads at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        internal static void Loaded(int index)
        {
            if (sceneLoaded != null)
                Engine.Guard(() => { sceneLoaded(new Scene { buildIndex = index }, LoadSceneMode.Single); return true; }, false);
        }

        internal static void Clear()
        {
            sceneLoaded = null;
        }
    }
}
