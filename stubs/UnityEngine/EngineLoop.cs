// Stand-in for the Unity engine's player loop: the scene's root objects, the life cycle of
// MonoBehaviours (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines,
// Invoke, delayed Destroy and the frame clock. The start calls Frame() to run one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        /// <summary>
        /// Runs one frame only when Frame is called, in the order frame-start actions, queued
        /// Starts, Update, timers, Invoke calls, the coroutine pass, LateUpdate, the end-of-frame
        /// coroutine pass, and then queued destroys.
        /// </summary>
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Action> frameStart = new List<Action>();

        private class Invocation { public MonoBehaviour target; public string method; public float due, rate; }

        public static int frameCount { get; private set; }

        /// <summary>Work the start or the engine itself wants done at the start of the next frame.</summary>
        public static void NextFrame(Action a) { frameStart.Add(a); }

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        public static GameObject[] Roots() { return roots.FindAll(g => !g.destroyed).ToArray(); }
        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject r in Roots()) foreach (GameObject g in Walk(r)) yield return g;
        }
        private static IEnumerable<GameObject> Walk(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.ChildList()) foreach (GameObject x in Walk(c.gameObject)) yield return x;
        }

        // ---- life cycle ----
        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            behaviours.Add(b);
            if (c.gameObject.activeInHierarchy) Wake(b);
        }
        private static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Messages.Call(b, "Awake"); }
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (b.enabled)
            {
                Messages.Call(b, "OnEnable");
                if (!b.started) b.startQueued = true;
            }
        }
        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (GameObject g in Walk(go))
            {
                if (g != go && !g.activeSelf) continue;
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null || b.destroyed) continue;
                    if (active) Wake(b);
                    else if (b.awoken)
                    {
                        if (b.enabled) Messages.Call(b, "OnDisable");
                        StopCoroutines(b, null, null);
                    }
                }
            }
        }
        internal static void EnabledChanged(Behaviour c, bool enabled)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || !b.awoken) { if (b != null && enabled) Wake(b); return; }
            if (enabled) { Messages.Call(b, "OnEnable"); if (!b.started) b.startQueued = true; }
            else Messages.Call(b, "OnDisable");
        }
        internal static void ComponentRemoved(Component c, bool wasActive)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            if (b.awoken)
            {
                if (wasActive && b.enabled) Messages.Call(b, "OnDisable");
                Messages.Call(b, "OnDestroy");
            }
            StopCoroutines(b, null, null);
            CancelInvoke(b, null);
            behaviours.Remove(b);
        }

        internal static void QueueDestroy(Object o) { destroyQueue.Add(o); }
        internal static void Schedule(float at, Action a) { timers.Add(new KeyValuePair<float, Action>(at, a)); }

        /// <summary>Runs one frame: starts, updates, coroutines, invokes, late updates, destroys.</summary>
        public static void Frame()
        {
            WWW.WaitPending();
            Time.Advance();
            frameCount++;
            foreach (Action a in frameStart.ToArray()) { frameStart.Remove(a); Run(a); }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.startQueued || b.destroyed || !b.isActiveAndEnabled) continue;
                b.startQueued = false; b.started = true;
                object r = Messages.Call(b, "Start");
                if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
            }
            // Frame never sends FixedUpdate or OnGUI, unlike Unity, which calls FixedUpdate on its
            // physics steps and OnGUI while rendering.
            CallAll("Update");
            foreach (KeyValuePair<float, Action> t in timers.ToArray())
                if (t.Key <= Time.time) { timers.Remove(t); Run(t.Value); }
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.due > Time.time || !invokes.Contains(inv)) continue;
                if (inv.rate < 0) invokes.Remove(inv); else inv.due += Math.Max(inv.rate, Time.deltaTime);
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                MethodInfo m = Messages.Find(inv.target.GetType(), inv.method);
                if (m != null && m.GetParameters().Length == 0) Messages.Invoke(inv.target, m, null);
            }
            foreach (Coroutine c in routines.ToArray()) if (routines.Contains(c)) c.Step(false);
            CallAll("LateUpdate");
            foreach (Coroutine c in routines.ToArray()) if (routines.Contains(c)) c.Step(true);
            routines.RemoveAll(c => c.finished);
            FlushDestroys();
        }
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] q = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in q) o.DestroyNow();
            }
        }
        private static void CallAll(string msg)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Messages.Call(b, msg);
        }
        private static void Run(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.finished = true;
                return c;
            }
            routines.Add(c);
            c.Step(false);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, string method)
        {
            foreach (Coroutine c in routines)
                if (c.owner == owner && (routine == null || c.Root == routine) && (method == null || c.Root.GetType().Name.Contains("<" + method + ">")))
                    c.stopped = true;
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour b, string m, float time, float rate)
        {
            invokes.Add(new Invocation { target = b, method = m, due = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour b, string m)
        {
            invokes.RemoveAll(i => i.target == (object)b && (m == null || i.method == m));
        }
        internal static bool IsInvoking(MonoBehaviour b, string m)
        {
            return invokes.Exists(i => i.target == (object)b && i.method == m);
        }

        // ---- scenes ----
        /// <summary>Destroys every root object not kept by DontDestroyOnLoad, as a level load does.</summary>
        internal static void ClearScene()
        {
            foreach (GameObject r in Roots()) if (!r.keepOnLoad) Object.Destroy(r);
            FlushDestroys();
        }
    }

    public partial class YieldInstruction { }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public sealed partial class WaitForFixedUpdate : YieldInstruction { }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator Root;
        internal bool finished, stopped;
        private object waitingOn;
        private float waitUntil;
        private bool endOfFrame;
        private int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; Root = routine; stack.Push(routine); }

        private bool Ready(bool endPhase)
        {
            if (waitingOn == null) return !endOfFrame || endPhase;
            if (waitingOn is WaitForSeconds) return Time.time >= waitUntil;
            if (waitingOn is Coroutine) return ((Coroutine)waitingOn).finished;
            if (waitingOn is WWW) return ((WWW)waitingOn).isDone;
            if (waitingOn is AsyncOperation) return ((AsyncOperation)waitingOn).isDone;
            if (waitingOn is CustomYieldInstruction) return !((CustomYieldInstruction)waitingOn).keepWaiting;
            return true;
        }

        internal void Step(bool endPhase)
        {
            if (finished) return;
            if (stopped || owner.destroyed) { finished = true; return; }
            if (!Ready(endPhase)) return;
            if (endPhase && !endOfFrame) return;
            if (!endPhase && lastFrame == EngineLoop.frameCount) return;
            lastFrame = EngineLoop.frameCount;
            waitingOn = null; endOfFrame = false;
            // the first step of a new coroutine runs at once, the rest once a frame
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); finished = true; return; }
                if (stopped) { finished = true; return; }
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator && !(y is CustomYieldInstruction)) { stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                if (y is WaitForEndOfFrame) { endOfFrame = true; return; }
                waitingOn = y;
                // WaitForFixedUpdate resumes on the next frame's coroutine pass, as a null yield
                // does here, whereas Unity resumes it after the next fixed physics step.
                if (y == null || y is WaitForFixedUpdate) waitingOn = new YieldInstruction();
                return;
            }
            finished = true;
        }
    }
}
