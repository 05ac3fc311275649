// Stand-in for what the Unity engine's scene and prefab files give a script before Awake: its
// serialized fields. No scene file is written here, so each field is filled with blank content:
// a blank child for a GameObject, Transform or engine (or widget-kit) component, a blank asset for
// a texture, material, font, clip or mesh, an empty array or list, an empty string. Fields of the
// game's own script types stay null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class SceneContent
    {
        /// <summary>Adds T to go as a scene would hold it: fields filled, then Awake.</summary>
        public static T Add<T>(GameObject go) where T : Component
        {
            bool wasActive = go.activeSelf;
            go.SetActive(false);
            T c = go.AddComponent<T>();
            Fill(c);
            go.SetActive(wasActive);
            return c;
        }

        /// <summary>Adds a script of the given type as a scene would hold it.</summary>
        public static Component Add(GameObject go, Type type)
        {
            bool wasActive = go.activeSelf;
            go.SetActive(false);
            Component c = go.AddComponent(type);
            Fill(c);
            go.SetActive(wasActive);
            return c;
        }

        /// <summary>Fills the null serialized fields of a component with blank content.</summary>
        public static void Fill(Component c)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                if (t.Assembly == typeof(Object).Assembly) break;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    // a field hidden from the editor has nothing set in the scene
                    if (f.IsDefined(typeof(HideInInspector), false)) continue;
                    if (f.GetValue(c) != null) continue;
                    object v = Blank(f.FieldType, f.Name, c.transform);
                    if (v != null) f.SetValue(c, v);
                }
            }
        }

        private static object Blank(Type t, string name, Transform parent)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Placeholders.IsContent(t.GetElementType()) || t.GetElementType().IsValueType ? Array.CreateInstance(t.GetElementType(), 0) : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t == typeof(GameObject)) return Child(name, parent).gameObject;
            if (t == typeof(Transform)) return Child(name, parent);
            if (typeof(Component).IsAssignableFrom(t)) return Placeholders.IsBlankable(t) ? Child(name, parent).gameObject.GetComponent(t) : null;
            if (t == typeof(Texture) || t == typeof(Texture2D)) { Texture2D x = new Texture2D(2, 2); x.name = name; return x; }
            if (t == typeof(Material)) { Material m = new Material(Shader.Find("Diffuse")); m.name = name; return m; }
            if (t == typeof(Font)) return new Font(name);
            if (t == typeof(AudioClip)) return new AudioClip { name = name };
            if (t == typeof(Mesh)) return new Mesh { name = name };
            if (t == typeof(Shader)) return Shader.Find(name);
            return null;
        }

        private static Transform Child(string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            go.layer = parent.gameObject.layer;
            go.transform.SetParent(parent, false);
            return go.transform;
        }
    }

    internal static partial class Placeholders
    {
        internal static bool IsContent(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && (t.Assembly == typeof(Object).Assembly || IsBlankable(t));
        }
    }
}
