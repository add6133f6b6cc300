// Stand-in for the Unity engine's player loop (not part of Unity's API): it keeps the live objects,
// sends the lifecycle messages by name, runs invokes, coroutines, tweens and physics, destroys at the
// end of the frame and loads the scenes the host registered. Frame() runs one frame. As Unity does, it
// gives the main thread a SynchronizationContext whose posted work runs in the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int building;
        static Thread mainThread;
        static readonly MainThreadContext context = new MainThreadContext();

        public static bool OnMainThread { get { return Thread.CurrentThread == mainThread; } }

        /// <summary>The thread that resets the engine or runs its frames is the main thread.</summary>
        static void TakeMainThread()
        {
            mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(context);
        }

        class MainThreadContext : SynchronizationContext
        {
            public readonly List<KeyValuePair<SendOrPostCallback, object>> posted = new List<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (posted) posted.Add(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            public void RunPosted()
            {
                List<KeyValuePair<SendOrPostCallback, object>> due;
                lock (posted) { due = posted.ToList(); posted.Clear(); }
                foreach (var p in due) p.Key(p.Value);
            }
        }

        /// <summary>Exceptions the scripts threw; the loop logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public float time, repeat;
        }

        /// <summary>Destroys every object and clears time, input, prefs, tweens and assets.</summary>
        public static void Reset()
        {
            TakeMainThread();
            lock (context.posted) context.posted.Clear();
            foreach (GameObject g in objects.ToList()) DestroyNow(g, false);
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            coroutines.Clear();
            Errors.Clear();
            LeanTween.cancelAll();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Resources.Clear();
            SceneManager.Reset();
            Physics.Reset();
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
            QualitySettings.SetQualityLevel(0);
            Application.targetFrameRate = -1;
        }

        /// <summary>Builds objects without lifecycle messages until the action returns; then wakes
        /// the active ones that are not prefabs.</summary>
        public static void Build(Action build)
        {
            List<GameObject> before = objects.ToList();
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0)
                foreach (GameObject g in objects.Except(before).Where(g => g.transform.parent == null).ToList())
                    if (!g.isAsset && g.activeInHierarchy) Activate(g);
        }

        /// <summary>Makes a GameObject an asset kept out of the scene: never awakened, updated or
        /// found. Its clones are ordinary scene objects.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            SetAsset(go, true);
            return go;
        }

        internal static void SetAsset(GameObject go, bool asset)
        {
            foreach (GameObject g in go.Hierarchy(true)) g.isAsset = asset;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.isAsset && !g.destroyed);
        }

        internal static IEnumerable<T> SceneComponents<T>()
        {
            return SceneObjects().SelectMany(g => g.GetComponents<T>());
        }

        internal static IEnumerable<T> AllComponents<T>()
        {
            return objects.Where(g => !g.destroyed).SelectMany(g => g.GetComponents<T>());
        }

        static bool Live(Behaviour b)
        {
            return !b.destroyed && !b.go.isAsset && b.go.activeInHierarchy;
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            methods[key] = m;
            return m;
        }

        internal static object Send(Component c, string name, params object[] args)
        {
            // Find matches methods by exact parameter count only, so a handler declared without
            // the argument that the message carries is never called here. Unity still calls an
            // OnCollisionEnter that is declared without its Collision parameter.
            MethodInfo m = Find(c.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException, c.GetType().Name + "." + name);
                return null;
            }
        }

        /// <summary>Runs an event's listener (a button's onClick, a pointer handler): an exception
        /// it throws is logged, and the game goes on.</summary>
        public static void Listen(Delegate listener, params object[] args)
        {
            try { listener.DynamicInvoke(args); }
            catch (TargetInvocationException e) { Log(e.InnerException, listener.Method.DeclaringType.Name + "." + listener.Method.Name); }
        }

        internal static void Log(Exception e, string where)
        {
            Errors.Add(e);
            Debug.LogError(e.GetType().Name + " in " + where + ": " + e.Message);
        }

        /// <summary>Sends a message to every live, enabled behaviour on the object, as Unity's
        /// SendMessage does for the application and physics messages.</summary>
        public static void SendToObject(GameObject go, string name, params object[] args)
        {
            // Behaviours that are disabled are skipped here. Unity also delivers collision and
            // trigger messages to disabled MonoBehaviours, so that such a message can enable them.
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                if (Live(b) && b.enabled) Send(b, name, args);
        }

        internal static void ComponentAdded(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || building > 0 || c.go.isAsset || !c.go.activeInHierarchy) return;
            Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.enabledState && Live(b))
            {
                b.enabledState = true;
                Send(b, "OnEnable");
            }
        }

        static void Activate(GameObject go)
        {
            if (building > 0 || go.isAsset) return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                if (!b.destroyed) Wake(b);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                Disable(b);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        static void Disable(Behaviour b)
        {
            coroutines.RemoveAll(c => c.owner == b);
            if (!b.enabledState) return;
            b.enabledState = false;
            Send(b, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            bool now = go.activeInHierarchy;
            if (before == now || go.isAsset) return;
            if (now) Activate(go);
            else Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building > 0 || !Live(b) || !b.awoken) return;
            if (b.enabled) Wake(b);
            else if (b.enabledState)
            {
                b.enabledState = false;
                Send(b, "OnDisable");
            }
        }

        // ---- instantiate and destroy ----

        internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3? pos, Quaternion? rot)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            building++;
            try
            {
                clone = CloneObject(src, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                clone.name = src.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, false);
                if (placed)
                {
                    clone.transform.position = pos.Value;
                    clone.transform.rotation = rot.Value;
                }
                SetAsset(clone, parent != null && parent.gameObject.isAsset);
            }
            finally { building--; }
            if (!clone.isAsset && clone.activeInHierarchy) Activate(clone);
            return original is GameObject ? (Object)clone : (Object)map[original];
        }

        static GameObject CloneObject(GameObject src, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name);
            if (src.transform is RectTransform)
            {
                dst.transform.BecomeRect();
                ((RectTransform)dst.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
            }
            dst.transform.CopyPose(src.transform);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.isStatic = src.isStatic;
            if (!src.activeSelf) dst.SetActive(false);
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = dst;
                dst.components.Add(n);
                map[c] = n;
                if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
            }
            foreach (Transform child in src.transform.children)
                CloneObject(child.gameObject, map).transform.SetParent(dst.transform, false);
            return dst;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool builtIn = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!builtIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null) return null;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            if (value is Events.UnityEvent) return ((Events.UnityEvent)value).CloneFor(v => v != null && map.TryGetValue(v, out mapped) ? mapped : v);
            Array arr = value as Array;
            if (arr != null)
            {
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in list) copy.Add(Remap(o, map));
                return copy;
            }
            // Any other value is handed over as the same instance, so the clone shares it with the
            // original. That covers a [Serializable] plain class, a Dictionary, or an element of a
            // copied list that is a plain object. Unity's Instantiate deep-copies serializable
            // classes and leaves fields of types it does not serialize at the values the new
            // instance's constructor gives.
            return value;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            DestroyNow(obj, true);
        }

        static void DestroyNow(Object obj, bool messages)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = obj as Component;
                if (c == null)
                {
                    // An asset made at runtime, such as a mesh.
                    obj.destroyed = true;
                    return;
                }
                Behaviour b = c as Behaviour;
                if (b != null && messages)
                {
                    if (Live(b)) Disable(b);
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.destroyed = true;
                c.go.components.Remove(c);
                Forget(c);
                return;
            }
            List<GameObject> all = go.Hierarchy(true).ToList();
            if (messages)
            {
                if (go.activeInHierarchy && !go.isAsset) Deactivate(go);
                foreach (Behaviour b in all.SelectMany(g => g.components.OfType<Behaviour>()).ToList())
                    if (b.awoken && !b.destroyed && !go.isAsset) Send(b, "OnDestroy");
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    Forget(c);
                }
            }
        }

        static void Forget(Component c)
        {
            invokes.RemoveAll(i => i.owner == c);
            coroutines.RemoveAll(r => r.owner == c);
        }

        // ---- invokes and coroutines ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && i.method == method);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string method)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && c.method == method))
                c.stopped = true;
        }

        // ---- the frame ----

        /// <summary>Runs one frame: due Starts, fixed steps with physics, Updates, tweens, invokes,
        /// coroutines, then the frame's destroys and a pending scene load.</summary>
        public static void Frame()
        {
            TakeMainThread();
            Time.Advance();
            RunStarts();
            Time.fixedAccumulator += Time.deltaTime;
            while (Time.fixedAccumulator >= Time.fixedDeltaTime)
            {
                Time.fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                foreach (Behaviour b in Behaviours().Where(b => b.started)) if (Live(b) && b.enabled) Send(b, "FixedUpdate");
                Physics.Step();
                Time.inFixedStep = false;
            }
            RunStarts();
            // This loop never sends LateUpdate. Unity sends it to every enabled behaviour after
            // all the Updates, before the frame ends.
            foreach (Behaviour b in Behaviours().Where(b => b.started)) if (Live(b) && b.enabled) Send(b, "Update");
            LeanTween.Tick();
            foreach (InvokeCall call in invokes.ToList())
            {
                if (!invokes.Contains(call) || Time.time < call.time) continue;
                if (call.repeat > 0) call.time += call.repeat;
                else invokes.Remove(call);
                Send(call.owner, call.method);
            }
            // A coroutine started in an Update has already run to its first yield inside
            // StartCoroutine. If that yield was null, Ready(false) returns true and this call
            // resumes it again in the same frame. For example, a loop yielding null that is
            // started in Update advances twice in its first frame. Unity resumes a yield null on
            // the next frame.
            StepCoroutines(false);
            StepCoroutines(true);
            context.RunPosted();
            Input.EndFrame();
            ProcessDestroys();
            SceneManager.LoadPending();
            ProcessDestroys();
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += Time.frameLength) Frame();
        }

        static List<Behaviour> Behaviours()
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
        }

        /// <summary>Objects made in a Start get theirs too, before the physics step. The host runs the
        /// due ones before it hands input over, as Unity runs them before the Updates that read it.</summary>
        public static void RunStarts()
        {
            for (bool more = true; more; )
            {
                more = false;
                foreach (Behaviour b in Behaviours())
                {
                    if (b.started || !b.awoken || !b.enabled || !Live(b)) continue;
                    b.started = more = true;
                    Send(b, "Start");
                }
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.stopped || c.owner.destroyed) coroutines.Remove(c);
                else if (c.Ready(endOfFrame)) c.Step();
                if (c.done) coroutines.Remove(c);
            }
        }

        static void ProcessDestroys()
        {
            foreach (var pair in destroyQueue.ToList())
            {
                if (pair.Value > Time.time + 1e-5f) continue;
                destroyQueue.Remove(pair);
                if (!pair.Key.destroyed) DestroyNow(pair.Key);
            }
        }

        /// <summary>Quitting: OnApplicationQuit, then every object is destroyed (OnDisable,
        /// OnDestroy), then the prefs are saved.</summary>
        public static void Quit()
        {
            foreach (GameObject g in SceneObjects().ToList()) SendToObject(g, "OnApplicationQuit");
            foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            PlayerPrefs.Save();
        }

        /// <summary>The scene change: every object not kept is destroyed.</summary>
        internal static void DestroyScene()
        {
            foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null && !g.kept).ToList())
                DestroyNow(g);
        }
    }

    public class YieldInstruction { }

        public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// This class derives from YieldInstruction here. In Unity, WaitForSecondsRealtime is a
    /// CustomYieldInstruction and so also an IEnumerator.
    /// </summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string method;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        float until;
        internal bool stopped, done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
            string n = routine.GetType().Name;
            method = n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= until - 1e-5f;
            if (wait is WaitForSecondsRealtime) return Time.unscaledTime >= until - 1e-5f;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            if (wait is Coroutine) return ((Coroutine)wait).done || ((Coroutine)wait).stopped;
            return true;
        }

        internal void Step()
        {
            while (stack.Count > 0)
            {
                bool more;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception e)
                {
                    Engine.Log(e, "coroutine " + method);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                wait = stack.Peek().Current;
                if (wait is IEnumerator)
                {
                    stack.Push((IEnumerator)wait);
                    continue;
                }
                if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
                if (wait is WaitForSecondsRealtime) until = Time.unscaledTime + ((WaitForSecondsRealtime)wait).seconds;
                return;
            }
            done = true;
        }
    }
}
