// Stand-in for the Unity engine's player loop (UnityEngine): the frames, the messages, coroutines,
// Invoke, triggers, animation-clip calls, destroy and scene loading. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>One call that an animation clip makes: the method, its argument, and when.</summary>
    public sealed class ClipEvent
    {
        public float Time;
        public string Method;
        public object Argument;
        /// <summary>What the clip itself changes (a property it animates), where it calls no method.</summary>
        public Action<Animator> Change;
        public ClipEvent(float time, string method, object argument = null) { Time = time; Method = method; Argument = argument; }
        public ClipEvent(float time, Action<Animator> change) { Time = time; Change = change; }
    }

    public static class Engine
    {
        /// <summary>
        /// Each frame advances the clock by exactly this step, unlike Unity, where the time between
        /// frames varies with the device and its load.
        /// </summary>
        public const float Step = 1f / 60f;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> Colliders = new List<Collider2D>();
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(Animator animator, int play, ClipEvent clip, float time)> clipCalls = new List<(Animator, int, ClipEvent, float)>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int suspended;
        /// <summary>Loads asked for this frame; as in Unity, each one asked for is carried out.</summary>
        private static readonly Queue<(string name, AsyncOperation op)> pendingLoads = new Queue<(string, AsyncOperation)>();

        /// <summary>Scene builders by name, registered by the host.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Prefab builders by Resources name, registered by the host.</summary>
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        /// <summary>The calls that the clip of an animator state (or "parameter=value") makes.</summary>
        public static readonly Dictionary<string, ClipEvent[]> Clips = new Dictionary<string, ClipEvent[]>();
        /// <summary>Runs once a frame after Update (LeanTween's updates).</summary>
        public static event Action FrameUpdate;
        /// <summary>Exceptions that messages, coroutines and callbacks threw (logged, as Unity does).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static float Time { get; private set; }
        public static int FrameCount { get; private set; }
        public static string SceneName { get; private set; } = "";

        /// <summary>Forgets every object and pending call: a fresh engine (tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects) { go.destroyed = true; foreach (Component c in go.Components) c.destroyed = true; }
            Objects.Clear(); behaviours.Clear(); Colliders.Clear(); touching.Clear(); coroutines.Clear();
            invokes.Clear(); clipCalls.Clear(); toDestroy.Clear(); pendingAwake.Clear(); Errors.Clear();
            suspended = 0; pendingLoads.Clear(); Time = 0; FrameCount = 0; SceneName = "";
            FrameUpdate = null;
        }

        public static IEnumerable<T> FindAll<T>() where T : Component
        {
            return Objects.ToList().Where(o => !o.destroyed).SelectMany(o => o.GetComponents<T>());
        }

        /// <summary>Builds objects with their messages held back until the builder has filled them.</summary>
        public static GameObject Build(Func<GameObject> builder, string name = null)
        {
            GameObject go;
            // Scripts added while the builder runs get Awake and OnEnable only after it returns,
            // unlike Unity's AddComponent and Instantiate, which send Awake at once on an active
            // object.
            suspended++;
            try { go = builder(); go.Builder = builder; if (name != null) go.name = name; }
            finally { suspended--; }
            FlushAwake();
            return go;
        }

        public static void LoadScene(string name)
        {
            if (!Scenes.TryGetValue(name, out Action builder)) throw new ArgumentException("no scene " + name);
            foreach (GameObject go in Objects.ToList())
                if (go.transform.parent == null && !go.Kept && !go.destroyed) DestroyNow(go);
            toDestroy.Clear();
            SceneName = name;
            suspended++;
            try { builder(); }
            finally { suspended--; }
            FlushAwake();
        }

        internal static AsyncOperation RequestLoad(string name)
        {
            var op = new AsyncOperation();
            pendingLoads.Enqueue((name, op));
            return op;
        }

        internal static void Added(Component c)
        {
            if (c is Collider2D col) Colliders.Add(col);
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (suspended > 0) pendingAwake.Add(mb);
            else Wake(mb);
        }

        private static void FlushAwake()
        {
            if (suspended > 0) return;
            var list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (MonoBehaviour mb in list) Wake(mb);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.awoken || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Call(mb, "Awake", null);
            if (mb.enabled && !mb.enabledSent && mb.gameObject.activeInHierarchy && !mb.destroyed)
            {
                mb.enabledSent = true;
                Call(mb, "OnEnable", null);
            }
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            // While a builder runs, changes of activation send no OnEnable or OnDisable, unlike
            // Unity's SetActive; Wake later looks only at the state the object ends in.
            if (suspended > 0) return;
            var list = new List<MonoBehaviour>();
            Collect(go, list);
            foreach (MonoBehaviour mb in list)
            {
                if (active)
                {
                    if (!mb.awoken) Wake(mb);
                    else if (mb.enabled && !mb.enabledSent) { mb.enabledSent = true; Call(mb, "OnEnable", null); }
                }
                else if (mb.enabledSent)
                {
                    mb.enabledSent = false;
                    Call(mb, "OnDisable", null);
                }
            }
        }

        private static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (go.destroyed) return;
            list.AddRange(go.Components.OfType<MonoBehaviour>());
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Collect(child.gameObject, list);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (!(b is MonoBehaviour mb) || b.gameObject == null || !mb.awoken || !b.gameObject.activeInHierarchy || suspended > 0) return;
            if (value && !mb.enabledSent) { mb.enabledSent = true; Call(mb, "OnEnable", null); }
            else if (!value && mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable", null); }
        }

        internal static void DestroyLater(Object obj)
        {
            if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.Components.ToList()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                Objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable", null); }
                    if (mb.awoken) Call(mb, "OnDestroy", null);
                    behaviours.Remove(mb);
                }
                if (c is Collider2D col) Colliders.Remove(col);
                c.destroyed = true;
                if (c is Transform && c.gameObject != null && !c.gameObject.destroyed) DestroyNow(c.gameObject);
            }
            else obj.destroyed = true;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message by name on the script, with or without its argument. Throws inside it
        /// are logged, as Unity logs them, and kept in Errors.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object argument)
        {
            MethodInfo method = FindMethod(mb.GetType(), name);
            if (method == null) return false;
            try
            {
                object result = method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        public static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        private static bool Alive(MonoBehaviour owner)
        {
            return !owner.destroyed && (owner.gameObject == null || owner.gameObject.activeInHierarchy);
        }

        private static void Advance(Coroutine co)
        {
            co.waitingFor = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (current is WaitForSeconds wait) co.waitingFor = Time + wait.seconds;
                else if (current is AsyncOperation || current is Coroutine) co.waitingFor = current;
                else co.waitingFor = FrameCount + 1;
                return;
            }
            co.done = true;
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case float time: return Time >= time - 0.0001f;
                case int frame: return FrameCount >= frame;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done || other.stopped;
                default: return true;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner)) co.stopped = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, Time + delay));
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => ReferenceEquals(i.owner, owner) && i.method == method);
        }

        internal static void Played(Animator animator, string key)
        {
            clipCalls.RemoveAll(c => ReferenceEquals(c.animator, animator));
            if (key == null || !Clips.TryGetValue(key, out ClipEvent[] calls)) return;
            foreach (ClipEvent call in calls) clipCalls.Add((animator, animator.PlayCount, call, Time + call.Time));
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time += Step;
            FrameCount++;
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.started || !mb.awoken || mb.destroyed || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Call(mb, "Start", null);
            }
            // Physics steps once a frame, before Update, unlike Unity, which steps it on a fixed
            // timestep zero or more times a frame and sends FixedUpdate with each step.
            Physics2D.Simulate();
            // Only Start, Update and OnGUI reach scripts each frame; Unity also sends LateUpdate,
            // which no script receives in this stub.
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update", null);
            foreach (var call in invokes.Where(i => i.time <= Time + 0.0001f).ToList())
            {
                invokes.Remove(call);
                if (Alive(call.owner)) Call(call.owner, call.method, null);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.stopped || co.done || !Alive(co.owner)) { co.stopped |= !co.done; coroutines.Remove(co); continue; }
                if (!Ready(co)) continue;
                Advance(co);
                if (co.done) coroutines.Remove(co);
            }
            try { FrameUpdate?.Invoke(); }
            catch (Exception e) { Report(e); }
            foreach (var call in clipCalls.Where(c => c.time <= Time + 0.0001f).OrderBy(c => c.time).ToList())
            {
                clipCalls.Remove(call);
                Animator a = call.animator;
                if (a.PlayCount != call.play || a.destroyed || !a.enabled || !a.gameObject.activeInHierarchy) continue;
                if (call.clip.Change != null)
                {
                    try { call.clip.Change(a); }
                    catch (Exception e) { Report(e); }
                }
                else a.gameObject.SendMessage(call.clip.Method, call.clip.Argument, SendMessageOptions.DontRequireReceiver);
            }
            // OnGUI is sent once a frame, unlike Unity, which sends it once per GUI event, so at
            // least for layout and again for repaint each frame.
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "OnGUI", null);
            foreach (Object obj in toDestroy.ToList()) DestroyNow(obj);
            toDestroy.Clear();
            // Loads requested during the frame run after its destroys, and their operations report
            // done at the end of this same frame; in Unity an asynchronous load finishes in a
            // later frame.
            while (pendingLoads.Count > 0)
            {
                var (name, op) = pendingLoads.Dequeue();
                LoadScene(name);
                op.isDone = true;
            }
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / Step);
            for (int i = 0; i < frames; i++) Frame();
        }

        internal static void Touching(Collider2D a, Collider2D b, bool now)
        {
            var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
            if (now == touching.Contains(key)) return;
            if (now) touching.Add(key); else touching.Remove(key);
            string message = now ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (!b.destroyed && b.gameObject.activeInHierarchy) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Forget(Collider2D a, Collider2D b)
        {
            touching.Remove((a, b));
            touching.Remove((b, a));
        }
    }
}
