// Stand-in for the Unity engine's Instantiate: copies an object tree with its components, the way
// the engine copies what it serializes, and points references inside the tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed partial class SerializeField : Attribute { }
    public sealed partial class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type t) { m_Type0 = t; } }

    internal static partial class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject src = go ?? comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> added = new List<Component>();
            GameObject root = CopyTree(src, map, added);
            root.name = src.name + "(Clone)";
            foreach (Component c in added) Remap(c, map);
            if (parent != null) root.transform.SetParent(parent, false);
            foreach (Component c in added) if (!root.isAsset) EngineLoop.ComponentAdded(c);
            return go != null ? root : (Object)map[comp];
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<Component> added)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.layer = src.layer; dst.tag = src.tag;
            if (!src.activeSelf) dst.SetActive(false);
            Transform st = src.transform, dt = dst.transform;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            map[src] = dst; map[st] = dt;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.Attach(dst);
                dst.components.Add(n);
                CopyFields(c, n);
                map[c] = n;
                added.Add(n);
            }
            foreach (Transform child in st.ChildList())
            {
                GameObject cc = CopyTree(child.gameObject, map, added);
                cc.transform.SetParent(dt, false);
            }
            return dst;
        }

        private static bool EngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly || t.Assembly.IsDefined(typeof(BlankPlaceholdersAttribute), false);
        }

        // Engine and widget-kit components keep all their state; the game's scripts keep what the
        // engine would serialize: public or [SerializeField] fields of serializable types.
        private static void CopyFields(Component from, Component to)
        {
            if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = EngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !Serialized(f)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from)));
                }
            }
        }
        private static bool Serialized(FieldInfo f)
        {
            if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            Type t = f.FieldType;
            if (t.IsArray) t = t.GetElementType();
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
            if (t.IsGenericType) return false;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || t.IsSerializable;
        }
        private static object CopyValue(object v)
        {
            if (v is Array) return ((Array)v).Clone();
            if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in (IList)v) l.Add(o);
                return l;
            }
            // Any other reference, such as an instance of a serializable class, is shared with the
            // original, where Unity gives the copy its own instance.
            return v;
        }

        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    Object o = v as Object;
                    Object n;
                    // Only fields that hold an engine object directly, or in an array or list, are
                    // pointed at the copies; Unity also follows the fields inside serializable
                    // classes.
                    if (!(o is null) && map.TryGetValue(o, out n)) f.SetValue(c, n);
                    else if (v is Object[])
                    {
                        Object[] a = (Object[])v;
                        for (int i = 0; i < a.Length; i++) if (!(a[i] is null) && map.TryGetValue(a[i], out n)) a[i] = n;
                    }
                    else if (v is IList && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        IList l = (IList)v;
                        for (int i = 0; i < l.Count; i++) { Object e = l[i] as Object; if (!(e is null) && map.TryGetValue(e, out n)) l[i] = n; }
                    }
                }
        }
    }
}
