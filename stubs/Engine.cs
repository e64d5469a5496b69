// Stand-in for Unity's engine (UnityEngine), written for this project; it is not Unity's code.
// The host's side: scenes, the frame, messages, coroutines, invokes, destroys, clones and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GuiDraw
    {
        public Rect rect;
        public Texture texture;
        public Color color;
        public int depth;
        public override string ToString()
        {
            return (texture ? texture.name : "null") + " at " + rect + " color " + color + " depth " + depth;
        }
    }

    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; public int frame; public bool done; }
        class Invocation { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        static int pendingLoad = -1;
        static AsyncOperation pendingAsync;
        static bool building;
        internal static int frame;
        internal static double time;

        public static readonly List<string> Log = new List<string>();
        public static event Action<string> Logged;
        public static Touch[] Touches = new Touch[0];
        public static readonly List<GuiDraw> GuiDraws = new List<GuiDraw>();
        public static bool QuitRequested;

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        // Keeps the object and all below it out of the scene, as a prefab asset is.
        public static GameObject Prefab(GameObject go)
        {
            foreach (var o in go.Tree()) { o.isPrefab = true; objects.Remove(o); }
            return go;
        }

        // The mouse pressed and released over the object.
        public static void Click(GameObject go)
        {
            Send(new[] { go }, "OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            Send(new[] { go }, "OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
        }

        // Back to an empty world at time 0, with no preferences: for the tests.
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Remove(go);
            routines.Clear(); invocations.Clear(); destroys.Clear(); Log.Clear(); GuiDraws.Clear();
            pendingLoad = -1; pendingAsync = null; time = 0; frame = 0; QuitRequested = false;
            Time.timeScale = 1; Time.deltaTime = 0; AudioListener.volume = 1; Touches = new Touch[0];
            PlayerPrefs.DeleteAll();
            Random.InitState(0);
        }

        public static void Step(float dt = 0.02f)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            foreach (var b in Running(false)) if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs once per Step with that step's scaled delta, and not at all while
            // the time scale is zero. Unity instead runs it zero or more times a frame on a fixed
            // timestep.
            if (Time.deltaTime > 0)
            {
                foreach (var b in Running(true)) if (Runs(b)) Call(b, "FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            foreach (var b in Running(true)) if (Runs(b)) Call(b, "Update");
            foreach (var i in invocations.ToArray().Where(i => i.due <= time))
            {
                if (!i.owner) { invocations.Remove(i); continue; }
                if (!i.owner.gameObject.activeInHierarchy) continue;
                if (i.repeat > 0) i.due += i.repeat; else invocations.Remove(i);
                Deliver(i.owner, i.method, null, false);
            }
            foreach (var r in routines.ToArray().Where(r => r.frame != frame && r.wake <= time)) Advance(r);
            routines.RemoveAll(r => r.done);
            foreach (var a in Components<Animation>()) a.Advance(Time.deltaTime);
            GuiDraws.Clear();
            // OnGUI is called once per Step here. Unity calls it once per GUI event, which is
            // usually more than once a frame.
            foreach (var b in Running(true)) if (Runs(b)) { GUI.color = Color.white; GUI.depth = 0; Call(b, "OnGUI"); }
            foreach (var d in destroys.ToArray().Where(d => d.Value <= time)) { destroys.Remove(d); DestroyNow(d.Key); }
            if (pendingLoad >= 0 && (pendingAsync == null || pendingAsync.allowSceneActivation)) LoadNow();
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(go => go.activeInHierarchy); }

        // The components of that type on objects active now.
        internal static T[] Components<T>() { return Live().SelectMany(go => go.components.OfType<T>()).ToArray(); }

        // Still enabled and active when its turn comes in the frame.
        static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        // The behaviours a phase of the frame may call; Runs decides at each call.
        static MonoBehaviour[] Running(bool started)
        {
            return Components<MonoBehaviour>().Where(b => b.awoken && (!started || b.started)).ToArray();
        }

        internal static void Print(string line)
        {
            Log.Add(line);
            if (Logged != null) Logged(line);
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out found))
                methods[key] = found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
            return found;
        }

        static void Call(MonoBehaviour b, string name) { Deliver(b, name, null, false); }

        // Calls the method of that name on b, with the argument when one is given and fits; a method
        // that returns IEnumerator is started as a coroutine. False when b has no such method.
        internal static bool Deliver(MonoBehaviour b, string name, object arg, bool hasArg)
        {
            var found = Methods(b.GetType(), name);
            if (found.Length == 0) return false;
            var m = hasArg ? found.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) : null;
            object[] args = m == null ? null : new[] { arg };
            m = m ?? found.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null)
            {
                Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name
                    + (hasArg ? ": its parameter cannot take " + arg.GetType().Name + " " + arg : ": it needs a parameter"));
                return true;
            }
            try
            {
                var routine = m.Invoke(b, args) as IEnumerator;
                if (routine != null) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        internal static void LogException(Exception e)
        {
            var at = e.TargetSite == null ? "" : " (at " + e.TargetSite.DeclaringType.Name + "." + e.TargetSite.Name + ")";
            Debug.LogError(e.GetType().Name + ": " + e.Message + at);
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var go in targets.Where(go => go.activeInHierarchy).ToArray())
                foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                    received |= Deliver(b, name, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- activation ----

        internal static void ActiveChanged(GameObject go)
        {
            if (go.isPrefab || building) return;
            // Activation sends only Awake here, and deactivation only ends coroutines. Unity also
            // sends OnEnable to enabled behaviours when they become active, and OnDisable when
            // they go inactive.
            if (go.activeInHierarchy) Awake(go.Tree().Where(o => o.activeInHierarchy));
            else foreach (var r in routines.Where(r => !r.owner.gameObject.activeInHierarchy)) r.done = true;
        }

        static void Awake(IEnumerable<GameObject> gos)
        {
            foreach (var go in gos.ToArray())
                foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body };
            Advance(r);
            if (!r.done) routines.Add(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            if (r.done) return;
            if (!r.owner || !r.owner.gameObject.activeInHierarchy) { r.done = true; return; }
            try
            {
                if (!r.body.MoveNext()) { r.done = true; return; }
            }
            catch (Exception e) { LogException(e); r.done = true; return; }
            // Only WaitForSeconds delays the routine here. Any other yielded value, a nested
            // coroutine included, resumes it on the next Step. Unity waits for a nested coroutine
            // to finish, and for the frame's end on WaitForEndOfFrame.
            var wait = r.body.Current as WaitForSeconds;
            r.frame = frame;
            r.wake = wait == null ? time : time + wait.seconds;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, due = time + delay, repeat = repeat });
        }

        // ---- destroy, clone, scenes ----

        internal static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) destroys.Add(new KeyValuePair<Object, double>(obj, time + t));
        }

        /// <summary>
        /// Destroying here only marks the objects and drops them from the lists, sending neither
        /// OnDisable nor OnDestroy. Unity sends both to the scripts of what it destroys.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            if (go != null) { Remove(go); return; }
            var c = obj as Component;
            if (c != null && c.owner != null) c.owner.components.Remove(c);
            obj.destroyed = true;
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var o in go.Tree().ToArray())
            {
                foreach (var c in o.components) c.destroyed = true;
                o.destroyed = true;
                objects.Remove(o);
            }
            if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = CloneTree(source, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            ActiveChanged(clone);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfValue = source.activeSelfValue;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        // Copies what Unity would serialize: the engine's own state, and the scripts' public fields.
        // References into the cloned hierarchy are pointed at the clone.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            // Scripts' private fields are never copied here, even those marked SerializeField,
            // which Unity copies. A field holding an object of a plain serializable class keeps
            // the very same instance in the clone, whereas Unity gives the clone its own copy.
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Engine).Assembly))
                        f.SetValue(to, Map(f.GetValue(from), map));
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value != null && map.TryGetValue(value, out mapped)) return mapped;
            var array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
                return copy;
            }
            var list = value as IList;
            if (list != null)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Map(item, map));
                return copy;
            }
            return value;
        }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        internal static AsyncOperation RequestLoad(int index, bool async)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            pendingLoad = index;
            return pendingAsync = async ? new AsyncOperation() : null;
        }

        static void LoadNow()
        {
            int index = pendingLoad;
            pendingLoad = -1;
            pendingAsync = null;
            foreach (var go in objects.ToArray()) if (!go.transform.parent && !go.keep) Remove(go);
            Application.loadedLevel = index;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            Awake(Live());
        }
    }
}
