// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with the life cycle driven by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        private string objName = "";
        internal bool destroyed;
        internal bool destroyQueued;
        internal bool keepOnLoad;

        public virtual string name { get { return objName; } set { objName = value ?? ""; } }
        /// <summary>
        /// RuntimeHelpers.GetHashCode is not guaranteed to be unique, so two live objects can share
        /// an ID here, unlike Unity's instance IDs.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return GetInstanceID(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed || obj.destroyQueued) return;
            if (t <= 0) { obj.destroyQueued = true; EngineLoop.QueueDestroy(obj); }
            else EngineLoop.Schedule(Time.time + t, () => Destroy(obj));
        }
        public static void DestroyImmediate(Object obj) { if (!(obj is null)) obj.DestroyNow(); }
        /// <summary>
        /// allowAssets is ignored, and an asset is destroyed like any other object; Unity refuses
        /// to destroy an asset unless allowAssets is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowAssets) { DestroyImmediate(obj); }
        internal virtual void DestroyNow() { destroyed = true; }
        internal Object ShallowCopy() { Object o = (Object)MemberwiseClone(); o.destroyed = o.destroyQueued = o.keepOnLoad = false; return o; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Passing a child marks its root as kept, so the whole tree survives; Unity honours
            // DontDestroyOnLoad only on root objects and warns otherwise.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Cloner.Clone(original, null);
            Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineLoop.AllObjects())
                if (go.activeInHierarchy) { T c = go.FindOwn<T>(); if (c != null) return c; }
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (GameObject go in EngineLoop.AllObjects())
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }
    }

    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly Transform tf;
        private bool activeSelfFlag = true;
        // a prefab or other asset: kept out of the scene and of the life cycle
        internal bool isAsset;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] comps) : this(name, false)
        {
            foreach (Type t in comps) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            tf = new Transform();
            tf.Attach(this);
            components.Add(tf);
            if (!asset) EngineLoop.AddRoot(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return tf; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfFlag) return false;
                Transform p = tf.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now) EngineLoop.ActiveChanged(this, now);
        }
        public void SetActiveRecursively(bool value)
        {
            SetActive(value);
            foreach (Transform c in tf.ChildList()) c.gameObject.SetActiveRecursively(value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            // the components a script requires come first, as the engine adds them
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (FindOwn(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (!isAsset) EngineLoop.ComponentAdded(c);
            return c;
        }
        internal T FindOwn<T>() where T : class
        {
            foreach (Component c in components) if (c is T && !c.destroyed) return c as T;
            return null;
        }
        internal Component FindOwn(Type t)
        {
            foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        // An engine or widget-kit component the object lacks is added blank, standing for what
        // the scene or prefab would have held; the game's own scripts are never invented.
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            Component c = FindOwn(type);
            // Where Unity's GetComponent returns null for a missing component, this call can add
            // one as a side effect.
            if (c == null && Placeholders.IsBlankable(type)) c = AddComponent(Placeholders.Concrete(type));
            return c;
        }
        public Component GetComponent(string typeName)
        {
            foreach (Component c in components) if (c.GetType().Name == typeName && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : Component
        {
            List<T> l = new List<T>();
            foreach (Component c in components) if (c is T && !c.destroyed) l.Add((T)c);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return null;
            T own = FindOwn<T>();
            if (own != null) return own;
            foreach (Transform c in tf.ChildList()) { T r = c.gameObject.GetComponentInChildren<T>(); if (r != null) return r; }
            return null;
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> l = new List<T>();
            Collect(l, includeInactive);
            return l.ToArray();
        }
        private void Collect<T>(List<T> l, bool inactive) where T : Component
        {
            if (!inactive && !activeInHierarchy) return;
            foreach (Component c in components) if (c is T && !c.destroyed) l.Add((T)c);
            foreach (Transform c in tf.ChildList()) c.gameObject.Collect(l, inactive);
        }
        public T GetComponentInParent<T>() where T : Component
        {
            // Parents are walked whether or not they are active; Unity's GetComponentInParent
            // without includeInactive skips inactive objects.
            for (Transform t = tf; t != null; t = t.parent) { T c = t.gameObject.FindOwn<T>(); if (c != null) return c; }
            return null;
        }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, SendMessageOptions opt) { SendMessage(method, null, opt); }
        public void SendMessage(string method, object value, SendMessageOptions opt)
        {
            if (!Messages.Send(this, method, value) && opt == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }
        public void SendMessageUpwards(string method) { SendMessageUpwards(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string method, object value) { SendMessageUpwards(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string method, SendMessageOptions opt) { SendMessageUpwards(method, null, opt); }
        public void SendMessageUpwards(string method, object value, SendMessageOptions opt)
        {
            bool any = false;
            for (Transform t = tf; t != null; t = t.parent) any |= Messages.Send(t.gameObject, method, value);
            if (!any && opt == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + method + " has no receiver on " + name);
        }
        public void BroadcastMessage(string method) { BroadcastMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string method, object value) { BroadcastMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string method, object value, SendMessageOptions opt)
        {
            // opt and the result of every Send are ignored, so no error is logged even with
            // RequireReceiver, whereas Unity logs one when nothing in the tree handles the
            // message.
            Messages.Send(this, method, value);
            foreach (Transform c in tf.ChildList()) c.gameObject.BroadcastMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }

        public bool CompareTag(string t) { return tag == t; }

        public static GameObject Find(string name)
        {
            string path = name.TrimStart('/');
            string[] parts = path.Split('/');
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
                if (ok) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws
            // UnityException.
            foreach (GameObject go in EngineLoop.AllObjects()) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform c in tf.ChildList()) c.gameObject.DestroyNow();
            bool wasActive = activeInHierarchy;
            foreach (Component c in components.ToArray()) c.Detach(wasActive);
            if (tf.parent != null) tf.parent.RemoveChild(tf);
            EngineLoop.RemoveRoot(this);
            destroyed = true;
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public partial class Component : Object
    {
        private GameObject go;
        internal void Attach(GameObject g) { go = g; }
        internal virtual void Detach(bool wasActive)
        {
            EngineLoop.ComponentRemoved(this, wasActive);
            destroyed = true;
        }
        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Destroying a Transform destroys its whole GameObject here; Unity refuses to destroy
            // a Transform and logs an error instead.
            if (this is Transform) { go.DestroyNow(); return; }
            go.components.Remove(this);
            Detach(go.activeInHierarchy);
        }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() where T : Component { return go.GetComponentInParent<T>(); }
        public bool CompareTag(string t) { return go.tag == t; }
        public void SendMessage(string m) { go.SendMessage(m); }
        public void SendMessage(string m, object v) { go.SendMessage(m, v); }
        public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, o); }
        public void SendMessage(string m, object v, SendMessageOptions o) { go.SendMessage(m, v, o); }
        public void SendMessageUpwards(string m) { go.SendMessageUpwards(m); }
        public void SendMessageUpwards(string m, object v) { go.SendMessageUpwards(m, v); }
        public void SendMessageUpwards(string m, SendMessageOptions o) { go.SendMessageUpwards(m, o); }
        public void SendMessageUpwards(string m, object v, SendMessageOptions o) { go.SendMessageUpwards(m, v, o); }
        public void BroadcastMessage(string m) { go.BroadcastMessage(m); }
        public void BroadcastMessage(string m, object v) { go.BroadcastMessage(m, v); }
        public void BroadcastMessage(string m, object v, SendMessageOptions o) { go.BroadcastMessage(m, v, o); }
    }

    public partial class Behaviour : Component
    {
        private bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (gameObject != null && gameObject.activeInHierarchy) EngineLoop.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && gameObject.activeInHierarchy; } }
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, startQueued;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine " + methodName + " not found on " + GetType().Name); return null; }
            object r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            return r is IEnumerator ? StartCoroutine((IEnumerator)r) : null;
        }
        public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutines(this, routine, null); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
        public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, null, methodName); }
        public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, null, null); }

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float rate) { EngineLoop.AddInvoke(this, methodName, time, rate); }
        public void CancelInvoke() { EngineLoop.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    // Finds and calls the engine's message methods (Awake, Update, SendMessage targets...) by name.
    internal static partial class Messages
    {
        private static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();
        internal static MethodInfo Find(Type t, string name)
        {
            string key = t.FullName + ":" + name;
            MethodInfo m;
            if (cache.TryGetValue(key, out m)) return m;
            for (Type c = t; c != null && c != typeof(MonoBehaviour); c = c.BaseType)
            {
                foreach (MethodInfo mi in c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod) { m = mi; break; }
                if (m != null) break;
            }
            cache[key] = m;
            return m;
        }
        internal static object Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            return Invoke(b, m, null);
        }
        internal static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
        internal static bool Send(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                // Disabled behaviours are skipped here, while Unity's SendMessage also reaches
                // disabled MonoBehaviours.
                if (b == null || !b.enabled) continue;
                MethodInfo m = Find(b.GetType(), name);
                if (m == null) continue;
                any = true;
                object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
                object r = Invoke(b, m, args);
                if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
            }
            return any;
        }
    }

    // Which component types stand for scene or prefab content and may be added blank.
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed partial class BlankPlaceholdersAttribute : Attribute { }

    internal static partial class Placeholders
    {
        internal static bool IsBlankable(Type t)
        {
            if (t.IsAbstract || t.IsInterface || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform))
                return false;
            return t.Assembly == typeof(Object).Assembly || t.Assembly.IsDefined(typeof(BlankPlaceholdersAttribute), false);
        }
        internal static Type Concrete(Type t) { return t; }
    }
}
